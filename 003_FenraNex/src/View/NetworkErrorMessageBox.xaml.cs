using System.Windows;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.View
{
    /// <summary>
    /// Tells the user the network was lost (the device list shows it when the connection goes).
    /// </summary>
    public partial class NetworkErrorMessageBox : Window
    {
        public NetworkErrorMessageBox()
        {
            InitializeComponent();
        }

        public void ShowMessageBox()
        {
            ViewUtils.DarkOutBackgroud(0.5);
            Owner = ViewUtils.WPFWindow();
            ShowDialog();
            ViewUtils.DarkOutBackgroud(1.0);
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
