/*
 * A WPF control lets the user pick a local monitor or application window to share to a connected
 * room device, lists the items being shared, and reacts to smart-pairing events. A selection
 * handler records the pending target in sendMonitorContentIndex or pendingSendAppContentInfo and
 * works out which screens are involved. It may ask the user to confirm stopping the current
 * content. It then starts a background thread that waits for the play status to reach Stopped,
 * calls StartPlayingContent, and adds the item to SharingManager.SharingItems on the UI thread. A
 * later Playing status runs responseToContentSending, which marks the item as sent and clears the
 * pending state, while a Stopped status removes the local content and clears its IsSend flag.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using RealPresenceContent.Utilities;

using System.Threading;
using System.Windows.Threading;
using DataGridCell = System.Windows.Controls.DataGridCell;
using MessageBox = System.Windows.MessageBox;
using System.Management;
using RealPresenceContent.Model.SmartPairing.PPCIP;
using RealPresenceContent.Model.SmartPairing;
using System.Windows.Interop;
using RealPresenceContent.ViewModel;
using RealPresenceContent.ViewModel.PPCIP;
using RealPresenceContent.Model.DataCollection;
using RealPresenceContent.ViewModel.SignInMode;
using RealPresenceContent.Model.Hendrix;

#endregion

namespace RealPresenceContent.View
{
    /// <summary>
    /// Interaction logic for LocalShareListControl.xaml
    /// </summary>
    public partial class LocalShareListControl : System.Windows.Controls.UserControl
    {  
        /// <summary>
        /// Assigned as DataContext in the constructor, so while nothing replaces the DataContext
        /// this is the same object the ViewModel property returns.
        /// </summary>
        public LocalShareListControlViewModel _viewModel = new LocalShareListControlViewModel();
        Dictionary<string, object> contentParam = new Dictionary<string, object>();

        /// <summary>
        /// Overlay window that shows a monitor's number over that monitor; it exists only between
        /// monitorItem_MouseEnter and monitorItem_MouseLeave.
        /// </summary>
        private Window win;
        /// <summary>
        /// Screen of the content being sent: the selected monitor, or the screen holding the
        /// selected application's window.
        /// </summary>
        private System.Windows.Forms.Screen screen;
        /// <summary>
        /// Screen holding the main window; it is compared with screen to set IsShareInSecondScreen.
        /// Once it is non-null, responseToContentSending shows the toolbar and hides the main
        /// window.
        /// </summary>
        private System.Windows.Forms.Screen appScreen;
        /// <summary>
        /// Application chosen for sharing that has not yet reached Playing; null when a monitor was
        /// chosen or nothing is pending. It blocks repeated clicks and monitor selection, and it
        /// selects the application branch in responseToContentSending.
        /// </summary>
        private ApplicationInfo pendingSendAppContentInfo;
        /// <summary>
        /// Created in the constructor but started only when the control becomes visible. No
        /// SynchronizingObject is set, so Elapsed is raised on a thread-pool thread.
        /// </summary>
        private System.Timers.Timer _refreshAppListTimer;
        /// <summary>
        /// A single tooltip reused by localShareList_MouseMove; it is positioned relative to
        /// sharedAppsList.
        /// </summary>
        private ToolTip tooltip = new ToolTip();
        private String windowIds = "";
        /// <summary>
        /// Cleared by StopSharing, ClearDrawing and every play status other than Playing.
        /// </summary>
        private DrawingOnScreen drawingObject = new DrawingOnScreen();
        
        public string WindowIds
        {
            get { return windowIds; }
            set { windowIds = value;}
        }

        /// <summary>
        /// Exposes the same DrawingOnScreen instance this control clears on stop, so outside code
        /// draws on the object these handlers reset.
        /// </summary>
        public DrawingOnScreen DrawingObject
        {
            get { return drawingObject; }
        }

        /// <summary>
        /// The data context of this userControl 
        /// </summary>
        public LocalShareListControlViewModel ViewModel
        {
            get
            {
                // Uses an "as" cast, so this returns null if the DataContext is set to something
                // other than a LocalShareListControlViewModel.
                return this.DataContext as LocalShareListControlViewModel;
            }
        }

        /// <summary>
        /// If the sefl's main window is in sceen2
        /// </summary>
        public bool IsShareInSecondScreen
        {
            get
            {
                return this.ViewModel.IsShareInSecondScreen;
            }
            set
            {
                this.ViewModel.IsShareInSecondScreen = value;
            }
        }
        /// <summary>
        /// set this int to identify the send monitor button has clicked
        /// </summary>
        public int sendMonitorContentIndex = -1;
        /// <summary>
        /// Shared singleton; the handlers for its events and for its PPCIP events are attached in
        /// localShareList_Loaded.
        /// </summary>
        private ISmartPairingUIManager smartPairingUIMgr
            = SmartPairingUIManager.SharedInstance();
        /// <summary>
        /// previousStatus and currentStatus are shifted on each PlayContentStatusChanged.
        /// previousStatus tells a failed start (Start then Stopped) apart from a normal stop, and
        /// it skips share statistics when returning from ContentCovered.
        /// </summary>
        private RealPresenceContent.Model.SmartPairing.PlayContentStatus previousStatus = RealPresenceContent.Model.SmartPairing.PlayContentStatus.Stopped;
        private RealPresenceContent.Model.SmartPairing.PlayContentStatus currentStatus = RealPresenceContent.Model.SmartPairing.PlayContentStatus.Stopped;
        /// <summary>
        /// Wires events and the refresh timer but does not start the timer; the smart-pairing
        /// events are hooked later, in Loaded.
        /// </summary>
        public LocalShareListControl()
        {
            InitializeComponent();

            this.Loaded += localShareList_Loaded;
            this.DataContext = _viewModel;                    
            // The tooltip is positioned relative to sharedAppsList; the mouse-move handler then
            // sets its offsets in that frame.
            tooltip.PlacementTarget = sharedAppsList;
            tooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
            this.IsVisibleChanged += localShareList_IsVisibleChanged;
            // sharingFileList works as a click list: its handler acts on the selected item and
            // then resets the selection.
            this.sharingFileList.SelectionChanged += new SelectionChangedEventHandler(sharingFileList_SelectionChanged);
            // Every key press on the two share lists is marked handled, so the keyboard cannot
            // change a selection, and a selection change is what starts sharing.
            this.sharedAppsList.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(sharedAppsList_PreviewKeyDown);
            this.MonitorList_ListView.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(MonitorList_ListView_PreviewKeyDown);

            // Selection is kept independent of the bound collection view's current item, so the
            // lists only select when the user picks an item.
            this.MonitorList_ListView.IsSynchronizedWithCurrentItem = false;
            this.sharedAppsList.IsSynchronizedWithCurrentItem = false;

            // Static system event: locking the session stops local sharing.
            Microsoft.Win32.SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;

            _refreshAppListTimer = new System.Timers.Timer();
            // 2000 ms with AutoReset true, so the application list is refreshed every two seconds
            // while the timer runs.
            _refreshAppListTimer.Interval = 2000;
            _refreshAppListTimer.Elapsed += new System.Timers.ElapsedEventHandler(_refreshAppListTimer_Elapsed);
            _refreshAppListTimer.AutoReset = true;
        }

        private void _refreshAppListTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread; RefreshApplicationList queues the real work on the UI
            // dispatcher.
            RefreshApplicationList();
        }

        private void MonitorList_ListView_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Swallows every key so keyboard input cannot select, and so start sharing, a monitor.
            e.Handled = true;
        }

        private void sharedAppsList_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// A selected cloud file starts sharing through the cloud share list's view model, and a
        /// selected application window is brought to the front. The selection is then cleared so
        /// the same row can be clicked again.
        /// </summary>
        void sharingFileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Resetting SelectedIndex to -1 below raises this handler again; this check ends that
            // second call.
            if (sharingFileList.SelectedIndex == -1)
                return;

            if (sharingFileList.SelectedItem != null)
            {
                if (sharingFileList.SelectedItem is CloudFileItem)
                {
                    ViewUtils.WPFWindow().SignInModePairedView.cloudShareList.ViewModel.StartShare((CloudFileItem)sharingFileList.SelectedItem);
                }
                else if (sharingFileList.SelectedItem is ApplicationInfo)
                {
                    LocalShareListControlViewModel.BringApplicationToFront(((ApplicationInfo)sharingFileList.SelectedItem).HWND);
                }
            }

            sharingFileList.SelectedIndex = -1;
        }

        /// <summary>
        /// Starts the periodic refresh of the application list when this control becomes visible
        /// and stops it when the control is hidden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        void localShareList_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Acts only on real visibility transitions. The Enabled check stops a second start
            // while the timer is already running.
            if ((bool)e.OldValue == false && (bool)e.NewValue == true)
            {
                // When the the user click the start tab, we should reflesh application list                
                if (!_refreshAppListTimer.Enabled)
                {
                    RefreshApplicationList();
                    _refreshAppListTimer.Start();
                }
            }
            else if ((bool)e.OldValue == true && (bool)e.NewValue == false)
            {                
                _refreshAppListTimer.Stop();
            }
        }

        /// <summary>
        /// SessionLock stops sharing; SessionUnlock only logs and does not restart anything.
        /// </summary>
        void SystemEvents_SessionSwitch(object sender, Microsoft.Win32.SessionSwitchEventArgs e)
        {
            switch (e.Reason)
            {
                case Microsoft.Win32.SessionSwitchReason.SessionLock:
                                    
                    LogManager.Debug("Screen Locked");
                    StopSharing();
                    break;

                case Microsoft.Win32.SessionSwitchReason.SessionUnlock:
                    LogManager.Debug("Screen Unlocked");
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Removes any annotation drawn on screen without changing the sharing state.
        /// </summary>
        public void ClearDrawing()
        {
            drawingObject.ClearDrawing();
        }

        void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "MonitorList")
            {
                if (smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentPlayContentStatus == RealPresenceContent.Model.SmartPairing.PlayContentStatus.Playing
                    || smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentPlayContentStatus == RealPresenceContent.Model.SmartPairing.PlayContentStatus.ContentCovered)
                {
                    smartPairingUIMgr.SmartPairingManager.PPCIP.StopPlayingContent();
                }
            }
        }

        /// <summary>
        /// Loaded can fire more than once for a control. Removing each handler before adding it
        /// keeps the smart-pairing and PPCIP handlers attached exactly once.
        /// </summary>
        private void localShareList_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            smartPairingUIMgr.RoomDeviceConnected -= smartPairingUIMgr_RoomDeviceConnected;
            smartPairingUIMgr.RoomDeviceConnected += smartPairingUIMgr_RoomDeviceConnected;

            smartPairingUIMgr.RoomDeviceDisconnected -= smartPairingUIMgr_RoomDeviceDisconnected;
            smartPairingUIMgr.RoomDeviceDisconnected += smartPairingUIMgr_RoomDeviceDisconnected;

            smartPairingUIMgr.PlayContentStatusChanged -= smartPairingUIMgr_PlayContentStatusChanged;
            smartPairingUIMgr.PlayContentStatusChanged += smartPairingUIMgr_PlayContentStatusChanged;

            smartPairingUIMgr.SmartPairingManager.PPCIP.PlayContentErrored -= PPCIP_PlayContentErrored;
            smartPairingUIMgr.SmartPairingManager.PPCIP.PlayContentErrored += PPCIP_PlayContentErrored;

            smartPairingUIMgr.SmartPairingManager.PPCIP.RPTouchPlayingRequested -= PPCIP_RPTouchPlayingRequested;
            smartPairingUIMgr.SmartPairingManager.PPCIP.RPTouchPlayingRequested += PPCIP_RPTouchPlayingRequested;

            RefreshApplicationList();
            // From here on, every add or remove in SharingItems shows or hides the two expanders.
            SharingManager.Instance.SharingItems.CollectionChanged += SharingItems_CollectionChanged;
            SetSharingExpanderVisibility();
        }

        void PPCIP_RPTouchPlayingRequested(object sender, EventArgs e)
        {           
            // Selecting the first monitor raises MonitorList_ListView_SelectionChanged. While
            // IsRPTouchPlaying is set, that handler starts monitor "0" with the last argument set
            // to 1.
            MonitorList_ListView.SelectedIndex = 0;
        }

        void SharingItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            SetSharingExpanderVisibility();
        }

        /// <summary>
        /// Both expanders are visible only while SharingManager holds at least one item; with zero
        /// items both are collapsed.
        /// </summary>
        private void SetSharingExpanderVisibility()
        {
            if (SharingManager.Instance.SharingItems.Count == 0)
            {
                sharingContentExpander.Visibility = Visibility.Collapsed;
                LocalContentExpander.Visibility = Visibility.Collapsed;
            }
            else
            {
                sharingContentExpander.Visibility = Visibility.Visible;
                LocalContentExpander.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the message at once; HideContentErrorMsg is the only place in this control that
        /// hides it again.
        /// </summary>
        private void ShowContentErrorMsg(string ErrorMsg)
        {
            tbErrMsg.Text = ErrorMsg;
            contentErrMsg.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// A one-shot DispatcherTimer on this control's dispatcher hides the message three seconds
        /// later and stops itself on its first tick. Visibility.Hidden keeps the message's layout
        /// space.
        /// </summary>
        private void HideContentErrorMsg()
        {
            DispatcherTimer timer = new DispatcherTimer(
               TimeSpan.FromSeconds(3),
               DispatcherPriority.Normal,
               delegate(object s, EventArgs ev)
               {
                   contentErrMsg.Visibility = Visibility.Hidden;
                   ((DispatcherTimer)s).Stop();
               }, Dispatcher);

            timer.Start();
        }      

        /// <summary>
        /// Runs on the UI thread when the device reports Playing while connected.
        /// pendingSendAppContentInfo selects between the monitor branch and the application branch.
        /// At the end all pending selection state is cleared, which lets the next monitor or
        /// application be chosen.
        /// </summary>
        private void responseToContentSending()
        {
            if (ViewUtils.WPFWindow().ToolBar == null)
            {
                // The toolbar is created lazily on the first successful share and reused
                // afterwards.
                ViewUtils.WPFWindow().ToolBar = new ShareContentToolbar();
            }

            if (pendingSendAppContentInfo == null)
            {                
                ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(DataCollectionType.PERFORMANCE, DataCollectionAction.shareSuccessDuration, ModuleContext.Instance.DataCollectionInfoManager.shareStartTime);
                ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.shareLocalMonitor);
                // Matches the monitor whose zero-based index, as a string, equals the played
                // content id; Index 2 matches CurrentContentHWND "1".
                MonitorInfo sharedMonitor = this.ViewModel.MonitorList.FirstOrDefault(m => (m.Index - 1).ToString() == smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentContentHWND);
                if (sharedMonitor != null)
                {
                    sharedMonitor.IsSend = true;
                    ViewUtils.ShareMonitorIndex = sharedMonitor.Index - 1;
                }
            }
            else
            {
                // Brings the shared application's window to the front, then marks the matching
                // list entry as sent by HWND and stores that HWND in ViewUtils.
                LocalShareListControlViewModel.BringApplicationToFront(pendingSendAppContentInfo.HWND);
                ApplicationInfo sharedApplication = this.ViewModel.AppInfos.FirstOrDefault(app => app.HWND == pendingSendAppContentInfo.HWND);
                if (sharedApplication != null)
                {
                    sharedApplication.IsSend = true;
                }
                ViewUtils.ShareAppHwnd = pendingSendAppContentInfo.HWND;

                // Coming back from ContentCovered to Playing is not a new share, so duration and
                // count statistics are recorded only for other transitions.
                if (previousStatus != RealPresenceContent.Model.SmartPairing.PlayContentStatus.ContentCovered)
                {                   
                    ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(DataCollectionType.PERFORMANCE, DataCollectionAction.shareSuccessDuration, ModuleContext.Instance.DataCollectionInfoManager.shareStartTime);
                    ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.shareLocalApplication);
                }
            }
            if (appScreen != null)
            {
                // Only true when the shared content is on a screen other than the main window's
                // screen. The main window is hidden and the toolbar shown.
                IsShareInSecondScreen = !appScreen.Equals(screen);
                ViewUtils.WPFWindow().ToolBar.Show();
                ViewUtils.WPFWindow().Hide();
            }
            ViewUtils.IsLocalContentStoppedByUser = false; // start to share content irl, setting for RPD opening
            pendingSendAppContentInfo = null;
            sendMonitorContentIndex = -1; // clear index recorder
            // Clearing both lists lets the next click raise SelectionChanged again.
            sharedAppsList.UnselectAll();
            MonitorList_ListView.UnselectAll();
        }

        /// <summary>
        /// Only INSUFFICIENT_MEMORY is handled; other errors are ignored here. The toolbar is
        /// hidden, sharing is stopped, the main window restored and an error shown, and the stop is
        /// flagged as user-initiated.
        /// </summary>
        private void PPCIP_PlayContentErrored(object sender, PlayContentErrored e)
        {
            if (e.Error == RealPresenceDesktop.XMLAPI.schema.PPCIPError.INSUFFICIENT_MEMORY)
            {
                LogManager.Debug("Play Content errored! error: {0}", smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentPPCIPError);
                if (ViewUtils.WPFWindow().ToolBar != null)
                {
                    ViewUtils.WPFWindow().ToolBar.Hide();
                }
                StopSharing();
                ViewUtils.WPFWindow().RestoreWindow();
                ShowContentErrorMsg(StringUtils.GetString("PPA_CONTENT_ERROR_MEMORYSHORTAGE"));
                ViewUtils.IsLocalContentStoppedByUser = true;
            }
        }

        /// <summary>
        /// The two status fields are updated on the raising thread. The UI work then runs
        /// synchronously on the application dispatcher.
        /// </summary>
        private void smartPairingUIMgr_PlayContentStatusChanged(object sender, PlayContentStatusChangedEventArgs e)
        {
            this.previousStatus = currentStatus;
            this.currentStatus = e.PlayContentStatus;
            System.Console.WriteLine("SmartPairing change status from [{0}] to [{1}]", previousStatus, currentStatus);

            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() =>
            {
                if (e.PlayContentStatus == RealPresenceContent.Model.SmartPairing.PlayContentStatus.Stopped)
                {
                    LogManager.Debug("Local Content stopped.");
                    // The error message shown for a failed start further down is hidden three
                    // seconds later by the timer started here.
                    HideContentErrorMsg();
                    this.ViewModel.IsShareInSecondScreen = false;
                    ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(DataCollectionType.PERFORMANCE, DataCollectionAction.shareDuration, ModuleContext.Instance.DataCollectionInfoManager.shareStartTime);                    
                    // Returns the removed local item or null. An ApplicationInfo is matched back
                    // to its list entry by HWND; anything else is cast to MonitorInfo and matched
                    // by Index.
                    object sharing = SharingManager.Instance.RemoveLocalContent();
                    if (sharing != null)
                    {
                        if (sharing is ApplicationInfo)
                        {
                            ApplicationInfo sharedApplication = this.ViewModel.AppInfos.FirstOrDefault(app => app.HWND == ((ApplicationInfo)sharing).HWND);
                            if (sharedApplication != null)
                            {
                                sharedApplication.IsSend = false;
                            }
                        }
                        else
                        {
                            MonitorInfo sharedMonitor = this.ViewModel.MonitorList.FirstOrDefault(m => m.Index == ((MonitorInfo)sharing).Index);
                            if (sharedMonitor != null)
                            {
                                sharedMonitor.IsSend = false;
                            }
                        }
                    }

                    // Start followed directly by Stopped means the share never began playing, so a
                    // failure message is shown and the PPCIP error is logged.
                    switch (previousStatus)
                    {
                        case Model.SmartPairing.PlayContentStatus.Start:
                            ShowContentErrorMsg(StringUtils.GetString("PPA_NOTIFICATIONFAILEDERROR"));
                            LogManager.Debug("Share content failed, reason:{0}", smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentPPCIPError.ToString());
                            break;

                        default:
                            break;
                    }
                }

                // Playing only completes a share while the room device is connected. Any other
                // status, Stopped included, clears the on-screen drawing.
                if (e.PlayContentStatus == PlayContentStatus.Playing)
                {
                    if (smartPairingUIMgr.SmartPairingManager.ConnectionStatus ==
                        RoomDeviceConnectionStatus.Connected)
                    {
                        if (smartPairingUIMgr.SmartPairingManager.PPCIP.IsRPTouchPlaying)
                        {
                            // A pending confirmation box is closed when the device itself
                            // requested playback.
                            CustomMessageBox.CloseCurrentMessageBox();
                        }
                        responseToContentSending();
                    }                    
                }
                else
                {
                    this.drawingObject.ClearDrawing();
                }
            }));

        }

        private void smartPairingUIMgr_RoomDeviceDisconnected(object sender, EventArgs e)
        {
            // Drops the local item from SharingManager. IsSend flags are reset only on a Stopped
            // status, not here.
            SharingManager.Instance.RemoveLocalContent();
        }

        /// <summary>
        /// After a new connection both lists are enabled again and cleared, so the next pick raises
        /// SelectionChanged.
        /// </summary>
        private void smartPairingUIMgr_RoomDeviceConnected(object sender, EventArgs e)
        {
            this.sharedAppsList.IsEnabled = true;
            this.MonitorList_ListView.IsEnabled = true;
            this.MonitorList_ListView.SelectedIndex = -1;
            this.sharedAppsList.SelectedIndex = -1;
        }
        // Update application list from application list model, every 2 second.
        public void RefreshApplicationList()
        {
            // Queued at SystemIdle priority, so the update runs after pending UI work and can be
            // called from the timer thread. The method returns before the update has run.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new Action(() =>
            {                
                    _viewModel.UpdateApplicationList();               
            }));

            LogManager.Debug("RefreshApplicationList:: App list updated!");
        }

        private void monitorItem_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The item's Tag holds the one-based monitor number. Tag 2 reads the bounds of screen
            // index 1 and shows "2".
            Grid grdItem = sender as Grid;
            System.Drawing.Rectangle bound = DeviceUtils.GetScreenBounds((int)grdItem.Tag - 1);
            // Creates a borderless, transparent window owned by the main window and hidden from
            // the taskbar. It is shown first, then moved and sized over that monitor using the
            // converted bounds.
            win = new Window();
            win.Owner = ViewUtils.WPFWindow();
            win.AllowsTransparency = true;
            win.WindowStyle = WindowStyle.None;
            win.Background = System.Windows.Media.Brushes.Transparent;
            win.ShowInTaskbar = false;
            win.WindowStartupLocation = WindowStartupLocation.Manual;
            win.Show();

            System.Drawing.Rectangle bd = new System.Drawing.Rectangle();
            ViewUtils.ConvertCoordinates(bound, ref bd);
            win.Left   = bd.X;
            win.Top = bd.Y;
            win.Width = bd.Width;
            win.Height = bd.Height;

            Label winContent = new Label();
            winContent.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            winContent.HorizontalAlignment = HorizontalAlignment.Stretch;
            winContent.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            winContent.HorizontalContentAlignment = HorizontalAlignment.Center;
            winContent.Background = System.Windows.Media.Brushes.Transparent;
            winContent.Content = grdItem.Tag;
            winContent.FontSize = 320;
            winContent.Foreground = System.Windows.Media.Brushes.Yellow;
            win.Content = winContent;
        }

        private void monitorItem_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Closes the overlay created on mouse enter and drops the reference.
            win.Close();
            win = null;
        }

        private void localShareList_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The tooltip follows the pointer 10 units right and down. It shows only while the hit
            // test on sharedAppsList finds a TextBlock, and it shows that TextBlock's text.
            tooltip.HorizontalOffset = e.GetPosition(sender as IInputElement).X + 10.0;
            tooltip.VerticalOffset = e.GetPosition(sender as IInputElement).Y + 10.0;
            var input = sharedAppsList.InputHitTest(e.GetPosition(sender as IInputElement));
            if (input is System.Windows.Controls.TextBlock)
            {
                tooltip.Content = (input as System.Windows.Controls.TextBlock).Text;
                tooltip.IsOpen = true;
            }
            else
            {
                tooltip.IsOpen = false;
            }
        }

        private void localShareList_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            tooltip.IsOpen = false;
        }

        private void StopSharingBtn_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hovering the stop button activates the main window.
            ViewUtils.WPFWindow().Activate();
        }

        private void FirstSwitchBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The toggle's DataContext is a CloudFileItem, an ApplicationInfo, or otherwise treated as
        /// a MonitorInfo. A cloud file is identified by its session id from PholioManager; local
        /// content uses SharingManager's LocalContentSharingId. The request goes to the current
        /// connection's IP with its PPCIP password.
        /// </summary>
        private void SecondSwitchBtn_Click(object sender, RoutedEventArgs e)
        {
            PanelViewState state = PanelViewState.allState;
            bool  restorable = false;

            object context = ((System.Windows.Controls.Primitives.ToggleButton)sender).DataContext;            
            string ip = SmartPairingManager.SharedInstance().CurrentConnectItem.IP;
            string ppcipPwd = SmartPairingManager.SharedInstance().CurrentConnectItem.PPCIPPassword;

            string contentid = null;
            string contentSessionId = null;

            string[] contentIds = new string[1];

            if (context is CloudFileItem)
            {
                contentid = ((CloudFileItem)context).FileObject.id;
                contentSessionId = ModuleContext.Instance.PholioManager.GetContentSessionID(contentid);

                contentIds[0] = contentSessionId;

                state = ((CloudFileItem)context).State;
                restorable = ((CloudFileItem)context).Restorable;
            }
            else
            {
                contentid = SharingManager.Instance.LocalContentSharingId;
                if (context is ApplicationInfo)
                {
                    state = ((ApplicationInfo)context).State;
                    restorable = ((ApplicationInfo)context).Restorable;
                }
                else
                {
                    state = ((MonitorInfo)context).State;
                    restorable = ((MonitorInfo)context).Restorable;
                }

                contentIds[0] = contentid;
            }                     

            // Onstage and restorable restores from full screen, and onstage without restorable
            // maximizes. Any other state sends ADD_TO_STAGE and then MAXIMIZE_TO_FULL_SCREEN, in
            // that order.
            if (state == PanelViewState.onstage && restorable)
            {                
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, contentIds, PanelActions.RESTORE_FROM_FULL_SCREEN, ppcipPwd);
            }
            else if(state == PanelViewState.onstage && !restorable)
            {                         
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, contentIds, PanelActions.MAXIMIZE_TO_FULL_SCREEN, ppcipPwd);
            }
            else
            {                
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, contentIds, PanelActions.ADD_TO_STAGE, ppcipPwd);
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, contentIds, PanelActions.MAXIMIZE_TO_FULL_SCREEN, ppcipPwd);
            }           
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            // Cloud items are stopped through the cloud share list's view model. Monitors and
            // applications go through StopSharing after being flagged as stopped by the user.
            object item = ((Button)sender).DataContext;
            if (item is CloudFileItem)
            {
                ViewUtils.WPFWindow().SignInModePairedView.cloudShareList.ViewModel.StopShare((CloudFileItem)item);
            }
            else
            {
                ViewUtils.IsLocalContentStoppedByUser = true;
                StopSharing();
            }
        }

        /// <summary>
        /// Only asks the device to stop; the list cleanup happens later, when the Stopped status
        /// arrives. Drawing is cleared and the main window activated even when not connected.
        /// </summary>
        public void StopSharing()
        {            
            if (smartPairingUIMgr.SmartPairingManager.ConnectionStatus == RoomDeviceConnectionStatus.Connected)
            {
                smartPairingUIMgr.SmartPairingManager.PPCIP.StopPlayingContent();
            }
            drawingObject.ClearDrawing();
            ViewUtils.WPFWindow().Activate();
        }

        private void PPCIPDisconnectBtn_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Disconnects only an active PPCIP connection; otherwise the click does nothing.
            if (smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentConnectionStatus
                == RoomDeviceConnectionStatus.Connected)
            {
                smartPairingUIMgr.SmartPairingManager.PPCIP.Disconnect();
            }
        }

        /// <summary>
        /// Created anew by each AutoStartShareDesktop call that has a positive timeout.
        /// </summary>
        System.Windows.Threading.DispatcherTimer m_autoShareTimeout = null;
        /// <summary>
        /// Shares monitor index 0 without any list selection and fills screen and appScreen as a
        /// monitor pick would. With timeoutSecond 0 or less no timer is created. With 30 the
        /// interval is 0:00:30, and the first tick stops the timer and calls StopSharing.
        /// </summary>
        public void AutoStartShareDesktop(int timeoutSecond)
        {
            if (timeoutSecond > 0)
            {
                m_autoShareTimeout = new System.Windows.Threading.DispatcherTimer();
                m_autoShareTimeout.Interval = new TimeSpan(0, 0, timeoutSecond);
                m_autoShareTimeout.Tick += m_autoShareTimeout_Tick;
            }
            sendMonitorContentIndex = 0; // share main desktop
            IsShareInSecondScreen = !DeviceUtils.GetScreen(ViewUtils.MainWindowHandlePtr).Equals(DeviceUtils.GetScreens()[sendMonitorContentIndex]);
            screen = DeviceUtils.GetScreens()[sendMonitorContentIndex];
            appScreen = DeviceUtils.GetScreen(ViewUtils.MainWindowHandlePtr);            
            if (smartPairingUIMgr.SmartPairingManager.ConnectionStatus ==
                RoomDeviceConnectionStatus.Connected)
            {               
                // The content id is the zero-based monitor index as a string, here "0", with last
                // argument 0.
                smartPairingUIMgr.SmartPairingManager.PPCIP.StartPlayingContent(
                    sendMonitorContentIndex.ToString(), ServiceEngine.ContentType.CONTENT_TYPE_MONITOR, 0);
            }
            // A pending application would otherwise make responseToContentSending take the
            // application branch.
            pendingSendAppContentInfo = null;
            // start a timer to receive the API callback's result.
            if (timeoutSecond > 0)
            {
                m_autoShareTimeout.Start();
            }
        }

        void m_autoShareTimeout_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once.
            m_autoShareTimeout.Stop();
            StopSharing();
        }
        
        private void MonitorList_ListView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            Utilities.LogManager.DebugMethodEnter();

            // Selection changes act as clicks that start sharing a monitor. The guard rejects a
            // pick while another monitor or an application is pending, or while PPCIP is switching
            // status.
            System.Windows.Controls.ListBox lstBox = sender as System.Windows.Controls.ListBox;

            // if not a valid selection don't do anything.
            if (lstBox == null ||
                lstBox.SelectedIndex == -1 ||
                lstBox.SelectedItem == null ||
                sendMonitorContentIndex != -1 ||
                this.pendingSendAppContentInfo != null ||
                SmartPairingManager.SharedInstance().PPCIP.IsSwitchingPPCIPStatus)
            {
                Utilities.LogManager.Debug("MonitorList_ListView_SelectionChanged:: invalid selection");
                lstBox.UnselectAll();
                return;
            }

            MonitorInfo sendedMonitor = lstBox.SelectedItem as MonitorInfo;
            // Index is one-based, so this is -1 only when Index is 0.
            sendMonitorContentIndex = sendedMonitor.Index - 1; // store the index of the selected monitor

            if (sendMonitorContentIndex != -1)
            {
                // Picking the monitor already being played only clears the selection and restores
                // -1.
                if (sendMonitorContentIndex.ToString() == SmartPairingManager.SharedInstance().PPCIP.CurrentContentHWND)
                {
                    Utilities.LogManager.Debug("MonitorList_ListView_SelectionChanged:: duplicate selection");
                    lstBox.UnselectAll();
                    sendMonitorContentIndex = -1; // recorver index
                    return;
                }
                IsShareInSecondScreen = !DeviceUtils.GetScreen(ViewUtils.MainWindowHandlePtr).Equals(DeviceUtils.GetScreens()[sendMonitorContentIndex]);
                screen = DeviceUtils.GetScreens()[sendMonitorContentIndex];
                appScreen = DeviceUtils.GetScreen(ViewUtils.MainWindowHandlePtr);
                Utilities.LogManager.Debug("MonitorList_ListView_SelectionChanged:: target screen {0}, appscreen {1}", screen, appScreen);
                if (smartPairingUIMgr.SmartPairingManager.ConnectionStatus == RoomDeviceConnectionStatus.Connected)
                {
                    Utilities.LogManager.Debug("MonitorList_ListView_SelectionChanged:: RoomDevice is Connected");
                    
                    // If local content is already listed and the device is not Stopped, the user
                    // must confirm stopping it. Answering No clears the selection and pending
                    // index.
                    if (SharingManager.Instance.SharingItems.Count > 0 && SharingManager.Instance.IsLocalContentSharing())
                    {
                        if (smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentPlayContentStatus != PlayContentStatus.Stopped)
                        {
                            Utilities.LogManager.Debug("MonitorList_ListView_SelectionChanged:: switch to another local content");

                            if (CustomMessageBox.Show(StringUtils.GetString("PPA_STOP_TO_SHARE_OTHER_CONTENT_CONFIRM"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                ViewUtils.IsLocalContentStoppedByUser = true;
                                StopSharing();
                            }
                            else
                            {
                                lstBox.SelectedIndex = -1;
                                sendMonitorContentIndex = -1; // recorver index
                                return;
                            }
                        }
                    }
                    Utilities.LogManager.Debug("MonitorList_ListView_SelectionChanged:: start content thread");
                    // Polls up to 20 times at 200 ms, about four seconds, until the status is
                    // Stopped or the device requested RP touch playback. If that never happens the
                    // loop ends without starting content.
                    System.Threading.Thread thread = new Thread(new ThreadStart(() =>
                    {
                        int i = 0;
                        while (i < 20)
                        {
                            if (smartPairingUIMgr.SmartPairingManager.PlayContentStatus ==
                                RealPresenceContent.Model.SmartPairing.PlayContentStatus.Stopped
                                || smartPairingUIMgr.SmartPairingManager.PPCIP.IsRPTouchPlaying)
                            {
                                if (smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentConnectItem.DeviceType == Model.GsHdxDevice.DEVICE_TYPE.HENDRIX)
                                {
                                    // Layout control needs a HENDRIX device whose DeviceVersion
                                    // parses as an integer of at least 2: "3" enables it, while
                                    // "1.5" fails to parse and disables it.
                                    if (int.TryParse(SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceVersion, out int deviceVersion) && deviceVersion >= 2)
                                    {
                                        sendedMonitor.BSupportLayoutControl = true;
                                    }
                                    else
                                    {
                                        sendedMonitor.BSupportLayoutControl = false;
                                    }
                                }
                                else
                                {
                                    sendedMonitor.BSupportLayoutControl = false;
                                }
                                ModuleContext.Instance.DataCollectionInfoManager.shareStartTime = DateTime.Now;

                                // SharingItems is UI-bound, so it is changed through the
                                // dispatcher. The WebSocket is opened only when this is the first
                                // shared item.
                                this.Dispatcher.Invoke((Action)(() =>
                                {
                                    if (SharingManager.Instance.SharingItems.Count == 0)
                                    {
                                        ModuleContext.Instance.HendrixManager.OpenWebSocket();
                                    }
                                    sendedMonitor.SecondSwitchBtnVisiblility = SharingManager.Instance.LayoutControlVisible;
                                    SharingManager.Instance.SharingItems.Add(sendedMonitor);
                                }));

                                // An RP touch request always plays monitor "0" with last argument
                                // 1; a normal pick plays the selected index with 0.
                                if (smartPairingUIMgr.SmartPairingManager.PPCIP.IsRPTouchPlaying)
                                {
                                    smartPairingUIMgr.SmartPairingManager.PPCIP.StartPlayingContent(
                                        "0", ServiceEngine.ContentType.CONTENT_TYPE_MONITOR, 1);
                                }
                                else
                                {
                                    smartPairingUIMgr.SmartPairingManager.PPCIP.StartPlayingContent(
                                        sendMonitorContentIndex.ToString(), ServiceEngine.ContentType.CONTENT_TYPE_MONITOR, 0);
                                }
                                break;
                            }
                            else
                            {
                                i++;
                                System.Threading.Thread.Sleep(200);
                            }

                        }

                    }))
                    {
                        // A background thread does not keep the process alive if the app exits
                        // while it is still polling.
                        IsBackground = true
                    };
                    thread.Start();
                }
                else
                {
                    sendMonitorContentIndex = -1; // recorver index: nothing is shared
                }
                // A monitor pick always discards any pending application.
                this.pendingSendAppContentInfo = null;
            }
            Utilities.LogManager.DebugMethodExit();
        }

        /// <summary>
        /// This is the click event handler of the cell. When the user click the cell, we begin to send the content set share.
        /// </summary>
        /// <param name="sender">The cell which be clicked</param>
        /// <param name="e"></param>
        private void sharedAppsList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            LogManager.DebugMethodEnter();

            System.Windows.Controls.ListBox lstBox = sender as System.Windows.Controls.ListBox;

            // if not a valid selection don't do anything.
            if (lstBox == null ||
                lstBox.SelectedIndex == -1 ||
                lstBox.SelectedItem == null ||
                this.pendingSendAppContentInfo == lstBox.SelectedItem || // avoid mutiple clicks
                sendMonitorContentIndex != -1 || // if monitor content is sharing, forbid send applicaion content
                SmartPairingManager.SharedInstance().PlayContentStatus == PlayContentStatus.Start ||
                SmartPairingManager.SharedInstance().PPCIP.IsSwitchingPPCIPStatus)
            {
                Utilities.LogManager.Debug("sharedAppsList_SelectionChanged:: invalid selection");
                lstBox.UnselectAll();
                return;              
            }

            pendingSendAppContentInfo = lstBox.SelectedItem as ApplicationInfo;

            if (pendingSendAppContentInfo != null)
            {
                LogManager.Debug(">>>>>>LocalShareListControl-share application, info: handler: {0}, name:{1}", pendingSendAppContentInfo.HWND, pendingSendAppContentInfo.AppName);


                // Clicking the application already first in SharingItems while Playing or
                // ContentCovered only brings its window to the front and does not restart the
                // share.
                if (smartPairingUIMgr.SmartPairingManager.PlayContentStatus == PlayContentStatus.Playing
                    || smartPairingUIMgr.SmartPairingManager.PlayContentStatus == PlayContentStatus.ContentCovered)
                {
                    if (SharingManager.Instance.SharingItems.Count > 0)
                    {
                        object sharingItem = SharingManager.Instance.SharingItems[0];
                        if (sharingItem is ApplicationInfo && ((ApplicationInfo)sharingItem).HWND == pendingSendAppContentInfo.HWND)
                        {
                            LogManager.Debug(">>>>>>LocalShareListControl-click sharing application, bring the app window to front.");                            
                            LocalShareListControlViewModel.BringApplicationToFront(((ApplicationInfo)sharingItem).HWND);
                            pendingSendAppContentInfo = null;
                            lstBox.SelectedIndex = -1;
                            return;
                        }
                    }
                } 

                // The target screen is the one holding the application's window, so
                // IsShareInSecondScreen is true when that window and the main window are on
                // different screens.
                screen = DeviceUtils.GetScreen((IntPtr)pendingSendAppContentInfo.HWND);
                appScreen = Utilities.DeviceUtils.GetScreen(ViewUtils.MainWindowHandlePtr);
                IsShareInSecondScreen = !appScreen.Equals(screen);
                Utilities.LogManager.Debug("sharedAppsList_SelectionChanged:: target screen {0}, appscreen {1}", screen, appScreen);
                if (smartPairingUIMgr.SmartPairingManager.ConnectionStatus ==
                    RoomDeviceConnectionStatus.Connected)
                {
                    // Unlike the monitor path, confirmation is asked whenever local content is
                    // listed, whatever the current play status.
                    if (SharingManager.Instance.SharingItems.Count > 0 && SharingManager.Instance.IsLocalContentSharing())
                    {
                        LogManager.Debug("sharedAppsList_SelectionChanged:: switch to another local content");
                        if (CustomMessageBox.Show(StringUtils.GetString("PPA_STOP_TO_SHARE_OTHER_CONTENT_CONFIRM"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {
                            ViewUtils.IsLocalContentStoppedByUser = true;
                            StopSharing();
                        }
                        else
                        {
                            lstBox.SelectedIndex = -1;
                            pendingSendAppContentInfo = null;
                            return;
                        }
                    }
                    LogManager.Debug(">>>>>>LocalShareListControl-share application, Start");
                    // Polls every 200 ms with no limit until the status is Stopped. It reads
                    // pendingSendAppContentInfo at that moment, starts playing with the HWND as a
                    // string, and then adds the item to SharingItems on the UI thread.
                    System.Threading.Thread thread = new Thread(new ThreadStart(() =>
                    {
                        while (true)
                        {
                            if (smartPairingUIMgr.SmartPairingManager.PlayContentStatus ==
                            PlayContentStatus.Stopped)
                            {
                                if (smartPairingUIMgr.SmartPairingManager.PPCIP.CurrentConnectItem.DeviceType == Model.GsHdxDevice.DEVICE_TYPE.HENDRIX)
                                {
                                    // Same rule as for monitors: layout control only for a HENDRIX
                                    // device with an integer DeviceVersion of at least 2.
                                    if (int.TryParse(SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceVersion, out int deviceVersion) && deviceVersion >= 2)
                                    {
                                        pendingSendAppContentInfo.BSupportLayoutControl = true;
                                    }
                                    else
                                    {
                                        pendingSendAppContentInfo.BSupportLayoutControl = false;
                                    }
                                }
                                else
                                {
                                    pendingSendAppContentInfo.BSupportLayoutControl = false;
                                }

                                ModuleContext.Instance.DataCollectionInfoManager.shareStartTime = System.DateTime.Now;
                                smartPairingUIMgr.SmartPairingManager.PPCIP.StartPlayingContent(
                                    pendingSendAppContentInfo.HWND.ToString(),
                                    ServiceEngine.ContentType.CONTENT_TYPE_APPLICATION, 0);

                                this.Dispatcher.Invoke((Action)(() =>
                                {
                                    if (SharingManager.Instance.SharingItems.Count == 0)
                                    {
                                        ModuleContext.Instance.HendrixManager.OpenWebSocket();
                                    }
                                    pendingSendAppContentInfo.SecondSwitchBtnVisiblility = SharingManager.Instance.LayoutControlVisible;
                                    SharingManager.Instance.SharingItems.Add(pendingSendAppContentInfo);
                                }));
                                break;
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(200);
                            }
                        }
                    }))
                    {
                        IsBackground = true
                    };
                    thread.Start();
                }
                else
                {
                    // Without a connection nothing is sent, so the pending application is dropped.
                    pendingSendAppContentInfo = null; // nothing is shared
                }

                // An application pick always clears any monitor index, so the two pending states
                // never both stay set after this handler.
                sendMonitorContentIndex = -1; //clear the monitor index
            }
            else
            {
                LogManager.Debug("LocalShareListControl::CellMouseLeftButtonUp the info is null.");
            }

           LogManager.DebugMethodExit();              
        }

        /// <summary>
        /// Event handler when shared content expande bar is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SharingContentExpand_Change(object sender, RoutedEventArgs e)
        {
            // Toggles the view model flag on each expander change; the control keeps no copy of
            // it.
            ViewModel.IsSharingContentExpanded = !ViewModel.IsSharingContentExpanded;
        }
        /// <summary>
        /// Event handler when share local content expande bar is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LocalContentExpand_Change(object sender, RoutedEventArgs e)
        {
            ViewModel.IsLocalContentExpanded = !ViewModel.IsLocalContentExpanded;
        }
        /// <summary>
        /// When a binding transfer updates the monitor list and it has items, the selection is
        /// cleared. A rebind then leaves no monitor selected, and the next user pick raises
        /// SelectionChanged.
        /// </summary>
        private void MonitorList_ListView_TargetUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            ListBox lstBox = sender as ListBox;
            if (lstBox != null)
            {
                if (lstBox.HasItems)
                {
                    lstBox.SelectedIndex = -1;
                }
            }
        }       
    }
}
