using System;
using System.Threading;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.ViewModel
{
    /// <summary>
    /// The paired screen without the cloud: while it shows, the room's disconnection brings the room list back
    /// (telling the user the session ended, unless the user unpaired); the result of the last snapshot download.
    /// </summary>
    public class StandAlonePairedViewModel : ViewModelBase
    {
        private readonly SynchronizationContext m_uiContext = SynchronizationContext.Current;

        public bool IsDownloadSuccess { get; set; }

        /// <summary>The folder the last snapshot was saved in.</summary>
        public string DesFolderPath { get; set; }

        public void DoWork()
        {
            UnWork();
            SmartPairingManager.SharedInstance().RoomDeviceDisconnected += SmartPairingManager_RoomDeviceDisconnected;
        }

        public void UnWork()
        {
            SmartPairingManager.SharedInstance().RoomDeviceDisconnected -= SmartPairingManager_RoomDeviceDisconnected;
        }

        private void SmartPairingManager_RoomDeviceDisconnected(object sender, EventArgs e)
        {
            UnWork();
            if (m_uiContext != null && m_uiContext != SynchronizationContext.Current)
            {
                m_uiContext.Post(state => BackToDeviceList(), null);
            }
            else
            {
                BackToDeviceList();
            }
        }

        private void BackToDeviceList()
        {
            ViewUtils.NavigateToTargetView(CentralViewType.DeviceListView);
            if (!ViewUtils.IsUserUnpair)
            {
                ViewUtils.RaiseSessionEnded(this, EventArgs.Empty);
            }
        }
    }
}
