using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.ServiceEngine
{
    /// <summary>
    /// The link to the media engine. Start launches the engine program that the app setting MEDIA_ENGINE_PATH names
    /// (a relative path is taken from the app's folder), hands it the ports of the port map, waits for them, connects
    /// the request link (Stub, UiToMp) and the notification link (Skeleton, MpToUi), and passes the engine's
    /// notifications and link errors on. Stop ends the link and the engine.
    /// </summary>
    internal class ServiceEngine
    {
        private const string ENGINE_PATH_SETTING = "MEDIA_ENGINE_PATH";
        private const int PORT_READY_TIMEOUT = 10000;
        /// <summary>
        /// WaitForExit takes milliseconds, so the engine gets 2 s to exit on its own before it is
        /// killed.
        /// </summary>
        private const int ENGINE_EXIT_TIMEOUT = 2000;

        private static readonly ServiceEngine _instance = new ServiceEngine();

        public event EventHandler<ServiceEngineNotificationEventArgs> NotificationReceived;
        public event EventHandler<ServiceEngineStatusEventArgs> StatusChanged;

        private Process _engineProcess;
        private Stub _stub;
        private Skeleton _skeleton;

        public static ServiceEngine Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Launches the engine and connects to it; true when the link stands.
        /// </summary>
        public bool Start()
        {
            OnStatusChanged(ServiceEngineStatus.Initializing);
            try
            {
                int requestPort = NetworkUtil.GetPortNumber("UiToMp");
                int notificationPort = NetworkUtil.GetPortNumber("MpToUi");
                // Path.Combine keeps an absolute setting as it is. A missing setting makes it
                // throw, which the catch turns into a false return.
                string enginePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings[ENGINE_PATH_SETTING]);
                // With ports 5000 and 5001 the arguments read "--UiToMp 5000 --MpToUi 5001".
                ProcessStartInfo startInfo = new ProcessStartInfo(enginePath, string.Format("--UiToMp {0} --MpToUi {1}", requestPort, notificationPort));
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                LogManager.Info("Launching the media engine {0} {1}", startInfo.FileName, startInfo.Arguments);
                _engineProcess = Process.Start(startInfo);

                // The notification port is only waited for after the request port is ready.
                if (!NetworkUtil.WaitServerPortReady(requestPort, PORT_READY_TIMEOUT, true)
                    || !NetworkUtil.WaitServerPortReady(notificationPort, PORT_READY_TIMEOUT, true))
                {
                    throw new ServiceEngineException(ServiceErrorCode.ConnectionFailed, "The media engine did not open its ports");
                }

                _stub = Stub.CreateInstance("UiToMp");
                _stub.NetworkErrorEventHandler += OnNetworkError;
                _stub.ConnectToServer(IPAddress.Loopback.ToString(), requestPort);

                _skeleton = Skeleton.CreateInstance("MpToUi");
                _skeleton.NotificatonEventHandler += OnNotificationReceived;
                _skeleton.NetworkErrorEventHandler += OnNetworkError;
                _skeleton.ConnectToServer(IPAddress.Loopback.ToString(), notificationPort);
            }
            catch (Exception e)
            {
                LogManager.Error("Starting the media engine failed: {0}", e is ServiceEngineException ? ((ServiceEngineException)e).ErrorMessage : e.Message);
                // Tears down whatever had been started. A failed Start therefore reports
                // Initializing, Stopping, Stoped and then Error.
                Stop();
                OnStatusChanged(ServiceEngineStatus.Error);
                return false;
            }
            OnStatusChanged(ServiceEngineStatus.Ready);
            return true;
        }

        public void Stop()
        {
            OnStatusChanged(ServiceEngineStatus.Stopping);
            // The notification link goes first and the request link second. Only after both does
            // the engine get its time to exit.
            if (_skeleton != null)
            {
                _skeleton.Stop();
                _skeleton = null;
            }
            if (_stub != null)
            {
                _stub.Stop();
                _stub = null;
            }
            if (_engineProcess != null)
            {
                // The engine ends when its request link closes; one that does not is ended here.
                if (!_engineProcess.WaitForExit(ENGINE_EXIT_TIMEOUT))
                {
                    _engineProcess.Kill();
                }
                _engineProcess.Dispose();
                _engineProcess = null;
            }
            OnStatusChanged(ServiceEngineStatus.Stoped);
        }

        /// <summary>
        /// Sends a request to the engine and waits for its answer, read as the type of the response passed in.
        /// 0 when answered, -1 when there is no link.
        /// </summary>
        public int SendRequest(object request, ref object response)
        {
            // Copied to a local so a Stop on another thread between the null check and the call
            // cannot leave a null reference.
            Stub stub = _stub;
            if (stub == null)
            {
                return -1;
            }
            return stub.sendReqSync(request, ref response);
        }

        private void OnNotificationReceived(object sender, ServiceEngineNotificationEventArgs e)
        {
            EventHandler<ServiceEngineNotificationEventArgs> handler = NotificationReceived;
            if (handler != null) handler(this, e);
        }

        private void OnNetworkError(object sender, NetworkErrorEventArgs e)
        {
            LogManager.Error("Media engine link error: {0}", e.Message);
            // A link error is only reported as a status; the link and the engine are left as they
            // are.
            OnStatusChanged(ServiceEngineStatus.Error);
        }

        private void OnStatusChanged(ServiceEngineStatus status)
        {
            EventHandler<ServiceEngineStatusEventArgs> handler = StatusChanged;
            if (handler != null) handler(this, new ServiceEngineStatusEventArgs(status));
        }
    }
}
