/*
 * Wraps HTTP calls and a secure WebSocket to one device behind a process-wide singleton. Each REST
 * helper builds its request through HttpWebRequestUtil.Create, optionally writes an ASCII JSON
 * body, reads the whole response as text, and reports failure through a bool, a status code or an
 * empty responseMessage after logging. The WebSocket part keeps at most one connection:
 * OpenWebSocket creates it, layoutWebSocket_OnOpen logs in with the current pairing PIN and starts
 * a 50-second ping timer, and each text message is forwarded through LayoutInfoNotified. Close,
 * error and CloseWebSocket each stop the timer and clear the socket so that a later OpenWebSocket
 * can connect again.
 */
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using RealPresenceContent.Utilities;
using System.Net;
using System.IO;
using System.Net.Sockets;
using WebSocketSharp;
using System.Security.Authentication;
using RealPresenceContent.Model.SmartPairing;
using System.Text;

namespace RealPresenceContent.ServiceEngine
{
    public class HendrixEngine : IHendrixEngine
    {
        private static HendrixEngine _engine = new HendrixEngine();
        private WebSocket m_layoutWebSocket = null;
        /// <summary>
        /// 50 * 1000 ms = 50 s. A System.Timers.Timer repeats by default and raises Elapsed on a
        /// thread-pool thread. Its handler is attached in layoutWebSocket_OnOpen and detached in
        /// every close path.
        /// </summary>
        private System.Timers.Timer m_keepLiveTimer = new System.Timers.Timer(50 * 1000);
        /// <summary>
        /// The private constructor leaves Instance() as the only way to reach the object.
        /// </summary>
        private HendrixEngine() { }

        #region common
        /// <summary>
        /// POSTs requestData and returns the full response body through responseMessage. The result
        /// is true only when the body was read; any exception, including the WebException that
        /// GetResponse throws for an error status, is logged and gives false with responseMessage
        /// left empty.
        /// </summary>
        public bool GetHendrixInfo(string ip, string restApiUrl, string requestData, out string responseMessage)
        {
            bool bRet = false;
            responseMessage = string.Empty;
            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(restApiUrl);
                request.Method = "POST";
                request.ContentType = "application/json";

                // The body must be written and the stream closed before GetResponse is called.
                // Encoding.ASCII replaces any non-ASCII character with '?'.
                var streamWriter = new StreamWriter(request.GetRequestStream(), Encoding.ASCII);
                streamWriter.Write(requestData);
                streamWriter.Close();

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    StreamReader streamReader = new StreamReader(response.GetResponseStream());
                    responseMessage = streamReader.ReadToEnd();
                    streamReader.Close();
                }
                bRet = true;
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            return bRet;
        }

