/*
 * Window that runs the update download on a background task and records how it ended as OK, ERROR
 * or CANCEL. Showing the window starts the download; the task and the cancel button both write the
 * shared result under one lock, so a cancellation is not overwritten by a late finish. Whichever
 * side finishes closes the window, and closing unregisters the view-model's events. Callers read
 * Result after the window closes.
 */
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel.Update;
using System;
using System.Windows;

namespace RealPresenceContent.View.Update
{
    /// <summary>
    /// UpdateProgressView.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateProgressView : Window
    {
        private DownloadResult m_result;
        /// <summary>
        /// Guards m_result between the background download task and the UI-thread cancel handler.
        /// </summary>
        private readonly object m_resultLock = new object();

        public RealPresenceContent.ViewModel.Update.UpdateProgressViewModel ViewModel
        {
            get
            {
                return this.DataContext as RealPresenceContent.ViewModel.Update.UpdateProgressViewModel;
            }
        }
        public UpdateProgressView()
        {
            InitializeComponent();
            this.DataContext = new RealPresenceContent.ViewModel.Update.UpdateProgressViewModel();
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(UpdateProgressView_IsVisibleChanged);
            this.Closed += (sender, e) => this.ViewModel.UnRegisterEvents();
            // Owner is set in the constructor, so the main WPF window must already exist when this
            // window is created.
            this.Owner = ViewUtils.WPFWindow();
        }

        void UpdateProgressView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                // Each hidden-to-visible transition starts a new download, so showing the window
                // again repeats the work.
                StartUpdate();
            }
        }
        public DownloadResult Result
        {
            get { return m_result; }
        }

        public void StartUpdate()
        {
            try
            {
                // Starts at ERROR so that any exit path that does not set a result reports
                // failure.
                m_result = DownloadResult.ERROR;
                
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // Download blocks the worker thread until it returns, so the UI thread stays
                    // free for the cancel button.
                    bool downloaded = ModuleContext.Instance.UpdateManager.Download();

                    lock (m_resultLock)
                    {
                        // If cancel already stored CANCEL, this branch does nothing: the result
                        // keeps CANCEL and the window, already closed by the cancel handler, is
                        // not closed again.
                        if (m_result != DownloadResult.CANCEL)
                        {
                            if (downloaded == true)
                            {
                                m_result = DownloadResult.OK;
                            }
                            else
                            {
                                m_result = DownloadResult.ERROR;
                            }
                            // Close is posted to the UI dispatcher because this code runs on the
                            // worker thread and cannot touch the window directly.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() => { this.Close(); }));
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // This catch covers failures while starting the task; exceptions inside the task
                // body are not routed here.
                LogManager.Exception(ex);
                m_result = DownloadResult.ERROR;
                Application.Current.Dispatcher.Invoke(new Action(() => { this.Close(); }));
            }
        }

        private void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // The manager is told to stop before CANCEL is recorded; if the worker then returns,
            // it sees CANCEL under the lock and leaves the result alone.
            ModuleContext.Instance.UpdateManager.Cancel();
            lock (m_resultLock)
            {
                this.m_result = DownloadResult.CANCEL;
            }
            Application.Current.Dispatcher.Invoke(new Action(() => { this.Close(); }));
        }
    }
}
