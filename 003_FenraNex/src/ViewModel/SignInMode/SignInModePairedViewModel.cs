/*
 * Keeps the paired screen's state in step with two connections: the local room device from
 * SmartPairingManager and the cloud pairing from PholioManager. It also tracks the Orion sign-in
 * flag and the cloud error text. DoWork subscribes to their events and re-reads every status, and
 * UnWork unsubscribes and stops the timer; the constructor must run first because it creates that
 * timer. Status changes feed the IsCloudPaired, IsCloudSharing, IsLocalPaired and IsLocalSharing
 * flags, and a three-minute timer that asks whether to disconnect runs while nothing is shared.
 * Unpair tears down both connections and returns to the device list.
 */
using System;
using System.Text;
using System.Windows.Threading;
using RealPresenceContent.Model.SmartPairing;
using System.Windows;
using System.Diagnostics;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.View;
using System.Data;
using System.Windows.Controls;
using RealPresenceContent.Utilities;
using RealPresenceContent.Model.Configuration;
using System.Windows.Markup;


namespace RealPresenceContent.ViewModel.SignInMode
{
    public class SignInModePairedViewModel : ViewModelBase
    {
        private bool _isCloudPaired;

        public bool IsCloudPaired
        {
            get { return _isCloudPaired; }
            set
            {
                if (_isCloudPaired != value)
                {
                    _isCloudPaired = value;
                    OnPropertyChanged("IsCloudPaired");
                }
            }
        }

        private bool _isLocalPaired;

        public bool IsLocalPaired
        {
            get { return _isLocalPaired; }
            set
            {
                if (_isLocalPaired != value)
                {
                    _isLocalPaired = value;
                    OnPropertyChanged("IsLocalPaired");
                }
            }
        }

        private bool _isCloudSharing;

        public bool IsCloudSharing
        {
            get { return _isCloudSharing; }
            set
            {
                if (value != _isCloudSharing)
                {
                    _isCloudSharing = value;
                    OnPropertyChanged("IsCloudSharing");
                }
            }
        }

        private bool _isLocalSharing;

        public bool IsLocalSharing
        {
            get { return _isLocalSharing; }
            set
            {
                if (value != _isLocalSharing)
                {
                    _isLocalSharing = value;
                    OnPropertyChanged("IsLocalSharing");
                }
            }
        }

        private bool _isOrionSignIn;

        /// <summary>
        /// The getter reads the Orion engine's login flag on every call, so the backing field only
        /// decides whether the setter raises a change. The login handlers below raise the change
        /// themselves so that bindings re-read it.
        /// </summary>
        public bool IsOrionSignIn
        {
            get { return RealPresenceContent.ServiceEngine.ServiceEngineFactory.Instance().GetOrionEngine().IsOrionLoginSuccess; }
            set
            {
                if (_isOrionSignIn != value)
                {
                    _isOrionSignIn = value;
                    OnPropertyChanged("IsOrionSignIn");
                }
            }
        }

        /// <summary>
        /// Initialized from the manager's current status. Because of this, the constructor's first
        /// assignment of the same value takes the setter's no-change path and derives nothing.
        /// </summary>
        private CLOUD_PAIR_STATUS _cloudPairStatus = ModuleContext.Instance.PholioManager.CurrentPairStatus;

