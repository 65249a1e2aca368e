/*
 * Splash window that runs application startup on a BackgroundWorker and shows startup progress
 * text with show and hide storyboards. When the window loads, it initializes ModuleContext, hands
 * over the UI dispatcher and starts the worker. The worker subscribes to StartupManager progress
 * and runs Startup. Progress messages are marshalled to the UI thread as a hide followed by a
 * show. When the worker finishes, it unsubscribes and sets InitializeResult to true, or shows an
 * error box, sets false and closes the window.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using RealPresenceContent.Utilities;
using RealPresenceContent.Model.Startup;
using System.ComponentModel;
using RealPresenceContent.Model;

namespace RealPresenceContent.View
{
    /// <summary>
    /// SplashWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SplashWindow : Window
    {
        private Storyboard Showboard;
        private Storyboard Hideboard;
        private delegate void ShowDelegate(string txt);
        private delegate void HideDelegate();
        private ShowDelegate showDelegate;
        private HideDelegate hideDelegate;
        private BackgroundWorker _initializeWorker;
        /// <summary>
        /// Null while startup is still running, then true or false once the worker completes.
        /// </summary>
        private bool? _initializeResult;

        public SplashWindow()
        {
            LogManager.Debug("SplashWindow::SplashWindow - Construct instance");
            InitializeComponent();
            
            showDelegate = new ShowDelegate(showText);
            hideDelegate = new HideDelegate(hideText);

            // Both storyboards come from the window's resources, and an "as" cast leaves a field
            // null if its key is missing.
            Showboard = this.Resources["showStoryBoard"] as Storyboard;
            Hideboard = this.Resources["HideStoryBoard"] as Storyboard;

            LogManager.Debug("SplashWindow::SplashWindow - Complete construct instance");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ModuleContext.Instance.Initialize();
            // ModuleContext is initialized and handed the UI dispatcher on the UI thread before
            // the worker starts.
            ModuleContext.Instance.UIDispatcher = Dispatcher;
            
            _initializeWorker = new BackgroundWorker();
            _initializeWorker.DoWork += new DoWorkEventHandler(DoInitializeWork);
            _initializeWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnInitializeFinished);
            // 5000 arrives as DoWorkEventArgs.Argument, which DoInitializeWork does not read.
            _initializeWorker.RunWorkerAsync(5000);
        }
        public BackgroundWorker InitializeWorker
        {
            get
            {
                return _initializeWorker;
            }
        }
        public bool? InitializeResult
        {
            get
            {
                return _initializeResult;
            }
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            string msg = e.UserState as string;
            
            // Dispatcher.Invoke is synchronous, so the worker thread waits while the old text
            // fades out and the new text is shown.
            Dispatcher.Invoke(hideDelegate);
            Dispatcher.Invoke(showDelegate, string.Format("{0}", msg));
        }

        private void OnInitializeFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            // Unsubscribing stops later StartupManager progress events from reaching this window.
            StartupManager.Instance().ProgressChanged -= OnProgressChanged;
            if (StartupManager.Instance().Status == StartupStatus.Success)
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,(Action) 
                    delegate()
                    {
                        // The result is written on the UI thread, whichever thread raised the
                        // completion event.
                        _initializeResult = true;
                    }
                );

                System.Console.Write("for debug");
            }
            else
            {
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,(Action) 
                    delegate()
                    {
                        string content = StringUtils.GetString("PPA_STARTUP_FAILED");

                        string caption = StringUtils.GetString("PPA_STARTUP_ERRORCAPTION");
                        MessageBoxButton mbb = MessageBoxButton.OK;
                        MessageBox.Show(content, caption, mbb);
                        _initializeResult = false;

                        // The window closes only on failure, after the user dismisses the error
                        // box.
                        Close();
                    }
                );
            }
        }

        private void DoInitializeWork(object sender, DoWorkEventArgs e)
        {
            LogManager.Debug("SplashWindow::DoInitializeWork - Enter...");
            // The first message is shown before subscribing. Subscription then happens on the
            // worker thread before Startup runs, so Startup's progress reaches OnProgressChanged.
            Dispatcher.Invoke(showDelegate, StringUtils.GetString("PPA_STARTUP_LOADCOMPONENT"));
            StartupManager.Instance().ProgressChanged += OnProgressChanged;
            StartupManager.Instance().Startup();

            LogManager.Debug("SplashWindow::DoInitializeWork - Exit...");
        }

        private void showText(string txt)
        {
            txtLoading.Text = txt;
            this.BeginStoryboard(Showboard);
        }

        private void hideText()
        {
            this.BeginStoryboard(Hideboard);
        }
    }
}
