/*
 * Drives a small always-on-top toolbar window shown while local content is shared to a paired room
 * device. The constructor builds the view model and subscribes to room-device, display and Hendrix
 * layout events. Each time the window is shown it recomputes layout support and the resolution
 * list; each time it is hidden it drops its key and Hendrix subscriptions. After loading, a
 * 5-second timer slides the bar away unless the mouse is over it, and play-status events recolour
 * it, show it again or stop sharing. StopContent is the single teardown path: it stops playback,
 * closes this window, clears share state and restores the main window.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel;
using System.Windows.Threading;
using RealPresenceContent.ViewModel.PPCIP;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Model;
using RealPresenceContent.Model.Hendrix;
using GsHdxDevice = RealPresenceContent.Model.GsHdxDevice;

namespace RealPresenceContent.View
{
    /// <summary>
    /// Interaction logic for ShareContentToolbar.xaml

    /// </summary>
    public partial class ShareContentToolbar : Window
    {
        /// <summary>
        /// Wires the window before it is shown. If neither paired view is visible, _localShareList
        /// stays null, so later calls that use it must tolerate that.
        /// </summary>
        public ShareContentToolbar()
        {
            InitializeComponent();

            // The -= before += pattern, used throughout this class, keeps each handler attached at
            // most once even when the wiring code runs again.
            Loaded -= AppToolBar_Loaded;
            Loaded += AppToolBar_Loaded;

            IsVisibleChanged += new DependencyPropertyChangedEventHandler(ShareContentToolbar_IsVisibleChanged);
            // These Hendrix subscriptions are also removed when the window hides and added again
            // when it shows, so layout updates only reach a visible toolbar.
            ModuleContext.Instance.HendrixManager.LocalFileToolBarStateChangeDetected += new EventHandler<LocalFileEventArgs>(HendrixManager_LocalFileToolBarStateChangeDetected);
            ModuleContext.Instance.HendrixManager.LocalFileToolBarSwitchBtnEnableStateChangeDetected += new EventHandler<LocalFileSwitchBtnEnableEventArgs>(HendrixManager_LocalFileToolBarSwitchBtnEnableStateChangeDetected);

            // ViewModel returns null until doBinding has run, and every handler that touches
            // ViewModel depends on this step.
            doBinding();
            registerEvents();
            // myGreenBrush is used as the bar background whenever content is playing and not
            // covered.
            myGreenBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/AppTopbar/normal-info-bar_724x30.png"));
          
            myRedBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/AppTopbar/covered-info-bar_724x30.png"));

            // The share list comes from whichever paired view is currently visible, and the
            // signed-in view is checked first. It is used later to clear drawings and restart the
            // border refresh timer.
            if (ViewUtils.WPFWindow().SignInModePairedView != null && ViewUtils.WPFWindow().SignInModePairedView.Visibility == System.Windows.Visibility.Visible)
            {
                _localShareList = ViewUtils.WPFWindow().SignInModePairedView.localShareList;
            }
            else if(ViewUtils.WPFWindow().StandAlonePairedView != null && ViewUtils.WPFWindow().StandAlonePairedView.Visibility == System.Windows.Visibility.Visible)
            {
                _localShareList = ViewUtils.WPFWindow().StandAlonePairedView.shareListControl;
            }
        }

        #region Variables and Objects

        /// <summary>
        /// Shared pairing manager, used to reach PPCIP for connection, content type and play
        /// status.
        /// </summary>
        private ISmartPairingUIManager smartPairingUIMgr = SmartPairingUIManager.SharedInstance();
        private Point positionBeforeHide = new Point { X = 0, Y = 0 };
        bool layOutControlVisible = false;
        ToolTip tooltipVideo = null;
        ToolTip tooltipMic = null;
        /// <summary>
        /// Set by setToolbarLayout to the top edge it places the window at.
        /// </summary>
        private double _toolBarTopPos = 0.0;
        private LocalShareListControl _localShareList = null;
        private Dictionary<string, object> contentParam = new Dictionary<string, object>();
        private ImageBrush myGreenBrush = new ImageBrush() { Stretch = System.Windows.Media.Stretch.Fill };
        private ImageBrush myRedBrush = new ImageBrush() { Stretch = System.Windows.Media.Stretch.Fill };
        private static System.Windows.Media.Color rightColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#299029");
        SolidColorBrush greenBrush = new SolidColorBrush(rightColor);
        private static System.Windows.Media.Color errorColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#fa7a14");
        SolidColorBrush yellowBrush = new SolidColorBrush(errorColor);
        /// <summary>
        /// Created and toggled by Ctrl+Shift+L, and closed whenever this toolbar is hidden.
        /// </summary>
        private StatisticsWindow statisticsWindow;
        /// <summary>
        /// Updated at the end of each play-status event, except when the Stopped branch returns
        /// early.
        /// </summary>
        private PlayContentStatus _previousContentStatus = PlayContentStatus.Stopped;

        private delegate void WorkerDelegate();

        #endregion Variables and Objects

        #region Private Methods

        #region SmartPairingUIMgr event

        /// <summary>
        /// Copies the Hendrix layout state onto the view model. Dispatcher.Invoke runs each
        /// assignment synchronously on this window's UI thread, State first and then Restorable.
        /// Both sit in one try, so an exception in the first assignment also skips the second, and
        /// the handler then returns without reporting anything.
        /// </summary>
        public void HendrixManager_LocalFileToolBarStateChangeDetected(object sender, LocalFileEventArgs e)
        {
            if (e != null)
            {
                try
                {
                    this.Dispatcher.Invoke((Action)delegate()
                    {
                        this.ViewModel.State = e.CurrentState;
                    });
                    this.Dispatcher.Invoke((Action)delegate()
                    {
                        this.ViewModel.Restorable = e.CurrentRestorable;
                    });
                }
                catch
                {
                    // do nothing
                }
            }
        }

        /// <summary>
        /// Relays whether the layout toggle button may be used, marshalled synchronously to the UI
        /// thread. Exceptions are swallowed and the flag stays as it was.
        /// </summary>
        public void HendrixManager_LocalFileToolBarSwitchBtnEnableStateChangeDetected(object sender, LocalFileSwitchBtnEnableEventArgs e)
        {
            if (e != null)
            {
                try
                {
                   this.Dispatcher.Invoke((Action)delegate()
                    {
                        this.ViewModel.SecondSwitchBtnIsEnable = e.EnableState;
                    });
                }
                catch
                {
                    // do nothing
                }
            }
        }
     

        #endregion SmartPairingUIMgr event

        /// <summary>
        /// On show, refreshes the device-dependent view model state and re-subscribes input and
        /// Hendrix events. On hide, unsubscribes them and closes any statistics window so nothing
        /// outlives the visible bar.
        /// </summary>
        private void ShareContentToolbar_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                LogManager.Debug("ShareContentToolbar became visible, position: {0},{1}", this.Left, this.Top);
                this.FirstSwitchBtn.Visibility = Visibility.Collapsed;
                try
                {
                    // Layout control needs a HENDRIX device whose version string parses as a whole
                    // number of at least 2. For example, "2" or "3" enables it, while "1", "2.1"
                    // or an empty string disables it, because int.TryParse fails on them.
                    if (smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentConnectItem.DeviceType == GsHdxDevice.DEVICE_TYPE.HENDRIX
                        && int.TryParse(SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceVersion, out int deviceVersion) && deviceVersion >= 2)
                    {
                        this.ViewModel.BSupportLayoutControl = true;
                    }
                    else
                    {
                        this.ViewModel.BSupportLayoutControl = false;
                    }
                    // The resolution list is only rebuilt for monitor sharing to a HENDRIX device.
                    // In every other case it keeps its previous contents.
                    if (smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentContentType == ServiceEngine.ContentType.CONTENT_TYPE_MONITOR
                        && smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentConnectItem.DeviceType == GsHdxDevice.DEVICE_TYPE.HENDRIX)
                    {
                        int handle;
                        // CurrentContentHWND is a string here. If it does not parse as an int, the
                        // resolution list is left untouched.
                        if (int.TryParse(smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentContentHWND, out handle))
                        {
                            var shareScreen = DeviceUtils.GetScreen(handle);
                            // Uses the longer side of the shared screen. For example, 3840x2160
                            // gives 3840 and 1080x1920 in portrait gives 1920.
                            var pixelCount = shareScreen.Bounds.Width > shareScreen.Bounds.Height ? shareScreen.Bounds.Width : shareScreen.Bounds.Height;
                            // At 1920 or below the list is kept as is. Above it, the list is
                            // replaced: 3840 (>= 3656) gives "4K","1080P", and 2560 gives
                            // "2K","1080P".
                            if (pixelCount > 1920)
                            {

                                m_viewModel.ResolutionList.Clear();
                                if (pixelCount >= 3656)
                                {
                                    m_viewModel.ResolutionList.Add("4K");
                                }
                                else
                                {
                                    m_viewModel.ResolutionList.Add("2K");
                                }
                                m_viewModel.ResolutionList.Add("1080P");
                            }
                        }
                       
                    }
                    // Placed after the device checks inside the try, so an exception thrown above
                    // skips these re-subscriptions for this show.
                    this.KeyDown -= new System.Windows.Input.KeyEventHandler(ShareContentToolbar_KeyDown);
                    this.KeyDown += new System.Windows.Input.KeyEventHandler(ShareContentToolbar_KeyDown);
                    ModuleContext.Instance.HendrixManager.LocalFileToolBarStateChangeDetected -= new EventHandler<LocalFileEventArgs>(HendrixManager_LocalFileToolBarStateChangeDetected);
                    ModuleContext.Instance.HendrixManager.LocalFileToolBarStateChangeDetected += new EventHandler<LocalFileEventArgs>(HendrixManager_LocalFileToolBarStateChangeDetected);
                    ModuleContext.Instance.HendrixManager.LocalFileToolBarSwitchBtnEnableStateChangeDetected -= new EventHandler<LocalFileSwitchBtnEnableEventArgs>(HendrixManager_LocalFileToolBarSwitchBtnEnableStateChangeDetected);
                    ModuleContext.Instance.HendrixManager.LocalFileToolBarSwitchBtnEnableStateChangeDetected+=new EventHandler<LocalFileSwitchBtnEnableEventArgs>(HendrixManager_LocalFileToolBarSwitchBtnEnableStateChangeDetected);
                }
                catch (Exception ex)
                {
                    LogManager.Exception(ex);
                }
                // Outside the try, so the second switch button's visibility is updated even when
                // the device checks throw.
                this.ViewModel.SecondSwitchBtnVisiblility = SharingManager.Instance.LayoutControlVisible;
            }else
            {
                LogManager.Debug("ShareContentToolbar hidden");
                this.KeyDown -= new System.Windows.Input.KeyEventHandler(ShareContentToolbar_KeyDown);
                ModuleContext.Instance.HendrixManager.LocalFileToolBarStateChangeDetected -= new EventHandler<LocalFileEventArgs>(HendrixManager_LocalFileToolBarStateChangeDetected);
                ModuleContext.Instance.HendrixManager.LocalFileToolBarSwitchBtnEnableStateChangeDetected -= new EventHandler<LocalFileSwitchBtnEnableEventArgs>(HendrixManager_LocalFileToolBarSwitchBtnEnableStateChangeDetected);
                // Closing the statistics window here prevents it from staying open after the
                // toolbar it was opened from is hidden.
                if (statisticsWindow != null)
                {
                    statisticsWindow.Close();
                    statisticsWindow = null;
                }
            }
        }

        /// <summary>
        /// Only the left Shift and left Ctrl keys count. The IsLoaded check covers a statistics
        /// window the user already closed: its reference is still set, so a new one is created
        /// instead of closing a dead window.
        /// </summary>
        private void ShareContentToolbar_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftCtrl)
                && e.Key == Key.L)
            {
                if (statisticsWindow == null || !statisticsWindow.IsLoaded)
                {
                    statisticsWindow = new StatisticsWindow();
                    statisticsWindow.Show();
                }
                else
                {
                    statisticsWindow.Close();
                    statisticsWindow = null;
                }
            }
        }

        /// <summary>
        /// The window handle exists by Loaded, which is why Alt+Tab hiding is done here rather than
        /// in the constructor. The caption names the presenter when H323DisplayName is set and
        /// falls back to a generic message otherwise.
        /// </summary>
        private void AppToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            ViewUtils.HideWindowFromAltTabSelection(new WindowInteropHelper(this).Handle);

            setToolbarLayout();
            Topmost = true;
            this.Focusable = true;
            Taskbar.Refresh();

            if (String.IsNullOrEmpty(this.ViewModel.H323DisplayName))
            {
                txtMsg.Text = StringUtils.GetString("PPA_SHOWCONTENTSHARINGMSG");
            }
            else
            {
                txtMsg.Text = StringUtils.GetString("PPA_SHOWCONTENT_SHARINGMSGBY") + " :  " + this.ViewModel.H323DisplayName;
            }

            // A new timer is created on each Loaded. The first tick comes 5 seconds after the bar
            // appears.
            m_ContentBarDisplayTimer = new DispatcherTimer();
            m_ContentBarDisplayTimer.Interval = new TimeSpan(0, 0, 5);
            m_ContentBarDisplayTimer.Tick += new EventHandler(m_ContentBarDisplayTimer_Tick);
            m_ContentBarDisplayTimer.Start();
        }

        /// <summary>
        /// While the pointer is over the bar the timer keeps running, so hiding is retried every 5
        /// seconds until the pointer leaves.
        /// </summary>
        private void m_ContentBarDisplayTimer_Tick(object sender, EventArgs e)
        {
            if (!LayoutRoot.IsMouseOver)
            {
                m_ContentBarDisplayTimer.Stop();
                HideContentBar();
            }
        }

        /// <summary>
        /// Plays the hide animation from resources and records the hidden state so that ShowToolBar
        /// knows to play the show animation. The flag is set even if the bar was already hidden.
        /// </summary>
        private void HideContentBar()
        {
            Storyboard sb = this.FindResource("SB_Content_Sharing_Bar_Hiding") as Storyboard;
            sb.Begin();
            m_isContentBarHide = true;
        }

        /// <summary>
        /// Binds tooltip content to view-model property paths. tooltipVideo and tooltipMic must
        /// already be assigned before this is called.
        /// </summary>
        private void SetToolTip()
        {
            System.Windows.Data.Binding bindingVideo = new System.Windows.Data.Binding("VideoTooltip");
            bindingVideo.Mode = System.Windows.Data.BindingMode.TwoWay;
            bindingVideo.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            tooltipVideo.SetBinding(System.Windows.Controls.ToolTip.ContentProperty, bindingVideo);

            System.Windows.Data.Binding bindingMic = new System.Windows.Data.Binding("MicTooltip");
            bindingMic.Mode = System.Windows.Data.BindingMode.TwoWay;
            bindingMic.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            tooltipMic.SetBinding(System.Windows.Controls.ToolTip.ContentProperty, bindingMic);

            System.Windows.Data.Binding bindingHide = new System.Windows.Data.Binding("HideConfTooltip");
            bindingHide.Mode = System.Windows.Data.BindingMode.TwoWay;
            bindingHide.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
        }

        /// <summary>
        /// FindResource throws if "ToolTipStyle" cannot be resolved from this window's resources.
        /// StaysOpen keeps the tip from closing on its own once it is opened.
        /// </summary>
        private void SetToolTipStyle(ToolTip tip)
        {
            tip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
            tip.Style = this.FindResource("ToolTipStyle") as Style;
            tip.HasDropShadow = true;
            tip.IsOpen = false;
            tip.StaysOpen = true;
        }

        /// <summary>
        /// PlayContentStatusChanged is only subscribed if the room device is connected when the
        /// toolbar is constructed. Otherwise the toolbar never reacts to cover or stop events.
        /// </summary>
        private void registerEvents()
        {
            Deactivated -= AppToolBar_Deactivated;
            Deactivated += AppToolBar_Deactivated;

            LostFocus -= AppToolBar_LostFocus;
            LostFocus += AppToolBar_LostFocus;

            SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;

            if (smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentConnectionStatus == RoomDeviceConnectionStatus.Connected)
            {
                smartPairingUIMgr.SmartPairingManager.PPCIP.PlayContentStatusChanged -= PPCIP_PlayContentStatusChanged;
                smartPairingUIMgr.SmartPairingManager.PPCIP.PlayContentStatusChanged += PPCIP_PlayContentStatusChanged;
            }
        }

        /// <summary>
        /// Recentres the bar after any resolution or monitor change so that it stays at the top
        /// middle of the work area.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            setToolbarLayout();
        }

        #region SmartPairingManager events

        /// <summary>
        /// Stops sharing if the link was fully connected, or was still connecting while content had
        /// not yet stopped.
        /// </summary>
        private void ShareContentToolbarViewModel_RoomDeviceDisconnected(object sender, EventArgs e)
        {
            if (smartPairingUIMgr.SmartPairingManager.LastConnectionStatus == RoomDeviceConnectionStatus.Connected
                || (smartPairingUIMgr.SmartPairingManager.LastConnectionStatus == RoomDeviceConnectionStatus.Connecting
                && smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentPlayContentStatus != PlayContentStatus.Stopped))
            {
                StopContent();
            }
        }

        /// <summary>
        /// Maps each play-status change onto the bar's appearance. Covered turns the bar red and
        /// pins it visible, Stopped tears sharing down, and any other status returns it to green
        /// and hides it.
        /// </summary>
        private void PPCIP_PlayContentStatusChanged(object sender, PlayContentStatusChangedEventArgs e)
        {
            #region Content covered, or back again

            if (e.PlayContentStatus == PlayContentStatus.ContentCovered)
            {
                ground.Fill = Brushes.Red;
                ShowToolBar();
                // Must come after ShowToolBar, which restarts the auto-hide timer. Stopping it
                // afterwards keeps the covered warning on screen.
                m_ContentBarDisplayTimer.Stop();
                coverTipGrid.Visibility = Visibility.Visible;
            }
            else if (e.PlayContentStatus == PlayContentStatus.Stopped)
            {
                StopContent();
                // The stop notice is shown only when the user did not stop sharing locally, the
                // device is still connected and the connection is not already shutting down.
                if (false == ViewUtils.IsLocalContentStoppedByUser
                    && SmartPairingManager.SharedInstance().ConnectionStatus == RoomDeviceConnectionStatus.Connected
                    && !smartPairingUIMgr.SmartPairingManager.PPCIP.ConnectionWillStop)
                {
                    if (!NetworkInterface.GetIsNetworkAvailable())
                    {
                        // Returning here also skips the _previousContentStatus update below.
                        return;
                    }
                    else
                    {
                        // BeginInvoke queues the modal box, so this handler returns before the
                        // message is displayed.
                        this.Dispatcher.BeginInvoke(
                            (Action)delegate()
                            {
                                CustomMessageBox.Show(StringUtils.GetString("PPA_LOCAL_CONTENT_SHARING_IS_STOPPED"), MessageBoxButton.OK);
                            });
                    }
                }
            }
            else
            {
                // Any status other than Covered or Stopped, such as Playing, counts as back to
                // normal.
                ground.Fill = myGreenBrush;
                coverTipGrid.Visibility = Visibility.Collapsed;
                HideContentBar();
            }

            #endregion Content covered, or back again

            _previousContentStatus = e.PlayContentStatus;
        }

        #endregion SmartPairingManager events

        /// <summary>
        /// Creates the view model and makes it the data context for every XAML binding in the
        /// window.
        /// </summary>
        private void doBinding()
        {
            m_viewModel = new ShareContentToolbarViewModel();
            this.DataContext = m_viewModel;
        }

        #endregion Private Methods

        #region Properties

        public ShareContentToolbarViewModel ViewModel
        {
            get
            {
                return m_viewModel;
            }
        }
        private bool m_isContentBarHide = false;
        private ShareContentToolbarViewModel m_viewModel;
        private DispatcherTimer m_ContentBarDisplayTimer;

        #endregion Properties

        #region events

        /// <summary>
        /// Setting the flag first tells the Stopped branch of PPCIP_PlayContentStatusChanged that
        /// this stop was the user's choice.
        /// </summary>
        public void stopContent_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.IsLocalContentStoppedByUser = true; // local user choice to stop local content, do not pop up warning message box.
            StopContent();
        }

        /// <summary>
        /// StopPlayingContent is only called while content is Playing or Covered. In any other
        /// state the method still closes the toolbar, resets the share handle and monitor index to
        /// -1, and restores the main window.
        /// </summary>
        private void StopContent()
        {
            LogManager.Debug("AppToolBar::stopContent Enter");

            if (smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentPlayContentStatus == PlayContentStatus.Playing
                || smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentPlayContentStatus == PlayContentStatus.ContentCovered)
            {
                smartPairingUIMgr.SmartPairingManager.PPCIP.StopPlayingContent();
            }
            closeAppToolbar();
            this.ViewModel.IsWhiteBoardVisible = false;
            ViewUtils.ShareAppHwnd = -1;
            ViewUtils.ShareMonitorIndex = -1;

            ViewUtils.WPFWindow().RestoreWindow();

            LogManager.Debug("AppToolBar::stopContent Exit");
        }


        #endregion events

        #region Other methods

        /// <summary>
        /// Restarts the share list's border refresh timer, but only when the whiteboard is hidden,
        /// borders exist and the timer has been created. _localShareList must be non-null here.
        /// </summary>
        private void startScreenShareBorderTimer()
        {
            if (!this.ViewModel.IsWhiteBoardVisible)
            {
                DispatcherTimer screenShareBitmapTimer = _localShareList.DrawingObject.refreshTimer;
                if (_localShareList.DrawingObject.HasBorders && screenShareBitmapTimer != null)
                {
                    screenShareBitmapTimer.Start();
                    LogManager.Info("Mouse leaved AppToolBar, started ViewUtils.WPFWindow().siderBar.shareAppsView.DrawingObject.refreshTimer");
                }
            }
        }

        /// <summary>
        /// Topmost is reasserted whenever the window loses focus or activation, so other windows do
        /// not stay above the bar.
        /// </summary>
        private void AppToolBar_LostFocus(object sender, RoutedEventArgs e)
        {
            Topmost = true;
        }

        private void AppToolBar_Deactivated(object sender, EventArgs e)
        {
            Topmost = true;
        }

        /// <summary>
        /// Places the bar on the screen that holds the main window. On the primary screen WorkArea
        /// already excludes the taskbar. On other screens the full bounds are converted into WPF
        /// coordinates first.
        /// </summary>
        private void setToolbarLayout()
        {
            Rect workingArea;
            if (DeviceUtils.GetScreen(ViewUtils.MainWindowHandlePtr).Primary)
            {
                workingArea = System.Windows.SystemParameters.WorkArea;
            }
            else
            {
                var bounds = DeviceUtils.GetScreenBounds(ViewUtils.MainWindowHandlePtr);
                workingArea = new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                ViewUtils.ConvertCoordinates(workingArea, ref workingArea);
            }

            // Centres a 740-wide bar. For example, a work area at Left 0 with Width 1920 gives
            // Left = 0 + (1920 - 740) / 2 = 590.
            this.Left = workingArea.Left + (workingArea.Width - 740) / 2;
            this.Top = _toolBarTopPos = workingArea.Top;
        }

        /// <summary>
        /// The ToolBar reference check keeps a repeated call from unregistering or closing twice.
        /// After the first close the reference is null, so later calls only clear the drawing.
        /// </summary>
        private void closeAppToolbar()
        {
            LogManager.Debug("AppToolBar::closeAppToolbar Enter");
            if (ViewUtils.WPFWindow().ToolBar != null)
            {
                this.ViewModel.UnRegisterEvents();
                this.Close();
                smartPairingUIMgr.SmartPairingManager.PPCIP.PlayContentStatusChanged -= PPCIP_PlayContentStatusChanged;
                SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
                ViewUtils.WPFWindow().ToolBar = null;
            }
            try
            {
                // Exceptions here, including one from a null _localShareList, are ignored so that
                // teardown can finish.
                _localShareList.ClearDrawing();
            }
            catch 
            { 
                
            }
            
            LogManager.Debug("AppToolBar::closeAppToolbar Exit");
        }

        /// <summary>
        /// Does nothing when the bar is already shown. Otherwise it plays the show animation and
        /// restarts the timer, so the bar hides again about 5 seconds later unless the pointer is
        /// over it.
        /// </summary>
        private void ShowToolBar()
        {
            if (m_isContentBarHide)
            {
                Storyboard sb = this.FindResource("SB_Content_Sharing_Bar_Showing") as Storyboard;
                sb.Begin();
                m_isContentBarHide = false;
                m_ContentBarDisplayTimer.Start();
            }
        }

     
        #endregion Other methods

        private void Handdle_MouseEnter(object sender, MouseEventArgs e)
        {
            ShowToolBar();
        }
        private void showMainWindow_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.WPFWindow().RestoreWindow();
        }

        private void ResolutionSwitch_Click(object sender, RoutedEventArgs e)
        {
        }
        private void FirstSwitchBtn_Click(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Toggles the shared panel's layout on the room device. The sharing info is cast to
        /// ApplicationInfo for application sharing and to MonitorInfo for anything else.
        /// </summary>
        private void SecondSwitchBtn_Click(object sender, RoutedEventArgs e)
        {
            PanelViewState state = PanelViewState.allState;
            bool restorable = false;
            object info = SharingManager.Instance.GetLocalContentSharing();
            string ip = SmartPairingManager.SharedInstance().CurrentConnectItem.IP;
            string password = SmartPairingManager.SharedInstance().CurrentConnectItem.PPCIPPassword;
            string contentId = SharingManager.Instance.LocalContentSharingId;
            string[] panelIds = { contentId };
            if (smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentContentType == RealPresenceContent.ServiceEngine.ContentType.CONTENT_TYPE_APPLICATION)
            {
                state = ((ApplicationInfo)info).State;
                restorable = ((ApplicationInfo)info).Restorable;
            }
            else
            {
                state = ((MonitorInfo)info).State;
                restorable = ((MonitorInfo)info).Restorable;
            }
            // On stage and restorable sends a restore. On stage but not restorable sends a
            // maximize. Any other state sends add-to-stage followed by maximize, in that order.
            if (state == PanelViewState.onstage && restorable)
            {
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, panelIds, PanelActions.RESTORE_FROM_FULL_SCREEN, password);
            }
            else if (state == PanelViewState.onstage && !restorable)
            {
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, panelIds, PanelActions.MAXIMIZE_TO_FULL_SCREEN, password);
            }
            else
            {
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, panelIds, PanelActions.ADD_TO_STAGE, password);
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, panelIds, PanelActions.MAXIMIZE_TO_FULL_SCREEN, password);
            }
            this.toggleBtnClickedForShowTip = true;
        }

        private bool toggleBtnClickedForShowTip = false;
        private double horizontalOffset;
        private double verticalOffset;
    }
}
