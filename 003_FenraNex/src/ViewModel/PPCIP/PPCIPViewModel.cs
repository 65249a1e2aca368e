/*
 * Pairs this application with a room device reached by IP address. The address entered into
 * PairIpAddress goes to ConnectPPCIP, or AutoPairForCommandLine, which drops any existing
 * connection, checks that the device is reachable and then either opens PIN entry or calls Connect
 * on the shared smart pairing manager as a Hendrix or legacy device. The outcome comes back
 * through the handlers subscribed in RegisterEvents: success records pair history and data
 * collection counts and opens a paired view, while errors and timeouts clear IsPairing, set
 * ErrorMessage and either go back to the device list or stay on the manual input view. CancelPair
 * and the error handler share m_cancelFlag and a five-second timer, so that exactly one of them
 * finishes the navigation after a user cancel. Setting TriggerInSessionQuery to true separately
 * checks whether the device is in a session and remembers it for EndSession.
 */
using System;
using System.Linq;
using System.Text;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Model.SmartPairing.PPCIP;
using RealPresenceContent.Utilities;
using RealPresenceDesktop.XMLAPI.schema;
using System.Threading.Tasks;
using RealPresenceContent.Model.Hendrix;
using System.Threading;
using System.Net;
using System.Windows.Threading;
using PairHistory = RealPresenceContent.Model.PairHistory;
using DataCollection = RealPresenceContent.Model.DataCollection;
using GsHdxDevice = RealPresenceContent.Model.GsHdxDevice;

namespace RealPresenceContent.ViewModel.PPCIP
{
    /// <summary>
    /// PPCIPViewModel is used to handle smart pairing operations for PPCIP
    /// </summary>
    public class PPCIPViewModel : ViewModelBase
    {
        // timeout timer to cancel pair image
        private Boolean m_cancelFlag;
        /// <summary>
        /// Created anew by each CancelPair call and stopped either by its own tick or by
        /// PPCIP_RoomDeviceConnectErrored, whichever runs first.
        /// </summary>
        private DispatcherTimer m_cancelPairTimeoutTimer;
        #region Properties

        /// <summary>
        /// Backing field written by QueryPanoInSession on a background task and by EndSession after
        /// a successful end-session request.
        /// </summary>
        private bool m_isPanoInSession;
        /// <summary>
        /// Property to  indicate whether the pano is in session
        /// </summary>
        public bool IsPanoInSession
        {
            get
            {
                return this.m_isPanoInSession;
            }
            set
            {
                // Raises the change notification only when the value actually changes, unlike
                // IsPairing and ErrorMessage, which raise it on every assignment.
                if (this.m_isPanoInSession != value)
                {
                    this.m_isPanoInSession = value;
                    OnPropertyChanged("IsPanoInSession");
                }
            }
        }

        /// <summary>
        /// SmartPairingMgr used to connect/disconnect room device by PPCIP
        /// </summary>
        private ISmartPairingUIManager smartPairingUIMgr = SmartPairingUIManager.SharedInstance();

        /// <summary>
        /// Error Message, used to notify the room device connection error or authentication error to UI
        /// </summary>
        private String _errorMessage = String.Empty;

        /// <summary>
        /// Get and Set the device information, store in device list
        /// </summary>
        public DeviceInfo SelectedInfo { get; set; }

        /// <summary>
        /// IP Address, used to connect PPCIP
        /// </summary>
        private String m_pairIpAddress = String.Empty;

        /// <summary>
        /// the Ip address of device which is in session
        /// </summary>
        private string endSessionIp = string.Empty;

        /// <summary>
        /// the hendrix Info of device which is in session
        /// </summary>
        private HendrixInfo endSessionPano;

        /// <summary>
        /// token source for cancel
        /// </summary>
        private CancellationTokenSource m_cancelTokenSource;