        /// <summary>
        /// Unlike GetHendrixInfo, it's okay for this one to have nonempty requestData and also to return a non-200 retCode.
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="restApiUrl"></param>
        /// <param name="requestData"></param>
        /// <param name="responseMessage"></param>
        /// <param name="retCode"></param>
        /// <returns></returns>
        public bool GetHendrixInfoEx(string ip, string restApiUrl, string requestData, out string responseMessage, out HttpStatusCode retCode)
        {
            bool bRet = false;
            responseMessage = string.Empty;
            // retCode changes only when a WebException carries an HTTP response, so a timeout or a
            // refused connection returns false with retCode still OK.
            retCode = HttpStatusCode.OK;

            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(restApiUrl);
                request.Method = "GET";
                request.ContentType = "application/json";
                // 2000 ms bounds the wait in GetResponse; exceeding it throws a WebException with
                // no Response.
                request.Timeout = 2000;// timeout 2 second
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    StreamReader streamReader = new StreamReader(response.GetResponseStream());
                    responseMessage = streamReader.ReadToEnd();
                    streamReader.Close();
                }
                bRet = true;
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
                if (ex is System.Net.WebException && ((System.Net.WebException)ex).Response != null)
                {
                    // For example, a 404 reply makes GetResponse throw, and its status code is
                    // taken from the attached error response.
                    retCode = ((HttpWebResponse)(((System.Net.WebException)ex).Response)).StatusCode;
                }

                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Returns as soon as the request is started. resultCallback receives the body only after
        /// the response has been fully read.
        /// </summary>
        public void AsyncGetHendrixInfoEx(string ip, string restApiUrl, string requestData, Action<string> resultCallback)
        {
            string responseMessage = string.Empty;

            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(restApiUrl);
                request.Method = "GET";
                request.ContentType = "application/json";

                // 1. `BeginGetResponse` will send a http request and reveive async response
                // 2.  `IAsyncResult` will gets called when the response arrives. 
                //      r is the keyword for IAsyncResult 
                //      void (IAsyncResult  r ) { } statement defines a anonymous function (hanlder)
                request.BeginGetResponse(new AsyncCallback((r) =>
                {
                    // Runs later, on the thread that completes the request, after this method has
                    // returned. The outer try/catch covers only request creation and
                    // BeginGetResponse.
                    using (HttpWebResponse response = request.EndGetResponse(r) as HttpWebResponse)
                    {
                        StreamReader streamReader = new StreamReader(response.GetResponseStream());
                        responseMessage = streamReader.ReadToEnd();
                        streamReader.Close();

                        if (resultCallback != null)
                        {
                            resultCallback(responseMessage);
                        }

                    }
                }), request);
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        /// <summary>
        /// Fire-and-forget POST: the body is sent synchronously, then the callback only ends the
        /// request and closes the response so its connection is released. The callback takes the
        /// request from AsyncState, which BeginGetResponse receives as its second argument.
        /// </summary>
        public void TriggerPin(string restApiUrl, string requestData)
        {
            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(restApiUrl);
                request.Method = "POST";
                request.ContentType = "application/json";

                var streamWriter = new StreamWriter(request.GetRequestStream(), Encoding.ASCII);
                streamWriter.Write(requestData);
                streamWriter.Close();

                request.BeginGetResponse(new AsyncCallback((r) =>
                {
                    ((HttpWebRequest)r.AsyncState).EndGetResponse(r).Close();
                }), request);
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        /// <summary>
        /// Synchronous GET. Any failure is logged and leaves responseMessage empty, so callers
        /// cannot tell an error from an empty body.
        /// </summary>
        public void GetHendrixCurrentVersion(string ip, string restApiUrl, out string responseMessage)
        {
            responseMessage = string.Empty;
            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(restApiUrl);
                request.Method = "GET";
                request.ContentType = "application/json";

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    StreamReader streamReader = new StreamReader(response.GetResponseStream());
                    responseMessage = streamReader.ReadToEnd();
                    streamReader.Close();
                }
            }
            catch (System.Exception ex)
            {
                LogManager.Exception(ex);
            }
        }
        #endregion common

        public void GetContentLayoutStates(string ip, string restApiUrl, string requestData, out string responseMessage)
        {
            responseMessage = string.Empty;
            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(restApiUrl);
                request.Method = "GET";
                request.ContentType = "application/json";

                // A body is written only when requestData is non-empty; otherwise this is a plain
                // GET.
                if (!string.IsNullOrEmpty(requestData))
                {
                    var streamWriter = new StreamWriter(request.GetRequestStream(), Encoding.ASCII);
                    streamWriter.Write(requestData);
                    streamWriter.Close();
                }

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    StreamReader streamReader = new StreamReader(response.GetResponseStream());
                    responseMessage = streamReader.ReadToEnd();
                    streamReader.Close();
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }
        /// <summary>
        /// Synchronous POST of requestData. The response body comes back through responseMessage,
        /// which stays empty on any logged failure.
        /// </summary>
        public void SetContentLayoutState(string ip, string restApiUrl, string requestData, out string responseMessage)
        {
            responseMessage = string.Empty;
            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(restApiUrl);
                request.Method = "POST";
                request.ContentType = "application/json";

                var streamWriter = new StreamWriter(request.GetRequestStream(), Encoding.ASCII);
                streamWriter.Write(requestData);
                streamWriter.Close();

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    StreamReader streamReader = new StreamReader(response.GetResponseStream());
                    responseMessage = streamReader.ReadToEnd();
                    streamReader.Close();
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        /// <summary>
        /// Send request to end call/session, and return status code
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="restApiUrl"></param>
        /// <param name="responseMessage"></param>
        /// <returns></returns>
        public HttpStatusCode EndSession(string ip, string restApiUrl, out string responseMessage)
        {
            responseMessage = string.Empty;
            // OK is replaced by the real status on success. On failure it becomes BadRequest, or
            // the server's status when the WebException carries a response.
            HttpStatusCode statusCode = HttpStatusCode.OK;
            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(restApiUrl);
                request.Method = "DELETE";

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    StreamReader streamReader = new StreamReader(response.GetResponseStream());
                    responseMessage = streamReader.ReadToEnd();
                    streamReader.Close();
                    statusCode = response.StatusCode;
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
                statusCode = HttpStatusCode.BadRequest;
                if (ex is System.Net.WebException && ((WebException)ex).Response != null)
                {
                    statusCode = ((HttpWebResponse)(((WebException)ex).Response)).StatusCode;
                }
            }
            return statusCode;
        }

