using System.Collections.ObjectModel;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.ViewModel.PPCIP;

namespace RealPresenceContent.ViewModel
{
    /// <summary>
    /// The bar shown while local content is shared: who the room shows it as, the layout of the shared panel on the
    /// room display and the layout buttons, and the resolutions the shared monitor can be sent in.
    /// </summary>
    public class ShareContentToolbarViewModel : ViewModelBase
    {
        private ISmartPairingUIManager m_smartPairingUIMgr = SmartPairingUIManager.SharedInstance();
        private bool m_secondSwitchBtnVisiblility;
        private bool m_secondSwitchBtnIsEnable;

        public ShareContentToolbarViewModel()
        {
            ResolutionList = new ObservableCollection<string>();
            m_smartPairingUIMgr.RoomDeviceInfoChanged += SmartPairingUIMgr_RoomDeviceInfoChanged;
        }

        /// <summary>The name the room device goes by, as it reports it.</summary>
        public string H323DisplayName { get; set; }

        public ObservableCollection<string> ResolutionList { get; private set; }

        public bool IsWhiteBoardVisible { get; set; }

        public bool BSupportLayoutControl { get; set; }

        public bool SecondSwitchBtnVisiblility
        {
            get { return m_secondSwitchBtnVisiblility; }
            set
            {
                m_secondSwitchBtnVisiblility = value;
                OnPropertyChanged("SecondSwitchBtnVisiblility");
            }
        }

        public bool SecondSwitchBtnIsEnable
        {
            get { return m_secondSwitchBtnIsEnable; }
            set
            {
                m_secondSwitchBtnIsEnable = value;
                OnPropertyChanged("SecondSwitchBtnIsEnable");
            }
        }

        public PanelViewState State { get; set; }

        public bool Restorable { get; set; }

        /// <summary>The toolbar closes: it stops listening to the room device.</summary>
        public void UnRegisterEvents()
        {
            m_smartPairingUIMgr.RoomDeviceInfoChanged -= SmartPairingUIMgr_RoomDeviceInfoChanged;
        }

        private void SmartPairingUIMgr_RoomDeviceInfoChanged(object sender, RoomDeviceInfoChangedEventArgs e)
        {
            if (e.Type == RoomDeviceInfoType.DeviceName)
            {
                H323DisplayName = e.StringValue;
            }
        }
    }
}