        /// <summary>
        /// status of pair
        /// </summary>
        private bool m_isPairing;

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
                // No equality check, so assigning the same value still notifies bindings.
                m_isPairing = value;
                OnPropertyChanged("IsPairing");
            }
        }

        /// <summary>
        ///  Value indicates that whether the pair trigger from input ip address by manual or not
        /// </summary>
        public bool IsPairFromManualInput { get; set; }

        /// <summary>
        /// the pairing information
        /// </summary>
        private string m_pairingInformation;

        /// <summary>
        /// the pairing information
        /// </summary>
        public string PairingInformation
        {
            get
            {
                return m_pairingInformation;
            }

            set
            {
                m_pairingInformation = value;
                OnPropertyChanged("PairingInformation");
            }
        }

        /// <summary>
        /// paire device type
        /// </summary>
        private DataCollection.DataCollectionAction PairedDeviceType { get; set; }

        #endregion
        #region Getter/Setter

        /// <summary>
        /// Text shown for connection and authentication failures; an empty string means no error.
        /// The setter raises a change notification on every assignment.
        /// </summary>
        public String ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }
        public String PairIpAddress
        {
            get
            {
                return m_pairIpAddress;
            }
            set
            {
                // Only a real change of address resets state, so retyping the same address keeps
                // the current error text and session flag.
                if (value != m_pairIpAddress)
                {
                    m_pairIpAddress = value;
                    OnPropertyChanged("PairIpAddress");
                    ErrorMessage = string.Empty;
                    m_pairIpAddress = value;
                    // Clears IsPanoInSession and endSessionIp, so session state found for the
                    // previous address is not shown for the new one.
                    TriggerInSessionQuery = false;
                }

            }
        }

        /// <summary>
        /// Write-only switch. Writing true queries the device on a new task; writing false resets
        /// the in-session state synchronously.
        /// </summary>
        public bool TriggerInSessionQuery
        {
            set
            {
                if (value)
                {
                    // The lambda reads PairIpAddress when the task runs, not when the property is
                    // set, so a quick edit in between changes which address is queried.
                    new Task(() =>
                        {
                            QueryPanoInSession(PairIpAddress);
                        }).Start();
                }
                else
                {
                    // Forgets the remembered session target so a later query starts from a clean
                    // state.
                    IsPanoInSession = false;
                    endSessionIp = string.Empty;
                }
                OnPropertyChanged("TriggerInSessionQuery");
            }
        }
        #endregion
        #region Commands/Method
        /// <summary>
        /// PPCIPViewModel construtor
        /// </summary>
        public PPCIPViewModel()
        {
            // Picks up a connection already in progress on the shared manager, so a newly created
            // view model starts in the pairing state when one is running.
            IsPairing = smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentConnectionStatus == RoomDeviceConnectionStatus.Connecting;
        }

        /// <summary>
        /// Remove all events registered
        /// </summary>
        public void UnregisterEvents()
        {
            // Removing a handler that was never added is a no-op for C# events, which lets
            // RegisterEvents call this first without checking.
            smartPairingUIMgr.RoomDeviceConnectTimeout -= smartPairingUIMgr_RoomDeviceConnectTimeout;
            smartPairingUIMgr.RoomDeviceConnecting -= smartPairingUIMgr_RoomDeviceConnecting;
            smartPairingUIMgr.RoomDeviceConnected -= smartPairingMgr_RoomDeviceConnected;
            smartPairingUIMgr.RoomDeviceConnectionAuthenticationChanged -= smartPairingMgr_RoomDeviceConnectionAuthenticationChanged;
            smartPairingUIMgr.SmartPairingManager.PPCIP.RoomDeviceConnectErrored -= PPCIP_RoomDeviceConnectErrored;
        }

        /// <summary>
        /// Regitser events for binding status
        /// </summary>
        public void RegisterEvents()
        {
            // Unsubscribing first keeps each handler attached once, so repeated RegisterEvents
            // calls do not make a handler run several times per event.
            UnregisterEvents();
            //Subscribe connect timeout event
            smartPairingUIMgr.RoomDeviceConnectTimeout += new EventHandler(smartPairingUIMgr_RoomDeviceConnectTimeout);
            smartPairingUIMgr.RoomDeviceConnecting += new EventHandler(smartPairingUIMgr_RoomDeviceConnecting);
            //Subscribe connect connected event
            smartPairingUIMgr.RoomDeviceConnected += new EventHandler(smartPairingMgr_RoomDeviceConnected);
            //Subscribe authentication event
            smartPairingUIMgr.RoomDeviceConnectionAuthenticationChanged += new EventHandler<RoomDeviceConnectionAuthenticationEventArgs>(smartPairingMgr_RoomDeviceConnectionAuthenticationChanged);
            // The error event comes from the PPCIP object of the pairing manager rather than from
            // the UI manager like the other events.
            smartPairingUIMgr.SmartPairingManager.PPCIP.RoomDeviceConnectErrored += PPCIP_RoomDeviceConnectErrored;
        }

        /// <summary>
        /// The action for connect timeout
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event arguments</param>
        private void smartPairingUIMgr_RoomDeviceConnectTimeout(object sender, EventArgs e)
        {
            // Acts only if the timeout hit while still connecting; a timeout reported in any other
            // state is ignored.
            if (smartPairingUIMgr.SmartPairingManager.LastConnectionStatus == RoomDeviceConnectionStatus.Connecting)
            {
                IsPairing = false;
                ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
                // Manual input keeps the user on the input view with ErrorMessage shown; any other
                // source goes back and passes the message to the device list.
                if (!IsPairFromManualInput)
                {
                    ViewUtils.MoveBackView();
                    ViewUtils.NotifyErrorToDeviceListView(ErrorMessage);
                }

            }
           
        }
        /// <summary>
        /// The action for connecting status
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event arguments</param>
        private void smartPairingUIMgr_RoomDeviceConnecting(object sender, EventArgs e)
        {
            // A new connection attempt clears the text left over from an earlier failure.
            ErrorMessage = string.Empty;

        }

        /// <summary>
        /// the event handler for general pair erroring
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">core error info</param>
        void PPCIP_RoomDeviceConnectErrored(object sender, RoomDeviceConnectErrorEventArgs e)
        {
            try
            {
                LogManager.DebugMethodEnter();
                LogManager.Debug("Pair errored, error is {0}", e.Error.ToString());

                // Cleared first so the UI leaves the busy state even if later steps throw.
                IsPairing = false;
                LogManager.Debug("Set pairing to false");

                // An error arriving within five seconds of CancelPair stops the timer, so its tick
                // handler does not navigate a second time.
                if (m_cancelPairTimeoutTimer != null && m_cancelPairTimeoutTimer.IsEnabled)
                {
                    m_cancelPairTimeoutTimer.Stop();
                }
                LogManager.Debug("Stop cancel pair timer, cancel flag is {0}", m_cancelFlag.ToString());

                // check type
                if (!m_cancelFlag)
                {
                    // Only a failure the user did not cancel replaces ErrorMessage with the text
                    // for the error code; after a cancel the existing message is kept.
                    UpdateErrorMessage(e.Error);
                    LogManager.Debug("PPCIP_RoomDeviceConnectErrored:: Not canceled by the user");
                }
                // Snapshot of the message before the view changes below, used both for the device
                // list notice and to restore the manual view's text.
                string messageToNotify = ErrorMessage;
                LogManager.Debug("Set up error message, pair from manual : {0}", IsPairFromManualInput);

                // pop failed window
                if (!IsPairFromManualInput)
                {
                    // Goes back from the pairing view; the error notice is sent only when the user
                    // did not cancel.
                    ViewUtils.MoveBackView();
                    if (!m_cancelFlag)
                    {
                        ViewUtils.NotifyErrorToDeviceListView(messageToNotify);
                    }
                }
                else
                {
                    // Re-initialises the manual PPCIP input view before its error text is
                    // restored.
                    ViewUtils.InitializePpcipView(true, null);
                    if (!m_cancelFlag)
                    {
                        // Writes the snapshot back after the view has been re-initialised.
                        ErrorMessage = messageToNotify;
                    }

                    // Covers the case where the text is still empty, for example after a user
                    // cancel, so the manual view still shows a message derived from the error
                    // code.
                    if (string.IsNullOrEmpty(ErrorMessage))
                    {
                        UpdateErrorMessage(e.Error);
                    }
                }
                // The flag is also cleared in finally so the catch path resets it as well; the
                // next pair attempt starts uncancelled.
                m_cancelFlag = false;
            }
            catch
            {
                // Any exception in the steps above falls back to the device list with the generic
                // connection failure text.
                ViewUtils.NavigateToTargetView(CentralViewType.DeviceListView);
                ViewUtils.NotifyErrorToDeviceListView(StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED"));
            }
            finally
            {
                m_cancelFlag = false;
            }
           
            // Runs after try/catch/finally, so the exit log is written on both paths.
            LogManager.DebugMethodExit();
        }

        /// <summary>
        /// update error message base on PPCIPError
        /// </summary>
        /// <param name="reason">the deny reason</param>
        private void UpdateErrorMessage(PPCIPError reason)
        {
            // Maps each known PPCIPError to a resource string; an unlisted code yields an empty
            // string and so clears any previous message.
            string errorInfo = "";
            //define error message
            if (reason == PPCIPError.tmodernerrConnection)
            {
                errorInfo = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
            }
            else if (reason == PPCIPError.tmodernerrFarEndBusy)
            {
                errorInfo = StringUtils.GetString("PPA_PPCIP_FAREND_BUSY");
            }
            else if (reason == PPCIPError.tmodernerrIncorrectVersion)
            {
                errorInfo = StringUtils.GetString("PPA_PPCIP_INCORRECT_VERSION");
            }
            else if (reason == PPCIPError.tmodernerrInvalidPassword)
            {
                errorInfo = StringUtils.GetString("PPA_PPCIP_INVALID_PASSWORD");
            }
            else if (reason == PPCIPError.tmodernerrUnknown)
            {
                errorInfo = StringUtils.GetString("PPA_PPCIP_UNKNOWN");
            }
            else
            {
                errorInfo = "";
            }
            // Also clears IsPairing, so each caller of this method ends the busy state.
            IsPairing = false;
            ErrorMessage = errorInfo;
        }

        /// <summary>
        /// pairing connected successfully handler
        /// </summary>
        /// <param name="sender">the event sender</param>
        /// <param name="e">event args</param>
        private void smartPairingMgr_RoomDeviceConnected(object sender, EventArgs e)
        {
            try
            {
                // Pair history is written only for address-based pairing; with no address only the
                // counts and navigation below happen.
                if (!string.IsNullOrEmpty(PairIpAddress))
                {                  
                    // The connected item is named after the room, falling back to the IP address
                    // when the room name is empty.
                    SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = SelectedInfo.RoomName;
                    if (string.IsNullOrEmpty(SelectedInfo.RoomName))
                    {
                        SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = PairIpAddress;
                    }
                    // Stores the room name in both name fields of the history entry, together with
                    // the IP address and the current time.
                    ModuleContext.Instance.HistoryPairManager.UpdatePairInfo(new PairHistory.PairHistoryInfo(SelectedInfo.RoomName,
                         SelectedInfo.RoomName, PairIpAddress, DateTime.Now));
                }

                // data collection

                // count (hendrix/legacy)  
                ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollection.DataCollectionType.COUNT, PairedDeviceType);
                // count (auto/manual/recent) 
                if (ViewUtils.PairFrom == PairFrom.AUTO)
                {
                    // One extra count per source: auto, manual or recent pairing, taken from
                    // ViewUtils.PairFrom; any other value adds no source count.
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
                // signin-pair
                if (SelectedInfo != null && SelectedInfo.IsServiceEnable)
                {
                    // A device with its service enabled opens the signed-in paired view; any other
                    // case, including a null SelectedInfo, opens the standalone paired view.
                    ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairedView);
                }
                //standalone-pair
                else
                {
                    ViewUtils.NavigateToTargetView(CentralViewType.StandAlonePairedView);
                }
                // Detaching after success stops later events from the shared manager from reaching
                // this view model.
                UnregisterEvents();
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// action for room device connection authentication
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">event args</param>
        private void smartPairingMgr_RoomDeviceConnectionAuthenticationChanged(object sender, RoomDeviceConnectionAuthenticationEventArgs e)
        {
            // The device asked for credentials, so the password view opens with the address, the
            // selected device and the manual-input flag.
            ViewUtils.NavigateToTargetView(CentralViewType.PasswordView, PairIpAddress);
            ViewUtils.InitializePassWordView(SelectedInfo, IsPairFromManualInput);
        }
        
        /// <summary>
        /// begin connect PPCIP
        /// </summary>
        public void ConnectPPCIP()
        {
            // Pair start time is recorded for data collection before any connection work begins.
            ModuleContext.Instance.DataCollectionInfoManager.localPairStartTime = DateTime.Now;
            LogManager.DebugMethodEnter();
            try
            {
                IsPairing = true;
                PairingInformation = StringUtils.GetString("PPA_PARING_CONNECTING_INFORMATION");
                ErrorMessage = string.Empty;
                // Any existing connection is torn down first unless it is already disconnected or
                // disconnecting.
                if (smartPairingUIMgr.SmartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnected
                                     && smartPairingUIMgr.SmartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnecting)
                {
                    smartPairingUIMgr.SmartPairingManager.Disconnect();
                }

                // StartPair returns at once; the result arrives later through the events or
                // through its own unreachable branch, so the catch below only sees synchronous
                // exceptions.
                StartPair(PairIpAddress);
            }
            catch (Exception e)
            {
                LogManager.Exception(e);
                IsPairing = false;
                ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
            }
            LogManager.DebugMethodExit();
        }

       /// <summary>
       /// query pano 'in-session' from hendrix interface
       /// </summary>
       /// <param name="targetIpOrName">the ip address of the device</param>
        private void QueryPanoInSession(string targetIpOrName)
        {
            // query if device is inSession, only valid IP address support
            IsPanoInSession = false;
            // Only a literal IPv4 address is queried; a host name leaves IsPanoInSession false and
            // the remembered session target unchanged.
            if (Util.IsValidIpv4Address(targetIpOrName))
            {
                HendrixInfo info = ModuleContext.Instance.HendrixManager.GetHendrixInfo(targetIpOrName);
                // A null result means the device gave no Hendrix information, so nothing is
                // remembered for EndSession.
                if(info!=null)
                {
                    IsPanoInSession = info.Data.inSession;
                    endSessionPano = info;
                    endSessionIp = targetIpOrName;
                }
            }
        }

        /// <summary>
        /// start pair
        /// </summary>
        /// <param name="deviceIp">the ip address of the device</param>
        private void StartPair(string deviceIp)
        {
            // start a new timeout token
            m_cancelTokenSource = new CancellationTokenSource();
            // Captured in a local so that a later StartPair, which replaces m_cancelTokenSource,
            // cannot affect this task's token.
            CancellationToken cancelToken = m_cancelTokenSource.Token;
            // try to connect device
            SelectedInfo = null;
            // Passing the token means a cancel before the task starts skips it entirely; once it
            // is running the token is checked only once, further down.
            Task.Factory.StartNew(() =>
            {
                // Ping PPCIP device, if can reach, then allow to connect
                if (Util.IsTargetAlive(deviceIp))
                {
                    // check if hendrix
                    HendrixInfo info = ModuleContext.Instance.HendrixManager.GetHendrixInfo(deviceIp);
                    // Checked after the reachability probe and the Hendrix query, so a cancel
                    // during those calls stops the task before any navigation or Connect.
                    if (cancelToken.IsCancellationRequested)
                    {
                        return;
                    } 
                    // at here the room device is reachable
                    if (info != null)
                    {
                        // hendrix
                        SelectedInfo = new DeviceInfo(info);
                        // A PIN-protected Hendrix device goes to PIN entry instead of connecting
                        // here; the connection is then made from that view.
                        if (info.Data.pinRequired)
                        {
                            ViewUtils.NavigateToTargetView(CentralViewType.PinCodeView);
                            ViewUtils.InitializePinCodeView(new DeviceInfo(info), IsPairFromManualInput, false);
                        }
                        else
                        {
                            // Default username RPD-WIN           
                            string userName = ModuleContext.Instance.HendrixManager.GetUserNameForPair();
                            // Hendrix devices without a PIN connect with the user name from
                            // HendrixManager and an empty password.
                            smartPairingUIMgr.SmartPairingManager.Connect(userName, "", deviceIp, GsHdxDevice.DEVICE_TYPE.HENDRIX);
                        }
                        // Remembered so that the connected handler counts this pair as Hendrix;
                        // the legacy branch sets pairLegacy instead.
                        PairedDeviceType = DataCollection.DataCollectionAction.pairHendrix;
                      
                    }
                    else
                    {
                        // legacy device
                        string deviceName = ModuleContext.Instance.GsHdxDeviceManager.GetSystemName(deviceIp);
                        // With no system name reported, the device is shown under its IP address,
                        // for example 10.0.0.5.
                        if (String.IsNullOrEmpty(deviceName))
                        {
                            deviceName = deviceIp;
                        }
                        SelectedInfo = new DeviceInfo(deviceName, deviceIp, GsHdxDevice.DEVICE_TYPE.LEGACY);
                        // pair without password
                        smartPairingUIMgr.SmartPairingManager.Connect("RPD-WIN", "", deviceIp, GsHdxDevice.DEVICE_TYPE.LEGACY);
                        // Legacy devices are connected with a fixed user name and an empty
                        // password.
                        PairedDeviceType = DataCollection.DataCollectionAction.pairLegacy;
                    }
                }
                else
                {
                    // An unreachable device fails at once, with no event from the pairing manager.
                    IsPairing = false;
                    ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
                    // pop failed window
                    if (!IsPairFromManualInput)
                    {
                        ViewUtils.MoveBackView();
                        ViewUtils.NotifyErrorToDeviceListView(StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED"));
                    }
                }

            }, m_cancelTokenSource.Token);
        }

        /// <summary>
        /// end session by specified password
        /// </summary>
        public void EndSession()
        {
            // Tells the PIN view that the PIN is for ending a session rather than for pairing.
            bool isEndSession = true;
            // Uses the device found by the last QueryPanoInSession; a PIN-protected device ends
            // its session through the PIN view.
            if (endSessionPano.pinRequired)
            {
               ViewUtils.NavigateToTargetView(CentralViewType.PinCodeView);
               ViewUtils.InitializePinCodeView(endSessionPano, true, isEndSession);
            }
            else
            {
                
                // Initial value only; EndSession sets the real status through its out parameter.
                HttpStatusCode statusCode = HttpStatusCode.OK;
               ModuleContext.Instance.HendrixManager.EndSession(endSessionPano.IpAddress, string.Empty,out statusCode);
                // Both 200 OK and 204 No Content count as success and clear the in-session flags.
                if (statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.NoContent)
                {
                  
                    endSessionPano.Data.inSession = false;
                    IsPanoInSession = false;
                }
            }
        }

        /// <summary>
        /// Clear status of the pair route
        /// </summary>
       public void ClearStatus()
       {
           // Resetting PairIpAddress through its setter also clears the in-session state when the
           // address was not already empty.
           IsPairing = false;
           ErrorMessage = "";
           PairIpAddress = string.Empty;
       }

        /// <summary>
       /// cancel current pair
       /// </summary>
        public void CancelPair()
        {
            LogManager.DebugMethodEnter();
            try
            {
                // clear connection status
                m_cancelFlag = true;
                // create timeout timer
                m_cancelPairTimeoutTimer = new DispatcherTimer();
                // The device list or manual view is restored after five seconds even if no error
                // event follows the cancel.
                m_cancelPairTimeoutTimer.Interval = TimeSpan.FromSeconds(5);
                // Runs only if PPCIP_RoomDeviceConnectErrored has not stopped the timer first.
                m_cancelPairTimeoutTimer.Tick += (s, e) =>
                {
                    (s as DispatcherTimer).Stop();
                    // Mirrors the error handler: manual input stays on a reset input view with no
                    // error, while other sources go back.
                    if (!IsPairFromManualInput)
                    {
                        ViewUtils.MoveBackView();
                    }
                    else
                    {
                        IsPairing = false;
                        ErrorMessage = string.Empty;
                        ViewUtils.InitializePpcipView(true, null);
                    }
                    // Ends the cancel window so a later failure is reported normally.
                    m_cancelFlag = false;
                    LogManager.Debug("PPCIPViewModule::Cancel pair timeout");
                };
                // Null until the first StartPair, so a cancel before any pairing only cancels the
                // manager's connect.
                if (m_cancelTokenSource != null)
                {
                    m_cancelTokenSource.Cancel();
                }
                // cancel current connection process
                smartPairingUIMgr.SmartPairingManager.CancelConnect();
                // Started after CancelConnect so the five seconds count from when the connection
                // was asked to stop.
                m_cancelPairTimeoutTimer.Start();
            }
            catch (Exception e)
            {
                LogManager.Exception(e);
            }

            LogManager.DebugMethodExit();
        }


        /// <summary>
        /// Runs the same reachability check and Hendrix/legacy branching as StartPair, but
        /// synchronously on the caller's thread, without a cancellation token and without
        /// navigating on failure.
        /// </summary>
        public void AutoPairForCommandLine(string deviceIp, string password)
        {
            try
            {
                // The setter clears ErrorMessage and the in-session state when the address
                // changes.
                PairIpAddress = deviceIp;

                IsPairing = true;
                ErrorMessage = "";
                // prepare pair
                if (smartPairingUIMgr.SmartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnected
                                     && smartPairingUIMgr.SmartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnecting)
                {
                    smartPairingUIMgr.SmartPairingManager.Disconnect();
                }

                // Ping PPCIP device, if can reach, then allow to connect
                if (Util.IsTargetAlive(deviceIp))
                {
                    // check if hendrix
                    HendrixInfo info = ModuleContext.Instance.HendrixManager.GetHendrixInfo(deviceIp);
                    // at here the room device is reachable
                    if (info != null)
                    {
                        // hendrix
                        SelectedInfo = new DeviceInfo(info);
                        if (info.Data.pinRequired)
                        {
                            ViewUtils.NavigateToTargetView(CentralViewType.PinCodeView);
                            ViewUtils.InitializePinCodeView(new DeviceInfo(info), IsPairFromManualInput, false);
                        }
                        else
                        {
                            // Default username RPD-WIN           
                            string userName = ModuleContext.Instance.HendrixManager.GetUserNameForPair();
                            smartPairingUIMgr.SmartPairingManager.Connect(userName, "", deviceIp, GsHdxDevice.DEVICE_TYPE.HENDRIX);
                        }
                    }
                    else
                    {
                        // legacy device
                        SelectedInfo = new DeviceInfo(deviceIp, deviceIp, GsHdxDevice.DEVICE_TYPE.LEGACY);
                        // pair without password
                        smartPairingUIMgr.SmartPairingManager.Connect("RPD-WIN", "", deviceIp, GsHdxDevice.DEVICE_TYPE.LEGACY);

                    }
                }
                else
                {
                    // Only the view model state records the failure; no navigation or device list
                    // notice happens here.
                    IsPairing = false;
                    ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and reported as a connection failure rather than
                // rethrown.
                LogManager.Exception(e);
                IsPairing = false;
                ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
            }

        }
        #endregion
    }
}
