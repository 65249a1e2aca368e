/*
 * Code-behind for the screen where the user types an IP address to connect to, backed by a
 * PPCIPViewModel created in the constructor. Visibility changes drive its lifecycle: becoming
 * visible registers view-model events and moves keyboard focus to the IP box, and becoming hidden
 * unregisters them, clears status and resets the menu and Cancel button. Reinitialize can preset
 * an address from a chosen device and start connecting at once. A first-use tip is shown or hidden
 * from a stored setting that the tip's button updates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using RealPresenceContent;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel;
using RealPresenceContent.Model.Configuration;

namespace RealPresenceContent.View.PPCIP
{
    /// <summary>
    /// 输入IP地址进行连接
    /// </summary>
    public partial class PPCIPView : UserControl
    {
        #region "属性"
        /// <summary>
        /// Cast of DataContext; it stays non-null only while DataContext is the view model set in
        /// the constructor, so replacing DataContext makes the handlers below fail on null.
        /// </summary>
        public RealPresenceContent.ViewModel.PPCIP.PPCIPViewModel ViewModel
        {
            get
            {
                return this.DataContext as RealPresenceContent.ViewModel.PPCIP.PPCIPViewModel;
            }
        }
        #endregion

        #region "构造函数"

        public PPCIPView()
        {
            InitializeComponent();
            this.DataContext = new RealPresenceContent.ViewModel.PPCIP.PPCIPViewModel();

            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(PPCIPView_IsVisibleChanged);
            this.ipGrid.Loaded += new RoutedEventHandler(ipGrid_Loaded);

            // Cancel is disabled while a pairing is being cancelled, so this handler turns it back
            // on whenever the IP grid is shown again.
            this.ipGrid.IsVisibleChanged += IpGrid_IsVisibleChanged;
        }

        private void IpGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                this.CancelButton.IsEnabled = true;
            }
        }

        #endregion

        #region  暴露方法
        /// <summary>
        /// reinitialize
        /// </summary>
        /// <param name="isManulInput">如果isManulInput==false,则SelectedInfo信息将从DeviceListView过来</param>
        public void Reinitialize(bool isManulInput, DeviceInfo selectedInfo = null)
        {
            // The flag and selected device are stored on the view model even when selectedInfo is
            // null, which clears any device left from an earlier use.
            this.ViewModel.IsPairFromManualInput = isManulInput;
            this.ViewModel.SelectedInfo = selectedInfo;
            if (selectedInfo != null)
            {
                // With a device given, its address is copied in and the connect handler is called
                // directly with null event args, so connecting starts without the user pressing
                // the button.
                this.ViewModel.PairIpAddress = selectedInfo.IpAddress;
                ConnectBtn_Click(this, null);
            }
        }
        #endregion

        #region "事件"

        void PPCIPView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.OldValue && (bool)e.NewValue)//页面从不可见到可见
            {
                // Events are registered only while the view is visible and unregistered on hide,
                // so each show/hide cycle adds one subscription and removes it again.
                this.ViewModel.RegisterEvents();
                SharingManager.Instance.SetLayoutControlVisibleState();
                // Focus is queued at Input priority rather than set here, because the control is
                // still in the middle of becoming visible when this handler runs.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                {
                    this.ipAddress.Focus();
                    Keyboard.Focus(this.ipAddress);
                }));
            }
            else if ((bool)e.OldValue && !(bool)e.NewValue)//页面从可见到不可见
            {
                this.menuButton.IsChecked = false;
                this.ViewModel.UnregisterEvents();
                this.ViewModel.ClearStatus();
                // Re-enabling here undoes the disable in cancel_Click, so the button starts
                // enabled on the next visit.
                this.CancelButton.IsEnabled = true;
            }
        }

        private void ConnectBtn_Click(object sender, RoutedEventArgs e)
        {            
            this.ViewModel.ConnectPPCIP();
        }

        /// <summary>
        /// 连接中则取消配对，否则返回上一界面
        /// </summary>
        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            // While pairing, Cancel stops the pairing attempt and stays on this screen; otherwise
            // it navigates back.
            if (this.ViewModel.IsPairing)
            {
                this.ViewModel.CancelPair();
                this.CancelButton.IsEnabled = false;//连接中无法取消
            }
            else
            {
                ViewUtils.MoveBackView();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.firstUsingTip.Visibility = System.Windows.Visibility.Hidden;
            // The stored value is the inverse of the checkbox: checked stores "False" so the tip
            // stays hidden later, unchecked stores "True"; an indeterminate checkbox gives a null
            // bool? whose ToString is empty, which ipGrid_Loaded treats as show.
            ConfigManager.Instance.SetConfig(ConfigType.PPA_SHOW_FIRSTUSING_TIP_PPCIP, (!cbDontShowAgain.IsChecked).ToString());
        }

        private void ipGrid_Loaded(object sender, RoutedEventArgs e)
        {
            string isShow = ConfigManager.Instance.GetConfig(ConfigType.PPA_SHOW_FIRSTUSING_TIP_PPCIP);
            // A missing or empty setting counts as first use, so the tip appears; only a stored
            // "False" keeps it hidden.
            if (string.IsNullOrEmpty(isShow) || bool.Parse(isShow))
            {
                this.firstUsingTip.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void endButton_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.EndSession();
        }
        #endregion

        private void tipBubblePopup_Opened(object sender, EventArgs e)
        {
            // The popup's horizontal offset switches between two fixed values depending on the
            // handedness setting, so the bubble opens on a different side of its anchor.
            if (ViewUtils.IsRightHanded)
            {
                tipBubblePopup.HorizontalOffset = 20;
            }
            else
            {
                tipBubblePopup.HorizontalOffset = -165;
            }
        }
    }
}
