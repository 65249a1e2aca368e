using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.ViewModel;

namespace RealPresenceContent.Utilities
{
    /// <summary>
    /// What the views and view models share: the main window and its navigation between the central views
    /// (always done on the UI thread, since pairing and sign-in call it from their tasks), the flow state of a pairing,
    /// and a few window helpers.
    /// </summary>
    public static class ViewUtils
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WS_EX_APPWINDOW = 0x00040000;

        /// <summary>Raised when the paired room's session ended without the user unpairing.</summary>
        public static event EventHandler SessionEnded;

        /// <summary>Where the current pairing started from (nearby device, manual input, recent list).</summary>
        public static PairFrom PairFrom { get; set; } = PairFrom.UNKNOWN;

        public static bool IsUserUnpair { get; set; }

        public static bool IsLocalContentStoppedByUser { get; set; }

        /// <summary>The Windows handedness setting: right-handed opens popups to the left.</summary>
        public static bool IsRightHanded
        {
            get { return SystemParameters.MenuDropAlignment; }
        }

        public static int MainWindowHandle { get; set; }

        public static IntPtr MainWindowHandlePtr { get; set; }

        /// <summary>The window of the application being shared, -1 when none.</summary>
        public static int ShareAppHwnd { get; set; } = -1;

        /// <summary>The index of the monitor being shared, -1 when none.</summary>
        public static int ShareMonitorIndex { get; set; } = -1;

        public static WPFWindow WPFWindow()
        {
            Dispatcher dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                return Application.Current.MainWindow as WPFWindow;
            }
            return dispatcher.Invoke(() => Application.Current.MainWindow as WPFWindow);
        }

        public static void NavigateToTargetView(CentralViewType viewType, object param = null)
        {
            RunOnUIThread(() => WPFWindow().ShowCentralView(viewType));
        }

        public static void ResetView(CentralViewType viewType)
        {
            RunOnUIThread(() => WPFWindow().ResetView(viewType));
        }

        public static void MoveBackView()
        {
            RunOnUIThread(() => WPFWindow().MoveBackView());
        }

        /// <summary>Back to the view shown before the current one, telling it the error if any.</summary>
        public static void MoveBackLastView(string errorMessage)
        {
            RunOnUIThread(() => WPFWindow().ShowLastCentralView(errorMessage));
        }

        public static void InitializePairingView(BaseDeviceInfo targetDevice, PairFrom pairFrom)
        {
            PairFrom = pairFrom;
            RunOnUIThread(() => WPFWindow().PairingView.Reinitialize(targetDevice));
        }

        public static void InitializePairingView(Location targetLocation, PairFrom pairFrom)
        {
            PairFrom = pairFrom;
            RunOnUIThread(() => WPFWindow().PairingView.Reinitialize(targetLocation));
        }

        /// <summary>The PIN view, either to pair with the device or to end the session running on it.</summary>
        public static void InitializePinCodeView(DeviceInfo device, bool isPairFromManualInput, bool isEndSession)
        {
            RunOnUIThread(() =>
            {
                View.PinCodeView view = WPFWindow().PinCodeView;
                if (isEndSession)
                {
                    view.ViewModel.IsPairFromManualInput = isPairFromManualInput;
                    view.ReinitializeForEndSession(device);
                }
                else
                {
                    view.Reinitialize(device, isPairFromManualInput);
                }
            });
        }

        public static void InitializePinCodeView(HendrixInfo device, bool isPairFromManualInput, bool isEndSession)
        {
            if (!isEndSession)
            {
                InitializePinCodeView(new DeviceInfo(device), isPairFromManualInput, false);
                return;
            }
            RunOnUIThread(() =>
            {
                View.PinCodeView view = WPFWindow().PinCodeView;
                view.ViewModel.IsPairFromManualInput = isPairFromManualInput;
                view.ReinitializeForEndSession(device);
            });
        }

        public static void InitializePpcipView(bool isManualInput, DeviceInfo selectedInfo = null)
        {
            RunOnUIThread(() => WPFWindow().PPCIPView.Reinitialize(isManualInput, selectedInfo));
        }

        public static void InitializePassWordView(DeviceInfo selectedInfo, bool isPairFromManualInput)
        {
            RunOnUIThread(() => WPFWindow().PasswordView.Reinitialize(selectedInfo, isPairFromManualInput));
        }

        public static void InitializeSignInModePasswordView(LegacyDeviceInfo selectedInfo)
        {
            RunOnUIThread(() => WPFWindow().SignInModePasswordView.Reinitialize(selectedInfo));
        }

        public static void InitializeSignInModePinCodeView(HendrixInfo selectedInfo)
        {
            RunOnUIThread(() => WPFWindow().SignInModePinCodeView.Reinitialize(selectedInfo));
        }

        public static void NotifyErrorToDeviceListView(string errorMessage)
        {
            RunOnUIThread(() => WPFWindow().DeviceListView?.DisplayError(errorMessage));
        }

        /// <summary>Keeps the screen the next start opens with (WPFWindow reads LAUNCH_MODE when it loads).</summary>
        public static void SetLaunchMode(LaunchMode mode)
        {
            ModuleContext.Instance.ConfigManager.SetConfig(ConfigType.LAUNCH_MODE, ((int)mode).ToString());
        }

        /// <summary>The user unpairs: the local pair is disconnected, the cloud pair dropped, and the device list shown.</summary>
        public static void Unpair()
        {
            IsUserUnpair = true;
            ModuleContext.Instance.LocalPairManager.Unpair();
            ModuleContext.Instance.PholioManager.Unpair();
            ResetView(CentralViewType.DeviceListView);
        }

        public static void RaiseSessionEnded(object sender, EventArgs e)
        {
            EventHandler handler = SessionEnded;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>Dims the main window behind a dialog (0.5), or restores it (1).</summary>
        public static void DarkOutBackgroud(double opacity)
        {
            WPFWindow window = WPFWindow();
            if (window != null)
            {
                window.rootCanvas.Opacity = opacity;
            }
        }

        /// <summary>Screen pixels to the device independent units WPF places windows in.</summary>
        public static void ConvertCoordinates(System.Drawing.Rectangle pixels, ref System.Drawing.Rectangle units)
        {
            DpiScale dpi = VisualTreeHelper.GetDpi(WPFWindow());
            units = new System.Drawing.Rectangle((int)(pixels.X / dpi.DpiScaleX), (int)(pixels.Y / dpi.DpiScaleY),
                (int)(pixels.Width / dpi.DpiScaleX), (int)(pixels.Height / dpi.DpiScaleY));
        }

        public static void ConvertCoordinates(Rect pixels, ref Rect units)
        {
            DpiScale dpi = VisualTreeHelper.GetDpi(WPFWindow());
            units = new Rect(pixels.X / dpi.DpiScaleX, pixels.Y / dpi.DpiScaleY, pixels.Width / dpi.DpiScaleX, pixels.Height / dpi.DpiScaleY);
        }

        /// <summary>A tool window is left out of Alt+Tab.</summary>
        public static void HideWindowFromAltTabSelection(IntPtr hwnd)
        {
            int exStyle = NativeMethods.GetWindowLong(hwnd, GWL_EXSTYLE);
            NativeMethods.SetWindowLong(hwnd, GWL_EXSTYLE, (exStyle | WS_EX_TOOLWINDOW) & ~WS_EX_APPWINDOW);
        }

        private static void RunOnUIThread(Action action)
        {
            Dispatcher dispatcher = Application.Current.Dispatcher;
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }
    }
}
