using System.ComponentModel;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using RealPresenceContent.Model.DataCollection;

namespace RealPresenceContent.ViewModel.Orion
{
    partial class SignInWebViewModel : INotifyPropertyChanged
    {
    }


}
