/*
 * Code-behind for the password prompt used when pairing with a device, backed by a
 * PasswordViewModel created in the constructor. Reinitialize loads the target device, the IP and
 * the prompt text into the view model before the view is shown. Visibility changes register and
 * unregister view-model events, and clear the typed password and status on exit. Typing enables or
 * disables the connect button and clears any error. Cancel aborts a running pairing, then returns
 * either to IP entry or to the device list depending on how pairing started.
 */
using System.Windows.Controls;
using RealPresenceContent;
using System.Windows;
using System.Windows.Input;
using RealPresenceContent.ViewModel;
using RealPresenceContent.ViewModel.PPCIP;
using RealPresenceContent.Utilities;
using System;
using System.Windows.Threading;
using System.Text;


namespace RealPresenceContent.View.PPCIP
{
    /// <summary>
    /// PasswordView.xaml 的交互逻辑
    /// </summary>
    public partial class PasswordView : UserControl
    {

        public RealPresenceContent.ViewModel.PPCIP.PasswordViewModel ViewModel
        {
            get
            {
                return this.DataContext as RealPresenceContent.ViewModel.PPCIP.PasswordViewModel;
            }
        }
        public PasswordView()
        {
            InitializeComponent();
            this.DataContext = new RealPresenceContent.ViewModel.PPCIP.PasswordViewModel();
            // Control-level handlers are attached once here; the view-model's own events are
            // attached separately on each show.
            RegisterEvents();
        }
        private void RegisterEvents()
        {
            // Removing first keeps each handler attached once even if RegisterEvents runs again;
            // removal works with new delegate instances because delegates compare equal by target
            // and method.
            UnregisterEvents();
            //单击连接事件不定义在此处，因为它被其他地方使用了
            TxtPassword.PasswordChanged += new RoutedEventHandler(TxtPassword_PasswordChanged);
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(InputPasswordView_IsVisibleChanged);
            TxtPassword.IsVisibleChanged += new DependencyPropertyChangedEventHandler(TxtPassword_IsVisibleChanged);
        }

        private void UnregisterEvents()
        {
            //单击连接事件不定义在此处，因为它被其他地方使用了
            TxtPassword.PasswordChanged -= new RoutedEventHandler(TxtPassword_PasswordChanged);
            this.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(InputPasswordView_IsVisibleChanged);
            TxtPassword.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(TxtPassword_IsVisibleChanged);
        }

        void InputPasswordView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // View-model events live only while the view is visible, matching the unregister and
            // status clear on hide.
            if (!(bool)e.OldValue && (bool)e.NewValue)//页面从不可见到可见
            {
                this.ViewModel.RegisterEvents();
            }
            else if ((bool)e.OldValue && !(bool)e.NewValue)//页面从可见到不可见
            {
                //页面切出时清空 PasswordBox，视图清空错误信息
                this.TxtPassword.Password = "";
                this.ViewModel.UnregisterEvents();
                this.ViewModel.ClearStatus();
            }
        }

        void TxtPassword_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This fires for the password box itself, so the reset and focus happen each time the
            // box is shown, not only when the whole view first appears.
            if (!(bool)e.OldValue && (bool)e.NewValue)//页面从不可见到可见
            {
                //每次进入设置为默认密码
                this.TxtPassword.Password = "";
                // Focus is queued at Input priority so it is applied after the box has finished
                // becoming visible.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                {
                    this.TxtPassword.Focus();
                    Keyboard.Focus(this.TxtPassword); 
                }));
            }
        }

        private void ConnectBtn_Click(object sender, RoutedEventArgs e)
        {
            // The password is read straight from the PasswordBox at click time because it is not
            // held in the view model.
            string pairPassword = this.TxtPassword.Password;
            this.ViewModel.StartPair(pairPassword);
        }

        /// <summary>
        /// 配对中则取消配对；从手动输入IP进入时返回IP输入界面，否则返回设备列表
        /// </summary>
        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            // A pairing in progress is cancelled first, then navigation happens either way, so
            // Cancel always leaves this screen.
            if (this.ViewModel.IsPairing)
            {
                this.ViewModel.CancelPair();
            }
            if (this.ViewModel.IsPairFromManualInput)
            {
                // When pairing began from manual IP entry, the previous view is restored and the
                // IP view is reinitialized in manual-input mode; otherwise the whole stack is
                // reset to the device list.
                ViewUtils.MoveBackView();
                ViewUtils.InitializePpcipView(true);
            }
            else
            {
                ViewUtils.ResetView(CentralViewType.DeviceListView);
            }
        }

        private void TxtPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Connect stays disabled for an empty password, so StartPair is not reached from the
            // button with an empty string.
            if (string.IsNullOrEmpty(this.TxtPassword.Password))
            {
                this.ConnectBtn.IsEnabled = false;
            }
            else
            {
                //input password is not empty, then hide the error tip.
                //The DataContext of PasswordView is PasswordViewModel, so this.ViewModel is PasswordViewModel. It also has property ErrorMessage.
                this.ViewModel.ErrorMessage = "";
                this.ConnectBtn.IsEnabled = true;
            }
        }

        /// <summary>
        /// reinitialize
        /// </summary>
        public void Reinitialize(DeviceInfo selectedInfo, bool isPairFromManualInput)
        {
            // selectedInfo is dereferenced for its IP address and room name, so it must not be
            // null.
            ViewModel.SelectedDeviceInfo = selectedInfo;
            ViewModel.IsPairFromManualInput = isPairFromManualInput;
            ViewModel.PairIP = selectedInfo.IpAddress;
            // The localized prompt is a format string whose placeholder gets the device's room
            // name.
            ViewModel.Tooltip = string.Format(StringUtils.GetString("PPA_INPUT_PASSWORD"), ViewModel.SelectedDeviceInfo.RoomName);
        }
    }
}
