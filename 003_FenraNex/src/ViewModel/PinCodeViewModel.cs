/*
 * Typing a four-character PIN either pairs with the selected room device or ends the session on
 * EndSessionIP, depending on EndCall when the fourth character arrives. Pairing starts on a
 * background task through the shared smart pairing manager. Its outcome comes back as manager
 * events: timeout, authentication result or connected. Those events reach this class only between
 * RegisterEvents and UnregisterEvents. On success the connected handler records the pairing and
 * navigates on, while IsPairing and ErrorMessage report progress and failures to the view.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using RealPresenceContent.Model.DataCollection;
using RealPresenceContent.Model.GsHdxDevice;
using RealPresenceContent.Model.PairHistory;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel.PPCIP;

namespace RealPresenceContent.ViewModel
{
    /// <summary>
    /// The PIN a room device shows, typed to pair with it without the cloud, or to end the session running on it.
    /// The fourth digit acts.
    /// </summary>
    public class PinCodeViewModel : ViewModelBase
    {
        private ISmartPairingUIManager m_smartPairingUIMgr = SmartPairingUIManager.SharedInstance();
        private string m_pinCode = string.Empty;
        private string m_errorMessage = string.Empty;
        private bool m_isPairing;

        /// <summary>The device to pair with.</summary>
        public DeviceInfo SelectedDeviceInfo { get; set; }

        /// <summary>Whether the pairing started from an address typed by hand (cancel goes back there).</summary>
        public bool IsPairFromManualInput { get; set; }

        /// <summary>True when the PIN ends the session on EndSessionIP instead of pairing.</summary>
        public bool EndCall { get; set; }

        public string EndSessionIP { get; set; }

        public string ErrorMessage
        {
            get { return m_errorMessage; }
            set
            {
                m_errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        public bool IsPairing
        {
            get { return m_isPairing; }
            set
            {
                m_isPairing = value;
                OnPropertyChanged("IsPairing");
            }
        }

        public string PinCode
        {
            get { return m_pinCode; }
            set
            {
                m_pinCode = value;
                // Only a length of exactly four acts: three characters clear the error and wait,
                // and "12a4" fails the parse and shows the invalid-PIN message without contacting
                // anything.
                if (m_pinCode != null && m_pinCode.Length == 4)
                {
                    int number;
                    if (!int.TryParse(m_pinCode, out number))
                    {
                        ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_INVALIDPINCODE");
                    }
                    else if (EndCall)
                    {
                        EndSession(m_pinCode);
                    }
                    else
                    {
                        Connect(m_pinCode);
                    }
                }
                else
                {
                    ErrorMessage = string.Empty;
                }
            }
        }

        public void RegisterEvents()
        {
            // Removing first keeps a second RegisterEvents call from attaching each handler twice,
            // since removing a handler that is not attached does nothing.
            UnregisterEvents();
            m_smartPairingUIMgr.RoomDeviceConnectTimeout += SmartPairingUIMgr_RoomDeviceConnectTimeout;
            m_smartPairingUIMgr.RoomDeviceConnected += SmartPairingUIMgr_RoomDeviceConnected;
            m_smartPairingUIMgr.RoomDeviceConnectionAuthenticationChanged += SmartPairingUIMgr_RoomDeviceConnectionAuthenticationChanged;
        }

        public void UnregisterEvents()
        {
            m_smartPairingUIMgr.RoomDeviceConnectTimeout -= SmartPairingUIMgr_RoomDeviceConnectTimeout;
            m_smartPairingUIMgr.RoomDeviceConnected -= SmartPairingUIMgr_RoomDeviceConnected;
            m_smartPairingUIMgr.RoomDeviceConnectionAuthenticationChanged -= SmartPairingUIMgr_RoomDeviceConnectionAuthenticationChanged;
        }

        public void ClearStatus()
        {
            IsPairing = false;
            ErrorMessage = string.Empty;
            // Writes the field rather than PinCode, so clearing does not run the setter's PIN
            // handling and raises no change notification for PinCode.
            m_pinCode = string.Empty;
        }

        public void CancelPair()
        {
            try
            {
                // A failure to cancel is only logged; IsPairing is cleared either way so the view
                // leaves its pairing state.
                m_smartPairingUIMgr.SmartPairingManager.CancelConnect();
            }
            catch (Exception e)
            {
                LogManager.Exception(e);
            }
            IsPairing = false;
        }

        // The PIN is the password of the PPCIP pairing with a Pano.
        private void Connect(string pinCode)
        {
            ModuleContext.Instance.DataCollectionInfoManager.localPairStartTime = DateTime.Now;
            ErrorMessage = string.Empty;
            IsPairing = true;
            // The address is read before the task starts, so the attempt uses the device selected
            // when the PIN was completed.
            string ip = SelectedDeviceInfo.IpAddress;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Any connection not already disconnected or disconnecting is dropped before
                    // the new connect.
                    if (m_smartPairingUIMgr.SmartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnected
                        && m_smartPairingUIMgr.SmartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnecting)
                    {
                        m_smartPairingUIMgr.SmartPairingManager.Disconnect();
                    }
                    string userName = ModuleContext.Instance.HendrixManager.GetUserNameForPair();
                    m_smartPairingUIMgr.SmartPairingManager.Connect(userName, pinCode, ip, DEVICE_TYPE.HENDRIX);
                }
                catch (Exception e)
                {
                    LogManager.Exception(e);
                    // Only exceptions thrown while starting the connect land here; a refused PIN
                    // or a timeout arrives later through the manager's events.
                    IsPairing = false;
                    ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
                }
            });
        }

        // The session ended goes back to where it was asked from; a refused PIN stays here.
        private void EndSession(string pinCode)
        {
            HttpStatusCode statusCode;
            // Runs synchronously in the PinCode setter. A 401 or 403 status is shown as a wrong
            // PIN, and any other failure is shown as a connection failure.
            if (ModuleContext.Instance.HendrixManager.EndSession(EndSessionIP, pinCode, out statusCode))
            {
                ViewUtils.MoveBackView();
            }
            else if (statusCode == HttpStatusCode.Unauthorized || statusCode == HttpStatusCode.Forbidden)
            {
                ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_INVALIDPINCODE");
            }
            else
            {
                ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
            }
        }

        private void SmartPairingUIMgr_RoomDeviceConnectTimeout(object sender, EventArgs e)
        {
            // The timeout is shown as a failure only if the last status was still Connecting;
            // otherwise it just ends the pairing state.
            if (m_smartPairingUIMgr.SmartPairingManager.LastConnectionStatus == RoomDeviceConnectionStatus.Connecting)
            {
                ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
            }
            IsPairing = false;
        }

        private void SmartPairingUIMgr_RoomDeviceConnectionAuthenticationChanged(object sender, RoomDeviceConnectionAuthenticationEventArgs e)
        {
            // Every non-success authentication status is reported as an invalid PIN.
            if (e.AuthenticationStatus != RoomDeviceAuthenticationStatus.Success)
            {
                ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_INVALIDPINCODE");
            }
            IsPairing = false;
        }

        private void SmartPairingUIMgr_RoomDeviceConnected(object sender, EventArgs e)
        {
            IsPairing = false;
            // Once paired, this view model stops listening, so later manager events no longer
            // change its state.
            UnregisterEvents();
            SharingManager.Instance.SetLayoutControlVisibleState();
            string name = SelectedDeviceInfo.RoomName;
            // The connection is named by the room name, or by the IP address when that name is
            // empty. The history entry below takes the room name as it is, even when it is empty.
            SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = string.IsNullOrEmpty(name) ? SelectedDeviceInfo.IpAddress : name;
            ModuleContext.Instance.HistoryPairManager.UpdatePairInfo(new PairHistoryInfo(name, name, SelectedDeviceInfo.IpAddress, DateTime.Now));

            ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairHendrix);
            // Each successful pairing adds one pairHendrix count, plus at most one of the auto,
            // manual or recent counts, depending on how the pairing was reached.
            if (ViewUtils.PairFrom == PairFrom.AUTO)
            {
                ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairAuto);
            }
            else if (ViewUtils.PairFrom == PairFrom.MANUAL)
            {
                ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairManual);
            }
            else if (ViewUtils.PairFrom == PairFrom.RECENT)
            {
                ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairRecent);
            }

            // A device with its service enabled leads to the signed-in paired view; otherwise the
            // stand-alone paired view opens.
            if (SelectedDeviceInfo.IsServiceEnable)
            {
                ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairedView);
            }
            else
            {
                ViewUtils.NavigateToTargetView(CentralViewType.StandAlonePairedView);
            }
        }
    }
}
