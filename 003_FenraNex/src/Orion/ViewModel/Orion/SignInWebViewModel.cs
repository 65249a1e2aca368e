using System.ComponentModel;
using RealPresenceContent.Model.WebAPI;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using RealPresenceContent.DataCollectionEngine;
using RealPresenceContent.Model.DataCollection;

namespace RealPresenceContent.ViewModel.Orion
{
    class SignInWebViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }


}
