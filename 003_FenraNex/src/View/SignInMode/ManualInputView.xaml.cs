/*
 * Lets the user type a device address and connect or end a connection, with the actual work handed
 * to ManualInputViewModel. On load, it shows a first-use tip unless the saved config turns it off.
 * Each time the view becomes visible, it moves keyboard focus to the address box, and on every
 * show or hide it unchecks the menu button.
 */
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel.SignInMode;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace RealPresenceContent.View.SignInMode
{
    /// <summary>
    /// Interaction logic for ManualInputView.xaml
    /// </summary>
    public partial class ManualInputView : UserControl
    {
        public ManualInputViewModel ViewModel => DataContext as ManualInputViewModel;
        public ManualInputView()
        {
            InitializeComponent();
            DataContext = new ManualInputViewModel();
            IsVisibleChanged += ManualInputView_IsVisibleChanged;
            Loaded += ManualInputView_Loaded;
        }

        /// <summary>
        /// An empty setting or "True" shows the tip, and "False" hides it; any other text makes
        /// bool.Parse throw.
        /// </summary>
        private void ManualInputView_Loaded(object sender, RoutedEventArgs e)
        {
            string showTip = ConfigManager.Instance.GetConfig(ConfigType.PPA_SHOW_FIRSTUSING_TIP_MANUALINPUT);
            if (string.IsNullOrEmpty(showTip) || bool.Parse(showTip))
            {
                this.firstUsingTip.Visibility = Visibility.Visible;
            }
        }

        private void ManualInputView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is false && e.NewValue is true)
            {
                // Focus is deferred to Input priority so the address box can take focus once it is
                // actually visible.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
                {
                    ipAddress.Focus();
                    Keyboard.Focus(ipAddress);
                }));
                menuButton.IsChecked = false;
            }
            else if (e.OldValue is true && e.NewValue is false)
            {
                menuButton.IsChecked = false;
            }
        }

        private void ConnectBtn_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Connect();
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.ClearStatus();
            ViewUtils.NavigateToTargetView(CentralViewType.DeviceListView, null);
        }
        private void ipAddress_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// An empty or null message is ignored, leaving any earlier error in place.
        /// </summary>
        public void SetError(string errorMessage)
        {
            if (!string.IsNullOrEmpty(errorMessage))
            {
                ViewModel.ErrorMessage = errorMessage;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.firstUsingTip.Visibility = Visibility.Hidden;
            // IsChecked is a nullable bool, so checked saves "False", unchecked saves "True", and
            // an indeterminate box saves "", which shows the tip again on the next load.
            ConfigManager.Instance.SetConfig(ConfigType.PPA_SHOW_FIRSTUSING_TIP_MANUALINPUT, (!cbDontShowAgain.IsChecked).ToString());
        }

        private void endButton_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.endConnection();
        }

        /// <summary>
        /// The popup's horizontal offset depends on whether the layout is right-handed.
        /// </summary>
        private void tipBubblePopup_Opened(object sender, System.EventArgs e)
        {
            if (ViewUtils.IsRightHanded)
            {
                this.tipBubblePopup.HorizontalOffset = 20;
            }
            else
            {
                this.tipBubblePopup.HorizontalOffset = -165;
            }
        }
    }
}
