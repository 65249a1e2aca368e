/*
 * Pairs the desktop client with a room device and turns the outcome into view navigation.
 * StartPair picks a route from the device's runtime type (Hendrix, legacy, USB, or a bare address)
 * and runs it on a background task. Legacy and standalone Hendrix pairing finish synchronously and
 * raise the private PairCompleteEvent themselves. USB and cloud Hendrix pairing subscribe to
 * LocalPairManager and PholioManager events and raise it from those handlers.
 * PairingViewModel_PairCompleteEvent is the one place that navigates forward, records counts or
 * opens password/PIN entry, while CancelPair and ResetPair tear down subscriptions and pending
 * connects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Threading;

using XMLAPI = RealPresenceDesktop.XMLAPI;
using RealPresenceContent.Utilities;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.ViewModel.SignInMode;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Model;
using RealPresenceContent.Model.GsHdxDevice;
using RealPresenceContent.Model.Pholio;
using System.Threading;
using RealPresenceContent.Model.Pholio.JsonData;
using System.Net;
using RealPresenceContent.Model.DataCollection;
using RealPresenceContent.Model.PairHistory;


namespace RealPresenceContent.ViewModel.SignInMode
{
    /// <summary>
    /// View model behind the pairing-in-progress screen; several fields below carry state between
    /// the background pairing task, the manager event handlers and the cancel timer.
    /// </summary>
    public class PairingViewModel : ViewModelBase
    {
        #region Properties

        private string m_pairingInformation;
        /// <summary>
        /// Bound status text; StartPair sets it to the connecting message before any pairing work
        /// is scheduled.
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
        /// Created anew by each StartPair; CancelPair and ResetPair cancel it, and
        /// ProcessCloudPairTask uses its token to stop waiting on the cloud sub-task.
        /// </summary>
        private CancellationTokenSource m_cancelTokenSource = null;

        /// <summary>
        /// Set by CancelPair; while true, the next completion is treated as the end of a cancel
        /// (stop timer, move back) rather than as a normal result. It is cleared by that completion
        /// or by the timer tick.
        /// </summary>
        private bool m_CancelPairFlag = false;

        /// <summary>
        /// Created by CancelPair as a 5 second fallback that moves back if no completion arrives;
        /// the unreachable-device branches of StartPair stop it so that only one move-back happens.
        /// </summary>
        private DispatcherTimer cancelTimeoutTimer = null;
        #endregion Properties

        #region Public Functions

        /// <summary>
        /// Once-only guard for moving back from this view within one attempt: StartPair clears it,
        /// and whichever path moves back first sets it, so later paths skip MoveBackLastView.
        /// </summary>
        public bool moveToTheViewPrePairingView = false;
        /// <summary>
        /// Resolves the location's master device to an IPv4 address and reuses the HendrixInfo that
        /// HendrixManager already knows for that address, attaching the cloud location. If none is
        /// known, a new one is built from the address and location. Either way, pairing then
        /// continues through the BaseDeviceInfo overload, and a non-null CloudLocation steers
        /// PairHendrix to the cloud route.
        /// </summary>
        public void StartPair(Location targetLocation)
        {
            string ip = ModuleContext.Instance.PholioManager.GetIpv4Address(targetLocation.masterDeviceId);
            HendrixInfo hendrix = ModuleContext.Instance.HendrixManager.GetHendrixInfo(ip);
            if (hendrix != null)
            {
                hendrix.CloudLocation = targetLocation;
                // A PIN left over from an earlier attempt is cleared so it is not sent with this
                // pairing.
                hendrix.PinCode = string.Empty;
            }
            else
            {
                hendrix = new HendrixInfo(ip, targetLocation);
            }
            StartPair(hendrix);
        }

        /// <summary>
        /// Returns as soon as the work is scheduled; the outcome reaches the UI only through
        /// PairCompleteEvent or through direct MoveBackLastView calls on unreachable or BadGateway
        /// targets.
        /// </summary>
        public void StartPair(BaseDeviceInfo targetDevice)
        {
            moveToTheViewPrePairingView = false;
            LogManager.DebugMethodEnter();

            try
            {
                // Removing before adding keeps exactly one subscription however many times
                // StartPair runs; without it the handler would navigate once per extra
                // subscription.
                PairCompleteEvent -= PairingViewModel_PairCompleteEvent;
                PairCompleteEvent += PairingViewModel_PairCompleteEvent;

                PairingInformation = StringUtils.GetString("PPA_PARING_CONNECTING_INFORMATION");
                // The error text and the guard flag are reset per attempt so a message from a
                // previous attempt is not shown again.
                m_errorMessage = string.Empty;
                m_cancelTokenSource = new CancellationTokenSource();
                CancellationToken cancelToken = m_cancelTokenSource.Token;
                XMLAPI.schema.PPCIPError pairResult = XMLAPI.schema.PPCIPError.APP_ERR_GENERIC;

                // The token only keeps the task from starting if it is cancelled before it runs; a
                // branch already running is not interrupted by it.
                Task.Factory.StartNew(() =>
                {
                    // Hendrix devices are paired without a reachability probe, while the legacy
                    // and unknown branches check Util.IsTargetAlive first and move back with a
                    // connection-failed message if the address does not answer.
                    if (targetDevice is HendrixInfo)
                    {
                        HendrixInfo hendrixDevice = targetDevice as HendrixInfo;
                        pairResult = PairHendrix(hendrixDevice);
                        return;
                    }
                    else if (targetDevice is LegacyDeviceInfo)
                    {
                        if(Util.IsTargetAlive(targetDevice.IpAddress))
                        {
                            LegacyDeviceInfo legacyDevice = targetDevice as LegacyDeviceInfo;
                            pairResult = PairLegacyDevice(legacyDevice);
                            return;
                        }
                        else
                        { 
                            // Stopping a pending cancel timer keeps its tick from causing a second
                            // move-back after this one.
                            if (cancelTimeoutTimer != null)
                            {
                               cancelTimeoutTimer.Stop();
                            }
                            if (moveToTheViewPrePairingView == false)
                            {
                                moveToTheViewPrePairingView = true;
                                m_errorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
                                ViewUtils.MoveBackLastView(m_errorMessage);
                            }
                        }
                    }
                    else if (targetDevice is USBDeviceInfo)
                    {
					    // USB pairing is not probed by IP; its result arrives asynchronously
					    // through LocalPairManager_PairCompletedEvent.
					    LogManager.Debug("PairingViewModel:targetDevice is USB Device");
                        USBDeviceInfo usbDevice = targetDevice as USBDeviceInfo;
                        pairResult = PairUSBDevice(usbDevice);
                        return;
                    }
                    else
                    {
                        // For a plain address, PairUnknownDevice decides between Hendrix and
                        // legacy pairing by whether HendrixManager recognises the address.
                        if(Util.IsTargetAlive(targetDevice.IpAddress))
                        {
                            pairResult = PairUnknownDevice(targetDevice.IpAddress);
                            return;
                        }
                        else
                        {
                            if (cancelTimeoutTimer != null)
                            {
                                cancelTimeoutTimer.Stop();
                            }
                            if(moveToTheViewPrePairingView == false)
                            {
                                moveToTheViewPrePairingView = true;
                                m_errorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
                                ViewUtils.MoveBackLastView(m_errorMessage);
                            }
                        }
                    }
                }, cancelToken);
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            LogManager.DebugMethodExit();
        }

        /// <summary>
        /// Full teardown without navigation: cancels the token, detaches the completion handler and
        /// both manager subscriptions, and cancels pending local and cloud connects. The event
        /// handlers call it only after raising their failure, so the failure is still delivered
        /// before the handler is detached.
        /// </summary>
        public void ResetPair()
        {
            LogManager.DebugMethodEnter();

            try
            {
                m_cancelTokenSource.Cancel();
                PairCompleteEvent -= PairingViewModel_PairCompleteEvent;
                UnRegisterPairStatusChangedEvent();
                SmartPairingManager.SharedInstance().CancelConnect();
                ModuleContext.Instance.PholioManager.CalcelPairing();
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            LogManager.DebugMethodExit();
        }

        /// <summary>
        /// User-initiated cancel. It does the same teardown as ResetPair but keeps
        /// PairCompleteEvent attached, so a completion that still arrives moves back through the
        /// handler's cancel branch. The timer moves back after 5 seconds if no completion comes.
        /// </summary>
        public void CancelPair()
        {
            LogManager.DebugMethodEnter();

            try
            {
                cancelTimeoutTimer = new DispatcherTimer();
                cancelTimeoutTimer.Interval = TimeSpan.FromSeconds(5);
                // One-shot tick: it stops itself, detaches the handler so a late completion is
                // ignored, moves back unless another path already did, and clears the cancel flag.
                cancelTimeoutTimer.Tick += (s, e) =>
                {
                    (s as DispatcherTimer).Stop();
                    PairCompleteEvent -= PairingViewModel_PairCompleteEvent;
                    LogManager.Debug("cancelTimeoutTimer tick, move back");
                    if (moveToTheViewPrePairingView == false)
                    {
                        moveToTheViewPrePairingView = true;
                        ViewUtils.MoveBackLastView(string.Empty);
                    }
                    m_CancelPairFlag = false;
                };
                m_cancelTokenSource.Cancel();
                UnRegisterPairStatusChangedEvent();
                SmartPairingManager.SharedInstance().CancelConnect();
                ModuleContext.Instance.PholioManager.CalcelPairing();
                // Set only after the cancel calls and just before the timer starts; the flag marks
                // the next PairCompleteEvent as the answer to this cancel.
                m_CancelPairFlag = true;
                cancelTimeoutTimer.Start();
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            LogManager.DebugMethodExit();
        }

        #endregion Public Functions

        #region Events

        /// <summary>
        /// Private event whose only subscriber is PairingViewModel_PairCompleteEvent, added by
        /// StartPair; RaisePairCompleteEvent is the only place it fires.
        /// </summary>
        private event EventHandler<PairCompleteEventArgs> PairCompleteEvent;

        /// <summary>
        /// Decision point for every pairing outcome. If a cancel is pending, it moves back and
        /// stops there unless the result is APP_ERR_OK, in which case it also goes on to the paired
        /// view. Otherwise, APP_ERR_OK navigates to a paired view and records counts, and
        /// CONSUMER_BUSY moves back with the busy text. A PIN/password failure opens the matching
        /// entry view, and any other error moves back with its message.
        /// </summary>
        private void PairingViewModel_PairCompleteEvent(object sender, PairCompleteEventArgs e)
        {
            // Manager subscriptions are dropped first so no further local or cloud status change
            // can raise a second completion for this attempt.
            UnRegisterPairStatusChangedEvent();

            if (m_CancelPairFlag)
            {
                if (cancelTimeoutTimer != null && cancelTimeoutTimer.IsEnabled)
                {
                    cancelTimeoutTimer.Stop();
                }
                PairCompleteEvent -= PairingViewModel_PairCompleteEvent;
                LogManager.Debug("Pair canceled successfully, move back");
                ViewUtils.MoveBackLastView(string.Empty);
                m_CancelPairFlag = false;
                // Example: the cancel completes with APP_ERR_CONNECTION_FAILED; after the
                // move-back it returns here, so the failure branches below never run.
                if (e.Error != XMLAPI.schema.PPCIPError.APP_ERR_OK)
                {
                    return;
                }
            }

            if (e.Error == XMLAPI.schema.PPCIPError.APP_ERR_OK)
            {
                SharingManager.Instance.SetLayoutControlVisibleState();
                if (m_currentPairHendrix != null)
                {
                    // Only Hendrix paths leave m_currentPairHendrix set; the legacy, USB and
                    // unknown-device paths clear it, so their display name set earlier is kept.
                    SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = m_currentPairHendrix.Name;
                }
                // IsInCloud true with a USB connect item still goes to the standalone view; other
                // cloud pairings go to the sign-in-mode paired view and show the Hendrix name on
                // its toolbar.
                if (e.IsInCloud == true)
                {
                    if (SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceType == DEVICE_TYPE.USB)
                    {
                        ViewUtils.NavigateToTargetView(CentralViewType.StandAlonePairedView, null);
                    }
                    else
                    {
                        ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairedView, null);
                        if (m_currentPairHendrix != null)
                        {
                            ViewUtils.WPFWindow().SignInModePairedView.PairToolBar.CloudLocationName = m_currentPairHendrix.Name;
                        }
                    }
                }
                else
                {
                    ViewUtils.NavigateToTargetView(CentralViewType.StandAlonePairedView, null);
                }

                // Two independent counts are recorded: one for how the pairing was started and one
                // for the device kind. A null device, as the USB path reports, adds no device-kind
                // count.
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

                if (e.Device is LegacyDeviceInfo)
                {
                    ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairLegacy);
                }
                else if (e.Device is HendrixInfo)
                {
                    ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairHendrix);
                }
            }
            else if (e.Error == XMLAPI.schema.PPCIPError.APP_ERR_CONSUMER_BUSY)
            { 
                // The PIN is cleared so that a retry after a busy far end starts without it.
                if (e.Device is HendrixInfo)
                {
                    ((HendrixInfo)e.Device).PinCode = string.Empty;
                }

                ViewUtils.MoveBackLastView(GetErrorMessage(e.Error));
            }
            else if ((e.Error == XMLAPI.schema.PPCIPError.APP_ERR_INVALID_PASSWORD)
                        || (PholioManager.Instance.CurrentPairStatus == CLOUD_PAIR_STATUS.UNPAIRED
                            && (m_cloudPairResult == PholioError.LOCATION_INVALID_PIN || m_cloudPairResult == PholioError.LOCATION_REQUIRE_PIN)))
            {
                // This branch is also taken without a local password error, when the cloud status
                // is UNPAIRED and the last cloud StartPair result in m_cloudPairResult was an
                // invalid or missing PIN. That field is only written by PairCloudHendrixDevice, so
                // it holds the result of the most recent cloud attempt.
                if (e.Device is LegacyDeviceInfo)
                {
                    ViewUtils.NavigateToTargetView(CentralViewType.SignInModePasswordView, null);
                    ViewUtils.InitializeSignInModePasswordView(e.Device as LegacyDeviceInfo);
                }
                else if (e.Device is HendrixInfo)
                {
                    ViewUtils.NavigateToTargetView(CentralViewType.SignInModePinCodeView, null);
                    ViewUtils.InitializeSignInModePinCodeView(e.Device as HendrixInfo);
                }
            }
            else
            {
                // Hendrix failures always move back, without the guard. USB failures move back
                // only on a connection failure, so other USB errors leave this view in place. All
                // remaining devices move back once, through the guard.
                if (e.Device is HendrixInfo)
                {
                    ((HendrixInfo)e.Device).PinCode = string.Empty;

                    ViewUtils.MoveBackLastView(GetErrorMessage(e.Error));
                }
                else if(SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceType == DEVICE_TYPE.USB)
                {
                    if (e.Error == XMLAPI.schema.PPCIPError.APP_ERR_CONNECTION_FAILED)
                    {
                        moveToTheViewPrePairingView = true;
                        ViewUtils.MoveBackLastView(GetErrorMessage(e.Error));
                    }
                }
                else
                {
                    if (moveToTheViewPrePairingView == false)
                    {
                        moveToTheViewPrePairingView = true;
                        ViewUtils.MoveBackLastView(GetErrorMessage(e.Error));
                    }
                }
            }
        }

        #endregion Events

        #region Pair Function

        /// <summary>
        /// Clears m_currentPairHendrix, then pairs as Hendrix if HendrixManager returns info for
        /// the address. If the last HTTP answer was BadGateway, it moves back itself and returns
        /// without raising PairCompleteEvent. Otherwise it tries legacy pairing with no password.
        /// An exception is logged, and APP_ERR_GENERIC is returned.
        /// </summary>
        public XMLAPI.schema.PPCIPError PairUnknownDevice(string ipAddress)
        {
            LogManager.DebugMethodEnter();
            m_currentPairHendrix = null;

            XMLAPI.schema.PPCIPError pairResult = XMLAPI.schema.PPCIPError.APP_ERR_GENERIC;
            try
            {
                HendrixInfo hendrix = ModuleContext.Instance.HendrixManager.GetHendrixInfo(ipAddress);
                if (hendrix != null)
                {
                    pairResult = PairHendrix(hendrix);
                }
                else
                {
                    if (ModuleContext.Instance.HendrixManager.LastHttpErrCode == HttpStatusCode.BadGateway)
                    {
                        ViewUtils.MoveBackLastView(GetErrorMessage(XMLAPI.schema.PPCIPError.APP_ERR_CONNECTION_FAILED));
                        return XMLAPI.schema.PPCIPError.APP_ERR_CONNECTION_FAILED;
                    }
                    pairResult = PairLegacyDevice(new LegacyDeviceInfo(ipAddress));
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            LogManager.DebugMethodExit();

            return pairResult;
        }

        /// <summary>
        /// Synchronous legacy pairing that always raises PairCompleteEvent with isInCloud false,
        /// whatever the result. It uses the name reported by GsHdxDeviceManager when there is one,
        /// a fixed client name and the device's stored password.
        /// </summary>
        private XMLAPI.schema.PPCIPError PairLegacyDevice(LegacyDeviceInfo targetDevice)
        {
            LogManager.DebugMethodEnter();
            m_currentPairHendrix = null;

            string systemName = ModuleContext.Instance.GsHdxDeviceManager.GetSystemName(targetDevice.IpAddress);
            if (!string.IsNullOrEmpty(systemName))
            {
                targetDevice.Name = systemName;
            }
            XMLAPI.schema.PPCIPError pairResult = ModuleContext.Instance.LocalPairManager.Pair(targetDevice.IpAddress, "RPD-WIN", targetDevice.Password, DEVICE_TYPE.LEGACY);
            if (pairResult == XMLAPI.schema.PPCIPError.APP_ERR_OK)
            {
                // The connect item shows the system name, falling back to the IP address when the
                // device reported none.
                SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = systemName;
                if (string.IsNullOrEmpty(systemName))
                {
                    SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = targetDevice.IpAddress;
                }

                // The history entry uses systemName as it is, so an empty name is stored as empty
                // here even though the display name fell back to the address.
                ModuleContext.Instance.HistoryPairManager.UpdatePairInfo(new PairHistoryInfo(systemName, systemName, targetDevice.IpAddress, DateTime.Now));
            }
            RaisePairCompleteEvent(targetDevice, pairResult, false);
 
            LogManager.DebugMethodExit();

            return pairResult;
        }

        /// <summary>
        /// Starts USB pairing through LocalPairManager with the device path and no password, and
        /// does not raise PairCompleteEvent itself. The completion comes from
        /// LocalPairManager_PairCompletedEvent; since m_currentPairHendrix is null here, that
        /// handler reports with a null device and isInCloud false.
        /// </summary>
        private XMLAPI.schema.PPCIPError PairUSBDevice(USBDeviceInfo usbDevice)
        {
            LogManager.DebugMethodEnter();

            XMLAPI.schema.PPCIPError pairResult = XMLAPI.schema.PPCIPError.APP_ERR_GENERIC;
            try
            {
                m_currentPairHendrix = null;
                // Subscribing before calling Pair ensures a completion raised during or right
                // after the call is not missed.
                RegisterPairStatusChangedEvent();
                pairResult = ModuleContext.Instance.LocalPairManager.Pair(usbDevice.IpAddress, usbDevice.DevicePath, null, DEVICE_TYPE.USB);

                if (pairResult == XMLAPI.schema.PPCIPError.APP_ERR_OK)
                {
                    SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = "USB";
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            LogManager.DebugMethodExit();

            return pairResult;
        }

        /// <summary>
        /// For auto-started pairing of a device whose Data is already filled, it refetches current
        /// info by address and copies the caller's PIN onto it. A null lookup keeps the caller's
        /// object. The cloud route is chosen when a CloudLocation is set and Data is absent or
        /// reports serviceEnabled; for example, a Location-started pairing with Data null goes to
        /// the cloud route.
        /// </summary>
        private XMLAPI.schema.PPCIPError PairHendrix(HendrixInfo hendrix)
        {
            LogManager.DebugMethodEnter();

            XMLAPI.schema.PPCIPError pairResult = XMLAPI.schema.PPCIPError.APP_ERR_GENERIC;

            HendrixInfo localHendrix = hendrix;
            if (ViewUtils.PairFrom == PairFrom.AUTO && hendrix.Data != null)
            {
                localHendrix = ModuleContext.Instance.HendrixManager.GetHendrixInfo(hendrix.IpAddress);
            }

            if (localHendrix != null)
            {
                localHendrix.PinCode = hendrix.PinCode;
            }
            else
            {
                localHendrix = hendrix;
            }

            if (localHendrix.CloudLocation != null && (localHendrix.Data == null || localHendrix.Data.serviceEnabled))
            {
                pairResult = PairCloudHendrixDevice(localHendrix);
            }
            else
            {
                pairResult = PairStandAloneHendrixDevice(localHendrix);
            }

            LogManager.DebugMethodExit();

            return pairResult;
        }

        /// <summary>
        /// Synchronous local pairing using the user name from HendrixManager and the PIN as
        /// password; on success it records the display name (falling back to the IP address) and
        /// history. It always raises PairCompleteEvent with isInCloud false.
        /// </summary>
        private XMLAPI.schema.PPCIPError PairStandAloneHendrixDevice(HendrixInfo hendrixDevice)
        {
            LogManager.DebugMethodEnter();
            m_currentPairHendrix = hendrixDevice;

            string userName = ModuleContext.Instance.HendrixManager.GetUserNameForPair();
            XMLAPI.schema.PPCIPError pairResult = ModuleContext.Instance.LocalPairManager.Pair(hendrixDevice.IpAddress, userName, hendrixDevice.PinCode, DEVICE_TYPE.HENDRIX);
            if (pairResult == XMLAPI.schema.PPCIPError.APP_ERR_OK)
            {
                SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = hendrixDevice.Name;
                if (string.IsNullOrEmpty(hendrixDevice.Name))
                {
                    SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = hendrixDevice.IpAddress;
                }

                ModuleContext.Instance.HistoryPairManager.UpdatePairInfo(new PairHistoryInfo(hendrixDevice.Name, hendrixDevice.Name, hendrixDevice.IpAddress, DateTime.Now));
            }
            RaisePairCompleteEvent(hendrixDevice, pairResult, false);

            LogManager.DebugMethodExit();

            return pairResult;
        }

        /// <summary>
        /// Starts local and cloud pairing in parallel on two tasks and returns without waiting for
        /// either. The outcome comes from LocalPairManager_PairCompletedEvent and
        /// PholioManager_PairStatusChanged, which are registered first so that neither result is
        /// missed.
        /// </summary>
        private XMLAPI.schema.PPCIPError PairCloudHendrixDevice(HendrixInfo hendrixDevice)
        {
            LogManager.DebugMethodEnter();
            XMLAPI.schema.PPCIPError localPairResult = XMLAPI.schema.PPCIPError.APP_ERR_OK;

            try
            {
                m_currentPairHendrix = hendrixDevice;
                RegisterPairStatusChangedEvent();

                localPairSubTask = Task.Factory.StartNew(() =>
                {
                    // An address that is not valid IPv4 starts no local pairing; the result is
                    // only recorded as APP_ERR_GENERIC, and no event is raised for it here.
                    if (Util.IsValidIpv4Address(hendrixDevice.IpAddress))
                    {
                        string userName = ModuleContext.Instance.HendrixManager.GetUserNameForPair();
                        ModuleContext.Instance.LocalPairManager.StartPair(hendrixDevice.IpAddress, userName, hendrixDevice.PinCode, DEVICE_TYPE.HENDRIX);
                    }
                    else
                    {
                        localPairResult = XMLAPI.schema.PPCIPError.APP_ERR_GENERIC;
                        m_localPairResult = XMLAPI.schema.PPCIPError.APP_ERR_GENERIC;
                    }
                });
                cloudPairSubTask = Task.Factory.StartNew(() =>
                {
                    // Without a location, the first cloud search result for the device's locatorId
                    // is used; an empty result leaves it null and the cloud pairing is skipped.
                    if (hendrixDevice.CloudLocation == null)
                    {
                        List<Location> cloudLocationList = ModuleContext.Instance.PholioManager.SearchByLocatorId(hendrixDevice.Data.locatorId);
                        if (cloudLocationList.Count > 0)
                        {
                            hendrixDevice.CloudLocation = cloudLocationList[0];
                        }
                    }
                    // Cloud pairing needs both locationId and masterDeviceId non-empty; its result
                    // goes to m_cloudPairResult, which the completion handler reads to choose PIN
                    // entry.
                    if (hendrixDevice.CloudLocation != null && !string.IsNullOrEmpty(hendrixDevice.CloudLocation.locationId)
                        && !string.IsNullOrEmpty(hendrixDevice.CloudLocation.masterDeviceId))
                    {
                        m_cloudPairResult = ModuleContext.Instance.PholioManager.StartPair(hendrixDevice.CloudLocation.locationId,
                                                hendrixDevice.PinCode, hendrixDevice.CloudLocation.masterDeviceId);
                    }
                });
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            LogManager.DebugMethodExit();

            return localPairResult;
        }


        #endregion Pair Function

        #region Private Vars And Functions

        /// <summary>
        /// Hendrix device of the current attempt, set by the Hendrix routes and cleared by the
        /// legacy, USB and unknown-device routes; the manager event handlers report completion
        /// against it.
        /// </summary>
        private HendrixInfo m_currentPairHendrix = null;
        /// <summary>
        /// Handles to the two parallel sub-tasks of the latest cloud Hendrix pairing.
        /// </summary>
        private Task localPairSubTask = null;
        Task cloudPairSubTask = null;

        /// <summary>
        /// Last local result, from LocalPairManager or APP_ERR_GENERIC for an invalid IPv4 address;
        /// m_cloudPairResult holds the last cloud StartPair result.
        /// </summary>
        XMLAPI.schema.PPCIPError m_localPairResult;
        PholioError m_cloudPairResult;

        /// <summary>
        /// Handles the asynchronous local result. On success it records name and history, but
        /// completes only once SmartPairingManager reports Connected; otherwise it keeps waiting
        /// with subscriptions in place. A password error completes and resets, and a connection
        /// failure completes as non-cloud. Any other error defers to the cloud status: PAIRED turns
        /// it into success, UNPAIRED or UNKNOWN reports the error, and PAIRING keeps waiting for
        /// PholioManager_PairStatusChanged.
        /// </summary>
        private void LocalPairManager_PairCompletedEvent(object sender, PPCIPErrorEventArgs e)
        {
            m_localPairResult = e.Result;
            if (m_localPairResult == XMLAPI.schema.PPCIPError.APP_ERR_OK)
            {
                if (m_currentPairHendrix != null)
                {
                    SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = m_currentPairHendrix.Name;
                    if (string.IsNullOrEmpty(m_currentPairHendrix.Name))
                    {
                        SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = m_currentPairHendrix.IpAddress;
                    }

                    ModuleContext.Instance.HistoryPairManager.UpdatePairInfo(new PairHistoryInfo(m_currentPairHendrix.Name, m_currentPairHendrix.Name, m_currentPairHendrix.IpAddress, DateTime.Now));

                    if (SmartPairingManager.SharedInstance().ConnectionStatus == RoomDeviceConnectionStatus.Connected)
                    {
                        UnRegisterPairStatusChangedEvent();
                        // The Hendrix case reports isInCloud true, so the handler may go to the
                        // sign-in-mode paired view; the null-device case, such as USB, reports
                        // false.
                        RaisePairCompleteEvent(m_currentPairHendrix, XMLAPI.schema.PPCIPError.APP_ERR_OK, true);
                    }
                }
                else
                {
                    if (SmartPairingManager.SharedInstance().ConnectionStatus == RoomDeviceConnectionStatus.Connected)
                    {
                        UnRegisterPairStatusChangedEvent();
                        RaisePairCompleteEvent(m_currentPairHendrix, XMLAPI.schema.PPCIPError.APP_ERR_OK, false);
                    }
                }
            }
            else if (m_localPairResult == XMLAPI.schema.PPCIPError.APP_ERR_INVALID_PASSWORD)
            {
                // A password error from a device whose Data says no PIN is required is reported as
                // a connection failure, with the conflict text stored in m_errorMessage instead of
                // opening PIN entry.
                if (m_currentPairHendrix.Data != null && m_currentPairHendrix.Data.pinRequired == false) //switch to Non-cloud from signin mode by pin pair
                {
                    m_errorMessage = StringUtils.GetString("PPA_PIN_CODE_CONFIG_CONFLICT");
                    RaisePairCompleteEvent(m_currentPairHendrix, XMLAPI.schema.PPCIPError.APP_ERR_CONNECTION_FAILED, true);
                }
                else
                {
                    RaisePairCompleteEvent(m_currentPairHendrix, XMLAPI.schema.PPCIPError.APP_ERR_INVALID_PASSWORD, true);
                }
                // ResetPair runs after the raise because it detaches the completion handler; the
                // other order would drop this result.
                ResetPair();
            }
            else if (m_localPairResult == XMLAPI.schema.PPCIPError.APP_ERR_CONNECTION_FAILED)
            {
                UnRegisterPairStatusChangedEvent();
                RaisePairCompleteEvent(m_currentPairHendrix, e.Result, false);
            }
            else
            {
                // Example: the local result is APP_ERR_SW_INCOMPATIBLE while the cloud status is
                // already PAIRED, so success is reported and the local failure is ignored.
                if (ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.PAIRED)
                {
                    UnRegisterPairStatusChangedEvent();
                    RaisePairCompleteEvent(m_currentPairHendrix, XMLAPI.schema.PPCIPError.APP_ERR_OK, true);
                }
                else if (ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.UNPAIRED
                            || ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.UNKNOWN)
                {
                    UnRegisterPairStatusChangedEvent();
                    RaisePairCompleteEvent(m_currentPairHendrix, e.Result, true);
                }
            }
        }

        /// <summary>
        /// Removes both manager subscriptions; calling it when not subscribed has no effect, since
        /// removing an absent delegate from an event does nothing.
        /// </summary>
        private void UnRegisterPairStatusChangedEvent()
        {
            ModuleContext.Instance.LocalPairManager.PairCompleted -= LocalPairManager_PairCompletedEvent;
            ModuleContext.Instance.PholioManager.PairStatusChanged -= PholioManager_PairStatusChanged;
        }

        /// <summary>
        /// Unsubscribing first keeps one subscription per handler even after repeated registration,
        /// so each manager event runs a handler once.
        /// </summary>
        private void RegisterPairStatusChangedEvent()
        {
            UnRegisterPairStatusChangedEvent();
            ModuleContext.Instance.LocalPairManager.PairCompleted += LocalPairManager_PairCompletedEvent;
            ModuleContext.Instance.PholioManager.PairStatusChanged += PholioManager_PairStatusChanged;
        }
        
        /// <summary>
        /// Handles cloud status changes. PAIRED records the pairing and completes as success. A
        /// PAIRING to UNPAIRED change with a PIN error reports a config conflict, or reports a
        /// password failure if the room connection is Disconnected. Any other error on that change
        /// completes as a connection failure only when Disconnected. If the local connection is
        /// still up, nothing is raised, leaving the local result to decide.
        /// </summary>
        private void PholioManager_PairStatusChanged(object sender, CloudPairStatusChangedEventArgs e)
        {
            if (e.NewPairStatus == CLOUD_PAIR_STATUS.PAIRED)
            {
                SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = m_currentPairHendrix.Name;
                if (string.IsNullOrEmpty(m_currentPairHendrix.Name))
                {
                    SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = m_currentPairHendrix.IpAddress;
                }

                ModuleContext.Instance.HistoryPairManager.UpdatePairInfo(new PairHistoryInfo(m_currentPairHendrix.Name, m_currentPairHendrix.Name, m_currentPairHendrix.IpAddress, DateTime.Now));
                UnRegisterPairStatusChangedEvent();
                RaisePairCompleteEvent(m_currentPairHendrix, XMLAPI.schema.PPCIPError.APP_ERR_OK, true);
            }
            else if (e.OldPairStatus == CLOUD_PAIR_STATUS.PAIRING && e.NewPairStatus == CLOUD_PAIR_STATUS.UNPAIRED)
            {
                if(ModuleContext.Instance.PholioManager.LatestError == PholioError.LOCATION_INVALID_PIN
                || ModuleContext.Instance.PholioManager.LatestError ==PholioError.LOCATION_REQUIRE_PIN)
                {
                    // Example: the device's Data says pinRequired is false, yet the cloud reports
                    // LOCATION_REQUIRE_PIN; this is shown as a conflict instead of asking for a
                    // PIN.
                    if (m_currentPairHendrix.Data != null && m_currentPairHendrix.Data.pinRequired == false) //switch to Non-cloud from signin mode by pin pair
                    {
                        m_errorMessage = StringUtils.GetString("PPA_PIN_CODE_CONFIG_CONFLICT");
                        RaisePairCompleteEvent(m_currentPairHendrix, XMLAPI.schema.PPCIPError.APP_ERR_CONNECTION_FAILED, true);
                    }
                    else
                    {
                        if (SmartPairingManager.SharedInstance().ConnectionStatus == RoomDeviceConnectionStatus.Disconnected)
                        {
                            RaisePairCompleteEvent(m_currentPairHendrix, XMLAPI.schema.PPCIPError.APP_ERR_INVALID_PASSWORD, true);
                            ResetPair();
                        }
                    }
                }
                else if (SmartPairingManager.SharedInstance().ConnectionStatus == RoomDeviceConnectionStatus.Disconnected)
                {
                    RaisePairCompleteEvent(m_currentPairHendrix, XMLAPI.schema.PPCIPError.APP_ERR_CONNECTION_FAILED, true);
                    ResetPair();
                }
            }
        }

        /// <summary>
        /// Invokes the handler synchronously on the caller's thread, which may be the pairing task
        /// or a manager event thread; with no subscriber, as after ResetPair, nothing happens.
        /// </summary>
        private void RaisePairCompleteEvent(BaseDeviceInfo targetDevice, XMLAPI.schema.PPCIPError error, bool isInCloud)
        {
            if (PairCompleteEvent != null)
            {
                PairCompleteEvent(this, new PairCompleteEventArgs(targetDevice, error, isInCloud));
            }
        }

        /// <summary>
        /// Combines the two sub-tasks: a finished local success is recorded and reported in cloud
        /// mode, and a finished local password error is reported and reset. In every other case,
        /// including a local task still running, the decision goes to the cloud sub-task.
        /// </summary>
        private void ProcessSubPairTask(HendrixInfo hendrixDevice, Task cloudPairSubTask, int nCloudPairResult, Task localPairSubTask, XMLAPI.schema.PPCIPError localPairResult)
        {
            if (localPairSubTask.IsCompleted)
            {
                if (localPairResult == XMLAPI.schema.PPCIPError.APP_ERR_OK)
                {
                    SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = hendrixDevice.Name;
                    if (string.IsNullOrEmpty(hendrixDevice.Name))
                    {
                        SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = hendrixDevice.IpAddress;
                    }
                    
                    ModuleContext.Instance.HistoryPairManager.UpdatePairInfo(new PairHistoryInfo(hendrixDevice.Name, hendrixDevice.Name, hendrixDevice.IpAddress, DateTime.Now));
                    RaisePairCompleteEvent(hendrixDevice, XMLAPI.schema.PPCIPError.APP_ERR_OK, true);
                }
                else if (localPairResult == XMLAPI.schema.PPCIPError.APP_ERR_INVALID_PASSWORD)
                {
                    RaisePairCompleteEvent(hendrixDevice, XMLAPI.schema.PPCIPError.APP_ERR_INVALID_PASSWORD, true);
                    ResetPair();
                }
                else
                {
                    ProcessCloudPairTask(hendrixDevice, cloudPairSubTask, nCloudPairResult);
                }
            }
            else
            {
                ProcessCloudPairTask(hendrixDevice, cloudPairSubTask, nCloudPairResult);
            }
        }

        /// <summary>
        /// Waits at most 5000 ms for the cloud sub-task, then processes the result passed in;
        /// nCloudPairResult is a value copy, so it does not change while waiting. If the token is
        /// cancelled, Wait throws, the exception is logged and nothing is raised.
        /// </summary>
        private void ProcessCloudPairTask(HendrixInfo hendrixDevice, Task cloudPairSubTask, int nCloudPairResult)
        {
            try
            {
                if (cloudPairSubTask.IsCompleted)
                {
                    ProcessCloudPairResult(hendrixDevice, nCloudPairResult);
                }
                else
                {
                    cloudPairSubTask.Wait(5000, m_cancelTokenSource.Token);
                    ProcessCloudPairResult(hendrixDevice, nCloudPairResult);
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        /// <summary>
        /// Maps the integer cloud result: 1 is success with name and history recorded, -1 is a
        /// password failure, and any other value, such as 0, is a connection failure. Both failure
        /// cases reset pairing after raising.
        /// </summary>
        private void ProcessCloudPairResult(HendrixInfo hendrixDevice, int nCloudPairResult)
        {
            if (nCloudPairResult == 1)
            {
                SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = hendrixDevice.Name;
                if (string.IsNullOrEmpty(hendrixDevice.Name))
                {
                    SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName = hendrixDevice.IpAddress;
                }

                ModuleContext.Instance.HistoryPairManager.UpdatePairInfo(new PairHistoryInfo(hendrixDevice.Name, hendrixDevice.Name, hendrixDevice.IpAddress, DateTime.Now));
                RaisePairCompleteEvent(hendrixDevice, XMLAPI.schema.PPCIPError.APP_ERR_OK, true);
            }
            else if (nCloudPairResult == -1)
            {
                RaisePairCompleteEvent(hendrixDevice, XMLAPI.schema.PPCIPError.APP_ERR_INVALID_PASSWORD, true);
                ResetPair();
            }
            else
            {
                RaisePairCompleteEvent(hendrixDevice, XMLAPI.schema.PPCIPError.APP_ERR_CONNECTION_FAILED, true);
                ResetPair();
            }
        }

        /// <summary>
        /// Message for the direct move-back paths; StartPair clears it at the start of each
        /// attempt.
        /// </summary>
        private string m_errorMessage = string.Empty;
        /// <summary>
        /// Maps a pairing error to localized text. A connection failure is split by the last
        /// communication mode, so USB gets its own wording; GENERIC and any code not listed both
        /// give the unknown-error text.
        /// </summary>
        private string GetErrorMessage(XMLAPI.schema.PPCIPError reason)
        {
            string msg = "";
            if (reason == XMLAPI.schema.PPCIPError.APP_ERR_CONNECTION_FAILED)
            {
                if (SmartPairingManager.SharedInstance().LastCommunicationMode == PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_USB)
                {
                    msg = StringUtils.GetString("PPA_PPCIP_ERROR_USB_CONNECTION_FAILED");
                }
                else
                {
                    msg = StringUtils.GetString("PPA_PPCIP_ERROR_CONNECTION_FAILED");
                }
            }
            else if (reason == XMLAPI.schema.PPCIPError.APP_ERR_CONSUMER_BUSY)
            {
                msg = StringUtils.GetString("PPA_PPCIP_FAREND_BUSY");
            }
            else if (reason == XMLAPI.schema.PPCIPError.APP_ERR_SW_INCOMPATIBLE)
            {
                msg = StringUtils.GetString("PPA_PPCIP_INCORRECT_VERSION");
            }
            else if (reason == XMLAPI.schema.PPCIPError.APP_ERR_INVALID_PASSWORD)
            {
                msg = StringUtils.GetString("PPA_PPCIP_INVALID_PASSWORD");
            }
            else if (reason == XMLAPI.schema.PPCIPError.APP_ERR_GENERIC)
            {
                msg = StringUtils.GetString("PPA_PPCIP_UNKNOWN");
            }
            else
            {
                msg = StringUtils.GetString("PPA_PPCIP_UNKNOWN");
            }

            return msg;
        }

        #endregion Private Functions
    }
}
