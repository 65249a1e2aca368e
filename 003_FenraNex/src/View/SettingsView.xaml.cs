/*
 * Shows and edits a few stored settings and the engine's sign-in state in a WPF user control. The
 * constructor wires a visibility handler and loads values from ConfigManager. Each time the
 * control goes from hidden to visible, it restyles the sign button from the engine's login flag
 * and reloads the settings, so changes made on other views appear. Combo box and folder choices
 * are written straight back to ConfigManager. Other actions either move between views or hand a
 * link to the shell.
 */
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace RealPresenceContent.View
{
    /// <summary>
    /// SettingsView.xaml 的交互逻辑
    /// </summary>
    public partial class SettingsView : UserControl
    {
        /// <summary>
        /// Fetched once per instance when the control is constructed; its login flag is read again
        /// on each show and each sign button click.
        /// </summary>
        IOrionEngine orionEngine = ServiceEngineFactory.Instance().GetOrionEngine();

        public SettingsView()
        {
            InitializeComponent();
            RegisterEvent();
            LoadCurrentSettings();
        }

        private void RegisterEvent()
        {
            this.IsVisibleChanged += SettingsView_IsVisibleChanged;
        }

        private void LoadCurrentSettings()
        {
            this.Version_Full.Text = App.AppVersion;
            string cloud_auto_disconnect = ConfigManager.Instance.GetConfig(ConfigType.CLOUD_AUTO_DISCONNECT_WHEN_STOPCONTENT);
            // The stored value is the combo box index as text; nothing stored falls back to "0",
            // the first option, and non-numeric text makes Convert.ToInt32 throw.
            if (string.IsNullOrEmpty(cloud_auto_disconnect))
            {
                cloud_auto_disconnect = "0";
            }
            this.AutoDisconnectOptions.SelectedIndex = Convert.ToInt32(cloud_auto_disconnect);

            string ppa_downloadlocation = ConfigManager.Instance.GetConfig(ConfigType.PPA_SETTING_DOWNLOAD_LOCATION);
            if (string.IsNullOrEmpty(ppa_downloadlocation))
            {
                // With nothing stored, this shows the user's Downloads known folder, but that
                // default is not saved until a folder is picked.
                ppa_downloadlocation = SpecialFolderExtention.GetPath(SpecialFolderExtention.KnownFolder.Downloads);
            }
            tbDownloadLocation.Text = ppa_downloadlocation;

            string ppa_turn_on_labratory_feature = ConfigManager.Instance.GetConfig(ConfigType.PPA_SETTING_TURNON_LAYOUTCONTROL);
            if (string.IsNullOrEmpty(ppa_turn_on_labratory_feature))
            {
                // Stored text is shown as is; with nothing stored, the label shows the localized
                // text under the auto-disconnect "off" key.
                ppa_turn_on_labratory_feature = StringUtils.GetString("PPA_SETTING_AUTO_DISCONNECT_OPTION_OFF");
            }
            labFeatureStatus.Text = ppa_turn_on_labratory_feature;
        }

        private void SetSignButtonStyleToSignOut()
        {
            this.SignButton.Content = StringUtils.GetString("PPA_ORION_SIGNOUT_BUTTON_TEXT");
            this.SignButton.Style = this.FindResource("cancelButton") as Style;
        }
        private void SetSignButtonStyleToSignIn()
        {
            this.SignButton.Content = StringUtils.GetString("PPA_ORION_SIGNIN_BUTTON_TEXT");
            this.SignButton.Style = this.FindResource("normalButton") as Style;
            // Only the sign-in variant sets FontSize.
            this.SignButton.FontSize = 18;
        }

        private void SettingsView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Acts only on a false-to-true change, so hiding the control does nothing.
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                if (orionEngine.IsOrionLoginSuccess)
                {
                    SetSignButtonStyleToSignOut();
                }
                else
                {
                    SetSignButtonStyleToSignIn();
                }

                LoadCurrentSettings();
            }
        }

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.MoveBackView();
        }

        private void signButton_Click(object sender, RoutedEventArgs e)
        {
            if (orionEngine.IsOrionLoginSuccess)
            {
                if (CustomMessageBox.Show(StringUtils.GetString("PPA_ORION_SIGNOUT_CONFIRMATION"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // Logout happens only after a Yes answer, and the button is switched to
                    // sign-in at once rather than waiting for the next show.
                    orionEngine.Logout();
                    SetSignButtonStyleToSignIn();
                }
            }
            else
            {
                // The button is not restyled here; that happens when this control becomes visible
                // again.
                ViewUtils.NavigateToTargetView(CentralViewType.SignInMailView, null);
            }
        }
        private void help_Click(object sender, RoutedEventArgs e)
        {
            //Opens the specified target
            Process.Start(new ProcessStartInfo(Properties.Resources.HelpLink) { UseShellExecute = true });
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            // Marking the event handled stops the hyperlink from navigating by itself after the
            // shell has opened the link.
            e.Handled = true;
        }

        private void AutoDisconnectOptions_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Saved in the same index-as-text form that LoadCurrentSettings parses, e.g. the
            // second option is stored as "1".
            ConfigManager.Instance.SetConfig(ConfigType.CLOUD_AUTO_DISCONNECT_WHEN_STOPCONTENT, AutoDisconnectOptions.SelectedIndex.ToString());
        }

        private void Grid_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog fb = new System.Windows.Forms.FolderBrowserDialog();
            fb.Description = StringUtils.GetString("PPA_SETTING_DOWNLOAD_LOCATION");
            fb.ShowNewFolderButton = true;
            fb.RootFolder = Environment.SpecialFolder.MyComputer;
            // The dialog result is not checked: a new dialog starts with an empty SelectedPath, so
            // cancelling leaves it empty and nothing is saved.
            fb.ShowDialog();

            if (!string.IsNullOrEmpty(fb.SelectedPath))
            {
                this.tbDownloadLocation.Text = fb.SelectedPath;
                ConfigManager.Instance.SetConfig(ConfigType.PPA_SETTING_DOWNLOAD_LOCATION, fb.SelectedPath);
            }
        }

        private void labFeature_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The lab feature label on this control is refreshed by LoadCurrentSettings the next
            // time this control becomes visible.
            ViewUtils.NavigateToTargetView(CentralViewType.LabFeatureSettingView, null);
        }
    }
}
