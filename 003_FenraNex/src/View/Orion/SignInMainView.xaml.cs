/*
 * Code-behind for the sign-in start screen, which offers three routes. Signing in moves on to the
 * mail entry view, skipping continues as a guest, and help opens the help link through the shell.
 */
using RealPresenceContent.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace RealPresenceContent.View.Orion
{
    /// <summary>
    /// Interaction logic for SignInMainView.xaml
    /// </summary>
    public partial class SignInMainView : UserControl
    {
        #region "Initialize"

        public SignInMainView()
        {
            InitializeComponent();
        }
        #endregion

        #region "UI event handler"
        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.NavigateToTargetView(CentralViewType.SignInMailView, null);
        }
        private void SkipButton_Click(object sender, RoutedEventArgs e)
        {
            // Skipping resets navigation to the device list, adds one guest-user use to the data
            // collection counts, and switches the app to stand-alone mode.
            ViewUtils.ResetView(CentralViewType.DeviceListView);
            // update database to increase guest user num at 2016-06-13
            ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(Model.DataCollection.DataCollectionType.COUNT, Model.DataCollection.DataCollectionAction.guestUser);
            ViewUtils.SetLaunchMode(LaunchMode.StandAloneMode);
        }

        #endregion
        private void help_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Properties.Resources.HelpLink) { UseShellExecute = true });
        }
    }

}
