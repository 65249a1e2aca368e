/*
 * This view takes a password for a selected legacy device and passes it to the view model's
 * Connect. The connect button is enabled only while the box is not empty. The password is cleared
 * whenever the view hides or the box becomes visible, and the box then gets keyboard focus. Cancel
 * goes back to the device list or the manual-input view, depending on ViewUtils.PairFrom.
 * Reinitialize hands a newly selected device to the view model.
 */
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel.SignInMode;
using System;
using System.Windows;

namespace RealPresenceContent.View.SignInMode
{
    /// <summary>
    /// SignInModePasswordView.xaml 的交互逻辑
    /// </summary>
    public partial class SignInModePasswordView
    {
        public SignInModePasswordViewModel ViewModel
        {
            get
            {
                // Read from DataContext on every access, so it is null if the DataContext is
                // replaced by another type.
                return this.DataContext as SignInModePasswordViewModel;
            }
        }

        public SignInModePasswordView()
        {
            InitializeComponent();
            this.DataContext = new SignInModePasswordViewModel();

            RegisterEvents();
        }

        private void RegisterEvents()
        {
            // Unsubscribing first keeps handlers from being attached twice if this is called
            // again; a new delegate for the same method and target compares equal, so the removal
            // matches.
            UnregisterEvents();
            this.TxtPassword.PasswordChanged += new RoutedEventHandler(TxtPassword_PasswordChanged);
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(InputPasswordView_IsVisibleChanged);
            this.TxtPassword.IsVisibleChanged += new DependencyPropertyChangedEventHandler(TxtPassword_IsVisibleChanged);
        }

        private void UnregisterEvents()
        {
            this.TxtPassword.PasswordChanged -= new RoutedEventHandler(TxtPassword_PasswordChanged);
            this.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(InputPasswordView_IsVisibleChanged);
            this.TxtPassword.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(TxtPassword_IsVisibleChanged);
        }

        private void InputPasswordView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Becoming visible needs nothing here; only hiding clears the password.
            if ((bool)e.OldValue == false && (bool)e.NewValue == true)
            {
                return;
            }
            else if ((bool)e.OldValue == true && (bool)e.NewValue == false)
            {
                this.TxtPassword.Password = "";
                return;
            }
        }


        private void TxtPassword_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.OldValue == false && (bool)e.NewValue == true)
            {
                // Focus is deferred through the dispatcher at Input priority, so it runs after the
                // current visibility change has been handled.
                this.TxtPassword.Password = "";
                this.Dispatcher.BeginInvoke((Action)delegate
                {
                    this.TxtPassword.Focus();
                    System.Windows.Input.Keyboard.Focus(this.TxtPassword);
                }
                , System.Windows.Threading.DispatcherPriority.Input);
            }
        }

        private void ConnectBtn_Click(object sender, RoutedEventArgs e)
        {
            // The password is read from the box at click time and passed to the view model as a
            // plain string.
            string passwd = this.TxtPassword.Password;
            this.ViewModel.Connect(passwd);
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            // Pairing that came from the recent list or was automatic resets to the device list;
            // any other source returns to manual input.
            if (ViewUtils.PairFrom == PairFrom.RECENT || ViewUtils.PairFrom == PairFrom.AUTO)
            {
                ViewUtils.ResetView(CentralViewType.DeviceListView);
                return;
            }
            else
            {
                ViewUtils.NavigateToTargetView(CentralViewType.SignInModeManualInputView);
            }
        }

        private void TxtPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // An empty password disables connect and leaves any error message showing; typing
            // clears the error.
            if (string.IsNullOrEmpty(TxtPassword.Password))
            {
                ConnectBtn.IsEnabled = false;
                return;
            }
            this.ViewModel.ErrorMessage = "";
            ConnectBtn.IsEnabled = true;
        }
    
        public void Reinitialize(LegacyDeviceInfo selectedInfo)
        {
            // Forwards the selected device to the view model without touching the password box,
            // which is cleared by the visibility handlers instead.
            this.ViewModel.Initialize(selectedInfo);
        }
    }
}
