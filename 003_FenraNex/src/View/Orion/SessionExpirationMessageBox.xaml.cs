/*
 * A modal dialog that dims the main window while it is shown and restores full opacity once
 * ShowDialog returns. The instance being shown is kept in a static field so
 * CloseSessionExpirationMessageBox can dismiss it from elsewhere, and the Closed handler clears
 * that field. The sign-in button switches the central view to the sign-in mail view before
 * closing, while skip only closes.
 */
using RealPresenceContent.Model;
using System.Windows;
using RealPresenceContent.Utilities;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Model.Hendrix;
using System.Windows.Controls;
using RealPresenceContent.ViewModel.Orion;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RealPresenceContent.Properties;

namespace RealPresenceContent.View.Orion
{
    public partial class SessionExpirationMessageBox : Window
    {
        /// <summary>
        /// Null whenever no dialog from this class is open.
        /// </summary>
        static SessionExpirationMessageBox m_msgBox;
        public SessionExpirationMessageBox()
        {
            InitializeComponent();
            Closed += (sender, e) =>
            {
                m_msgBox = null;
            };
        }

        public void ShowMessageBox()
        {
            m_msgBox = this;
            ViewUtils.DarkOutBackgroud(0.5);
            Owner = ViewUtils.WPFWindow();
            this.ShowDialog();
            ViewUtils.DarkOutBackgroud(1.0);
        }

        public static void CloseSessionExpirationMessageBox()
        {
            if (m_msgBox != null)
            {
                m_msgBox.Close();
            }
        }

        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.ResetView(CentralViewType.SignInMailView);
            this.Close();
        }

        private void SkipButton_Click(object sender, RoutedEventArgs e)
        {
            
            this.Close();
        }
    }
}
