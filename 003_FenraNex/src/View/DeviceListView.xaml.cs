/*
 * Code-behind for the device list screen: it makes a fresh DeviceListViewModel the DataContext,
 * starts beacon detection, and on user clicks sends the app to the pairing, PIN, PPCIP, settings
 * or account views through ViewUtils, setting ViewUtils.PairFrom to record how pairing began. Each
 * time the control becomes visible it restarts detection, reloads the device list, picks the
 * account icon from network state and Orion sign-in, and starts a background thread that looks for
 * a USB pairing drive. Network availability events call NetworkConnectionLost or
 * NetworkConnectionRecovered, which flip the shared network_lost flag that both the visibility
 * handler and the drive scan read.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Utilities;
using RealPresenceContent.View;
using RealPresenceContent.ViewModel;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Model.Configuration;
namespace RealPresenceContent.View
{
    /// <summary>
    /// DeviceListView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceListView : UserControl
    {
        public ObservableCollection<string> deviceList { get; set; }
        /// <summary>
        /// Set by NetworkConnectionLost and cleared by NetworkConnectionRecovered; while true the
        /// account button shows the warning icon on becoming visible, and the USB drive scan waits
        /// 3.5 seconds before pairing.
        /// </summary>
        private bool network_lost = false;

        /// <summary>
        /// Fetched once per control; its IsOrionLoginSuccess picks the account icon and the account
        /// button target, while DoConnect and Grid_MouseLeftButtonUp read OrionEngine.Instance()
        /// instead.
        /// </summary>
        IOrionEngine orionEngine = ServiceEngineFactory.Instance().GetOrionEngine();

        public DeviceListView()
        {
            InitializeComponent();

            // DoBinding must run before DoInit, because DoInit casts DataContext to the view model
            // and would dereference null otherwise.
            DoBinding();

            DoInit();

            RegisterEvents();
            // device is disconnected from network, network_connection icon towards local user.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                // NetworkAvailabilityChanged reports only changes after subscribing, so a network
                // that is already down at construction is handled here.
                NetworkConnectionLost();
            }
        }

        private void DoBinding()
        {
            // Each control instance gets its own view model; every handler below reaches it
            // through DataContext.
            DeviceListViewModel viewModel = new DeviceListViewModel();
            this.DataContext = viewModel;
        }

        private void DoInit()
        {
            DeviceListViewModel viewModel = this.DataContext as DeviceListViewModel;
            viewModel.StartBeaconDetect();
        }

        private void UnregisterEvents()
        {
        }

        private void RegisterEvents()
        {
            UnregisterEvents();
            this.IsVisibleChanged += DeviceListView_IsVisibleChanged;
            // This static event is raised on a background thread, so the handlers it reaches
            // marshal their UI work through a dispatcher.
            NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
        }

        void DeviceListView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            DeviceListViewModel model = this.DataContext as DeviceListViewModel;
            // Acts only on real transitions: hidden to visible restarts detection and refreshes
            // state, visible to hidden stops detection.
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                model.StartBeaconDetect();
                model.InitializeDeviceList();

                // Either the live check or the flag is enough to show the warning icon, so a loss
                // seen earlier stays shown until recovery clears the flag.
                if (!NetworkInterface.GetIsNetworkAvailable() || network_lost)
                {
                    AccountInfoButton.Content = FindResource("icon_warning_normal");
                }
                else
                {
                    if (!orionEngine.IsOrionLoginSuccess)
                    {
                        AccountInfoButton.Content = FindResource("accountSignOutImage");
                    }
                    else
                    {
                        AccountInfoButton.Content = FindResource("accountImage");
                    }
                }

                // Add for PPCIP to check the SmartPairing through USB
                new Thread(() =>
                {
                    // The mode is reset to NONE before scanning, so the scan's check of
                    // CommunicationMode only stops on a mode set after this reset; the scan runs
                    // off the UI thread because it may sleep for 3.5 seconds.
                    SmartPairingManager.SharedInstance().CommunicationMode =
                        PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_NONE;
                    checkPPCIPDriveFromLogicalDrives();
                }) { IsBackground = true }.Start();
            }
            else if ((bool)e.OldValue && !(bool)e.NewValue)
            {
                model.StopBeaconDetect();
            }
        }

        /// <summary>
        /// Walks the logical drives in the order returned and stops at the first one the main
        /// window's usbNotification accepts; if none matches nothing happens.
        /// </summary>
        public void checkPPCIPDriveFromLogicalDrives()
        {
            LogManager.DebugMethodEnter();

            string usbFile = string.Empty;

            string[] logicalDrives = System.Environment.GetLogicalDrives();
            for (int i = 0; i < logicalDrives.Length; i++)
            {
                string drive = logicalDrives[i];
                bool ret = false;

                // PPCIP-2339, the checkPPCIPDriveFromLogicalDrives() cannot invoke in the childThread.
                App.Current.Dispatcher.Invoke(delegate
                {
                    // Dispatcher.Invoke is synchronous, so ret and usbFile are filled in before
                    // the check below reads them.
                    ret = ViewUtils.WPFWindow().usbNotification.TestCydezoUSB(drive, out usbFile);
                });

                if (ret)
                {
                    // If another path has already set a communication mode, or the previous mode
                    // was USB, the scan stops without navigating.
                    if (SmartPairingManager.SharedInstance().CommunicationMode !=
                        PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_NONE ||
                        SmartPairingManager.SharedInstance().LastCommunicationMode ==
                        PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_USB)
                    {
                        break;
                    }

                    if (network_lost)
                    {
                        LogManager.Debug("DeviceListVeiw::checkPPCIPDriveFromLogicalDrives," +
                            "CommunicationMode = PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_NONE, sleep 3500.");
                        Thread.Sleep(3500);
                    }

                    App.Current.Dispatcher.Invoke(delegate
                    {
                        // Converts the drive letter to a zero-based index by subtracting 'A' (65):
                        // for "E:\" the letter is 69, giving 4.
                        ViewUtils.WPFWindow().usbNotification.DriveIndex = drive[0] - 65;
                    });
                    LogManager.Debug("DeviceListVeiw::checkPPCIPDriveFromLogicalDrives. find the USB drive:{0}.", usbFile);
                    // Navigates to the pairing view first, then initialises it with the found USB
                    // file and marks the pairing as automatic.
                    ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairingView, null);
                    ViewUtils.InitializePairingView(new USBDeviceInfo(null, usbFile), PairFrom.AUTO);
                    ViewUtils.PairFrom = PairFrom.AUTO;
                    break;
                }
            }
            LogManager.DebugMethodExit();
        }

        private void selectDevice(object sender, SelectionChangedEventArgs e)
        {
            DeviceInfo model = (sender as ListView).SelectedItem as DeviceInfo;
            // Clearing SelectedItem at the end raises SelectionChanged again with no item; this
            // null check makes that second call do nothing and lets the same device be chosen
            // again.
            if (model != null)
            {
                //set the flow to intermediary view,then get the real target view,this will resolve the PPCIP-768 issue,two reason
                //1:delay the call to the service module PPCIP-807
                //2:wait for the service module's reaction time PPCIP-768
                ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairingView, null);
                // Recent devices are paired by IP address alone and marked as RECENT.
                ViewUtils.InitializePairingView(new BaseDeviceInfo(model.IpAddress), PairFrom.RECENT);
                ViewUtils.PairFrom = PairFrom.RECENT;
                (sender as ListView).SelectedItem = null;
            }
        }

        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            DeviceListViewModel viewModel = this.DataContext as DeviceListViewModel;
            // The button's Tag carries the row's DeviceInfo, which the view model removes from the
            // recent list.
            DeviceInfo device = (sender as Button).Tag as DeviceInfo;
            viewModel.DeleteRecentDevice(device);
        }
		 
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) 
		{
            DeviceListViewModel viewModel = this.DataContext as DeviceListViewModel;
            DeviceInfo model = (sender as Grid).Tag as DeviceInfo;
            // PairFrom is set to MANUAL before branching, so every path below records manual
            // entry.
            ViewUtils.PairFrom = PairFrom.MANUAL;
            // A device with an address opens the PPCIP view directly; without one, a signed-in
            // user gets the manual input view and others get the PPCIP view with its first
            // argument true and no device.
            if (model != null && !string.IsNullOrEmpty(model.IpAddress))
            {
                ViewUtils.NavigateToTargetView(CentralViewType.PPCIPView, model);
                ViewUtils.InitializePpcipView(false, model);
            }
            else
            {
                if (OrionEngine.Instance().IsOrionLoginSuccess)
                {
                    ViewUtils.NavigateToTargetView(CentralViewType.SignInModeManualInputView, null);
                }
                else
                {
                    ViewUtils.NavigateToTargetView(CentralViewType.PPCIPView, null);
                    ViewUtils.InitializePpcipView(true, null);
                }
            }
        }

        private void setting_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.NavigateToTargetView(CentralViewType.SettingView, null);
        }

        private void staticErrorNotification_Close_Click(object sender, RoutedEventArgs e)
        {
            this.staticErrorNotification.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// this method will be invoke by other module to tell error message
        /// </summary>
        /// <param name="errorMessage"></param>
        public void DisplayError(string errorMessage)
        {
            (this.DataContext as DeviceListViewModel)
                .DisplayErrorInFadeNotification(errorMessage);
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = (ScrollViewer)sender;
            // Wheel Delta is positive when scrolling up, and one notch is usually 120, so one
            // notch up moves the offset 120 units toward the top; marking the event handled stops
            // the default scroll amount from also being applied.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        private void expand_Change(object sender, RoutedEventArgs e)
        {
            ((DeviceListViewModel)this.DataContext).IsRecentListExpanded = !((DeviceListViewModel)this.DataContext).IsRecentListExpanded;
        }

        private void nearbyexpand_Change(object sender, RoutedEventArgs e)
        {
            ((DeviceListViewModel)this.DataContext).IsNearbyListExpanded = !((DeviceListViewModel)this.DataContext).IsNearbyListExpanded;
        }

        private void detectedDeviceListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HendrixInfo model = (sender as ListView).SelectedItem as HendrixInfo;
            if (model != null)
            {
                // Detected devices go through the same connect logic as the connect button's
                // HendrixInfo case.
                DoConnect(model);
                (sender as ListView).SelectedItem = null;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Storyboard fadeoutStoryboard = firstUsingTip.FindResource("fadeoutStoryboard") as Storyboard;
            // The tip is collapsed only when the fade storyboard completes, while the config flag
            // is written at once so the tip stays hidden on later runs.
            fadeoutStoryboard.Completed += fadeOut_Completed;
            fadeoutStoryboard.Begin();
            ConfigManager.Instance.SetConfig(ConfigType.PPA_SHOW_FIRSTUSING_TIP_DEVICELIST, bool.FalseString);
        }

        private void fadeOut_Completed(object sender, EventArgs e)
        {
            firstUsingTip.Visibility = Visibility.Collapsed;
        }

        private void account_Click(object sender, RoutedEventArgs e)
        {
            // Signed-in users see their account details; others are sent to the mail sign-in view.
            if (orionEngine.IsOrionLoginSuccess)
            {
                ViewUtils.NavigateToTargetView(CentralViewType.AccountInfoView, null);
            }
            else
            {
                ViewUtils.NavigateToTargetView(CentralViewType.SignInMailView, null);
            }

        }

        private void endButton_Click(object sender, RoutedEventArgs e)
        {
            // The Tag may hold a detected HendrixInfo or a recent DeviceInfo; each kind keeps its
            // session and PIN state in different members.
            object owner = (sender as Button).Tag;
            if (owner == null)
            {
                return;
            }

            if (owner is HendrixInfo)
            {
                HendrixInfo device = owner as HendrixInfo;
                if (device != null)
                {
                    // A PIN-protected device must go through the PIN view to end its session, with
                    // PairFrom set to AUTO as for a detected-device connect.
                    if (device.pinRequired)
                    {
                        ViewUtils.NavigateToTargetView(CentralViewType.PinCodeView, null);
                        ViewUtils.InitializePinCodeView(device, false, true);
                        //set the end button click's pairfrom is only equal to doconnect
                        ViewUtils.PairFrom = PairFrom.AUTO;
                        return;
                    }
                    HttpStatusCode result = HttpStatusCode.OK;
                    // The out parameter replaces the initial OK; only 200 or 204 clears the
                    // session flag, and any other status leaves it set.
                    ModuleContext.Instance.HendrixManager.EndSession(device.IpAddress, string.Empty, out result);
                    if (result == HttpStatusCode.OK || result == HttpStatusCode.NoContent)
                    {
                        device.Data.inSession = false;
                    }
                }
            }
            else if (owner is DeviceInfo)
            {
                DeviceInfo device = owner as DeviceInfo;
                // Same PIN check and end-session flow as above, using DeviceInfo's own members.
                if (device.IsPinRequired)
                {
                    ViewUtils.NavigateToTargetView(CentralViewType.PinCodeView, null);
                    ViewUtils.InitializePinCodeView(device, false, true);
                    ViewUtils.PairFrom = PairFrom.AUTO;
                    return;
                }
                HttpStatusCode result = HttpStatusCode.OK;
                ModuleContext.Instance.HendrixManager.EndSession(device.IpAddress, string.Empty, out result);
                if (result == HttpStatusCode.OK || result == HttpStatusCode.NoContent)
                {
                    device.IsInSession = false;
                }
            }
        }

        void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            // If the current communication mode is USB,then when the netwrork status change,we should do nothing.
            if (SmartPairingManager.SharedInstance().CommunicationMode ==
                PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_USB)
            {
                // In USB mode the network state does not affect pairing, so changes are ignored
                // and network_lost is not updated.
                return;
            }

            LogManager.Debug("NetworkChange_NetworkAvailabilityChanged, new status:{0}", e.IsAvailable);
            if (!e.IsAvailable)
            {
                NetworkConnectionLost();
            }
            else
            {
                // Recovery runs only after a recorded loss, so repeated "available" events do
                // nothing.
                if (network_lost)
                {
                    NetworkConnectionRecovered();
                }
                return;
            }
        }

        // called by self and other xaml views, need to operate UI,
        // use dispacther to put UI operation to UI thread
        public void NetworkConnectionLost()
        {
            // Both pairings are dropped before the UI work is queued.
            ModuleContext.Instance.PholioManager.Unpair();
            ModuleContext.Instance.LocalPairManager.Unpair();
            // Invoke blocks until the UI work finishes: it returns to the device list, shows the
            // network error box, activates the main window and shows the warning icon; the flag is
            // set only after that.
            App.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                new Action(
                    delegate
                    {
                        ViewUtils.NavigateToTargetView(CentralViewType.DeviceListView, null);
                        NetworkErrorMessageBox model = new NetworkErrorMessageBox();
                        model.ShowMessageBox();

                        ViewUtils.WPFWindow().Activate();

                        // device is disconnected from network, network_connection icon towards local user.
                        AccountInfoButton.Content = FindResource("icon_warning_normal");
                    }));

            network_lost = true;
        }

        // called by self and other xaml views, need to operate UI,
        // use dispacther to put UI operation to UI thread
        public void NetworkConnectionRecovered()
        {
            // Restores the account icon from the current sign-in state, matching the visibility
            // handler's non-warning branch.
            this.Dispatcher.Invoke(DispatcherPriority.Normal,
                new Action(
                    delegate
                    {
                        if (!orionEngine.IsOrionLoginSuccess)
                        {
                            AccountInfoButton.Content = FindResource("accountSignOutImage");
                        }
                        else
                        {
                            AccountInfoButton.Content = FindResource("accountImage");
                        }
                    }));

            network_lost = false;
        }

        /// <summary>
        /// Signed-in users pair through the pairing view using the device's REST data, or else its
        /// cloud location; with neither it logs and returns before PairFrom is set. Users not
        /// signed in go to the PIN view or the PPCIP view, depending on pinRequired.
        /// </summary>
        private void DoConnect(HendrixInfo hendrixInfo)
        {
            if (hendrixInfo != null)
            {
                if (OrionEngine.Instance().IsOrionLoginSuccess)
                {
                    ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairingView, null);
                    HendrixInfo info = null;
                    if (hendrixInfo.Data != null)
                    {
                        info = new HendrixInfo(hendrixInfo.IpAddress, hendrixInfo.Data);
                    }
                    else if (hendrixInfo.CloudLocation != null)
                    {
                        info = new HendrixInfo(hendrixInfo.IpAddress, hendrixInfo.CloudLocation);
                    }
                    else
                    {
                        LogManager.Error("Unavailable PANO info, no rest data and locator info");
                        return;
                    }
                    ViewUtils.InitializePairingView(info, PairFrom.AUTO);
                }
                else
                {
                    if (hendrixInfo.pinRequired)
                    {
                        ViewUtils.NavigateToTargetView(CentralViewType.PinCodeView, null);
                        ViewUtils.InitializePinCodeView(new DeviceInfo(hendrixInfo), false, false);
                    }
                    else
                    {
                        ViewUtils.NavigateToTargetView(CentralViewType.PPCIPView, hendrixInfo);
                        ViewUtils.InitializePpcipView(false, new DeviceInfo(hendrixInfo));
                    }
                }
            }
            // Reached on every path except the early return above, including when hendrixInfo is
            // null.
            ViewUtils.PairFrom = PairFrom.AUTO;
        }

        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as FrameworkElement).Tag != null)
            {
                object tag = (sender as FrameworkElement).Tag;
                // Detected devices use DoConnect; recent devices pair by IP address, as in
                // selectDevice.
                if (tag is HendrixInfo)
                {
                    DoConnect((sender as FrameworkElement).Tag as HendrixInfo);
                }
                else if (tag is DeviceInfo)
                {
                    ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairingView, null);
                    ViewUtils.InitializePairingView(new BaseDeviceInfo((tag as DeviceInfo).IpAddress), PairFrom.RECENT);
                    ViewUtils.PairFrom = PairFrom.RECENT;
                }
            }
        }

        /// <summary>
        /// ppcip-765  设置菜单的SMPAREPAIR状态不需要将其提升到最外层grid中，控制单独一个菜单GRID改变状态
        /// 即可
        /// less code means lower potential to introduce bug
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuGrid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Marking the preview event handled keeps a click on a row's menu from also reaching
            // the row's own mouse-up handling.
            e.Handled = true;
        }



        private void recentlist_menuButton_Checked(object sender, RoutedEventArgs e)
        {
            ToggleButton _recentListSettingsButton = sender as ToggleButton;
            DeviceInfo _theDeviceInSender = _recentListSettingsButton.Tag as DeviceInfo;

            // The state is cleared at once and then refreshed from the device on a worker task; if
            // the device is not found it stays not-in-session.
            _theDeviceInSender.IsInSession = false;
            Task _refreshStatusTask = new Task(() =>
            {
                HendrixInfo p_hendrixInfo = ModuleContext.Instance.HendrixManager.GetHendrixInfo(_theDeviceInSender.IpAddress);
                if (p_hendrixInfo != null)
                {
                    _theDeviceInSender.IsInSession = p_hendrixInfo.Data.inSession;
                    _theDeviceInSender.IsPinRequired = p_hendrixInfo.pinRequired;
                }
            });
            _refreshStatusTask.Start();
        }

        private void menuButton_Checked(object sender, RoutedEventArgs e)
        {
            ToggleButton _theSettingsButton = sender as ToggleButton;
            HendrixInfo _theHendrixInfo = _theSettingsButton.Tag as HendrixInfo;
            // Without REST data or an address there is nothing to query, so the menu opens with
            // the current state.
            if (_theHendrixInfo.Data == null || String.IsNullOrEmpty(_theHendrixInfo.IpAddress))
            {
                return;
            }
            // Same refresh pattern as the recent list: clear now, then copy session and PIN state
            // from a fresh query on a worker task.
            _theHendrixInfo.Data.inSession = false;
            Task _refreshStatusTask = new Task(() =>
            {
                HendrixInfo p_hendrixInfo = ModuleContext.Instance.HendrixManager.GetHendrixInfo(_theHendrixInfo.IpAddress);
                if (p_hendrixInfo != null)
                {
                    _theHendrixInfo.Data.inSession = p_hendrixInfo.Data.inSession;
                    _theHendrixInfo.Data.pinRequired = p_hendrixInfo.Data.pinRequired;
                    Console.WriteLine("===============================");
                    Console.WriteLine();
                    Console.WriteLine(p_hendrixInfo.Data.inSession);
                    Console.WriteLine();
                    Console.WriteLine("===============================");
                }

            });
            _refreshStatusTask.Start();
        }
    }

}
