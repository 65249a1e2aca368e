using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Utilities;
using System.Threading.Tasks;
using System.Threading;
using PairHistory = RealPresenceContent.Model.PairHistory;
using DataCollection = RealPresenceContent.Model.DataCollection;
using GsHdxDevice = RealPresenceContent.Model.GsHdxDevice;

namespace RealPresenceContent.ViewModel.PPCIP
{
    /// <summary>
    /// PasswordViewModel is used to handle smart pairing operations for PPCIP
    /// </summary>
    public class PasswordViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// SmartPairingMgr used to connect/disconnect room device by PPCIP
        /// </summary>
        private ISmartPairingUIManager m_smartPairingUIMgr = SmartPairingUIManager.SharedInstance();

        /// <summary>
        /// Error Message, used to notify the room device connection error or authentication error to UI
        /// </summary>
        private String _errorMessage = "";

        /// <summary>
        /// IP Address, used to connect PPCIP
        /// </summary>
        private String m_pairIP;

        /// <summary>
        /// Pairing Status
        /// </summary>
        private bool m_isPairing;

        /// <summary>
        /// Pairing Information
        /// </summary>
        private String m_pairingInformation;

        /// <summary>
        /// token source for cancel
        /// </summary>
        private CancellationTokenSource m_cancelTokenSource;

        /// <summary>
        /// IP address used to connect PPCIP
        /// </summary>
        public String PairIP
        {
            get
            {
                return m_pairIP;
            }
            set
            {
                // The change notice is raised even when the address is unchanged, so setting the
                // same address again still refreshes the bound view.
                if (m_pairIP != value)
                {
                    m_pairIP = value;
                }
           
                this.OnPropertyChanged("PairIP");
            }
        }


        public String ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
                this.OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Property to indicate whether pairing is in processing
        /// </summary>
        public bool IsPairing 
        {
            get
            {
                return m_isPairing;
            }
            set
            {
                m_isPairing = value;
                this.OnPropertyChanged("IsPairing");
            }
        }

        /// <summary>
        /// the pairing information
        /// </summary>
        public String PairingInformation
        {
            get
            {
                return m_pairingInformation;
            }
            set
            {
                m_pairingInformation = value;
                this.OnPropertyChanged("PairingInformation");
            }
        }

        // the tooltip of IP address input field
        private String m_tooltip;
        /// <summary>
        /// Get or Set IP Tooltips
        /// </summary>
        public String Tooltip
        {
            get
            {
                return m_tooltip;
            }
            set
            {
                m_tooltip = value;
                this.OnPropertyChanged("Tooltip");
            }
            
        }
        /// <summary>
        ///  Value indicates that whether the pair trigger from input ip address by manual or not
        /// </summary>
        public bool IsPairFromManualInput { get; set; }


        /// <summary>
        /// the device's info
        /// </summary>
        private DeviceInfo m_selectedDeviceInfo;

        /// <summary>
        /// get or set device information
        /// </summary>
        public DeviceInfo SelectedDeviceInfo 
        {
            get
            {
                return m_selectedDeviceInfo;
            }
            set
            {
                // The value must not be null, because its RoomName is read at once. Assigning
                // Title here only raises the Title notice when the room name differs; the text
                // always comes from the getter.
                if (m_selectedDeviceInfo != value)
                {
                    m_selectedDeviceInfo = value;
                    Title = m_selectedDeviceInfo.RoomName;
                    this.OnPropertyChanged("SelectedDeviceInfo");
                }
               
            }
        }


        private string m_title;

        public string Title
        {
            // This is rebuilt from the selected room name on every read, and m_title only decides
            // whether a change is announced. SelectedDeviceInfo must be set before anything reads
            // this.
            get { return string.Format(StringUtils.GetString("PPA_INPUT_PIN"), this.SelectedDeviceInfo.RoomName); }
            set
            {
                if (m_title != value)
                {
                    m_title = value;
                    this.OnPropertyChanged("Title");
                }
            
            }
        }

        #endregion

