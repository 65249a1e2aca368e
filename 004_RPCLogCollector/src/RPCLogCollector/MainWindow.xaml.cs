/*
 * Collects log files from a folder under the user's application-data directory on a background
 * worker once the window first renders, then lets the user save the package to a chosen folder,
 * open its folder, or mail it. The constructor wires the worker and builds the collector with
 * localized mail text. The completion handler reads the worker's boolean result, enables the open
 * button, and enables the e-mail box only when a mail profile exists in the registry. One regular
 * expression checks the e-mail text in two places: typing toggles the send button, and the send
 * click sets an error label whose visibility decides whether mailing happens.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using System.IO;
using System.Windows.Interop;
using System.Diagnostics;
using Microsoft.Win32;

namespace RPCLogCollector
{
    /// <summary>
    /// Recipient roles with fixed numeric values 0 through 3.
    /// </summary>
    public enum HowTo
    {
        MAPI_ORIG = 0,
        MAPI_TO   = 1,
        MAPI_CC   = 2,
        MAPI_BCC  = 3,
    }

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Used as the caption of every message box this window shows.
        /// </summary>
        public static string title =  "PPA Log Collector";
        LogFileCollector _logCollector;
        BackgroundWorker _backWorker;
        /// <summary>
        /// Set in the constructor and checked in OnContentRendered before any collection starts.
        /// </summary>
        private string appDataPath = "";

        public MainWindow()
        {
            this.InitializeComponent();

            _backWorker = new BackgroundWorker();
            _backWorker.DoWork += new DoWorkEventHandler(_backWorker_DoWork);
            _backWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backWorker_RunWorkerCompleted);

            appDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dratavia Pano App");
            _logCollector = new LogFileCollector(appDataPath) { 
                MailContent = App.Lang["PPA_LOGCOLLECT_MAIL_CONTENT"] as string + "\n\n [Problem description]", 
                MailSubject = App.Lang["PPA_LOGCOLLECT_MAIL_SUBJECT"] as string, 
            };
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            // When the folder is missing, the worker never starts, so the completion handler never
            // enables the open button or the e-mail box.
            if (!Directory.Exists(appDataPath))
            {
                MessageBox.Show(this, App.Lang["PPA_LOGCOLLECT_FOLDER_NOT_FOUND"] as string, MainWindow.title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            this.progressBar1.IsIndeterminate = true;
            // Collection runs off the UI thread so the window stays responsive; the indeterminate
            // bar shows activity until the completion handler stops it.
            _backWorker.RunWorkerAsync();
        }

        private void CheckEmailFormat()
        {
            if (!Regex.IsMatch(txtEmail.Text, @"^[\w-\.]+@([\w-]+\.)+[\w-]{2,}$"))
            {
                labelError.Content = App.Lang["PPA_LOGCOLLECT_ERR_EMAIL"] as string;
                labelError.Foreground = new SolidColorBrush(Colors.Red);
                labelError.Visibility = Visibility.Visible;
            }
            else
            {
                labelError.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker finishes, so it can touch controls directly.
        /// </summary>
        private void _backWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            tbProgress.Text = String.Format(App.Lang["PPA_LOGCOLLECT_FINISHED"] as string, _logCollector.getLogFilePath());
            this.progressBar1.IsIndeterminate = false;
            this.progressBar1.Value = 100;
            this.progressBar1.Visibility = Visibility.Hidden;
            this.btnOpen.IsEnabled = true;

            // The result is the boolean that Collect returned in the DoWork handler.
            if (!((bool)e.Result))
            {
                MessageBox.Show(this, App.Lang["PPA_LOGCOLLECT_FAILED"] as string, MainWindow.title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                // Without a profile the e-mail box is not enabled here; the label is shown in
                // black as information rather than in red as an input error.
                if (isMailProfileExist())
                {
                    this.txtEmail.IsEnabled = true;
                    return;
                }

                this.labelError.Content = App.Lang["PPA_LOGCOLLECT_ERR_NO_PROFILE"] as string;
                this.labelError.Foreground = new SolidColorBrush(Colors.Black);
                this.labelError.Visibility = Visibility.Visible;
            }
        }

        void _backWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the boolean from Collect becomes e.Result for the
            // completion handler.
            e.Result = this._logCollector.Collect();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            this.labelError.Visibility = Visibility.Hidden;

            // ShowDialog(this) can take this WPF window as owner because the class exposes a
            // native Handle through IWin32Window.
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.Description = App.Lang["PPA_LOGCOLLECT_SAVE_PACKAGE"] as string;

            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                string dir = dialog.SelectedPath;
                // A false return from SaveAsTo is reported with the same failure message as a
                // failed collection.
                if (!_logCollector.SaveAsTo(dir))
                {
                    MessageBox.Show(this, App.Lang["PPA_LOGCOLLECT_FAILED"] as string, MainWindow.title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {            
            // An empty box gets the same error message as a badly formed address.
            if (txtEmail.Text == "")
            {
                labelError.Content = App.Lang["PPA_LOGCOLLECT_ERR_EMAIL"] as string;
                labelError.Foreground = new SolidColorBrush(Colors.Red);
                labelError.Visibility = Visibility.Visible;
                return;
            }
            // CheckEmailFormat reports only through the label's visibility, so the next check
            // reads that visibility as the validation result.
            CheckEmailFormat();
            if (labelError.Visibility != Visibility.Visible)
            {
                // A false return from Mailto is reported as a missing mail profile; the window
                // closes only when mailing succeeds.
                if (!_logCollector.Mailto(txtEmail.Text))
                {
                    MessageBox.Show(this, App.Lang["PPA_LOGCOLLECT_ERR_NO_PROFILE"] as string, MainWindow.title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                this.Close();
            }
        }

        private void txtEmail_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Required by IWin32Window; gives the native window handle that owns the folder dialog.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                return new WindowInteropHelper(this).Handle;
            }
        }

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Exceptions here are swallowed, so a missing or malformed log path makes the
                // button do nothing.
                string dir = System.IO.Path.GetDirectoryName(_logCollector.getLogFilePath());
                OpenFolder(dir);
            }
            catch
            {
            }
        }

        private void OpenFolder(string folderPath)
        {
            try
            {
                using (System.Diagnostics.Process pro = new System.Diagnostics.Process())
                {
                    pro.StartInfo.FileName = folderPath;
                    // Shell execution opens the folder path with its default handler instead of
                    // trying to run it as a program.
                    pro.StartInfo.UseShellExecute = true;
                    pro.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        private void txtEmail_GotFocus(object sender, RoutedEventArgs e)
        {
            this.labelError.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Returns true only when the profiles key exists and has at least one subkey; a missing
        /// key or any exception gives false.
        /// </summary>
        private bool isMailProfileExist()
        {
            // 檢查Windows是否有mail profile
            bool result = false;
            string regpath = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles\Outlook";
            try
            {
                using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(regpath))
                {
                    if (subKey != null)
                    {
                        if (subKey.SubKeyCount > 0)
                        {
                            result = true;                        
                        };
                    }
                }
            }
            catch ( Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return result;
        }

        private void txtEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            Console.WriteLine(txtEmail.Text);
            // Same pattern as CheckEmailFormat, but re-evaluated on every text change to enable or
            // disable the send button, leaving the error label untouched.
            if (!Regex.IsMatch(txtEmail.Text, @"^[\w-\.]+@([\w-]+\.)+[\w-]{2,}$"))
            {
                btnSend.IsEnabled = false;
            }
            else
            {
                btnSend.IsEnabled = true;
            }
        }
    }
}