        public CLOUD_PAIR_STATUS CloudPairStatus
        {
            get { return _cloudPairStatus; }
            set
            {
                if (_cloudPairStatus != value)
                {
                    _cloudPairStatus = value;
                    OnPropertyChanged("CloudPairStatus");
                    // Derives both flags on every change. PAIRED, STARTSHARE, SHARING and
                    // STOPSHARE count as paired, and all of them except PAIRED also count as
                    // sharing. Example: PAIRED gives paired true and sharing false, STOPSHARE
                    // gives both true, and any other status gives both false.
                    if (_cloudPairStatus == CLOUD_PAIR_STATUS.PAIRED || _cloudPairStatus == CLOUD_PAIR_STATUS.STARTSHARE || _cloudPairStatus == CLOUD_PAIR_STATUS.SHARING||_cloudPairStatus == CLOUD_PAIR_STATUS.STOPSHARE)
                    {
                        IsCloudPaired = true;
                    }
                    else
                    {
                        IsCloudPaired = false;
                    }

                    if (_cloudPairStatus == CLOUD_PAIR_STATUS.STARTSHARE || _cloudPairStatus == CLOUD_PAIR_STATUS.SHARING||_cloudPairStatus == CLOUD_PAIR_STATUS.STOPSHARE)
                    {
                        IsCloudSharing = true;
                    }
                    else
                    {
                        IsCloudSharing = false;
                    }
                }
            }
        }


        /// <summary>
        /// Localized text chosen by SetCloudPairErrorMessage; an empty string means no error is
        /// shown.
        /// </summary>
        private string _cloudPairError = string.Empty;
        public string CloudPairError
        {
            get { return _cloudPairError; }
            set
            {
                if (_cloudPairError != value)
                {
                    _cloudPairError = value;
                    OnPropertyChanged("CloudPairError");
                }
            }
        }

        private bool _isSynchingCloudFiles;
        public bool IsSynchingCloudFiles
        {
            get { return _isSynchingCloudFiles; }
            set
            {
                if (_isSynchingCloudFiles != value)
                {
                    _isSynchingCloudFiles = value;
                    OnPropertyChanged("IsSynchingCloudFiles");
                }
            }
        }


        private bool _isCloudPairFailed;

        public bool IsCloudPairFailed
        {
            get { return _isCloudPairFailed; }
            set
            {
                if (_isCloudPairFailed != value)
                {
                    _isCloudPairFailed = value;
                    OnPropertyChanged("IsCloudPairFailed");
                }
            }
        }

        /// <summary>
        /// Last error reported through GetCloudResourceErrored. It is reset to OK when a PAIRING to
        /// PAIRED change arrives, or when DoWork finds Orion signed in and the cloud unpaired.
        /// </summary>
        private PholioError _cloudResourceError = PholioError.OK;
        public PholioError CloudResourceError
        {
            get { return _cloudResourceError; }
            set
            {
                if (_cloudResourceError != value)
                {
                    _cloudResourceError = value;

                    OnPropertyChanged("CloudResourceError");
                }
            }
        }


        private bool isDownloadSuccess;

        public bool IsDownloadSuccess
        {
            get { return isDownloadSuccess; }
            set
            {
                if (isDownloadSuccess != value)
                {
                    isDownloadSuccess = value;
                    OnPropertyChanged("IsDownloadSuccess");
                }
            }
        }

        private string desFolderPath;

        public string DesFolderPath
        {
            get { return desFolderPath; }
            set
            {
                if (desFolderPath != value)
                {
                    desFolderPath = value;
                    OnPropertyChanged("DesFolderPath");
                }
            }
        }

        /// <summary>
        /// Idle timer that offers to disconnect on its tick. It is started when sharing stops or
        /// when DoWork finds nothing shared, and it is stopped when sharing starts or on UnWork.
        /// </summary>
        private DispatcherTimer m_disconnectConfirmTimer;

        public SignInModePairedViewModel()
        {
            // Subscribes before the initial reads so that later status changes are not missed.
            // DoWork subscribes again, and RegisterEvent's leading unsubscribe keeps handlers from
            // doubling.
            RegisterEvent();
            // This usually equals the field's initial value, so it does not derive IsCloudPaired
            // or IsCloudSharing. The check below sets IsCloudPaired instead, and IsCloudSharing
            // stays false until the status next changes.
            CloudPairStatus = ModuleContext.Instance.PholioManager.CurrentPairStatus;
            if (SmartPairingManager.SharedInstance().ConnectionStatus == RoomDeviceConnectionStatus.Connected)
            {
                this.IsLocalPaired = true;
            }
            // Sync state is copied only when paired; otherwise it stays false until
            // IsSynchingCloudFilesChanged fires.
            if (ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.PAIRED
                || ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.STARTSHARE
                || ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.SHARING)
            {
                this.IsCloudPaired = true;
                this.IsSynchingCloudFiles = ModuleContext.Instance.PholioManager.IsSynchingCloudFiles;
            }
            // Must run before DoWork or UnWork, because both use the timer.
            InitializeTimer();
        }

