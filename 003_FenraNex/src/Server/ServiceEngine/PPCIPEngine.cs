using System;
using RealPresenceContent.Utilities;
using RealPresenceDesktop.XMLAPI;
using RealPresenceDesktop.XMLAPI.request;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceContent.ServiceEngine
{
    /// <summary>
    /// Local content sharing to the room device (PPCIP), done by the media engine: each call is a PPCIP request
    /// over the engine link, and the engine reports the progress with PPCIPStatusChangedReq notifications, which
    /// are raised here as PPCIPStatusChanged (on the notification link's thread).
    /// </summary>
    internal class PPCIPEngine : IPPCIPEngine
    {
        public event EventHandler<PPCIPStatusChangedEventArgs> PPCIPStatusChanged;

        public PPCIPEngine()
        {
            ServiceEngine.Instance.NotificationReceived += OnNotificationReceived;
        }

        public void ConnectPPCIPEndpoint(string userName, string password, string endpointIp)
        {
            PPCIPConnectReq request = new PPCIPConnectReq();
            request.ip = endpointIp;
            request.username = userName;
            request.password = password;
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
            PPCIPPlayReq request = new PPCIPPlayReq();
            request.id = contentHwnd;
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
        /// The engine's messages carry no statistics of the shared content: nothing to update.
        /// </summary>
        public bool UpdateMediaStatistics(ref short nWidth, ref short nHeight, ref int nFrameRate)
        {
            return false;
        }

        /// <summary>
        /// The engine's messages have no USB link: the connection fails at once.
        /// </summary>
        public void ConnectUSB(string devicePath)
        {
            LogManager.Warn("The media engine has no USB link to {0}", devicePath);
            OnPPCIPStatusChanged(new PPCIPStatusChangedEventArgs(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.APP_ERR_CONNECTION_FAILED));
        }

        /// <summary>
        /// 0: the room device is reached over IP, not through a USB drive.
        /// </summary>
        public int GetCommMode(out string currentDriver)
        {
            currentDriver = string.Empty;
            return 0;
        }

        // A request whose ...Resp 001 lacks (PPCIPPlayReq, PPCIPStopReq) has its answer read as a plain object.
        private void SendRequest(object request)
        {
            object response = XMLUtils.CreateResponseObjectFromRequest(request) ?? new object();
            if (ServiceEngine.Instance.SendRequest(request, ref response) != 0)
            {
                LogManager.Error("{0} not sent: the media engine link is down", request.GetType().Name);
            }
        }

        private void OnNotificationReceived(object sender, ServiceEngineNotificationEventArgs e)
        {
            PPCIPStatusChangedReq req = e.xmlEvent as PPCIPStatusChangedReq;
            if (req != null)
            {
                OnPPCIPStatusChanged(new PPCIPStatusChangedEventArgs(req.newStatus, req.errInfo));
            }
        }

        private void OnPPCIPStatusChanged(PPCIPStatusChangedEventArgs e)
        {
            EventHandler<PPCIPStatusChangedEventArgs> handler = PPCIPStatusChanged;
            if (handler != null) handler(this, e);
        }
    }
}