        /// <summary>
        /// Get PPC content content saving available flag
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="restApiUrl"></param>
        /// <param name="responseMessage"></param>
        /// <returns></returns>
        public HttpStatusCode GetPanoContentSavingAvailableFlag(string ip, string restApiUrl, out string responseMessage)
        {
            responseMessage = string.Empty;
            // Unused (306) is the value meaning "no usable answer"; it stays when the reply is not
            // 200 or a WebException has no response.
            HttpStatusCode retCode = HttpStatusCode.Unused;

            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(restApiUrl);
                request.Method = "GET";

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // The body is read only for 200; any other success status returns Unused with
                    // an empty message.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        StreamReader streamReader = new StreamReader(response.GetResponseStream());
                        responseMessage = streamReader.ReadToEnd();
                        retCode = response.StatusCode;
                        streamReader.Close();
                    }
                }
            }
            catch (WebException wex)
            {
                if (wex.Response != null)
                {
                    retCode = ((HttpWebResponse)wex.Response).StatusCode;
                }
                LogManager.Exception(wex);
            }

            return retCode;
        }

        #region Web Socket
        //use websocket for the resolution changed info and content info notification
        public event EventHandler<LayoutInfoEventArgs> LayoutInfoNotified;
        public event EventHandler<OpenWebSocketEventArgs> OpenWebSocketErrorNotified;

        /// <summary>
        /// Does nothing while a socket already exists. Connection failures during Connect are
        /// logged; an empty address is reported through OpenWebSocketErrorNotified instead.
        /// </summary>
        public void OpenWebSocket()
        {
            if (m_layoutWebSocket == null)
            {
                // The paired device's address is used first. An empty one falls back to the
                // address of PholioManager's target master.
                string ipAddr = SmartPairingManager.SharedInstance().CurrentConnectItem.IP;
                if (string.IsNullOrEmpty(ipAddr))  //call from main window
                {
                    string masterId = ModuleContext.Instance.PholioManager.GetTargetMasterId();
                    ipAddr = ModuleContext.Instance.PholioManager.GetIpv4Address(masterId);
                }

                if (string.IsNullOrEmpty(ipAddr))
                {
                    if (OpenWebSocketErrorNotified != null)
                    {
                        OpenWebSocketErrorNotified.Invoke(this, new OpenWebSocketEventArgs("ip is null"));
                    }
                    LogManager.Debug("IP is null, can not open websocket!");
                    return;
                }
                try
                {
                    var url = string.Format("wss://{0}/ws/", ipAddr);
                    m_layoutWebSocket = new WebSocket(url);
                    // Limits the TLS handshake to TLS 1.2.
                    m_layoutWebSocket.SslConfiguration.EnabledSslProtocols = System.Security.Authentication.SslProtocols.Tls12;

                    m_layoutWebSocket.OnMessage += this.layoutWebSocket_OnMessage;
                    m_layoutWebSocket.OnError += this.layoutWebSocket_OnError;
                    m_layoutWebSocket.OnClose += this.layoutWebSocket_OnClose;
                    m_layoutWebSocket.OnOpen += this.layoutWebSocket_OnOpen;
                    // Connect blocks until the handshake completes or fails;
                    // layoutWebSocket_OnOpen runs on success.
                    m_layoutWebSocket.Connect();
                }
                catch
                {
                    LogManager.Debug("open layout control websocket error!");
                }
            }
        }

        /// <summary>
        /// Each tick pings the device while a socket exists; it does nothing once the socket has
        /// been cleared.
        /// </summary>
        private void m_keepLiveTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (m_layoutWebSocket != null)
            {
                LogManager.Debug("layoutControl WebSocket send Ping");
                m_layoutWebSocket.Ping();
            }
        }

        /// <summary>
        /// Sends the login message first, then pings and starts the keep-alive timer. The Elapsed
        /// handler is added on every open; each close path removes it, which keeps at most one copy
        /// attached.
        /// </summary>
        void layoutWebSocket_OnOpen(object sender, EventArgs e)
        {
            LogManager.Debug("layoutControl WebSocket WSS OnOpen");
            
            //login
            var pw = SmartPairingManager.SharedInstance().CurrentConnectItem.PPCIPPassword;
            JObject loginData = new JObject();
            // Serializes as {"login": {"pin": <password>}} using the current pairing item's
            // PPCIPPassword.
            loginData["pin"] = pw;

            JObject loginRequest = new JObject();
            loginRequest["login"] = loginData;
            var loginRequestJson = loginRequest.ToString();

            m_layoutWebSocket.Send(loginRequestJson);          

            m_layoutWebSocket.Ping();//ping the server to make sure connection is still active
            m_keepLiveTimer.Start();
            m_keepLiveTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_keepLiveTimer_Elapsed);
        }

        /// <summary>
        /// Clearing m_layoutWebSocket lets the next OpenWebSocket build a new connection. A reason
        /// is logged only when the device sent one.
        /// </summary>
        void layoutWebSocket_OnClose(object sender, CloseEventArgs e)
        {
            LogManager.Debug("layoutControl WebSocket WSS closed");
            m_keepLiveTimer.Stop();
            m_keepLiveTimer.Elapsed -= m_keepLiveTimer_Elapsed;

            if (m_layoutWebSocket != null)
            {
                m_layoutWebSocket = null;
            }

            if (!string.IsNullOrEmpty(e.Reason))
            {
                LogManager.Error(string.Format("[layoutControl websocket] WSS Close Reason: {0}, code = {1}", e.Reason, e.Code));
            }
        }

        /// <summary>
        /// Closes the socket before clearing it, so OpenWebSocket can reconnect afterwards.
        /// </summary>
        void layoutWebSocket_OnError(object sender, WebSocketSharp.ErrorEventArgs e)
        {
            m_keepLiveTimer.Stop();
            m_keepLiveTimer.Elapsed -= m_keepLiveTimer_Elapsed;

            if (m_layoutWebSocket != null)
            {
                m_layoutWebSocket.Close();
                m_layoutWebSocket = null;
            }

            if (!string.IsNullOrEmpty(e.Message))
            {
                LogManager.Error(string.Format("[layoutControl websocket] WSS Error: {0}", e.Message));
            }
        }

        /// <summary>
        /// Empty frames are dropped. Exceptions thrown by LayoutInfoNotified subscribers are caught
        /// and logged here, so they do not reach the WebSocket library.
        /// </summary>
        void layoutWebSocket_OnMessage(object sender, MessageEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(e.Data))
                {
                    // Every message is logged at Error level.
                    LogManager.Error(string.Format("[layoutControl websocket on message] : {0}", e.Data));
                    if (LayoutInfoNotified != null)
                    {
                        LayoutInfoNotified.Invoke(this, new LayoutInfoEventArgs(e.Data));
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        /// <summary>
        /// Safe to call when no socket is open: the timer stop and handler removal do nothing then.
        /// </summary>
        public void CloseWebSocket()
        {
            m_keepLiveTimer.Stop();
            m_keepLiveTimer.Elapsed -= m_keepLiveTimer_Elapsed;

            if (m_layoutWebSocket != null)
            {
                m_layoutWebSocket.Close();
                m_layoutWebSocket = null;
            }
        }
        #endregion Web Socket

        #region Singleton
        /// <summary>
        /// Returns the instance created when the type was first used.
        /// </summary>
        public static HendrixEngine Instance()
        {
            return _engine;
        }
        #endregion Singleton
    }

    /// <summary>
    /// Carries the raw text of one WebSocket message as LayoutInfo.
    /// </summary>
    public class LayoutInfoEventArgs : EventArgs
    {
          /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="info"></param>
        public LayoutInfoEventArgs(string info)
        {
            LayoutInfo = info;
        }

        /// <summary>
        /// Proporty info/command type
        /// </summary>
        public string LayoutInfo { get; private set; }
    }

    /// <summary>
    /// Carries a text description of why OpenWebSocket could not connect.
    /// </summary>
    public class OpenWebSocketEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        public OpenWebSocketEventArgs(string info)
        {
            ErrorInfo = info;
        }

        /// <summary>
        /// Property info
        /// </summary>
        public string ErrorInfo { get; private set; }
    }
}