        /// <summary>
        /// Resubscribes, then re-reads every status, because no events arrive between UnWork and
        /// the next DoWork.
        /// </summary>
        public void DoWork()
        {
            RegisterEvent();

            // Nothing is shared, so the three-minute countdown to the disconnect prompt begins.
            if (!this.IsCloudSharing && !this.IsLocalSharing)
            {
                this.m_disconnectConfirmTimer.Start();
            }
            this.IsOrionSignIn = RealPresenceContent.ServiceEngine.OrionEngine.Instance().IsOrionLoginSuccess;
            if (RealPresenceContent.ServiceEngine.OrionEngine.Instance().IsOrionLoginSuccess)
            {
                // With Orion signed in but no cloud pairing, the message is recomputed from the
                // manager's latest error and any earlier resource error is cleared.
                if (ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.UNPAIRED
                    || ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.UNKNOWN)
                {
                    UpdatePairError();
                    this.CloudResourceError = PholioError.OK;
                }
            }

            this.CloudPairStatus = ModuleContext.Instance.PholioManager.CurrentPairStatus;

            // Only a Stopped status clears local sharing here; other statuses leave the flag as
            // the event handler last set it.
            if (SmartPairingManager.SharedInstance().PlayContentStatus == PlayContentStatus.Stopped)
            {
                IsLocalSharing = false;
            }

            if (SmartPairingManager.SharedInstance().ConnectionStatus == RoomDeviceConnectionStatus.Connected)
            {
                this.IsLocalPaired = true;
            }
            else
            {
                this.IsLocalPaired = false;
            }
            // Recomputed from the live status, because the CloudPairStatus setter derives the flag
            // only when the status value actually changed.
            if (ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.PAIRED
                || ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.STARTSHARE
                || ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.SHARING
                || ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.STOPSHARE)
            {
                this.IsCloudPaired = true;
            }
            else
            {
                this.IsCloudPaired = false;
            }
        }

        public void UnWork()
        {
            // Handlers are detached first so that none of them can restart the timer after it is
            // stopped.
            UnRegisterEvent();
            this.m_disconnectConfirmTimer.Stop();
        }

        private void InitializeTimer()
        {
            LogManager.DebugMethodEnter();
            this.m_disconnectConfirmTimer = new DispatcherTimer();
            // A DispatcherTimer ticks on the dispatcher of the thread that created it, which here
            // is the thread constructing the view model.
            this.m_disconnectConfirmTimer.Interval = TimeSpan.FromMinutes(3);
            this.m_disconnectConfirmTimer.Tick += new EventHandler(m_disconnectConfirmTimer_Tick);
            LogManager.DebugMethodExit();
        }

        private void m_disconnectConfirmTimer_Tick(object sender, EventArgs e)
        {
            // Stopped before the modal box is shown, because the box's nested message loop would
            // otherwise let the timer tick again and stack prompts.
            this.m_disconnectConfirmTimer.Stop();
            LogManager.Debug("SignInModePairedViewModel::Disconnect confirm timer tick");

            MessageBoxResult result = CustomMessageBox.Show(string.Format(StringUtils.GetString("PPA_DISCONNECT_CONFIRM"),
                                                 SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName),
                                                 MessageBoxButton.YesNo);

            // Yes unpairs everything and No restarts a full three-minute wait. Any other result is
            // only logged, and the timer stays stopped until a handler or DoWork starts it again.
            if (result == MessageBoxResult.Yes)
            {
                Unpair();
            }
            else
                if (result == MessageBoxResult.No)
                {
                    this.m_disconnectConfirmTimer.Start();
                }
                else
                {
                    LogManager.Debug("SignInModePairedViewModel::m_disconnectConfirmTimer_Tick result!=MessageBoxResult.No && result!=MessageBoxResult.Yes");
                }

        }

