/*
 * Shown while paired. It starts its view model's work when it becomes visible and stops it when
 * hidden, and it shows a snapshot area only when the current connection is a HENDRIX device. A
 * snapshot click opens a message box and listens once for its download result, which is copied
 * into the view model. The folder button opens the configured download location through the shell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RealPresenceContent.ViewModel;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Model.GsHdxDevice;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.View
{
    /// <summary>
    /// StandAlonePairedView.xaml 的交互逻辑
    /// </summary>
    public partial class StandAlonePairedView : UserControl
    {
        /// <summary>
        /// Assigned from DataContext on each visibility change, so it stays null until the view has
        /// first changed visibility, and the snapshot handlers rely on that.
        /// </summary>
        public StandAlonePairedViewModel viewModel;
        private SnapShotMessageBox snapshot = null;
        public StandAlonePairedView()
        {
            InitializeComponent();
            DataContext = new StandAlonePairedViewModel();
            IsVisibleChanged += StandAlonePairedView_IsVisibleChanged;
        }

        void StandAlonePairedView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            viewModel = DataContext as StandAlonePairedViewModel;
            if (((bool)e.OldValue == false && (bool)e.NewValue == true))
            {
                viewModel.DoWork();
                // The snapshot grid is visible only for HENDRIX connections and collapsed for
                // every other device type.
                if (RealPresenceContent.Model.SmartPairing.SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceType == DEVICE_TYPE.HENDRIX)
                {
                    SnapShotGrid.Visibility = Visibility.Visible;
                }
                else
                {
                    SnapShotGrid.Visibility = Visibility.Collapsed;
                }
            }
            else if ((bool)e.OldValue == true && (bool)e.NewValue == false)
            {
                viewModel.UnWork();
            }
        }

        private void snapShot_Click(object sender, RoutedEventArgs e)
        {
            snapshot = new SnapShotMessageBox();

            snapshot.DownloadResultDetected +=
                new EventHandler<DownloadResultEventArgs>(Snapshot_DownloadResultDetected);

            // The result event is subscribed before the box is shown, so a result that arrives
            // during ShowMessageBox is not missed.
            snapshot.ShowMessageBox();
        }

        void Snapshot_DownloadResultDetected(object sender, DownloadResultEventArgs e)
        {
            if (e.DownloadResult)
            {
                viewModel.IsDownloadSuccess = true;
                viewModel.DesFolderPath = e.DesFolderPath;
            }
            else
            {
                viewModel.IsDownloadSuccess = false;
                viewModel.DesFolderPath = null;
            }
            // Removing with a new delegate instance works because delegates compare equal by
            // target and method. Clearing the field lets the next click start fresh.
            snapshot.DownloadResultDetected -= new EventHandler<DownloadResultEventArgs>(Snapshot_DownloadResultDetected);
            snapshot = null;
        }

        private void openFolderButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // UseShellExecute lets a folder path open through the shell. A failure such as a
                // missing path is logged instead of propagating out of the click handler.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(RealPresenceContent.Model.ModuleContext.Instance.ConfigManager.GetConfig(RealPresenceContent.Model.Configuration.ConfigType.PPA_SETTING_DOWNLOAD_LOCATION)) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }
    }

}
