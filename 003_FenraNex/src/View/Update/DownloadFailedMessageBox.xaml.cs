/*
 * Modal dialog that reports a failed download and returns the user's choice to the caller. The
 * static ShowFailedConfirm creates the window, owns it to the main WPF window, blocks on
 * ShowDialog, and then returns the result stored by whichever button closed it.
 */
using RealPresenceContent.Utilities;
using System.Windows;
using System.Windows.Controls;

namespace RealPresenceContent.View.Update
{
    /// <summary>
    /// DownloadFailedMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class DownloadFailedMessageBox : Window
    {
         
        /// <summary>
        /// Stays at default(MessageBoxResult), which is None, if the window is closed without
        /// either button, for example from the title bar.
        /// </summary>
        private MessageBoxResult m_result;
        /// <summary>
        /// Holds the most recently shown instance; each call to ShowFailedConfirm replaces it.
        /// </summary>
        public static DownloadFailedMessageBox dialog = null;

        internal MessageBoxResult Result
        {
            get { return m_result; }
            set
            {
                m_result = value;
            }
        }

        public DownloadFailedMessageBox()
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
            this.Result = MessageBoxResult.Cancel;
            Close();
        }

        public static MessageBoxResult ShowFailedConfirm()
        {
            dialog = new DownloadFailedMessageBox();
            dialog.Owner = ViewUtils.WPFWindow();
            dialog.ShowDialog();
            // ShowDialog returns only after Close, so Result already holds Yes from update, Cancel
            // from cancel, or None otherwise.
            return dialog.Result;
        }
    }
}