        private void Unpair()
        {
            // Set before both disconnect calls, so it already reads true while they run.
            ViewUtils.IsUserUnpair = true;

            SmartPairingManager.SharedInstance().Disconnect();

            ModuleContext.Instance.PholioManager.Unpair();

            // The flags are cleared here directly, so the view does not depend on the managers'
            // events to update.
            this.IsCloudPaired = false;
            this.IsLocalPaired = false;
            this.IsLocalSharing = false;
            this.IsCloudSharing = false;

            // Returns the central area to the device list once both connections are dropped.
            ViewUtils.ResetView(CentralViewType.DeviceListView);
        }

        /// <summary>
        /// The user stopped sharing: with the setting CLOUD_AUTO_DISCONNECT_WHEN_STOPCONTENT on (1), UnpairConfirmMessageBox
        /// counts down 60 s and then, or on Yes, unpairs. Shown once the stop's other handlers have run.
        /// </summary>
        private void ConfirmUnpairWhenContentStopped()
        {
            // Any value other than exactly "1" skips the prompt.
            if (ConfigManager.Instance.GetConfig(ConfigType.CLOUD_AUTO_DISCONNECT_WHEN_STOPCONTENT) != "1")
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Pairing is rechecked when the queued action runs, so no prompt appears if a
                // disconnect happened in the meantime.
                if ((this.IsLocalPaired || this.IsCloudPaired)
                    && UnpairConfirmMessageBox.Show(StringUtils.GetString("PPA_UNPAIR_CONFIRMATION")) == MessageBoxResult.Yes)
                {
                    Unpair();
                }
            }));
        }

        public void UpdatePairError()
        {
            // The status is refreshed before the message, so the paired flags and the error text
            // come from the same reading of the manager.
            this.CloudPairStatus = ModuleContext.Instance.PholioManager.CurrentPairStatus;
            SetCloudPairErrorMessage(ModuleContext.Instance.PholioManager.LatestError);
        }

        private void RegisterEvent()
        {
            // Removing first makes the method idempotent. The constructor and each DoWork call it,
            // and += alone would add another handler each time. Removing with a new delegate
            // instance works because delegates compare by target and method.
            UnRegisterEvent();

            ServiceEngineFactory.Instance().GetOrionEngine().LoginSuccess += SignInModePairedViewModel_LoginSuccess;
            ServiceEngineFactory.Instance().GetOrionEngine().LoginFail += SignInModePairedViewModel_LoginFail;
            ServiceEngineFactory.Instance().GetOrionEngine().LogoutCompleted += SignInModePairedViewModel_LogoutCompleted;


            ModuleContext.Instance.PholioManager.PairStatusChanged += new EventHandler<CloudPairStatusChangedEventArgs>(PholioManager_PairStatusChanged);

            SmartPairingManager.SharedInstance().RoomDeviceConnected += new EventHandler(SignInModePairedViewModel_RoomDeviceConnected);
            SmartPairingManager.SharedInstance().RoomDeviceDisconnected += new EventHandler(SignInModePairedViewModel_RoomDeviceDisconnected);
            SmartPairingManager.SharedInstance().PlayContentStatusChanged += new EventHandler<PlayContentStatusChangedEventArgs>(SignInModePairedViewModel_PlayContentStatusChanged);

            ModuleContext.Instance.PholioManager.IsSynchingCloudFilesChanged += new EventHandler<EventArgs>(PholioManager_IsSynchingCloudFilesChanged);
            ModuleContext.Instance.PholioManager.GetCloudResourceErrored += new EventHandler<EventArgs>(PholioManager_GetCloudResourceErrored);
        }

        private void UnRegisterEvent()
        {
            ServiceEngineFactory.Instance().GetOrionEngine().LoginSuccess -= SignInModePairedViewModel_LoginSuccess;
            ServiceEngineFactory.Instance().GetOrionEngine().LoginFail -= SignInModePairedViewModel_LoginFail;
            ServiceEngineFactory.Instance().GetOrionEngine().LogoutCompleted -= SignInModePairedViewModel_LogoutCompleted;

            ModuleContext.Instance.PholioManager.PairStatusChanged -= new EventHandler<CloudPairStatusChangedEventArgs>(PholioManager_PairStatusChanged);

            SmartPairingManager.SharedInstance().RoomDeviceConnected -= new EventHandler(SignInModePairedViewModel_RoomDeviceConnected);
            SmartPairingManager.SharedInstance().RoomDeviceDisconnected -= new EventHandler(SignInModePairedViewModel_RoomDeviceDisconnected);
            SmartPairingManager.SharedInstance().PlayContentStatusChanged -= new EventHandler<PlayContentStatusChangedEventArgs>(SignInModePairedViewModel_PlayContentStatusChanged);

            ModuleContext.Instance.PholioManager.IsSynchingCloudFilesChanged -= PholioManager_IsSynchingCloudFilesChanged;
            ModuleContext.Instance.PholioManager.GetCloudResourceErrored -= new EventHandler<EventArgs>(PholioManager_GetCloudResourceErrored);
        }

        private void PholioManager_GetCloudResourceErrored(object sender, EventArgs e)
        {
            // Raised on PholioManager's task: the view shows the error from the UI thread.
            PholioError error = ModuleContext.Instance.PholioManager.LatestError;
            // The error is captured before queuing, so the view shows the error as it was when the
            // event fired, even if LatestError changes before the action runs.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.CloudResourceError = error;

                // Uses the value just stored, so the message and CloudResourceError agree.
                SetCloudPairErrorMessage(this.CloudResourceError);
            }));
        }

        private void PholioManager_IsSynchingCloudFilesChanged(object sender, EventArgs e)
        {
            // Copies the manager's current flag, since the plain EventArgs carries no data.
            this.IsSynchingCloudFiles = ModuleContext.Instance.PholioManager.IsSynchingCloudFiles;
        }

        private void SignInModePairedViewModel_LogoutCompleted(object sender, EventArgs e)
        {
            // Raising the change makes bindings re-read the getter, which asks the engine; the two
            // login handlers below work the same way.
            this.OnPropertyChanged("IsOrionSignIn");
        }

        private void SignInModePairedViewModel_LoginFail(object sender, LoginFailEventArgs e)
        {
            this.OnPropertyChanged("IsOrionSignIn");
        }

        private void SignInModePairedViewModel_LoginSuccess(object sender, EventArgs e)
        {
            this.OnPropertyChanged("IsOrionSignIn");
        }

        private void SignInModePairedViewModel_PlayContentStatusChanged(object sender, PlayContentStatusChangedEventArgs e)
        {
            // Any status other than Stopped, including Start and Playing, counts as local sharing.
            if (e.PlayContentStatus != PlayContentStatus.Stopped)
            {
                this.IsLocalSharing = true;
            }
            else
            {
                this.IsLocalSharing = false;

                // While cloud sharing is still active, the idle timer stays off. Otherwise it
                // starts, and the unpair prompt is offered only when the user stopped the content
                // and the PPCIP connection is not already closing.
                if (!this.IsCloudSharing)
                {
                    this.m_disconnectConfirmTimer.Start();
                    if (ViewUtils.IsLocalContentStoppedByUser && !SmartPairingManager.SharedInstance().PPCIP.ConnectionWillStop)
                    {
                        ConfirmUnpairWhenContentStopped();
                    }
                }
            }

            // Playback starting cancels any running countdown to the disconnect prompt.
            if (e.PlayContentStatus == PlayContentStatus.Playing || e.PlayContentStatus == PlayContentStatus.Start)
            {
                this.m_disconnectConfirmTimer.Stop();
                LogManager.Debug("SignInModePairedViewModel::SignInModePairedViewModel_PlayContentStatusChanged, start share, stop disconnect timer.");
            }
        }

        private void SignInModePairedViewModel_RoomDeviceDisconnected(object sender, EventArgs e)
        {
            // Losing the room device also ends local sharing; the idle timer is not touched here.
            this.IsLocalSharing = false;
            this.IsLocalPaired = false;
        }

        private void SignInModePairedViewModel_RoomDeviceConnected(object sender, EventArgs e)
        {
            this.IsLocalPaired = true;
        }


        private void PholioManager_PairStatusChanged(object sender, CloudPairStatusChangedEventArgs e)
        {
            // Goes through the setter, so IsCloudPaired and IsCloudSharing follow the new status.
            this.CloudPairStatus = e.NewPairStatus;
            // A pairing that has just completed clears any resource error left from before.
            if (e.OldPairStatus == CLOUD_PAIR_STATUS.PAIRING && e.NewPairStatus == CLOUD_PAIR_STATUS.PAIRED)
            {
                this.CloudResourceError = PholioError.OK;
            }
            // While the PPCIP connection is closing, the error text is left as it was instead of
            // being recomputed.
            if (!SmartPairingManager.SharedInstance().PPCIP.ConnectionWillStop)
            {
                SetCloudPairErrorMessage(ModuleContext.Instance.PholioManager.LatestError);
            }
            if (e.NewPairStatus == CLOUD_PAIR_STATUS.STARTSHARE
               || e.NewPairStatus == CLOUD_PAIR_STATUS.SHARING)
            {
                LogManager.Debug("SignInModePairedViewModel::PholioManager_PairStatusChanged, start share, stop disconnect timer.");
                this.m_disconnectConfirmTimer.Stop();
            }


            // Example: SHARING to STOPSHARE with no local sharing starts the timer and offers the
            // unpair prompt, while STARTSHARE to STOPSHARE only starts the timer.
            if (e.NewPairStatus == CLOUD_PAIR_STATUS.STOPSHARE)
            {
                if (!this.IsLocalSharing)
                {
                    this.m_disconnectConfirmTimer.Start();
                }
                if (e.OldPairStatus == CLOUD_PAIR_STATUS.SHARING && !this.IsLocalSharing)
                {
                    ConfirmUnpairWhenContentStopped();
                }
            }
        }

        private void SetCloudPairErrorMessage(PholioError pholioError)
        {
            // Cleared first so that reporting the same non-empty message again still raises
            // changes and the view refreshes; the setter alone would skip an equal value.
            this.CloudPairError = string.Empty;

            string error = string.Empty;

            // Example: DEVICE_NOT_FOUND gives PPA_PHOLIO_PAIR_ERROR_MSG_2 and DOCS_TOKEN_ERROR
            // gives MSG_1. OK leaves the text empty, and any error not listed falls through to
            // MSG_2.
            switch (pholioError)
            {
                case PholioError.LOCATION_NOT_FOUND:
                case PholioError.DEVICE_NOT_FOUND:
                    error = StringUtils.GetString("PPA_PHOLIO_PAIR_ERROR_MSG_2");
                    break;

                case PholioError.INVALID_PARAMETER:
                case PholioError.INTERNAL_SERVER_ERROR:
                case PholioError.LOGIN_AUTHERTICATON_FAIL:
                case PholioError.LOGIN_INVALID_TOKEN:
                case PholioError.DOCS_PERMISSION_ERROR:
                case PholioError.DOCS_RESOURCE_ERROR:
                case PholioError.DOCS_TOKEN_ERROR:
                case PholioError.DOCS_OAUTH_TIME_OUT:
                    error = StringUtils.GetString("PPA_PHOLIO_PAIR_ERROR_MSG_1");
                    break;
                case PholioError.OK:
                    break;
                default:
                    error = StringUtils.GetString("PPA_PHOLIO_PAIR_ERROR_MSG_2");
                    break;
            }

            this.CloudPairError = error;
        }
    }
}
