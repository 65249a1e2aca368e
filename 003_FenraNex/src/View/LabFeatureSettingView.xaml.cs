using System.Windows;
using System.Windows.Controls;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.View
{
    /// <summary>
    /// The lab features of the settings: turns the layout control (full screen / stage switch of the shared content)
    /// on and off in PPA_SETTING_TURNON_LAYOUTCONTROL, which holds the On/Off text SettingsView shows.
    /// </summary>
    public partial class LabFeatureSettingView : UserControl
    {
        public LabFeatureSettingView()
        {
            InitializeComponent();
            this.IsVisibleChanged += LabFeatureSettingView_IsVisibleChanged;
        }

        private void LabFeatureSettingView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                string turnOn = ConfigManager.Instance.GetConfig(ConfigType.PPA_SETTING_TURNON_LAYOUTCONTROL);
                layoutControlCheckBox.IsChecked = !string.IsNullOrEmpty(turnOn) && turnOn != StringUtils.GetString("PPA_SETTING_AUTO_DISCONNECT_OPTION_OFF");
            }
        }

        private void layoutControlCheckBox_Click(object sender, RoutedEventArgs e)
        {
            string state = layoutControlCheckBox.IsChecked == true ? "PPA_SETTING_AUTO_DISCONNECT_OPTION_ON" : "PPA_SETTING_AUTO_DISCONNECT_OPTION_OFF";
            ConfigManager.Instance.SetConfig(ConfigType.PPA_SETTING_TURNON_LAYOUTCONTROL, StringUtils.GetString(state));
        }

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.MoveBackView();
        }
    }
}
