/*
 * A sign-in page that collects an email address, enables Next only when the text matches an email
 * pattern, and passes the trimmed address with a remember flag to the view model's login. The
 * remember-email flag and the saved address live in configuration: the checkbox writes them, the
 * visibility handler reads the flag back, and the Loaded handler prefills the saved address and
 * may sign in automatically. Skip leaves for the device list in stand-alone mode.
 */
using RealPresenceContent.Model;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using RealPresenceContent.Utilities;
using System.Text.RegularExpressions;
using RealPresenceContent.ViewModel.Orion;
using System.Windows;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Model.Hendrix;
using System.Windows.Media.Animation;

namespace RealPresenceContent.View.Orion
{
    /// <summary>
    /// Interaction logic for SignInMailView.xaml
    /// </summary>
    public partial class SignInMailView : UserControl
    {
        /// <summary>
        /// One view model for the page's lifetime; it is also the DataContext, so the bindings and
        /// the login calls share its state.
        /// </summary>
        private SignInMailViewModel vm = new SignInMailViewModel();

        public SignInMailView()
        {
            InitializeComponent();

            DoBinding();
            RegisterEvent();
        }

        private void DoBinding()
        {
            this.DataContext = vm;
        }

        private void RegisterEvent()
        {
            this.IsVisibleChanged += View_IsVisibleChanged;
            this.Loaded += SignInMailView_Loaded;
            InputTextBox.GotFocus += InputTextBoxFocus;
            InputTextBox.LostFocus += InputTextBoxFocus;
        }

        private void SignInMailView_Loaded(object sender, RoutedEventArgs e)
        {
            DoAutoSignIn();
        }

        private void View_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Hiding: clear any error and, if the box is blank, restore the hint and disable Next
            // so the page reappears in its empty state.
            if ((bool)e.OldValue && !(bool)e.NewValue)
            {
                vm.ErrorMessage = "";

                if (string.IsNullOrWhiteSpace(InputTextBox.Text))
                {
                    HintTextBlock.Visibility = Visibility.Visible;
                    NextButton.IsEnabled = false;
                }
            }
            else if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                // Showing: the back button appears only when there is a previous central view to
                // return to.
                if (ViewUtils.WPFWindow().GetLastCentralView() != CentralViewType.Unknown)
                    backButton.Visibility = Visibility.Visible;

                // Null or "false" in any letter case unchecks the box, "true" checks it, and any
                // other value leaves the checkbox as it was.
                string remember = ConfigManager.Instance.GetConfig(ConfigType.CLOUD_SIGNIN_REMEMBER_EMAIL);
                if (string.IsNullOrEmpty(remember) || remember.ToLower() == "false")
                {
                    cbRemember.IsChecked = false;
                }
                else if(remember.ToLower() == "true")
                {
                    cbRemember.IsChecked = true;
                }          
                // Coming from the device list, the skip option and its separator are hidden.
                if(ViewUtils.WPFWindow().GetLastCentralView() == CentralViewType.DeviceListView)
                {
                    seperateGrid.Visibility = Visibility.Collapsed;
                    SkipButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    seperateGrid.Visibility = Visibility.Visible;
                    SkipButton.Visibility = Visibility.Visible;
                }
            }

            // Runs on both show and hide; it is queued on the dispatcher so focus is set after the
            // current visibility change is handled.
            this.Dispatcher.BeginInvoke(new Action(delegate ()
            {
                Keyboard.Focus(InputTextBox);
            }), System.Windows.Threading.DispatcherPriority.Render);
        }

        private void InputTextBoxFocus(object sender, RoutedEventArgs e)
        {
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            bool isSaveEmail = false;
            // IsChecked is nullable, so only an explicit true turns on remembering.
            if (cbRemember.IsChecked == true)
            {
                isSaveEmail = true;
            }

            vm.login(InputTextBox.Text.Trim(), isSaveEmail);
        }

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.NavigateToTargetView(CentralViewType.SignInMainView);
        }

        private void InputTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(InputTextBox.Text))
            {
                HintTextBlock.Visibility = Visibility.Visible;
            }
            else
            {
                HintTextBlock.Visibility = Visibility.Collapsed;
            }

            if (Regex.IsMatch(InputTextBox.Text, "\\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\\Z", RegexOptions.IgnoreCase))
            {
                NextButton.IsEnabled = true;
            }
            else
            {
                NextButton.IsEnabled = false;
            }
        }

        private void HintTextBlock_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            InputTextBox.Focus();
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking also wipes the stored address; checking stores only the flag, not an
            // address.
            if (cbRemember.IsChecked != true)
            {
                ModuleContext.Instance.ConfigManager.SetConfig(ConfigType.CLOUD_SIGNIN_REMEMBER_EMAIL, "false");
                ModuleContext.Instance.ConfigManager.SetConfig(ConfigType.CLOUD_SIGNIN_REMEMBERED_EMAILADDRESS, string.Empty);
            }
            else
            {
                ModuleContext.Instance.ConfigManager.SetConfig(ConfigType.CLOUD_SIGNIN_REMEMBER_EMAIL, "true");
            }            
        }

        private void DoAutoSignIn()
        {
            string config = ConfigManager.Instance.GetConfig(ConfigType.CLOUD_SIGNIN_REMEMBER_EMAIL);
            string savedEmailAddr = ModuleContext.Instance.ConfigManager.GetConfig(ConfigType.CLOUD_SIGNIN_REMEMBERED_EMAILADDRESS);

            // Prefilling needs the flag to be "true" in any case and a non-empty saved address.
            if (config.ToLower() == "true" && !string.IsNullOrEmpty(savedEmailAddr))
            {
                HintTextBlock.Visibility = Visibility.Collapsed;
                InputTextBox.Text = savedEmailAddr;
                // Automatic sign-in happens only when LAUNCH_MODE is exactly "1", and it keeps
                // remembering on.
                if (ConfigManager.Instance.GetConfig(ConfigType.LAUNCH_MODE) == "1")
                {
                    vm.login(savedEmailAddr, true);
                }
            }
        }

        private void SkipButton_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.ResetView(CentralViewType.DeviceListView);
            // Records one guestUser count for data collection each time Skip is used.
            ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(Model.DataCollection.DataCollectionType.COUNT, Model.DataCollection.DataCollectionAction.guestUser);
            ViewUtils.SetLaunchMode(LaunchMode.StandAloneMode);
        }

        private void help_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute lets the shell open the link with its default handler.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Properties.Resources.HelpLink) { UseShellExecute = true });
        }

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            // Marking navigation handled stops further processing of the link after it has been
            // opened.
            e.Handled = true;
        }
    }
}
