/*
 * Manages WPF view pieces for content sharing and pairing. DrawingOnScreen holds up to four border
 * windows (left, right, up, down) with stored geometry; each tick of its two-second
 * DispatcherTimer puts every loaded window back at that geometry and raises it to topmost through
 * the Win32 SetWindowPos call. ClearDrawing stops the timer and closes and drops the windows,
 * while ShowBorders and HideBorders toggle the existing ones without dropping them. Three Grid
 * views start a storyboard when they become visible and stop it when hidden, and PairToolbar shows
 * the paired device or cloud location name and asks for confirmation before unpairing or ending a
 * session.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Input;
using RealPresenceContent.Model;
using RealPresenceContent.Model.SmartPairing.PPCIP;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Model.Pholio;
using DataCollection = RealPresenceContent.Model.DataCollection;
using GsHdxDevice = RealPresenceContent.Model.GsHdxDevice;
using RealPresenceContent.ServiceEngine;
using System.Net.NetworkInformation;
using RealPresenceContent.Utilities;
using System.Windows;

namespace RealPresenceContent.View
{
    public class DrawingOnScreen
    {
        /// <summary>
        /// Each side keeps its window plus the geometry the timer restores: left and right store a
        /// height, up and down store a width, and the other dimension is left as the window has it.
        /// </summary>
        Window leftWin = null;
        double leftWinLeft;
        double leftWinTop;
        double leftWinHeight;

        Window rightWin = null;
        double rightWinLeft;
        double rightWinTop;
        double rightWinHeight;

        Window upWin = null;
        double upWinLeft;
        double upWinTop;
        double upWinWidth;

        Window downWin = null;
        double downWinLeft;
        double downWinTop;
        double downWinWidth;

        /// <summary>
        /// Created in the constructor and never replaced; exposed through refreshTimer so a caller
        /// can start it, while this class only stops it in ClearDrawing.
        /// </summary>
        System.Windows.Threading.DispatcherTimer timer;

        /// <summary>
        /// ClearDrawing resets this to false; nothing in this class sets it to true.
        /// </summary>
        public bool Drawed { get; set; } = false;
        public System.Windows.Threading.DispatcherTimer refreshTimer
        {
            get { return this.timer; }
        }

        /// <summary>
        /// Only leftWin is tested, so this reports true whenever the left window exists, even if
        /// the other three are null, and false if only the others exist.
        /// </summary>
        public bool HasBorders
        {
            get { return (leftWin != null); }
        }
        /// <summary>
        /// With SWP_NOSIZE and SWP_NOMOVE the zero position and size arguments are ignored, so the
        /// call only changes z-order and shows the window; HWND_TOPMOST (-1) puts it above all
        /// non-topmost windows.
        /// </summary>
        const uint SWP_NOSIZE = 0x0001;
        const uint SWP_NOMOVE = 0x0002;
        const uint SWP_SHOWWINDOW = 0x0040;
        static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
        /// <summary>
        /// The timer is configured and wired here but not started.
        /// </summary>
        public DrawingOnScreen()
        {

            timer = new System.Windows.Threading.DispatcherTimer();
            // The arguments are days, hours, minutes, seconds, milliseconds, so the interval is
            // 2000 ms, i.e. one tick every two seconds.
            timer.Interval = new TimeSpan(0, 0, 0, 0, 2000);
            timer.Tick += timer_Tick;

        }
        /// <summary>
        /// Runs on the dispatcher thread, so it cannot interleave with ClearDrawing; the IsLoaded
        /// guard skips windows that are not loaded.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if ((leftWin != null) && (leftWin.IsLoaded))
            {
                leftWin.Left = leftWinLeft;
                leftWin.Top = leftWinTop;
                leftWin.Height = leftWinHeight;
                // Position and height are set through WPF first; the SetWindowPos call then only
                // reasserts topmost order, so it does not undo those values.
                SetWindowPos(new WindowInteropHelper(leftWin).Handle, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW);
            }

            if ((upWin != null) && (upWin.IsLoaded))
            {
                upWin.Left = upWinLeft;
                upWin.Top = upWinTop;
                upWin.Width = upWinWidth;
                SetWindowPos(new WindowInteropHelper(upWin).Handle, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW);
            }

            if ((rightWin != null) && (rightWin.IsLoaded))
            {
                rightWin.Left = rightWinLeft;
                rightWin.Top = rightWinTop;
                rightWin.Height = rightWinHeight;
                SetWindowPos(new WindowInteropHelper(rightWin).Handle, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW);
            }

            if ((downWin != null) && (downWin.IsLoaded))
            {
                downWin.Left = downWinLeft;
                downWin.Top = downWinTop;
                downWin.Width = downWinWidth;
                SetWindowPos(new WindowInteropHelper(downWin).Handle, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW);
            }
        }

        /// <summary>
        /// Stops the timer first so no further tick touches the windows, then closes and nulls each
        /// one. If any Close throws, the remaining windows stay open and Drawed keeps its value,
        /// because the exception is only logged.
        /// </summary>
        public void ClearDrawing()
        {
            try
            {
                this.timer.Stop();
                if (leftWin != null)
                {
                    leftWin.Close();
                    // Nulling the field makes HasBorders false and makes ShowBorders and
                    // HideBorders skip it; a closed WPF Window cannot be shown again.
                    leftWin = null;
                    LogManager.Debug("sharing promption left border window closed!");
                }

                if (upWin != null)
                {
                    upWin.Close();
                    upWin = null;
                    LogManager.Debug("sharing promption up border window closed!");
                }

                if (rightWin != null)
                {
                    rightWin.Close();
                    rightWin = null;
                    LogManager.Debug("sharing promption right border window closed!");
                }

                if (downWin != null)
                {
                    downWin.Close();
                    downWin = null;
                    LogManager.Debug("sharing promption down border window closed!");
                }
                this.Drawed = false;
            }
            catch (Exception error)
            {
                LogManager.Debug("ClearDrawing exception: " + error.Message);
            }
        }

        /// <summary>
        /// Only windows that still exist are shown; the timer is left as it is.
        /// </summary>
        public void ShowBorders()
        {
            //show windows if exists
            if (leftWin != null)
            {
                leftWin.Show();
                LogManager.Debug("sharing promption left border window showed!");
            }

            if (upWin != null)
            {
                upWin.Show();
                LogManager.Debug("sharing promption up border window showed!");
            }

            if (rightWin != null)
            {
                rightWin.Show();
                LogManager.Debug("sharing promption right border window showed!");
            }

            if (downWin != null)
            {
                downWin.Show();
                LogManager.Debug("sharing promption down border window showed!");
            }
        }

        /// <summary>
        /// Hides existing windows without closing them, so ShowBorders can bring them back; the
        /// timer is not stopped here.
        /// </summary>
        public void HideBorders()
        {
            //hide windows if exists
            if (leftWin != null)
            {
                leftWin.Hide();
                LogManager.Debug("sharing promption left border window hided!");
            }

            if (upWin != null)
            {
                upWin.Hide();
                LogManager.Debug("sharing promption up border window hided!");
            }

            if (rightWin != null)
            {
                rightWin.Hide();
                LogManager.Debug("sharing promption right border window hided!");
            }

            if (downWin != null)
            {
                downWin.Hide();
                LogManager.Debug("sharing promption down border window hided!");
            }
        }

        #region Alt + F4

        /// <summary>
        /// Remembers that Alt is held between key-down and key-up events, since the F4 key-down
        /// arrives as a separate event.
        /// </summary>
        private bool _altKeyDown;

        /// <summary>
        /// Example: Alt down sets the flag and returns; a following F4 down with the flag set calls
        /// stopContent. F4 alone does nothing. e.Handled is never set, so the events keep routing.
        /// </summary>
        internal void YellowBorderWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // All key events for Windows are reporting as "System" key events.
            // Verify both the 'SystemKey' and 'Key', because the left Alt will
            //    report as both the "System" key and the regular key (Alt).
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                _altKeyDown = true;
                return;
            }

            // Gotta have both Alt and the 'F4' key down for the extra confirmation
            if (e.SystemKey == Key.F4 && _altKeyDown)
            {
                stopContent();
            }
        }

        /// <summary>
        /// Releasing F4 leaves the flag set; only releasing Alt clears it.
        /// </summary>
        internal void YellowBorderWindow_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only clear the pseudo-modal property when the Alt key is released
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                _altKeyDown = false;
            }
        }

        /// <summary>
        /// Currently only writes the entry and exit debug lines.
        /// </summary>
        private void stopContent()
        {
            LogManager.Debug("AppToolBar::stopContent Enter");
            LogManager.Debug("AppToolBar::stopContent Exit");
        }
        #endregion

    }

    /// <summary>
    /// StaticErrorNotificationView.xaml 的交互逻辑
    /// </summary>
    public partial class StaticErrorNotificationView : System.Windows.Controls.Grid
    {
        /// <summary>
        /// Looked up by key in the constructor; FindResource throws if the key is absent, and the
        /// as cast gives null if the resource is not a Storyboard.
        /// </summary>
        System.Windows.Media.Animation.Storyboard m_story;
        public StaticErrorNotificationView()
        {
            this.InitializeComponent();
            m_story = this.FindResource("notificationStoryboard")
                            as System.Windows.Media.Animation.Storyboard;
            this.IsVisibleChanged += Notification_IsVisibleChanged;
        }
        void Notification_IsVisibleChanged(object sender,
              System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Only a false-to-true change starts the storyboard and only true-to-false stops it.
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                m_story.Begin();
            }
            else if ((bool)e.OldValue && !(bool)e.NewValue)
            {
                m_story.Stop();
            }
        }
        private void close_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Hidden keeps the layout space; the visibility change raises IsVisibleChanged, which
            // stops the storyboard.
            this.Visibility = System.Windows.Visibility.Hidden;
        }
    }

    /// <summary>
    /// FadeErrorNotificationView.xaml 的交互逻辑
    /// </summary>
    public partial class FadeErrorNotificationView : System.Windows.Controls.Grid
    {
        System.Windows.Media.Animation.Storyboard m_story;
        public FadeErrorNotificationView()
        {
            this.InitializeComponent();
            m_story = this.FindResource("notificationStoryboard")
                            as System.Windows.Media.Animation.Storyboard;
            this.IsVisibleChanged += Notification_IsVisibleChanged;
            // Hides the view when the storyboard runs to its end, so the notification disappears
            // by itself.
            m_story.Completed += Animation_Completed;
        }
        void Notification_IsVisibleChanged(object sender,
              System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                m_story.Begin();
            }
            else if ((bool)e.OldValue && !(bool)e.NewValue)
            {
                m_story.Stop();
                // Setting the view's own Visibility also covers the case where IsVisible turned
                // false because a parent was hidden, so the notification stays hidden when the
                // parent returns.
                this.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        private void Animation_Completed(object sender, System.EventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Hidden;
        }
        private void close_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Hidden;
        }
    }


    /// <summary>
    /// PairingAnimationView.xaml 的交互逻辑
    /// </summary>
    public partial class PairingAnimationView : System.Windows.Controls.Grid
    {
        System.Windows.Media.Animation.Storyboard m_story;
        public PairingAnimationView()
        {
            this.InitializeComponent();
            m_story = this.FindResource("PairingStoryboard")
                            as System.Windows.Media.Animation.Storyboard;
            // Restarts the pairing animation from the beginning each time the view becomes visible
            // and stops it when hidden.
            this.IsVisibleChanged += PairingAnimationView_IsVisibleChanged;
        }

        void PairingAnimationView_IsVisibleChanged(object sender,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                m_story.Begin();
            }
            else if ((bool)e.OldValue && !(bool)e.NewValue)
            {
                m_story.Stop();
            }
        }
    }


    /// <summary>
    /// PairToolbar.xaml 的交互逻辑
    /// </summary>
    public partial class PairToolbar : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shown in ConnectHint when no local device name exists and the cloud pair status is
        /// PAIRED.
        /// </summary>
        public string CloudLocationName = string.Empty;

        public PairToolbar()
        {
            InitializeComponent();
            this.IsVisibleChanged += PairToolbar_IsVisibleChanged;
        }

        /// <summary>
        /// A disconnect hides the end-session button; other statuses leave it unchanged.
        /// </summary>
        void PPCIP_RoomDeviceConnectionStatusChanged(object sender, RoomDeviceConnectionStatusChangedEventArgs e)
        {
            if (e.Status == RoomDeviceConnectionStatus.Disconnected)
            {
                endSessionButton.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// On becoming visible, a local device name takes precedence over the cloud location; if
        /// neither applies, ConnectHint keeps its previous text. Any other change unchecks the menu
        /// button, so the menu starts closed next time.
        /// </summary>
        void PairToolbar_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                if (!string.IsNullOrEmpty(SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName))
                {
                    string name = SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceName;
                    ConnectHint.Text = name;
                    ConnectHint.ToolTip = name;
                }
                else if (PholioManager.Instance.CurrentPairStatus == CLOUD_PAIR_STATUS.PAIRED)
                {
                    string name = this.CloudLocationName;
                    ConnectHint.Text = name;
                    ConnectHint.ToolTip = name;
                }
            }
            else
            {
                unpairMenuButton.IsChecked = false;
            }
        }

        private void unpairButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless the user answers Yes.
            MessageBoxResult result = CustomMessageBox.Show(StringUtils.GetString("PPA_UNPAIR_CONFIRMATION"), MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                LogManager.Debug("PairToolbar::User clicked unpair button and confirmed disconnect");

                // insert date  
                ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(
                    DataCollection.DataCollectionType.DURATION,
                    DataCollection.DataCollectionAction.localPairDuration, ModuleContext.Instance.DataCollectionInfoManager.localPairStartTime);

                // The local pair duration is always recorded; the cloud pair duration is recorded
                // as well only while the cloud pair status is PAIRED.
                if (ModuleContext.Instance.PholioManager.CurrentPairStatus == CLOUD_PAIR_STATUS.PAIRED)
                {
                    ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(
                        DataCollection.DataCollectionType.DURATION,
                        DataCollection.DataCollectionAction.cloudPairDuration, ModuleContext.Instance.DataCollectionInfoManager.cloudPairStartTime);

                }

                // Set before Unpair is called, so the flag is already true while the unpair runs.
                ViewUtils.IsLocalContentStoppedByUser = true;
                ViewUtils.Unpair();
            }
        }

        private void endSessionButton_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = CustomMessageBox.Show(StringUtils.GetString("PPA_PAIRED_ENDSESSION_CONFIRM"), MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                // Both flags are set before EndSession is called, marking the stop and unpair as
                // user-initiated.
                ViewUtils.IsLocalContentStoppedByUser = true;
                ViewUtils.IsUserUnpair = true;
                System.Net.HttpStatusCode status;
                ModuleContext.Instance.HendrixManager.EndSession(SmartPairingManager.SharedInstance().CurrentConnectItem.IP, SmartPairingManager.SharedInstance().CurrentConnectItem.PPCIPPassword, out status);
            }
        }

        private void unpairMenuButton_Click(object sender, RoutedEventArgs e)
        {
            // unpair button clicked
            int deviceVersionNumber = 0;
            // Example: DeviceVersion "2" parses to 2, and 2 > 1 gives true; "1" gives false; "2.0"
            // or an empty string fail TryParse and give false.
            bool isVersion2OrLater = int.TryParse(SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceVersion, out deviceVersionNumber);
            if (isVersion2OrLater) isVersion2OrLater = (deviceVersionNumber > 1);
            // The version comes from SmartPairingManager but the device type from PPCIPManager.
            // Anything but a HENDRIX device at version 2 or later gets only the unpair button,
            // with a bottom margin of 5.
            if (PPCIPManager.SharedInstance().CurrentConnectItem.DeviceType != GsHdxDevice.DEVICE_TYPE.HENDRIX || isVersion2OrLater == false)
            {
                endSessionButton.Visibility = System.Windows.Visibility.Collapsed;
                if (unpairButton.Margin.Bottom != 5)
                {
                    unpairButton.Margin = new Thickness(0, 5, 0, 5);
                }
            }
            else
            {
                // The end-session button is shown only when the menu button is checked and the
                // popup is not already open; the unpair button's bottom margin drops to 0 so the
                // two buttons sit together.
                if (unpairMenuButton.IsChecked == true && !tipBubblePopup.IsOpen)
                {
                    endSessionButton.Visibility = System.Windows.Visibility.Visible;
                    if (unpairButton.Margin.Bottom != 0)
                    {
                        unpairButton.Margin = new Thickness(0, 5, 0, 0);
                    }
                }
            }
            // The popup is opened on every click, whichever branch ran.
            tipBubblePopup.IsOpen = true;

        }

        private void tipBubblePopup_Opened(object sender, EventArgs e)
        {
            // A right-handed setting places the popup to the left of its target; anything else,
            // including false, places it to the right.
            if (ViewUtils.IsRightHanded == true)
            {
                tipBubblePopup.Placement = System.Windows.Controls.Primitives.PlacementMode.Left;
            }
            else
            {
                tipBubblePopup.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
            }
        }
    }
}
