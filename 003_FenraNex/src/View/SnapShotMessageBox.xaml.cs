/*
 * A modal snapshot dialog that, on save, asks the paired room whether its content may be saved
 * and, if so, captures the shared window or monitor into a PNG file. Listeners learn the outcome
 * through DownloadResultDetected, whose DownloadResultEventArgs carries the folder only on
 * success. ShowMessageBox dims the main window to half while the dialog blocks, and restores it
 * afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.View
{
    public class DownloadResultEventArgs : EventArgs
    {
        public DownloadResultEventArgs(bool downloadResult, string desFolderPath)
        {
            DownloadResult = downloadResult;
            DesFolderPath = desFolderPath;
        }

        public bool DownloadResult { get; private set; }

        public string DesFolderPath { get; private set; }
    }

    /// <summary>
    /// The snapshot of the paired views: when the room (Pano) allows its content to be saved, a picture of the
    /// content shared to it (the shared window, else the shared monitor) is saved in the download folder.
    /// </summary>
    public partial class SnapShotMessageBox : Window
    {
        public event EventHandler<DownloadResultEventArgs> DownloadResultDetected;

        public SnapShotMessageBox()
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

        private void saveButton_Click(object sender, RoutedEventArgs e)
        {
            ConnectItem room = SmartPairingManager.SharedInstance().CurrentConnectItem;
            // When the room refuses, the dialog stays open with the error shown and save disabled,
            // so only cancel remains; listeners still get a failed result with no folder.
            if (!ModuleContext.Instance.HendrixManager.GetPanoContentSavingAvailableFlag(room.IP, room.PPCIPPassword))
            {
                errorText.Visibility = Visibility.Visible;
                saveButton.IsEnabled = false;
                RaiseDownloadResult(false, null);
                return;
            }

            string folder = ConfigManager.Instance.GetConfig(ConfigType.PPA_SETTING_DOWNLOAD_LOCATION);
            // An unset download location falls back to the user's Downloads known folder.
            if (string.IsNullOrEmpty(folder))
            {
                folder = SpecialFolderExtention.GetPath(SpecialFolderExtention.KnownFolder.Downloads);
            }
            bool saved = false;
            // Any capture or write exception is logged and counts as a failed save; the dialog
            // closes either way.
            try
            {
                saved = SaveSnapshot(folder);
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
            Close();
            RaiseDownloadResult(saved, saved ? folder : null);
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private static bool SaveSnapshot(string folder)
        {
            Rectangle bounds;
            // A positive shared-window handle wins; otherwise the shared monitor index is
            // captured, with a negative index becoming 0.
            Bitmap image = ViewUtils.ShareAppHwnd > 0
                ? new ScreenCaptureUtil().Capture(enmScreenCaptureMode.SpecialWindow, new IntPtr(ViewUtils.ShareAppHwnd), out bounds)
                : new ScreenCaptureUtil().Capture(enmScreenCaptureMode.Screen, new IntPtr(Math.Max(ViewUtils.ShareMonitorIndex, 0)), out bounds);
            if (image == null)
            {
                return false;
            }
            // The using disposes the bitmap after saving, also when Save throws.
            using (image)
            {
                Directory.CreateDirectory(folder);
                // The file name stamps the local time as year, month, day, then hours, minutes and
                // seconds.
                image.Save(Path.Combine(folder, string.Format("Snapshot_{0:yyyyMMdd_HHmmss}.png", DateTime.Now)), ImageFormat.Png);
            }
            return true;
        }

        private void RaiseDownloadResult(bool downloadResult, string desFolderPath)
        {
            // Copying the delegate first means a handler removed on another thread cannot leave a
            // null to call.
            EventHandler<DownloadResultEventArgs> handler = DownloadResultDetected;
            if (handler != null)
            {
                handler(this, new DownloadResultEventArgs(downloadResult, desFolderPath));
            }
        }
    }
}
