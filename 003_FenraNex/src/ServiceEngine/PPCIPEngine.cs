using System;
using System.Drawing;
using System.Threading;
using RealPresenceContent.Utilities;
using RealPresenceDesktop.XMLAPI;
using RealPresenceDesktop.XMLAPI.request;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceContent.ServiceEngine
{
    /// <summary>
    /// Local content sharing to the room device (PPCIP), done by the media engine: each call is a PPCIP request
    /// over the engine link, and the engine reports the progress with PPCIPStatusChangedReq notifications, which
    /// are raised here as PPCIPStatusChanged, on the UI thread once ModuleContext has handed over its dispatcher.
    /// </summary>
    internal class PPCIPEngine : IPPCIPEngine
    {
        /// <summary>
        /// Raised on the UI context when UIContext is set, else on the thread that delivered the
        /// notification.
        /// </summary>
        public event EventHandler<PPCIPStatusChangedEventArgs> PPCIPStatusChanged;

        // The drive's data0 file of the USB connection asked for last (null for an IP one), and whether it is up.
        private string _usbDevicePath;
        private bool _usbConnected;
        // What is shared (monitor index or window handle), how, and whether the engine plays it.
        private string _sharedContent;
        private ContentType _sharedType;
        private int _sharedFrameRate;
        private bool _playing;

        /// <summary>
        /// The UI dispatcher's context, which ModuleContext hands over with the dispatcher.
        /// </summary>
        public SynchronizationContext UIContext { get; set; }

        public PPCIPEngine()
        {
            // The engine's notifications reach this object through ServiceEngine for as long as it
            // lives.
            ServiceEngine.Instance.NotificationReceived += OnNotificationReceived;
        }

        public void ConnectPPCIPEndpoint(string userName, string password, string endpointIp)
        {
            PPCIPConnectReq request = new PPCIPConnectReq();
            request.ip = endpointIp;
            request.username = userName;
            request.password = password;
            // An IP connection clears the USB path, so its CONNECTED status is not taken as a USB
            // link.
            _usbDevicePath = null;
            SendRequest(request);
        }

        /// <summary>
        /// A Hendrix room device pairs over the same link, with its PIN as the password.
        /// </summary>
        public void ConnectHendrixEngpoint(string userName, string password, string endpointIp)
        {
            ConnectPPCIPEndpoint(userName, password, endpointIp);
        }

        public void CancelConnect()
        {
            SendRequest(new PPCIPDisconnectReq());
        }

        public void ShareContentToEndpoint(string contentHwnd, ContentType type, int framerate, bool isPano, int isRemotePlay)
        {
            // Kept for UpdateMediaStatistics, which measures what is shared.
            _sharedContent = contentHwnd;
            _sharedType = type;
            _sharedFrameRate = framerate;
            PPCIPPlayReq request = new PPCIPPlayReq();
            request.id = contentHwnd;
            // Every type other than a monitor is shared as an application window.
            request.sharingtype = type == ContentType.CONTENT_TYPE_MONITOR ? ShareType.SHARING_MONITOR : ShareType.SHARING_APP;
            SendRequest(request);
        }

        public void StopShareContent()
        {
            SendRequest(new PPCIPStopReq());
        }

        public void DisconnectPPCIPEndpoint()
        {
            SendRequest(new PPCIPDisconnectReq());
        }

        public bool IsOculus(string ip)
        {
            return false;
        }

        public void SetPPCIPChangeContentResolution(bool clearFirst)
        {
        }

        /// <summary>
        /// While the engine plays: the size of what is shared (the monitor's bounds or the window's rectangle) and the
        /// frame rate it was shared with. False when nothing plays.
        /// </summary>
        public bool UpdateMediaStatistics(ref short nWidth, ref short nHeight, ref int nFrameRate)
        {
            if (!_playing)
            {
                return false;
            }
            Rectangle bounds;
            if (_sharedType == ContentType.CONTENT_TYPE_MONITOR)
            {
                // A monitor is named by its index and a window by its handle, both as text; text
                // that is not a number throws here. A 1920x1080 monitor gives 1920, 1080; sizes
                // above 32767 do not fit the short.
                bounds = DeviceUtils.GetScreenBounds(int.Parse(_sharedContent));
            }
            else
            {
                CaptureRect rect = new CaptureRect();
                PlatformInvokeUSER32.GetWindowRect(new IntPtr(long.Parse(_sharedContent)), ref rect);
                bounds = Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
            }
            nWidth = (short)bounds.Width;
            nHeight = (short)bounds.Height;
            nFrameRate = _sharedFrameRate;
            return true;
        }

        /// <summary>
        /// The room device is reached through the USB drive by the engine: the connect names the drive's data0 file as its address.
        /// </summary>
        public void ConnectUSB(string devicePath)
        {
            PPCIPConnectReq request = new PPCIPConnectReq();
            request.ip = devicePath;
            // Remembered so that the next CONNECTED status marks the USB link as up.
            _usbDevicePath = devicePath;
            SendRequest(request);
        }

        /// <summary>
        /// 1 with the drive's data0 path (its first letter the drive's) while a USB connection is up, else 0.
        /// </summary>
        public int GetCommMode(out string currentDriver)
        {
            // Both are needed: a USB connect was asked for last and the engine reported it
            // connected.
            string path = _usbConnected ? _usbDevicePath : null;
            currentDriver = path ?? string.Empty;
            return path != null ? 1 : 0;
        }

        // A request whose ...Resp 001 lacks (PPCIPPlayReq, PPCIPStopReq) has its answer read as a plain object.
        private void SendRequest(object request)
        {
            // A request without a matching response type gets a plain object to receive its
            // answer.
            object response = XMLUtils.CreateResponseObjectFromRequest(request) ?? new object();
            // A non-zero result is only logged; nothing is retried and the caller is not told.
            if (ServiceEngine.Instance.SendRequest(request, ref response) != 0)
            {
                LogManager.Error("{0} not sent: the media engine link is down", request.GetType().Name);
            }
        }

        private void OnNotificationReceived(object sender, ServiceEngineNotificationEventArgs e)
        {
            PPCIPStatusChangedReq req = e.xmlEvent as PPCIPStatusChangedReq;
            if (req == null)
            {
                return;
            }
            // Only CONNECTED and DISCONNECTED change the USB state; other statuses such as PLAYING
            // keep it.
            if (req.newStatus == PPCIPStatus.PPCIP_STATUS_CONNECTED || req.newStatus == PPCIPStatus.PPCIP_STATUS_DISCONNECTED)
            {
                _usbConnected = req.newStatus == PPCIPStatus.PPCIP_STATUS_CONNECTED && _usbDevicePath != null;
            }
            // Any status other than PLAYING ends playing, so statistics stop at once.
            _playing = req.newStatus == PPCIPStatus.PPCIP_STATUS_PLAYING;
            PPCIPStatusChangedEventArgs args = new PPCIPStatusChangedEventArgs(req.newStatus, req.errInfo);
            // The screens' handlers touch WPF: they get the status on the UI thread, in the engine's order, as
            // ServiceEngineEventDispatcher hands on the other notifications. Without a UI context (the tests) here.
            SynchronizationContext uiContext = UIContext;
            if (uiContext != null)
            {
                // Post queues the call, and args is captured, so each status keeps its own values
                // in order.
                uiContext.Post(state => OnPPCIPStatusChanged(args), null);
            }
            else
            {
                OnPPCIPStatusChanged(args);
            }
        }

        private void OnPPCIPStatusChanged(PPCIPStatusChangedEventArgs e)
        {
            EventHandler<PPCIPStatusChangedEventArgs> handler = PPCIPStatusChanged;
            if (handler != null) handler(this, e);
        }
    }
}