        #region Commands/Method
       
        /// <summary>
        /// PairPasswordViewModel constructor
        /// </summary>
        public PasswordViewModel()
        {
            // The handlers are subscribed in the constructor, so each instance listens to the
            // shared manager from the moment it exists.
            RegisterEvents();
        }

        /// <summary>
        /// Start pair
        /// </summary>
        /// <param name="password">Password used while pairing with PPCIP device</param>
        public void StartPair(String password)
        {
            LogManager.DebugMethodEnter();
            ModuleContext.Instance.DataCollectionInfoManager.localPairStartTime = DateTime.Now;
            // Each attempt gets a fresh source. StartNew checks its token only before the task
            // begins.
            m_cancelTokenSource = new CancellationTokenSource();
            CancellationToken cancelToken = m_cancelTokenSource.Token;
            // try to connect device
            Task.Factory.StartNew(() =>
            {
                // Reachability is tested on SelectedDeviceInfo.IpAddress, but Connect is sent to
                // PairIP, so both must name the same device. An unreachable device fails without
                // touching the current connection.
                if (Util.IsTargetAlive(SelectedDeviceInfo.IpAddress))
                {
                    try
                    {
                        // This block runs on a thread-pool thread, so these setters raise their
                        // notices off the UI thread.
                        ErrorMessage = String.Empty;
                        IsPairing = true;
                        PairingInformation = StringUtils.GetString("PPA_PARING_CONNECTING_INFORMATION");
                        // Any connection that is not already going down is ended first, so Connect
                        // starts from Disconnected. A connection already in Disconnecting is left
                        // to finish.
                        if (m_smartPairingUIMgr.SmartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnected
                            && m_smartPairingUIMgr.SmartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnecting)
                        {
                            m_smartPairingUIMgr.SmartPairingManager.Disconnect();
                        }
                        // Default username RPD-WIN           
                        string userName = ModuleContext.Instance.HendrixManager.GetUserNameForPair();
                        // After this call, IsPairing is cleared only by the catch below, by the
                        // timeout and authentication handlers, or by ClearStatus.
                        m_smartPairingUIMgr.SmartPairingManager.Connect(userName, password, PairIP, GsHdxDevice.DEVICE_TYPE.HENDRIX);
                    }
                    catch (Exception e)
                    {
                        LogManager.Exception(e);
                        IsPairing = false;
                        ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
                    }
                }
                else
                {
                    IsPairing = false;
                    ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
                }
            }, m_cancelTokenSource.Token);
            LogManager.DebugMethodExit();
        }
        /// <summary>
        /// Register Room Device Connection State Changed Event, when connection status changed, update UI
        /// </summary>
        public void RegisterEvents()
        {
            // Removing the handlers first keeps one subscription per handler, however often this
            // is called.
            UnregisterEvents();
           
            //Subscribe connect timeout event
            m_smartPairingUIMgr.RoomDeviceConnectTimeout += new EventHandler(smartPairingUIMgr_RoomDeviceConnectTimeout);
            //Subscribe connect connected event
            m_smartPairingUIMgr.RoomDeviceConnected += new EventHandler(smartPairingMgr_RoomDeviceConnected);
            //Subscribe authentication event
            m_smartPairingUIMgr.RoomDeviceConnectionAuthenticationChanged += new EventHandler<RoomDeviceConnectionAuthenticationEventArgs>(smartPairingMgr_RoomDeviceConnectionAuthenticationChanged);
        }

        /// <summary>
        /// Remove all event registered
        /// </summary>
        public void UnregisterEvents()
        {
            // Remove registered connect timeout event
            m_smartPairingUIMgr.RoomDeviceConnectTimeout -= smartPairingUIMgr_RoomDeviceConnectTimeout;
            // Remove registered connected event
            m_smartPairingUIMgr.RoomDeviceConnected -= smartPairingMgr_RoomDeviceConnected;
            // Remove registered authentication event
            m_smartPairingUIMgr.RoomDeviceConnectionAuthenticationChanged -= smartPairingMgr_RoomDeviceConnectionAuthenticationChanged;
        }

