/*
 * Page that shows the signed-in account's mail address and offers back and sign-out actions. The
 * engine is fetched once per page instance, and the address is reread from it each time the page
 * becomes visible, so a change of account shows up on the next visit. Sign-out asks for
 * confirmation, logs out through the engine, and resets navigation to the device list.
 */
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace RealPresenceContent.View.SignInMode
{
    /// <summary>
    /// AccountInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class AccountInfoView : UserControl
    {
        private IOrionEngine orionEngine = ServiceEngineFactory.Instance().GetOrionEngine();
        public AccountInfoView()
        {
            InitializeComponent();
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(AccountInfoView_IsVisibleChanged);
        }

        void AccountInfoView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                this.accountMailText.Text = orionEngine.accountMail;
            }
        }

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.MoveBackView();
        }


        private void signOutButton_Click(object sender, RoutedEventArgs e)
        {
            // Only an explicit Yes logs out; any other result leaves the session and the current
            // view as they are.
            if (CustomMessageBox.Show(StringUtils.GetString("PPA_ORION_SIGNOUT_CONFIRMATION"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                orionEngine.Logout();
                ViewUtils.ResetView(CentralViewType.DeviceListView);
            }
        }
    }
}
