/*
 * Hosts the application's central views as children of rootCanvas and shows one at a time: each
 * view is created the first time it is needed, and a stack records navigation so MoveBackView can
 * return to the previous view. When the window loads, it picks the first view from the LAUNCH_MODE
 * setting, subscribes to update, login, logout and session-end events, and publishes its window
 * handle to ViewUtils. WinProc, hooked in OnSourceInitialized, handles several native messages:
 * device changes go to UsbNotification; custom system-menu commands are run here; power and
 * session-lock changes start or stop beacon detection; and a show-me message restores the window.
 * USB arrival or removal reaches usbDetector_StateChanged, which either disconnects the current
 * pairing or opens the pairing view. Command-line auto pairing creates the paired view ahead of
 * time and starts desktop sharing the first time that view becomes visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using RealPresenceContent.Utilities;
using RealPresenceContent.View;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using System.Threading;
using System.Diagnostics;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.USBDevice;
using RealPresenceContent.View.PPCIP;
using RealPresenceContent.View.Orion;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.Configuration;


namespace RealPresenceContent
{
    /// <summary>
    /// Interaction logic for WPFWindow.xaml
    /// </summary>
    /// 
    [TemplatePart(Name = "PART_Icon", Type = typeof(Image))]
    [TemplatePart(Name = "PART_Title", Type = typeof(StackPanel))]
    [TemplatePart(Name = "PART_Stick", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Close", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Minimize", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Maximize", Type = typeof(Button))]
    [TemplatePart(Name = "PART_LeftDragGrid", Type = typeof(Grid))]
    [TemplatePart(Name = "PART_LeftBackgroundDockPanel", Type = typeof(DockPanel))]
    [TemplatePart(Name = "PART_LeftOutDockPanel", Type = typeof(DockPanel))]
    [TemplatePart(Name = "PART_LeftDockPanel", Type = typeof(DockPanel))]
    [TemplatePart(Name = "PART_RightDockPanel", Type = typeof(DockPanel))]
    [TemplatePart(Name = "PART_RightInnerDockPanel", Type = typeof(DockPanel))]
    [TemplatePart(Name = "PART_UniformGrid", Type = typeof(UniformGrid))]
    public partial class WPFWindow : Window
    {
        #region native win API
        //MF_BYPOSITION The nPosition parameter gives the zero-based position of the new menu item.
        //http://www.pinvoke.net/default.aspx/user32.insertmenu
        public const uint WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// System command codes that WinProc compares with a WM_SYSCOMMAND wParam. SC_SIZE is the
        /// lowest of them, so WinProc masks only values at or above it.
        /// </summary>
        public const int SC_MAXIMIZE = 0xF030;
        public const int SC_RESTORE = 0xF120;
        public const int SC_SIZE = 0xF000;
        public const int SC_MOVE = 0xF010;

        /// <summary>
        /// MF_STRING and MF_ENABLED are zero, so adding them to a flag combination changes nothing.
        /// MF_GRAYED passed without MF_BYPOSITION makes EnableMenuItem treat its item argument as a
        /// command ID.
        /// </summary>
        public const uint MF_SEPARATOR = 0x800;
        public const uint MF_BYPOSITION = 0x400;
        public const uint MF_STRING = 0x0;
        public const uint MF_ENABLED = 0x0;
        public const uint MF_GRAYED = 0x1;

        /// <summary>
        /// Command IDs for items added to the system menu, matched in WinProc against the
        /// WM_SYSCOMMAND wParam. Every one is below SC_SIZE (0xF000), so it is compared unmasked
        /// and cannot be mistaken for a system command. OnSourceInitialized inserts only the log
        /// collector and About items.
        /// </summary>
        public const int _ImportSysMenuID = 1000;
        public const int _ExportSysMenuID = 1100;
        public const int _AboutSysMenuID = 1200;
        public const int _ExitSysMenuID = 1300;
        public const int _HelpSysMenuID = 1400;
        public const int _LogCollectorMenuID = 1500;
        public const int _CheckForUpdateMenuID = 1600;


        /// <summary>
        /// Win32 menu functions. GetSystemMenu called with bRevert false returns the window's own
        /// system menu, which InsertMenu and EnableMenuItem then change.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("user32.dll")]
        static extern bool InsertMenu(IntPtr hMenu, uint wPosition, uint wFlags, uint wIDNewItem, string lpNewItem);
        [DllImport("user32.dll")]
        static extern bool DeleteMenu(IntPtr hMenu, uint wPosition, uint wFlags);
        [DllImport("user32.dll")]
        static extern bool AppendMenu(IntPtr hMenu, uint wFlags, uint wIDNewItem, string lpNewItem);
        [DllImport("user32.dll")]
        static extern bool RemoveMenu(IntPtr hMenu, uint wFlags, uint wIDNewItem);
        [DllImport("user32.dll")]
        static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);


        //WinProc
        private const int WM_SETTINGCHANGE = 26;

        /// <summary>
        /// Win32 message numbers written in decimal. WinProc handles WM_GETMINMAXINFO so that a
        /// maximized window fits the monitor's work area.
        /// </summary>
        private const int WM_SIZING = 532;
        private const int WM_GETMINMAXINFO = 36;
        private const int WM_CLOSE = 16;

        /// <summary>
        /// Values of WM_SIZING's wParam that name the window edge or corner being dragged.
        /// </summary>
        private const int WMSZ_LEFT = 1;
        private const int WMSZ_RIGHT = 2;
        private const int WMSZ_TOP = 3;
        private const int WMSZ_TOPLEFT = 4;
        private const int WMSZ_TOPRIGHT = 5;
        private const int WMSZ_BOTTOM = 6;
        private const int WMSZ_BOTTOMLEFT = 7;
        private const int WMSZ_BOTTOMRIGHT = 8;

        /// <summary>
        /// wParam values of WM_POWERBROADCAST. WinProc stops beacon detection on suspend and starts
        /// it again on resume, but only while the device list is shown.
        /// </summary>
        private const int WM_POWERBROADCAST = 0x0218;
        private const int PBT_APMRESUMESUSPEND = 0x0007;
        private const int PBT_APMSUSPEND = 0x0004;

        /// <summary>
        /// Session lock and unlock events carried in the wParam of WM_WTSSESSION_CHANGE. WinProc
        /// treats them the same way as suspend and resume.
        /// </summary>
        private const int WM_WTSSESSION_CHANGE = 0x2b1;
        private const int WTS_SESSION_LOCK = 0x7;
        private const int WTS_SESSION_UNLOCK = 0x8;

        /// <summary>
        /// Same layout as the Win32 RECT, with edges in pixels. WmGetMinMaxInfo uses
        /// NativeMethods.RECT, not this struct.
        /// </summary>
        public struct RECT

        {
            public int Left;

            public int Top;

            public int Right;

            public int Bottom;
        }
        #endregion

        /// <summary>
        /// Every sidebar width constant, whatever DPI or window state its name gives, has the value
        /// 324, so picking a different variant gives the same width.
        /// </summary>
        public const int _SIDEBAR_WIDTH_96DPI = 324;
        public const int _SIDEBAR_WIDTH_125DPI = 324;
        public const int _NORMAL_WINDOW_SIDEBAR_WIDTH_125DPI = 324;

        public const int _MAX_WINDOW_SIDEBAR_WIDTH_125DPI = 324;
        public const int _NORMAL_WINDOW_SIDEBAR_WIDTH_96DPI = 324;
        public const int _MAX_WINDOW_SIDEBAR_WIDTH_96DPI = 324;

        /// <summary>
        /// Three units wider than the sidebar width constants.
        /// </summary>
        public const int TITLE_SIDEBAR_WIDTH = 327;
        public const int _TALKINGTOOLBAR_HEIGHT_96DPI = 65;

        public const int NAVBAR_HEIGHT = 50;

        /// <summary>
        /// Bounds on client-area width per layout and scale. With the central panel, the minimum is
        /// 1216 at 96 DPI but 960 at 125 DPI. With the sidebar, the order is reversed: 960 at 96
        /// DPI and 1024 at 125 DPI. All maximums are 1856.
        /// </summary>
        private const int _MIN_WINDOW_CLIENT_AREA_WIDTH_WITH_CENTRALPANEL_96DPI = 1216;
        private const int _MAX_WINDOW_CLIENT_AREA_WIDTH_WITH_CENTRALPANEL_96DPI = 1856;
        private const int _MIN_WINDOW_CLIENT_AREA_WIDTH_WITH_SIDEBAR_96DPI = 960;
        private const int _MAX_WINDOW_CLIENT_AREA_WIDTH_WITH_SIDEBAR_96DPI = 1856;
        private const int _MIN_WINDOW_CLIENT_AREA_WIDTH_WITH_CENTRALPANEL_125DPI = 960;
        private const int _MAX_WINDOW_CLIENT_AREA_WIDTH_WITH_CENTRALPANEL_125DPI = 1856;
        private const int _MIN_WINDOW_CLIENT_AREA_WIDTH_WITH_SIDEBAR_125DPI = 1024;
        private const int _MAX_WINDOW_CLIENT_AREA_WIDTH_WITH_SIDEBAR_125DPI = 1856;

        /// <summary>
        /// Attached to WPFWindow with a default of false. Nothing in this class wraps it, so
        /// templates and bindings reach it by the name "IsCompact".
        /// </summary>
        public static readonly DependencyProperty IsCompactProperty =
            DependencyProperty.Register("IsCompact", typeof(bool), typeof(WPFWindow), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Set by AutoStartPair and read once, when the auto-created paired view first becomes
        /// visible and desktop sharing starts.
        /// </summary>
        private int m_autoShareTimeoutSecond;

        #region wpf view variable
        /// <summary>
        /// Every view field starts null and is filled the first time ShowCentralView shows that
        /// view type. The view is then added to rootCanvas and reused for the life of the window.
        /// Until that happens, these getters return null.
        /// </summary>
        private DeviceListView m_deviceListView = null;
        public DeviceListView DeviceListView
        {
            get { return m_deviceListView; }
        }

        private PinCodeView m_pinCodeView = null;
        /// <summary>
        /// Unlike the other view getters, this one creates the view on demand and leaves it
        /// collapsed, so callers can prepare it without showing it. A later
        /// ShowCentralView(PinCodeView) finds the field set and only makes the view visible.
        /// </summary>
        public PinCodeView PinCodeView
        {
            get
            {
                if (null == m_pinCodeView)
                {
                    m_pinCodeView = new PinCodeView();
                    rootCanvas.Children.Add(m_pinCodeView);
                    m_pinCodeView.Visibility = System.Windows.Visibility.Collapsed;
                }
                return m_pinCodeView;
            }
        }

        private PPCIPView m_ppcipView = null;
        public PPCIPView PPCIPView
        {
            get { return m_ppcipView; }
        }

        private PasswordView m_passwordView = null;
        public PasswordView PasswordView
        {
            get { return m_passwordView; }
        }

        private StandAlonePairedView m_standAlonePairedView = null;
        public StandAlonePairedView StandAlonePairedView
        {
            get { return m_standAlonePairedView; }
        }

        private SignInWebView m_webView = null;
        public SignInWebView WebView
        {
            get { return m_webView; }
        }

        private SignInMainView m_signinMainView = null;
        public SignInMainView SignInMainView
        {
            get { return m_signinMainView; }
        }

        private SignInMailView m_signinMailView = null;
        public SignInMailView SignInMailView
        {
            get { return m_signinMailView; }
        }

        private SettingsView m_settingsView = null;
        public SettingsView SettingsView
        {
            get { return m_settingsView; }
        }

        private LabFeatureSettingView m_labFeatureSettingView = null;
        public LabFeatureSettingView LabFeatureSettingView
        {
            get { return m_labFeatureSettingView; }
        }

        private View.SignInMode.ManualInputView m_manualInputView = null;
        public View.SignInMode.ManualInputView ManualInputView
        {
            get { return m_manualInputView; }
        }

        private View.SignInMode.PairingView m_pairingView = null;
        public View.SignInMode.PairingView PairingView
        {
            get { return m_pairingView; }
        }

        private View.SignInMode.SignInModePasswordView m_signInModePasswordView = null;
        public View.SignInMode.SignInModePasswordView SignInModePasswordView
        {
            get { return m_signInModePasswordView; }
        }

        private View.SignInMode.SignInModePinCodeView m_signInModePinCodeView = null;
        public View.SignInMode.SignInModePinCodeView SignInModePinCodeView
        {
            get { return m_signInModePinCodeView; }
        }

        private View.SignInMode.SignInModePairedView m_signInModePairedView = null;
        public View.SignInMode.SignInModePairedView SignInModePairedView
        {
            get { return m_signInModePairedView; }
        }

        private View.SignInMode.AccountInfoView m_accountInfoView = null;
        public View.SignInMode.AccountInfoView AccountInfoView
        {
            get { return m_accountInfoView; }
        }

        #endregion

        /// <summary>
        /// ShowCentralView copies the current type into the last type before switching, and
        /// ShowLastCentralView reads the last type. Unknown means no view has been shown yet, or
        /// ResetView has cleared the state.
        /// </summary>
        private CentralViewType m_lastDisplayViewType = CentralViewType.Unknown;
        private CentralViewType m_currentDisplayViewType = CentralViewType.Unknown;

        /// <summary>
        /// Holds boxed CentralViewType values. ShowCentralView pushes each successful switch, so
        /// the top is normally the view on screen and the entry beneath it is the view MoveBackView
        /// returns to.
        /// </summary>
        private Stack viewStack = new Stack();

        /// <summary>
        /// Settable from outside; nothing in this class creates or reads the toolbar.
        /// </summary>
        private View.ShareContentToolbar toolbar = null;
        public View.ShareContentToolbar ToolBar
        {
            get { return toolbar; }
            set { toolbar = value; }
        }

        /// <summary>
        /// Created in the constructor. Its StateChanged event calls usbDetector_StateChanged with
        /// the arrival flag and a drive index.
        /// </summary>
        public UsbNotification usbNotification;

        /// <summary>
        /// Subscribes to USB state changes before any handle exists. Registering for device
        /// notifications waits for WPFWindow_RegisterUSBDeviceDetect, and view setup waits for
        /// Loaded.
        /// </summary>
        public WPFWindow()
        {
            InitializeComponent();
            usbNotification = new UsbNotification();
            usbNotification.StateChanged += new UsbStateChangedEventHandler(usbDetector_StateChanged);

            // The template's caption buttons raise the standard SystemCommands. These bindings
            // carry them out and cast e.Parameter to Window, so each button must pass the window
            // as its CommandParameter.
            System.Windows.Input.CommandBinding customizedCloseCmd = new System.Windows.Input.CommandBinding(SystemCommands.CloseWindowCommand);
            customizedCloseCmd.Executed += delegate(object s, System.Windows.Input.ExecutedRoutedEventArgs e)
                {
                    SystemCommands.CloseWindow((Window)e.Parameter);
                };

            System.Windows.Input.CommandBinding customizedMinimizeCmd = new System.Windows.Input.CommandBinding(SystemCommands.MinimizeWindowCommand);
            customizedMinimizeCmd.Executed += delegate(object s, System.Windows.Input.ExecutedRoutedEventArgs e)
                {
                    SystemCommands.MinimizeWindow((Window)e.Parameter);
                };

            System.Windows.Input.CommandBinding customizedMaximizeCmd = new System.Windows.Input.CommandBinding(SystemCommands.MaximizeWindowCommand);
            // CanExecute is always false, so the maximize command stays disabled and its Executed
            // handler cannot run through command routing.
            customizedMaximizeCmd.CanExecute += delegate(object s, System.Windows.Input.CanExecuteRoutedEventArgs e)
                {
                    e.CanExecute = false;
                };
            customizedMaximizeCmd.Executed += delegate(object s, System.Windows.Input.ExecutedRoutedEventArgs e)
                {
                    SystemCommands.MaximizeWindow((Window)e.Parameter);
                };
            this.CommandBindings.Add(customizedCloseCmd);
            this.CommandBindings.Add(customizedMinimizeCmd);
            this.CommandBindings.Add(customizedMaximizeCmd);

            // Loaded comes after OnSourceInitialized, so by the time it runs the native handle
            // that InitViewUtilsData publishes already exists.
            this.Loaded += WPFWindow_Loaded;

        }

        /// <summary>
        /// Chooses the first view from LAUNCH_MODE. An empty value, "0", null or any unrecognised
        /// value shows SignInMainView. For "1" or "2", SignInMainView is pushed under the target
        /// view so Back leads to it. For example, with "2" the stack becomes [SignInMainView,
        /// DeviceListView]. MoveBackView then pops DeviceListView and reshows SignInMainView,
        /// leaving [SignInMainView].
        /// </summary>
        private void WPFWindow_Loaded(object sender, RoutedEventArgs e)
        {
            string launchMode = ModuleContext.Instance.ConfigManager.GetConfig(ConfigType.LAUNCH_MODE);
            switch (launchMode)
            {
                case "":
                case "0":
                    ShowCentralView(CentralViewType.SignInMainView);
                    break;
                case "1":
                    viewStack.Push(CentralViewType.SignInMainView);
                    ShowCentralView(CentralViewType.SignInMailView);
                    break;
                case "2":
                    viewStack.Push(CentralViewType.SignInMainView);
                    ShowCentralView(CentralViewType.DeviceListView);
                    break;
                default:
                    ShowCentralView(CentralViewType.SignInMainView);
                    break;
            }

            // Browser emulation is set before event registration and before the handle is
            // published. Activate then brings the window to the foreground.
            ModuleContext.Instance.OrionLoginManager.SetBrowserEmulationVersion();
            this.RegisterEvents();
            this.InitViewUtilsData();
            Activate();
        }

        /// <summary>
        /// Adds UsbNotification's own handler to this window's message hook and registers the
        /// handle for device notifications. If no HwndSource exists for the handle, nothing is
        /// registered. WinProc also forwards device-change messages to usbNotification, so both
        /// hooks see them.
        /// </summary>
        public void WPFWindow_RegisterUSBDeviceDetect()
        {
            HwndSource source = HwndSource.FromHwnd(new System.Windows.Interop.WindowInteropHelper(this).Handle);
            if (source != null)
            {
                IntPtr windowHandle = source.Handle;
                source.AddHook(new HwndSourceHook(usbNotification.HwndHandler));
                usbNotification.RegisterUsbDeviceNotification(windowHandle);
            }
        }

        public void WPFWindow_UnregisterUSBDeviceDetect()
        {
            // Stops the device notifications that WPFWindow_RegisterUSBDeviceDetect requested.
            usbNotification.UnregisterUsbDeviceNotification();
        }

        /// <summary>
        /// deviceIndex is a zero-based drive index, so 0 is A and 4 is E. When a drive arrives in
        /// IP mode, or is removed in IP mode, the method returns early and the exit log is skipped.
        /// </summary>
        private void usbDetector_StateChanged(bool arrival, int deviceIndex)
        {
            LogManager.DebugMethodEnter();

            if (arrival)
            {
                if (SmartPairingManager.SharedInstance().CommunicationMode == RealPresenceContent.Model.SmartPairing.PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_IP)
                {
                    LogManager.Debug("WPFWindow::usbDetector_StateChanged, IP Mode.");
                    return;
                }

                //Linux system: the mode is USB Host, only when app paired, the Tv can connect to App by TCP when user remove USB
                //User experience concern
                string commMode = string.Empty;
                // When GetCommMode reports a positive result, the first character of the mode is
                // compared with the arriving drive's letter. For deviceIndex 4, that means
                // comparing it with 'E', and a match disconnects the current link.
                if (SmartPairingManager.SharedInstance().PPCIP.GetCommMode(out commMode) > 0)
                {
                    if (commMode[0] == (deviceIndex + 'A'))
                    {
                        SmartPairingManager.SharedInstance().PPCIP.Disconnect();
                    }
                }
                else
                {
                    // Otherwise the drive root is built from the index, for example 4 gives "E:\".
                    // If the USB test recognises the drive, the app opens the pairing view and
                    // starts pairing from the letter the test returns, marked as automatic.
                    string usbDrivePath = ((char)(deviceIndex + 'A')).ToString() + ":\\";
                    string driveLetter;
                    if (usbNotification.TestCydezoUSB(usbDrivePath, out driveLetter))
                    {
                        LogManager.Debug("WPFWindow::usbDetector_StateChanged, found the USB drive : {0}", driveLetter);
                        ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairingView);
                        ViewUtils.InitializePairingView(new USBDeviceInfo(null, driveLetter), PairFrom.AUTO);
                        ViewUtils.PairFrom = PairFrom.AUTO;
                    }
                }
            }
            else
            {
                // On removal, only a USB-mode connection is dropped; an IP-mode connection is left
                // running.
                if (SmartPairingManager.SharedInstance().CommunicationMode == PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_USB)
                {
                    SmartPairingManager.SharedInstance().PPCIP.Disconnect();
                }
                else
                {
                    LogManager.Debug("WPFWindow::usbDetector_StateChanged , removed, IP Mode.");
                    return;
                }
            }
            LogManager.DebugMethodExit();
        }

        /// <summary>
        /// Returns without change when the requested view is already current, so the stack never
        /// gets two identical entries on top. Unknown is rejected with a warning. Otherwise every
        /// canvas child is hidden, current moves into last, and the title bar is reset to its dark
        /// colour before the chosen case runs.
        /// </summary>
        public void ShowCentralView(CentralViewType viewType)
        {
            if (m_currentDisplayViewType == viewType)
            {
                return;
            }

            if (viewType == CentralViewType.Unknown)
            {
                LogManager.Warn("PA is trying to navigate to unknown view");
                return;
            }

            HideAllCentralView();

            m_lastDisplayViewType = m_currentDisplayViewType;
            m_currentDisplayViewType = viewType;
            // Only the two paired-view cases below turn the title bar blue again. Every other view
            // keeps the dark colour.
            SetTitleBarBlue(false);

            switch (viewType)
            {
                case RealPresenceContent.Utilities.CentralViewType.DeviceListView:
                    {
                        if (null == m_deviceListView)
                        {
                            m_deviceListView = new DeviceListView();
                            this.rootCanvas.Children.Add(m_deviceListView);
                        }
                        m_deviceListView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case RealPresenceContent.Utilities.CentralViewType.PinCodeView:
                    {
                        if (null == m_pinCodeView)
                        {
                            m_pinCodeView = new PinCodeView();
                            this.rootCanvas.Children.Add(m_pinCodeView);
                        }
                        m_pinCodeView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case RealPresenceContent.Utilities.CentralViewType.PPCIPView:
                    {
                        if (null == m_ppcipView)
                        {
                            m_ppcipView = new PPCIPView();
                            this.rootCanvas.Children.Add(m_ppcipView);
                        }
                        m_ppcipView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case RealPresenceContent.Utilities.CentralViewType.PasswordView:
                    {
                        if (null == m_passwordView)
                        {
                            m_passwordView = new PasswordView();
                            this.rootCanvas.Children.Add(m_passwordView);
                        }
                        m_passwordView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case CentralViewType.StandAlonePairedView:
                    {
                        // Reaching the standalone paired view clears the user-unpair flag, so a
                        // later session-end notice can be shown again.
                        ViewUtils.IsUserUnpair = false;
                        SetTitleBarBlue(true);
                        if (null == m_standAlonePairedView)
                        {
                            m_standAlonePairedView = new StandAlonePairedView();
                            this.rootCanvas.Children.Add(m_standAlonePairedView);
                        }
                        m_standAlonePairedView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case RealPresenceContent.Utilities.CentralViewType.SignInWebView:
                    {
                        if (null == m_webView)
                        {
                            m_webView = new SignInWebView();
                            this.rootCanvas.Children.Add(m_webView);
                        }
                        m_webView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case RealPresenceContent.Utilities.CentralViewType.SignInMainView:
                    {
                        if (null == m_signinMainView)
                        {
                            m_signinMainView = new SignInMainView();
                            this.rootCanvas.Children.Add(m_signinMainView);
                        }
                        m_signinMainView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case RealPresenceContent.Utilities.CentralViewType.SignInMailView:
                    {
                        if (null == m_signinMailView)
                        {
                            m_signinMailView = new SignInMailView();
                            this.rootCanvas.Children.Add(m_signinMailView);
                        }
                        m_signinMailView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case RealPresenceContent.Utilities.CentralViewType.SettingView:
                    {
                        if (null == m_settingsView)
                        {
                            m_settingsView = new SettingsView();
                            this.rootCanvas.Children.Add(m_settingsView);
                        }
                        m_settingsView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case RealPresenceContent.Utilities.CentralViewType.LabFeatureSettingView:
                    {
                        if (null == m_labFeatureSettingView)
                        {
                            m_labFeatureSettingView = new LabFeatureSettingView();
                            this.rootCanvas.Children.Add(m_labFeatureSettingView);
                        }
                        m_labFeatureSettingView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case CentralViewType.SignInModeManualInputView:
                    {
                        if (null == m_manualInputView)
                        {
                            m_manualInputView = new RealPresenceContent.View.SignInMode.ManualInputView();
                            this.rootCanvas.Children.Add(m_manualInputView);
                        }
                        m_manualInputView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case CentralViewType.SignInModePairingView:
                    {
                        if (null == m_pairingView)
                        {
                            m_pairingView = new RealPresenceContent.View.SignInMode.PairingView();
                            this.rootCanvas.Children.Add(m_pairingView);
                        }
                        m_pairingView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case CentralViewType.SignInModePasswordView:
                    {
                        if (null == m_signInModePasswordView)
                        {
                            m_signInModePasswordView = new RealPresenceContent.View.SignInMode.SignInModePasswordView();
                            this.rootCanvas.Children.Add(m_signInModePasswordView);
                        }
                        m_signInModePasswordView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case CentralViewType.SignInModePinCodeView:
                    {
                        if (null == m_signInModePinCodeView)
                        {
                            m_signInModePinCodeView = new RealPresenceContent.View.SignInMode.SignInModePinCodeView();
                            this.rootCanvas.Children.Add(m_signInModePinCodeView);

                        }
                        m_signInModePinCodeView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                case CentralViewType.SignInModePairedView:
                    {
                        SetTitleBarBlue(true);
                        if (null == m_signInModePairedView)
                        {
                            m_signInModePairedView = new RealPresenceContent.View.SignInMode.SignInModePairedView();
                            this.rootCanvas.Children.Add(m_signInModePairedView);
                        }
                        m_signInModePairedView.Visibility = System.Windows.Visibility.Visible;
                        // Reaching the sign-in-mode paired view also clears the flag recording
                        // that the user stopped local content.
                        ViewUtils.IsUserUnpair = false;
                        ViewUtils.IsLocalContentStoppedByUser = false;

                    }
                    break;
                case CentralViewType.AccountInfoView:
                    {
                        if (null == m_accountInfoView)
                        {
                            m_accountInfoView = new RealPresenceContent.View.SignInMode.AccountInfoView();
                            this.rootCanvas.Children.Add(m_accountInfoView);
                        }
                        m_accountInfoView.Visibility = System.Windows.Visibility.Visible;
                    }
                    break;
                // A type with no case leaves every view hidden and pushes nothing, even though the
                // current and last types were already updated above.
                default: return;
            }
            // Only views that were actually shown reach this push, which is what MoveBackView and
            // GetLastCentralView depend on.
            this.viewStack.Push(viewType);
            LogManager.Debug(string.Format("ShowCentralView: {0}.", viewType));
        }

        /// <summary>
        /// Collapses every child of rootCanvas, including views created outside ShowCentralView,
        /// such as the hidden PinCodeView and the view made by AutoStartPair.
        /// </summary>
        private void HideAllCentralView()
        {
            foreach (UIElement element in rootCanvas.Children)
            {
                element.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The last type is saved before ShowCentralView overwrites it with the view being left.
        /// For example, with PasswordView current and DeviceListView last, DeviceListView is shown,
        /// last becomes PasswordView, and the error goes to the device list. Only DeviceListView
        /// and ManualInputView receive an error message; for other views it is dropped.
        /// </summary>
        public void ShowLastCentralView(string errorMessage)
        {
            CentralViewType viewTypeToUse = m_lastDisplayViewType;
            this.ShowCentralView(m_lastDisplayViewType);
            if (!string.IsNullOrEmpty(errorMessage))
            {
                if (viewTypeToUse == CentralViewType.DeviceListView)
                {
                    ViewUtils.NotifyErrorToDeviceListView(errorMessage);
                }
                else if (viewTypeToUse == CentralViewType.SignInModeManualInputView)
                {
                    this.ManualInputView.SetError(errorMessage);
                }
            }
        }

        /// <summary>
        /// The first pop discards the current view. The second pop removes the previous view, and
        /// ShowCentralView pushes it back. For example, [Main, Mail] becomes [Main] with Main
        /// shown. With a single entry, the stack empties and the display stays as it is.
        /// </summary>
        public void MoveBackView()
        {
            if (viewStack.Count == 0)
            {
                return;
            }
            viewStack.Pop();

            if (viewStack.Count != 0)
            {
                this.ShowCentralView((CentralViewType)viewStack.Pop());

            }
        }

        /// <summary>
        /// Returns the top of the stack. After a successful ShowCentralView, that is the view
        /// currently on screen, not the one before it. An empty stack gives Unknown.
        /// </summary>
        public CentralViewType GetLastCentralView()
        {
            if (viewStack.Count > 0)
            {
                return (CentralViewType)viewStack.Peek();
            }
            else
            {
                return CentralViewType.Unknown;
            }
        }

        /// <summary>
        /// Resetting the current type to Unknown makes the following ShowCentralView run even if
        /// viewType is already on screen, so it starts a fresh one-entry stack. If the stack was
        /// already empty, the current type is kept, and asking for the current view does nothing.
        /// </summary>
        public void ResetView(CentralViewType viewType)
        {
            if (viewStack.Count > 0)
            {
                viewStack.Clear();
                m_currentDisplayViewType = CentralViewType.Unknown;
            }
            this.ShowCentralView(viewType);
        }

        /// <summary>
        /// Replaces the "titleBarColor" resource with a new brush each time, so elements that use
        /// it as a dynamic resource repaint.
        /// </summary>
        public void SetTitleBarBlue(bool setBlue)
        {
            if (setBlue)
            {
                this.Resources["titleBarColor"] = new SolidColorBrush(Color.FromRgb(0x00, 0xAD, 0xEE));
            }
            else
            {
                this.Resources["titleBarColor"] = new SolidColorBrush(Color.FromRgb(0x16, 0x16, 0x14));
            }
        }
        /// <summary>
        /// Called once from Loaded. The handlers hold references from the update manager, the login
        /// engine and ViewUtils to this window.
        /// </summary>
        private void RegisterEvents()
        {
            LogManager.Debug("WPFWindow::registerEvents enter");
            this.Closing +=Window_Closing;
            ModuleContext.Instance.UpdateManager.NeedUpdated += UpdateManager_NeedUpdated;
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(WPFWindow_IsVisibleChanged);
            ServiceEngineFactory.Instance().GetOrionEngine().LoginSuccess +=WPFWindow_LoginSuccess;
            ServiceEngineFactory.Instance().GetOrionEngine().LogoutCompleted+=WPFWindow_LogoutCompleted;
            ViewUtils.SessionEnded += ViewUtils_SessionEnded;
        }

        void WPFWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Any open unpair, session-expiry or custom dialog is closed first, even when the network
        /// is down. The end-of-session notice appears only when a network is available and the user
        /// did not unpair on purpose. An OutOfMemoryException while showing it is logged and
        /// swallowed.
        /// </summary>
        private void ViewUtils_SessionEnded(object sender, EventArgs e)
        {
            UnpairConfirmMessageBox.CloseDisplayingDialog();
            SessionExpirationMessageBox.CloseSessionExpirationMessageBox();
            CustomMessageBox.CloseCurrentMessageBox();

            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return;
            }

            try
            {
                if (!ViewUtils.IsUserUnpair)
                {
                    LogManager.Debug("WPFWindow::ViewUtils_SessionEnded show session end dialog.");
                    CustomMessageBox.Show(StringUtils.GetString("PPA_PHOLIO_END_SESSION"), MessageBoxButton.OK);
                }
            }
            catch (OutOfMemoryException ex)
            {
                LogManager.Exception(ex);
            }
        }

        /// <summary>
        /// Dispatcher.Invoke runs the prompt on the UI thread and blocks the thread that raised the
        /// event until the user answers. Only a Yes starts RunUpdate.
        /// </summary>
        private void UpdateManager_NeedUpdated(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (RealPresenceContent.View.Update.UpdateConfirmMessageBox.ShowUpdateConfirm(ModuleContext.Instance.UpdateManager.NewerVersionNumber) == MessageBoxResult.Yes)
                    {
                        this.RunUpdate();
                    }
                }));
        }

        /// <summary>
        /// Logging out records FirstLaunch as the launch mode.
        /// </summary>
        private void WPFWindow_LogoutCompleted(object sender, EventArgs e)
        {
            ViewUtils.SetLaunchMode(LaunchMode.FirstLaunch);
        }

        /// <summary>
        /// A successful login records SignInMode as the launch mode.
        /// </summary>
        private void WPFWindow_LoginSuccess(object sender, EventArgs e)
        {
            ViewUtils.SetLaunchMode(LaunchMode.SignInMode);
        }

        /// <summary>
        /// Shows the download progress as a modal dialog. A failed download, or a finished download
        /// whose package will not start, offers a retry. Each retry calls this method again inside
        /// the current call, so repeated retries nest. Any other result ends the update without a
        /// prompt.
        /// </summary>
        private void RunUpdate()
        {
            RealPresenceContent.View.Update.UpdateProgressView progressView = new RealPresenceContent.View.Update.UpdateProgressView();
            progressView.ShowDialog();
            if (progressView.Result == RealPresenceContent.View.Update.DownloadResult.OK)
            {
                // The installer could not be started: offered again as a failed download.
                if (!ModuleContext.Instance.UpdateManager.ExecNewPackage()
                    && RealPresenceContent.View.Update.DownloadFailedMessageBox.ShowFailedConfirm() == MessageBoxResult.Yes)
                {
                    this.RunUpdate();
                }
            }
            else if (progressView.Result == RealPresenceContent.View.Update.DownloadResult.ERROR)
            {
                if (RealPresenceContent.View.Update.DownloadFailedMessageBox.ShowFailedConfirm() == MessageBoxResult.Yes)
                {
                    this.RunUpdate();
                }
            }
        }

        /// <summary>
        /// Closing is never cancelled: the app unpairs first and then shuts down the whole
        /// application.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ModuleContext.Instance.PholioManager.Unpair();
            ExitWPFWindow();
        }

        /// <summary>
        /// The About text is the version label, a space, App.AppVersion and a newline, followed by
        /// the detail string, all under the product-name title.
        /// </summary>
        private void showVersionInfo()
        {
            string title = StringUtils.GetString("PPA_PRODUCT_NAME");
            string versionLine = StringUtils.GetString("PPA_VERSION_DETAIL_2") + " " + App.AppVersion + "\n";
            string detailLine = StringUtils.GetString("PPA_VERSION_DETAIL_3");
            string content = versionLine + detailLine;
            AboutBox.Show(title, content, MessageBoxButton.OK);
        }

        /// <summary>
        /// Show makes the window visible again and Activate tries to bring it to the front; a false
        /// result is only logged. Setting WindowState to Normal brings the window back from a
        /// minimized state.
        /// </summary>
        public void RestoreWindow()
        {
            LogManager.Debug("Start to restore WPF windows from system tray");

            // again, i could not find a simplier way to get the wpf window from another class,
            // so i have to implement it like this:
            WPFWindow mainWindow = ViewUtils.WPFWindow();
            mainWindow.Show();
            if (!mainWindow.Activate())
            {
                LogManager.Debug("Windows cannot be activated to foreground");
            }
            mainWindow.WindowState = System.Windows.WindowState.Normal;
            LogManager.Debug("Wpf Window restored");
        }

        public Window SplashWindow { get; set; }

        /// <summary>
        /// Application.Shutdown ends the whole application, not just this window.
        /// </summary>
        public void ExitWPFWindow()
        {
            Application.Current.Shutdown();
        }

        private void MouseSensor_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Publishes the same native handle in two forms. WinProc's WM_GETMINMAXINFO case reads the
        /// IntPtr form to find the window's screen.
        /// </summary>
        private void InitViewUtilsData()
        {
            ViewUtils.MainWindowHandle = new System.Windows.Interop.WindowInteropHelper(this).Handle.ToInt32();
            ViewUtils.MainWindowHandlePtr = new System.Windows.Interop.WindowInteropHelper(this).Handle;
        }

        /// <summary>
        /// The native handle exists from this point on. The log-collector and About items go in at
        /// zero-based positions 5 and 6 of the system menu. The update item is greyed by its
        /// command ID, and WinProc is hooked to receive this window's messages.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            IntPtr sysMenuHandle = GetSystemMenu(new WindowInteropHelper(this).Handle, false);
            InsertMenu(sysMenuHandle, 5, MF_BYPOSITION, _LogCollectorMenuID, RealPresenceContent.Utilities.StringUtils.GetString("PPA_MENU_LOGCOLLECTOR"));
            InsertMenu(sysMenuHandle, 6, MF_BYPOSITION, _AboutSysMenuID, RealPresenceContent.Utilities.StringUtils.GetString("PPA_MENU_ABOUT"));
            EnableMenuItem(sysMenuHandle, _CheckForUpdateMenuID, MF_GRAYED);

            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.AddHook(WinProc);
            }
        }

        /// <summary>
        /// Returns zero in every case. The handled flag decides whether WPF still runs its default
        /// processing for the message.
        /// </summary>
        private IntPtr WinProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            IntPtr result = IntPtr.Zero;

            //Detact USB Device detect
            if (msg == UsbNotification.WmDevicechange) //WM_DEVICECHANGE
            {
                switch (wParam.ToInt32())
                {
                    case UsbNotification.DbtDevicearrival: //  Device has been added 
                        usbNotification.ProcessWinMessage(msg, wParam, lParam);
                        break;
                    case UsbNotification.DbtDeviceremovecomplete: //Device has been removed
                        usbNotification.ProcessWinMessage(msg, wParam, lParam);
                        break;
                }
            }

            switch (msg)
            {
                case WM_GETMINMAXINFO:
                    // The custom maximize bounds apply only when the window is on the primary
                    // screen. On other screens, the default bounds are used.
                    if (DeviceUtils.GetScreen(ViewUtils.MainWindowHandlePtr).Primary)
                    {
                        WmGetMinMaxInfo(hwnd, lParam);
                        handled = true;
                    }

                    break;
                // Beacon detection is paused and resumed only while the device list is current.
                // Other views are left alone.
                case WM_POWERBROADCAST:
                    int tempWPARAM = wParam.ToInt32();
                    if (PBT_APMRESUMESUSPEND == tempWPARAM)
                    {
                        LogManager.Debug("WinProc -- WM_POWERBROADCAST wParam value: {0}", PBT_APMRESUMESUSPEND);
                        if (this.CurrentDisplayViewType == CentralViewType.DeviceListView)
                        {
                            ModuleContext.Instance.HendrixManager.StartBeaconDetect();
                        }
                    }
                    else if (PBT_APMSUSPEND == tempWPARAM)
                    {
                        if (this.CurrentDisplayViewType == CentralViewType.DeviceListView)
                        {
                            ModuleContext.Instance.HendrixManager.StopBeaconDetect();
                        }
                    }
                    break;
                case WM_WTSSESSION_CHANGE:
                    // Session lock and unlock mirror suspend and resume for beacon detection,
                    // again only on the device list.
                    int sessionEvent = wParam.ToInt32();
                    if (WTS_SESSION_UNLOCK == sessionEvent)
                    {
                        LogManager.Debug("WinProc -- WM_WTSSESSION_CHANGE wParam value: {0}", WTS_SESSION_UNLOCK);
                        if (this.CurrentDisplayViewType == CentralViewType.DeviceListView)
                        {
                            ModuleContext.Instance.HendrixManager.StartBeaconDetect();
                        }
                    }
                    else if (WTS_SESSION_LOCK == sessionEvent)
                    {
                        if (this.CurrentDisplayViewType == CentralViewType.DeviceListView)
                        {
                            ModuleContext.Instance.HendrixManager.StopBeaconDetect();
                        }
                    }
                    break;
            }

            if (msg == WM_SYSCOMMAND)
            {
                int _wParam = wParam.ToInt32();
                // Custom menu IDs are below SC_SIZE and are compared unmasked. System codes are
                // masked, so 0xF002, a resize from the right edge, becomes 0xF000 and matches
                // SC_SIZE.
                if (_wParam >= SC_SIZE)
                {
                    _wParam &= 0xFFF0; // the four low-order bits of a system command are the system's own
                }

                switch (_wParam)
                {
                    // When the registry tablet-mode flag is 1, size, move and restore are
                    // swallowed, so the window cannot be resized, moved or restored from the
                    // system menu. With any other value, default processing runs.
                    case SC_SIZE:
                    case SC_MOVE:
                    case SC_RESTORE:
                        if (1 == RegEditUtils.GetTabletModeFlagInRegistry())
                        {
                            handled = true;
                        }
                        else
                        {
                            handled = false;
                        }
                        break;

                    // Import and export are consumed with no action.
                    case _ImportSysMenuID:
                        handled = true;
                        break;

                    case _ExportSysMenuID:
                        handled = true;
                        break;

                    case _AboutSysMenuID:
                        showVersionInfo();
                        handled = true;
                        break;

                    // Opens the user guide through the shell. A failure is logged with its message
                    // and otherwise ignored.
                    case _HelpSysMenuID:
                        try
                        {
                            System.Diagnostics.Process.Start(new ProcessStartInfo("http://downloads.vendor.example/docs/desktop_user_guide.pdf") { UseShellExecute = true });
                        }
                        catch (Exception e)
                        {
                            LogManager.Error(string.Format(
                                "Error while open help website:{0}", "http://downloads.vendor.example/docs/desktop_user_guide.pdf"));
                            LogManager.Error(e.Message);
                        }
                        handled = true;
                        break;
                    // Starts the log collector executable from the application's base directory.
                    case _LogCollectorMenuID:
                        System.Diagnostics.Process.Start(AppDomain.CurrentDomain.BaseDirectory + "PPALogCollector.exe");
                        handled = true;
                        break;
                    // Consumed with no action; the item is also greyed in OnSourceInitialized.
                    case _CheckForUpdateMenuID:

                        handled = true;
                        break;
                    default:
                        break;

                }
            }
            else if (msg == NativeMethods.WM_RPC_SHOWME)
            {
                //Synchronized connect from other instance.
                if (SmartPairingManager.SharedInstance().PPCIP.CurrentConnectionStatus != RoomDeviceConnectionStatus.Connected
                    || SmartPairingManager.SharedInstance().PPCIP.CurrentPlayContentStatus != PlayContentStatus.Playing)
                {
                    // The window is restored unless it is both connected and playing content.
                    // While content plays over an active connection, it stays as it is.
                    RestoreWindow();
                }
            }

            return result;
        }

        /// <summary>
        /// Overwrites the maximized position and size in the MINMAXINFO that lParam points to. For
        /// example, on a 1920x1080 monitor with a 40-pixel taskbar at the bottom, the work area is
        /// 0,0 to 1920,1040, giving position (0,0) and size 1920x1040. A 60-pixel taskbar on the
        /// left would give position (60,0). If no monitor is found, the structure is written back
        /// unchanged.
        /// </summary>
        private void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            NativeMethods.MINMAXINFO mmi = (NativeMethods.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(NativeMethods.MINMAXINFO));

            // Adjust the maximized size and position to fit the work area of the correct monitor
            int MONITOR_DEFAULTTONEAREST = 0x00000002;
            IntPtr monitor = NativeMethods.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

            if (monitor != IntPtr.Zero)
            {
                NativeMethods.MONITORINFO monitorInfo = new NativeMethods.MONITORINFO();
                NativeMethods.GetMonitorInfo(monitor, monitorInfo);

                NativeMethods.RECT rcWorkArea = monitorInfo.rcWork;
                NativeMethods.RECT rcMonitorArea = monitorInfo.rcMonitor;
                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.Left - rcMonitorArea.Left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.Top - rcMonitorArea.Top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.Right - rcWorkArea.Left);
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.Bottom - rcWorkArea.Top);
            }
            Marshal.StructureToPtr(mmi, lParam, true);
        }

        /// <summary>
        /// An address that is not valid IPv4 aborts with no state changed. Otherwise a new paired
        /// view is created, added to the canvas and collapsed. Because the field is now set,
        /// ShowCentralView reuses this instance when pairing succeeds. Removing the handler before
        /// adding it keeps exactly one subscription on this view.
        /// </summary>
        public void AutoStartPair(string targetIpAddress, string password, int timeoutSecond)
        {
            if (!Util.IsValidIpv4Address(targetIpAddress))
            {
                return;
            }

            this.m_autoShareTimeoutSecond = timeoutSecond;
            m_standAlonePairedView = new StandAlonePairedView();
            this.rootCanvas.Children.Add(m_standAlonePairedView);
            m_standAlonePairedView.Visibility = System.Windows.Visibility.Collapsed;

            ViewUtils.NavigateToTargetView(CentralViewType.PPCIPView);
            this.PPCIPView.ViewModel.AutoPairForCommandLine(targetIpAddress, password);
            m_standAlonePairedView.IsVisibleChanged -= m_standAlonePairedView_IsVisibleChanged;
            m_standAlonePairedView.IsVisibleChanged += m_standAlonePairedView_IsVisibleChanged;
        }

        /// <summary>
        /// Runs only on a change from hidden to visible, and unsubscribes at once, so sharing
        /// starts only once. The 500 ms sleep blocks the UI thread before the share starts, using
        /// the timeout saved by AutoStartPair.
        /// </summary>
        private void m_standAlonePairedView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((false == (bool)e.OldValue) && (true == (bool)e.NewValue))
            {
                m_standAlonePairedView.IsVisibleChanged -= m_standAlonePairedView_IsVisibleChanged;
                Thread.Sleep(500);
                m_standAlonePairedView.shareListControl.AutoStartShareDesktop(this.m_autoShareTimeoutSecond);
            }
        }

        /// <summary>
        /// The view type last set by ShowCentralView, or Unknown after a reset. WinProc reads it to
        /// decide whether beacon detection should follow power and session changes.
        /// </summary>
        public CentralViewType CurrentDisplayViewType
        {
            get { return m_currentDisplayViewType; }
        }


    }
}
