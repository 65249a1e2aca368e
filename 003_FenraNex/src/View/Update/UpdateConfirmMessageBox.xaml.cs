/*
 * Modal dialog asking whether to install an available update. ShowUpdateConfirm fills in the
 * version text and localized button captions, sets the owner to the main WPF window, blocks on
 * ShowDialog, and returns the result that the clicked button stored before closing.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.View.Update
{
    /// <summary>
    /// UpdateConfirmMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateConfirmMessageBox : Window
    {
        /// <summary>
        /// Remains None when the window is closed by any route other than the two buttons.
        /// </summary>
        private MessageBoxResult m_result;
        public static UpdateConfirmMessageBox dialog = null;

        internal MessageBoxResult Result
        {
            get { return m_result; }
            set
            {
                m_result = value;
            }
        }
        
        public UpdateConfirmMessageBox()
        {
            InitializeComponent();
        }

        private void updateBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.Yes;
            Close();
        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Declining reports No, unlike the download-failure dialog, which reports Cancel for
            // its cancel button.
            this.Result = MessageBoxResult.No;
            Close();
        }

        public static MessageBoxResult ShowUpdateConfirm(string availableVersion)
        {
            dialog = new UpdateConfirmMessageBox();
            // Captions and version text are set after construction but before ShowDialog, so they
            // are in place when the window first renders.
            dialog.availableVersion.Text = availableVersion;
            dialog.Owner = ViewUtils.WPFWindow();
            dialog.updateBtn.Content = StringUtils.GetString("PPA_UPDATE_UPDATE");
            dialog.cancelBtn.Content = StringUtils.GetString("PPA_CCE_PANEL_CANCELPAIRING");
            dialog.ShowDialog();
            return dialog.Result;
        }
    }
}
