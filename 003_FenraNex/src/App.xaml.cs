using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using RealPresenceContent.Model.Startup;
using RealPresenceContent.Utilities;
using RealPresenceContent.View;

namespace RealPresenceContent
{
    /// <summary>
    /// The start: fills the string table, shows the splash window (which runs the start-up pipeline)
    /// and, once it succeeds, goes on to the main window; at exit it shuts the start-up pipeline down.
    /// </summary>
    public partial class App : Application
    {
        public static Collection<ResourceDictionary> Lang { get; private set; }

        public static string AppVersion { get; private set; }

        private SplashWindow _splashWindow;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // StringUtils copies Lang when it is first used: fill it first.
            Lang = new Collection<ResourceDictionary>();
            Lang.Add(Resources);
            AppVersion = Assembly.GetExecutingAssembly().GetFormattedVersion();

            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            _splashWindow = new SplashWindow();
            _splashWindow.Loaded += OnSplashWindowLoaded;
            _splashWindow.Show();
        }

        private void OnSplashWindowLoaded(object sender, RoutedEventArgs e)
        {
            // The splash starts its worker in its own Loaded handler, which runs before this one.
            _splashWindow.InitializeWorker.RunWorkerCompleted += OnStartupFinished;
        }

        private void OnStartupFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_splashWindow.InitializeResult == true)
            {
                ShowMainWindow();
            }
            else
            {
                Shutdown();
            }
        }

        /// <summary>
        /// Where start-up goes on after the splash: the main window (WPFWindow) is made MainWindow (ViewUtils finds it there)
        /// and shown, the splash closed, and then the post start-up stages run. USB drives need no registration: the system
        /// tells every top-level window of a drive's arrival and removal, and WPFWindow's WinProc hands that on once.
        /// </summary>
        private void ShowMainWindow()
        {
            WPFWindow mainWindow = new WPFWindow();
            mainWindow.SplashWindow = _splashWindow;
            MainWindow = mainWindow;
            mainWindow.Show();
            _splashWindow.Close();
            StartupManager.Instance().PostStartup();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            StartupManager.Instance().ShutDown();
            base.OnExit(e);
        }
    }
}