        /// <summary>
        /// The action for connect timeout
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event arguments</param>
        private void smartPairingUIMgr_RoomDeviceConnectTimeout(object sender, EventArgs e)
        {
            // The error is shown only when the timeout hit an attempt that was still Connecting.
            // The busy state is cleared either way.
            if (m_smartPairingUIMgr.SmartPairingManager.LastConnectionStatus == RoomDeviceConnectionStatus.Connecting)
            {
                ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
            }
            IsPairing = false;
        }

        /// <summary>
        /// PPCIP pairing connected successfully handler
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">event args</param>
        private void smartPairingMgr_RoomDeviceConnected(object sender, EventArgs e)
        {
            ErrorMessage = "";
            // History is written only when an address was given. If the room name is empty, that
            // address becomes the device name.
            if (!string.IsNullOrEmpty(PairIP))
            {
                string name = SelectedDeviceInfo.RoomName;
                // The room name fills both name fields of the history entry.
                PairHistory.PairHistoryInfo historyInfo = new PairHistory.PairHistoryInfo(name, name, PairIP, DateTime.Now);
                SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = historyInfo.RoomName;
                if (string.IsNullOrEmpty(historyInfo.RoomName))
                {
                    SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = PairIP;
                }
                ModuleContext.Instance.HistoryPairManager.UpdatePairInfo(historyInfo);
            }

            // data collection
            // count (legacy)     
            ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollection.DataCollectionType.COUNT, DataCollection.DataCollectionAction.pairLegacy);

            // count (auto/manual/recent) 
            if (ViewUtils.PairFrom == PairFrom.AUTO)
            {
                ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollection.DataCollectionType.COUNT, DataCollection.DataCollectionAction.pairAuto);
            }
            else if (ViewUtils.PairFrom == PairFrom.MANUAL)
            {
                ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollection.DataCollectionType.COUNT, DataCollection.DataCollectionAction.pairManual);
            }
            else if (ViewUtils.PairFrom == PairFrom.RECENT)
            {
                ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollection.DataCollectionType.COUNT, DataCollection.DataCollectionAction.pairRecent);
            }
            // Counts are written before navigating: the legacy count always, plus one of auto,
            // manual or recent. Any other PairFrom adds nothing.
            ViewUtils.NavigateToTargetView(CentralViewType.StandAlonePairedView);
        }
        /// <summary>
        /// action for room device connection authentication fail
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">event args</param>
        private void smartPairingMgr_RoomDeviceConnectionAuthenticationChanged(object sender, RoomDeviceConnectionAuthenticationEventArgs e)
        {
            // Events for another pairing mode are ignored and leave IsPairing unchanged.
            if (m_smartPairingUIMgr.SmartPairingManager.CurrentSmartPairingMode == e.SmartPairingMode)
            {
                // On success this only clears the busy state; the connected handler does the
                // navigation.
                if (e.AuthenticationStatus != RoomDeviceAuthenticationStatus.Success)
                {
                    ErrorMessage = StringUtils.GetString("PPA_PPCIP_INVALID_PASSWORD");
                }
                IsPairing = false;
            }
        }
        
        /// <summary>
        /// Clear pairing status
        /// </summary>
        public void ClearStatus()
        {
            IsPairing = false;
            ErrorMessage = "";
        }

        /// <summary>
        /// cacel current pair
        /// </summary>
        public void CancelPair()
        {
            LogManager.DebugMethodEnter();
            try
            {
                // Exceptions are logged and dropped, so cancelling never throws to the caller.
                // IsPairing and ErrorMessage are left as they are.
                if (m_smartPairingUIMgr.SmartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnected
                        && m_smartPairingUIMgr.SmartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnecting)
                {
                    m_smartPairingUIMgr.SmartPairingManager.Disconnect();
                }
            }
            catch (Exception e)
            {
                LogManager.Exception(e);
            }
            LogManager.DebugMethodExit();
        }
        #endregion
    }
}
