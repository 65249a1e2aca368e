/*
 * Connects this client to a cloud content service. It logs in over HTTPS with a token obtained
 * through the Orion engine, pairs with a target master device by PIN through two REST calls and
 * then a WebSocket session, and shares documents over that socket. Progress is kept in
 * CloudPairStatusManager's shared PairStatus: the public calls set it up front, and the WebSocket
 * message handler moves it on when matching server messages arrive, checked against the last
 * command sent. Two 20-second dispatcher timers undo pairing or sharing that never completes, and
 * a 25-minute timer re-checks the login. Status changes and far-side end-session or stop-share
 * events reach listeners through NotificationReceived.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.Model.Pholio;
using RealPresenceContent.Model;
using RealPresenceContent.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using WebSocketSharp;
using System.IO;
using RealPresenceContent.View.Orion;

namespace RealPresenceContent.ServiceEngine
{
    /// <summary>
    /// Pholio Engine class
    /// </summary>
    public class PholioEngine : IPholioEngine
    {
        /// <summary>
        /// Pholio application id
        /// </summary>
        private static readonly string APP_ID = "YOUR_PHOLIO_APP_ID";

        /// <summary>
        /// Pholio origin header
        /// </summary>
        private static readonly string PHOLIO_ORIGIN_HEADER = "cydezo://companionapp";

        /// <summary>
        /// Orion engine
        /// </summary>
        private IOrionEngine m_orionEngine;

        /// <summary>
        /// Native WinINet call that stores a cookie for a URL. Login passes a null cookie name, so
        /// the cookie string must carry both name and value, which is what Cookie.ToString
        /// produces.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetCookie(string lpszUrlName, string lpszCookieName, string lpszCookieData);

        /// <summary>
        /// Raised for every pair-status change forwarded from CloudPairStatusManager and for
        /// end-session and stop-share events from the far endpoint. The latter are raised from the
        /// WebSocket message handler, so subscribers run on whatever thread delivers socket
        /// messages.
        /// </summary>
        public event EventHandler<ServiceEngineNotificationEventArgs> NotificationReceived;

        /// <summary>
        /// Token
        /// </summary>
        private string m_token;

        #region Define constant
        /// <summary>
        /// Service name of location
        /// </summary>
        private const string SERVICE_NAME_LOCATION = "device-location";

        /// <summary>
        /// Service name of device registry
        /// </summary>
        private const string SERVICE_NAME_DEVICE_REGISTRY = "device-registry";

        /// <summary>
        /// Service name of document
        /// </summary>
        private const string SERVICE_NAME_DOCUMENT = "document";

        /// <summary>
        /// Service name of orchestration
        /// </summary>
        private const string SERVICE_NAME_ORCHESTRATION = "orchestration";

        /// <summary>
        /// Service name of user query oauth resource
        /// </summary>
        private const string SERVICE_NAME_USER_QUERY_OAUTH = "user-query-oauth-resource";
        #endregion

        #region Pholio information
        /// <summary>
        /// Cookie infomation
        /// </summary>
        private Cookie m_cookie;

        #endregion


        /// <summary>
        /// Websocket client entity
        /// </summary>
        private WebSocket m_webSocket;

        /// <summary>
        /// Latest WSS command
        /// </summary>
        private WSS_COMMAND_TYPE m_latestWssCommand;

        /// <summary>
        /// Pairing cancel flag
        /// </summary>
        private bool m_isCancel;

        /// <summary>
        /// Target master deviceId
        /// </summary>
        private string m_targetMasterId = string.Empty;

        /// <summary>
        /// Target master deviceId
        /// </summary>
        public string TargetMasterId
        {
            // Set by StartPair. The EndpointState and EndpointJoined handlers compare against it
            // to tell when the master device has joined the session.
            get
            {
                return m_targetMasterId;
            }
        }
        /// <summary>
        /// Hendrix peerId
        /// </summary>
        private string m_currentHendrixEndPointId = string.Empty;

        /// <summary>
        /// Current session master name
        /// </summary>
        private string m_currentSessionName = String.Empty;

        /// <summary>
        /// Room id taken from a RemoterCreateSessionResponse. It is held until a ContentAdd with
        /// the same id completes the share, and is cleared then or when the share timer expires.
        /// </summary>
        private string m_pendingShareSessionId = String.Empty;
        public string PendingShareSessionId
        {
            get
            {
                return m_pendingShareSessionId;
            }
        }

        /// <summary>
        /// Document id set by StartShare. On ContentAdd it is copied into the new ContentSession
        /// and then cleared; the share timeout passes it to StopShare.
        /// </summary>
        private string m_pendingShareDocumentId = String.Empty;
        public string PendingShareDocumentId
        {
            get
            {
                return m_pendingShareDocumentId;
            }
        }

        /// <summary>
        /// Active shares, one ContentSession per shared document, each with its content session id
        /// and URLs. Every add and remove in this class happens under
        /// m_sharingDocumentSessionListLock; the initial capacity of 4 is not a limit.
        /// </summary>
        private List<ContentSession> m_sharingDocumentSessionList = new List<ContentSession>(4);
        private readonly object m_sharingDocumentSessionListLock = new object();
        /// <summary>
        /// Returns the same list object the engine mutates under its private lock, so callers see
        /// later additions and removals rather than a snapshot.
        /// </summary>
        public List<ContentSession> SharingDocumentSessionList
        {
            get
            {
                return m_sharingDocumentSessionList;
            }
        }

        /// <summary>
        /// Engine
        /// </summary>
        private static PholioEngine m_engine;

        /// <summary>
        /// Started by StartPair; fires once after 20 seconds to cancel a pairing that has not
        /// reached PAIRED.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer m_pairTimeOut;

        /// <summary>
        /// Started by StartShare; fires once after 20 seconds to undo a share that has not reached
        /// SHARING.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer m_shareTimeOut;

        /// <summary>
        /// Recreated by each successful Login and stopped on Orion logout; each tick runs KeepLive.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer m_keepLiveTimer;

        /// <summary>
        /// Creates the single engine on first access. The private constructor subscribes to Orion
        /// and pair-status events, so those hooks exist only from the first use of Instance onward.
        /// </summary>
        public static PholioEngine Instance
        {
            get
            {
                if (m_engine == null)
                {
                    m_engine = new PholioEngine();
                }
                return m_engine;                
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private PholioEngine()
        {
            // Hooks Orion login and logout so a Pholio login follows every Orion login and
            // keep-alive checks stop with the Orion logout.
            m_orionEngine = ServiceEngineFactory.Instance().GetOrionEngine();
            m_orionEngine.LoginSuccess += new EventHandler<EventArgs>(m_orionEngine_LoginSuccess);
            m_orionEngine.LogoutCompleted += new EventHandler<EventArgs>(m_orionEngine_LogoutCompleted);

            // Every pair-status change, including those this engine sets itself, is re-raised
            // through NotificationReceived.
            CloudPairStatusManager.Instance.CloudPairStatusChanged += new EventHandler<CloudPairStatusChangedEventArgs>(Instance_CloudPairStatusChanged);

            // The two timers are created here but not started; StartPair and StartShare start them
            // and the completion paths stop them.
            m_pairTimeOut = new System.Windows.Threading.DispatcherTimer();
            m_pairTimeOut.Interval = new TimeSpan(0, 0, 20);
            m_pairTimeOut.Tick += new EventHandler(m_pairTimeOut_Tick);

            m_shareTimeOut = new System.Windows.Threading.DispatcherTimer();
            m_shareTimeOut.Interval = new TimeSpan(0, 0, 20);
            m_shareTimeOut.Tick += new EventHandler(m_shareTimeOut_Tick);
        }

        /// <summary>
        /// Orion logout completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_orionEngine_LogoutCompleted(object sender, EventArgs e)
        {
            // Stops keep-alive checks once Orion has logged out. The next Login replaces the timer
            // with a new one.
            if (null != m_keepLiveTimer)
            {
                m_keepLiveTimer.Stop();
            }
        }

        /// <summary>
        /// StopShare time out timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_shareTimeOut_Tick(Object sender, EventArgs e)
        {
            LogManager.Debug("[Pholio] StartShare time out, cancel share.");
            // Stopped first so the timer fires only once per StartShare.
            m_shareTimeOut.Stop();

            // Acts only while the share is still pending, because a completed ContentAdd has
            // already moved the status to SHARING. Example: with no other shares, StopShare sets
            // STOPSHARE, finds no session for the pending document because ContentAdd never
            // arrived, sees a count of 0 and sets PAIRED.
            if (CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.STARTSHARE)
            {
                StopShare(m_pendingShareDocumentId);
                m_pendingShareDocumentId = string.Empty;
                m_pendingShareSessionId = string.Empty;
            }
        }


        /// <summary>
        /// Start pair time out timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_pairTimeOut_Tick(Object sender, EventArgs e)
        {
            LogManager.Debug("[Pholio] StartPair time out, cancel pairing.");
            // Stopped first so a pairing attempt is cancelled at most once by this timer.
            m_pairTimeOut.Stop();

            // If EndpointState or EndpointJoined already set PAIRED, nothing is cancelled.
            // Otherwise CancelPairing sets UNPAIRED and raises the cancel flag, and the socket is
            // closed when its next Connected or EndpointState message arrives.
            if (CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.PAIRING)
            {
                CancelPairing();
            }
        }

        /// <summary>
        /// Login success for orion
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_orionEngine_LoginSuccess(object sender, EventArgs e)
        {
            // Login runs synchronously inside the Orion event, so the raiser of LoginSuccess waits
            // for both Pholio HTTP calls to finish.
            Login();
        }

        
        /// <summary>
        /// Cloud pair status changed event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Instance_CloudPairStatusChanged(object sender, CloudPairStatusChangedEventArgs e)
        {
            // Wraps the pair-status arguments unchanged so listeners get one event type for all
            // engine notifications.
            if (NotificationReceived != null)
            {
                NotificationReceived(this, new ServiceEngineNotificationEventArgs(e));
            }
        }

        #region Method of login/logout

        /// <summary>
        /// Login for pholio
        /// </summary>
        public HttpStatusCode Login()
        {
            // Unused marks a failure with no HTTP response, such as a connection error or an
            // unreadable token reply, and is returned as is in that case.
            HttpStatusCode status_code = HttpStatusCode.Unused;

            try
            {
                // 1. Get token
                string userAppTokensServiceUrl = m_orionEngine.GetUrl("user-app-tokens");
                // Step 1 asks the user-app-tokens service for an app token for APP_ID in the
                // current Orion Tid.
                HttpWebRequest request = HttpWebRequestUtil.Create(String.Format("{0}/apptoken/pholio?uaid={1}&tid={2}", userAppTokensServiceUrl, APP_ID,m_orionEngine.Tid));
                request.Method = "POST";
                request.Headers["Origin"] = PHOLIO_ORIGIN_HEADER;

                // Orion's cookies are attached so the token is issued within the existing Orion
                // login.
                CookieContainer cookies = m_orionEngine.GetCookie();
                if (cookies != null)
                {
                    request.CookieContainer = cookies;
                }

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    // Reads the whole reply and takes its "token" field. If the field is missing,
                    // m_token becomes null and the login body below carries an empty token value.
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    string tokenResult = reader.ReadToEnd();
                    reader.Close();

                    JObject tokenResultJson = JObject.Parse(tokenResult);
                    m_token = (string)tokenResultJson["token"];
                }

                // 2. Login pholio
                string authPholioServiceUrl = m_orionEngine.GetUrl("auth-user-pholio");
                // Step 2 posts the token to the auth-user-pholio service to obtain the Pholio
                // session cookie.
                request = HttpWebRequestUtil.Create(String.Format("{0}/login?tid={1}", authPholioServiceUrl,m_orionEngine.Tid));
                request.Method = "POST";
                request.Headers["Origin"] = PHOLIO_ORIGIN_HEADER;
                // The JSON body is built by string formatting, so the doubled braces produce
                // literal braces around the single "token" property.
                byte[] data = new ASCIIEncoding().GetBytes(string.Format("{{\"token\": \"{0}\"}}", m_token));//send token
                request.ContentType = "application/json";
                // ContentLength must be set before the request stream is opened and written.
                request.ContentLength = data.Length;
                request.GetRequestStream().Write(data, 0, data.Length);

                using (HttpWebResponse loginResponse = request.GetResponse() as HttpWebResponse)
                {
                    // A temporary container parses the Set-Cookie header against the auth service
                    // URI. Only the first cookie it yields is kept in m_cookie, and later REST
                    // calls and the WebSocket use that one cookie.
                    CookieContainer tempContainer = new CookieContainer();
                    Uri uri = new Uri(m_orionEngine.GetUrl("auth-user-pholio"));
                    // If the reply has no Set-Cookie header, this call throws. The general catch
                    // then logs it, the keep-alive timer is not restarted and Unused is returned.
                    tempContainer.SetCookies(uri, loginResponse.Headers["Set-Cookie"]);
                    CookieCollection cookieCollection = tempContainer.GetCookies(uri);
                    if (cookieCollection.Count > 0)
                    {
                        m_cookie = cookieCollection[0];
                        LogManager.Debug("[Pholio] Scheme: {0}, Delemiter: {1}, Host: {2}, Authority: {3}",uri.Scheme,Uri.SchemeDelimiter, uri.Host,uri.Authority);
                        LogManager.Debug("[Pholio] Pholio cookie: {0}", m_cookie.Name);
                        // Copies the cookie into WinINet under the scheme, the "://" delimiter and
                        // the authority, which is the host plus the port when it is not the
                        // scheme's default.
                        InternetSetCookie(uri.Scheme + Uri.SchemeDelimiter + uri.Authority, null, m_cookie.ToString());
                    }

                    // Reached only for a success status, because GetResponse throws a WebException
                    // for error statuses.
                    status_code = loginResponse.StatusCode;
                }

                // Restarted only after both steps succeed, so a failed login leaves any earlier
                // keep-alive timer as it was.
                ReinitializeKeepLiveTimer();

            }
            catch (WebException webEx)
            {
                LogManager.Exception(webEx);
                // An error status from either step arrives here with a response; its body is
                // logged and its status returned. A connection failure has no response and leaves
                // Unused.
                if (webEx.Response != null)
                {
                    using (var tempResponse = (HttpWebResponse)webEx.Response)
                    using (StreamReader reader = new StreamReader(tempResponse.GetResponseStream()))
                    {
                        LogManager.Error("Error, status_code: [{0}], response: [{1}]", (int)tempResponse.StatusCode, reader.ReadToEnd());

                        status_code = tempResponse.StatusCode;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as invalid JSON in the token reply, is logged and
                // reported as Unused.
                LogManager.Exception(ex);
            }

            return status_code;
        }

        /// <summary>
        /// Reinitialize keep live timer
        /// </summary>
        private void ReinitializeKeepLiveTimer()
        {
            // The old timer is stopped before it is replaced, so only one keep-alive ticks no
            // matter how often Login succeeds.
            if (null != m_keepLiveTimer)
            {
                m_keepLiveTimer.Stop();
            }
            m_keepLiveTimer = new System.Windows.Threading.DispatcherTimer();
            // A check every 25 minutes.
            m_keepLiveTimer.Interval = new TimeSpan(0, 25, 0);
            m_keepLiveTimer.Tick += new EventHandler(m_keepLiveTimer_Tick);
            m_keepLiveTimer.Start();
        }

        /// <summary>
        /// Keep live timer process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_keepLiveTimer_Tick(object sender, EventArgs e)
        {
            // Runs on the dispatcher thread, because DispatcherTimer ticks are delivered there.
            KeepLive();            
        }

        /// <summary>
        /// Start pairing
        /// </summary>
        /// <param name="pin"></param>
        /// <param name="masterDeviceId"></param>
        public PholioError StartPair(string locationId, string pin, string masterDeviceId)
        {
            LogManager.Debug("[Pholio][Performance] StartPair begin!");
            // The REST steps run synchronously on the caller's thread; only the final WebSocket
            // join completes asynchronously.
            PholioError error_code = PholioError.UNKNOWN;
            // The cancel flag is reset, the target recorded, the timer started and PAIRING
            // published before any network call, so CancelPairing from the UI or the timeout can
            // take effect between steps.
            m_isCancel = false;
            m_targetMasterId = masterDeviceId;
            m_pairTimeOut.Start();
            CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.PAIRING;

            string pairingId = string.Empty;
            string sessionName = String.Empty;
            string sessionUrl = String.Empty;

            if (m_isCancel)
            {
                return PholioError.CANCEL;
            }

            // Step 1 exchanges the PIN for a pairing id at the location service.
            error_code = HttpsGetPairingId(locationId, pin,m_orionEngine.Tid,out pairingId);
            if (error_code == PholioError.OK)
            {
                // A cancel between steps returns CANCEL at once. CancelPairing has already set
                // UNPAIRED and stopped the timer, so the failure branch below is bypassed.
                if (m_isCancel)
                {
                    return PholioError.CANCEL;
                }

                // Step 2 joins a session via orchestration, which returns the session name and,
                // optionally, a session manager URL.
                error_code = HttpsJoinSession(locationId, pairingId, m_orionEngine.Tid, out sessionName, out sessionUrl);
                if (error_code == PholioError.OK)
                {                    
                    if (m_isCancel)
                    {                        
                        return PholioError.CANCEL;
                    }
                    // OK from here does not mean paired. The status stays PAIRING with the timer
                    // running until the socket handler sees the master join, or until the timer
                    // cancels.
                    WssConnect(sessionUrl, sessionName, m_orionEngine.Tid);
                    // The Connected handler reads this name to send the join request.
                    m_currentSessionName = sessionName;
                }
            }

            // A REST failure stops the timer and sets UNPAIRED, so the caller gets the mapped
            // error and listeners see the status drop.
            if (error_code != PholioError.OK)
            {
                m_pairTimeOut.Stop();
                CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.UNPAIRED;
            }
            
            return error_code;
        }

        /// <summary>
        /// Cancel pairing
        /// </summary>
        public void CancelPairing()
        {
            // Only a pairing in progress changes state. The flag makes the socket handler close
            // the connection on its next Connected or EndpointState message.
            if (CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.PAIRING)
            {
                CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.UNPAIRED;
                m_isCancel = true;
            }
            // Stopped in every case so a later tick cannot cancel a new attempt.
            m_pairTimeOut.Stop();
        }

        /// <summary>
        /// Unpair
        /// </summary>
        public void Unpair()
        {
            // The action depends on the current status. PAIRING is cancelled, SHARING stops every
            // share first, and the socket is then closed if the status allows.
            if (CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.PAIRING)
            {
                CancelPairing();
            }
            else if (CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.SHARING)
            {
                List<ContentSession> contentSessionTempList;
                lock (m_sharingDocumentSessionListLock)
                {
                    // Works from a copy taken under the lock, because each StopShare call removes
                    // its entry from the live list.
                    contentSessionTempList = new List<ContentSession>(m_sharingDocumentSessionList);
                }
                foreach (ContentSession stopSharingContentSession in contentSessionTempList)
                {
                    // Each call closes one share and recomputes the status. With two shares, the
                    // first call leaves a count of 1 and sets SHARING, and the second leaves 0 and
                    // sets PAIRED, so the check below then closes the socket.
                    StopShare(stopSharingContentSession.SharingDocumentID);
                }
                contentSessionTempList.Clear();
            }

            // After the SHARING branch the status is PAIRED, so the socket closes here as well.
            // After a cancelled pairing it is UNPAIRED and the socket is left for the message
            // handler to close.
            if ((CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.PAIRED) ||
                (CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.STARTSHARE))
            {
                WssClose();
            }

            // Forced to UNPAIRED whatever the starting status was, including UNPAIRED itself.
            CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.UNPAIRED;
            m_pairTimeOut.Stop();
        }

        /// <summary>
        /// Get supported cloud storage
        /// </summary>
        /// <param name="jsonStr"></param>
        public PholioError GetSupportedCloudStorage(out string jsonStr)
        {
            LogManager.Debug("[Pholio][Performance] GetSupportedCloudStorage begin!");
            // The service's raw JSON reply is returned through jsonStr and is not parsed here; it
            // stays empty when the request fails.
            PholioError error_code = PholioError.UNKNOWN;
            jsonStr = String.Empty;
            string documentServiceUrl = m_orionEngine.GetUrl(SERVICE_NAME_DOCUMENT);
            // Without a document service URL no request is sent and INVALID_PARAMETER is returned.
            if (!String.IsNullOrEmpty(documentServiceUrl))
            {
                string requestUrl = String.Format("{0}/supported?tid={1}", documentServiceUrl, m_orionEngine.Tid);

                // m_cookie may be null if login never succeeded; the GET is then sent without a
                // cookie.
                HttpStatusCode code =  HttpsGet(requestUrl, m_cookie, out jsonStr);
                // A network failure reaches here as Unused, which maps to UNKNOWN.
                error_code = ConvertToPholioError(SERVICE_NAME_DOCUMENT, code);
            }
            else
            {
                error_code = PholioError.INVALID_PARAMETER;
            }

            LogManager.Debug("[Pholio][Performance] GetSupportedCloudStorage end!");
            return error_code;
        }

        /// <summary>
        /// Get recent share files
        /// </summary>
        /// <param name="jsonStr"></param>
        public PholioError GetRecentShareFiles(out string jsonStr)
        {
            LogManager.Debug("[Pholio][Performance] GetRecentShareFiles begin!");
            PholioError error_code = PholioError.UNKNOWN;
            jsonStr = String.Empty;
            string documentServiceUrl = m_orionEngine.GetUrl(SERVICE_NAME_DOCUMENT);
            if (!String.IsNullOrEmpty(documentServiceUrl))
            {
                // Lists the recently shared files for the current Tid; the reply JSON is passed
                // back unparsed.
                string requestUrl = String.Format("{0}/recent?tid={1}", documentServiceUrl, m_orionEngine.Tid);

                HttpStatusCode code = HttpsGet(requestUrl, m_cookie, out jsonStr);
                error_code = ConvertToPholioError(SERVICE_NAME_DOCUMENT, code);
            }
            else
            {
                error_code = PholioError.INVALID_PARAMETER;
            }

            LogManager.Debug("[Pholio][Performance] GetRecentShareFiles end!");
            return error_code;
        }

        /// <summary>
        /// Get files from storage
        /// </summary>
        /// <param name="storageProvider"></param>
        /// <param name="jsonStr"></param>
        public PholioError GetFilesFromStorage(string storageProvider, out string jsonStr)
        {
            LogManager.Debug("[Pholio][Performance] GetFilesFromStorage begin!");
            PholioError error_code = PholioError.UNKNOWN;
            jsonStr = String.Empty;
            string documentServiceUrl = m_orionEngine.GetUrl(SERVICE_NAME_DOCUMENT);
            if (!String.IsNullOrEmpty(documentServiceUrl))
            {
                // Lists the provider's top level; storageProvider is placed into the query string
                // as given.
                string requestUrl = String.Format("{0}/list?tid={1}&provider={2}", documentServiceUrl, m_orionEngine.Tid, storageProvider);

                HttpStatusCode code = HttpsGet(requestUrl, m_cookie, out jsonStr);
                error_code = ConvertToPholioError(SERVICE_NAME_DOCUMENT, code);
            }
            else
            {
                error_code = PholioError.INVALID_PARAMETER;
            }

            LogManager.Debug("[Pholio][Performance] GetFilesFromStorage end!");
            return error_code;
        }

        /// <summary>
        /// Get files in storage folder
        /// </summary>
        /// <param name="storageProvider"></param>
        /// <param name="folderId"></param>
        /// <param name="jsonStr"></param>
        public PholioError GetFilesFromStorage(string storageProvider, string folderId, out string jsonStr)
        {
            LogManager.Debug("[Pholio][Performance] Get files in storage folder begin!");
            PholioError error_code = PholioError.UNKNOWN;
            jsonStr = String.Empty;
            string documentServiceUrl = m_orionEngine.GetUrl(SERVICE_NAME_DOCUMENT);
            if (!String.IsNullOrEmpty(documentServiceUrl))
            {
                // Same request as the provider overload plus a folder id, both placed into the
                // query string as given.
                string requestUrl = String.Format("{0}/list?tid={1}&provider={2}&folderid={3}", documentServiceUrl, m_orionEngine.Tid, storageProvider, folderId);

                HttpStatusCode code = HttpsGet(requestUrl, m_cookie, out jsonStr);
                error_code = ConvertToPholioError(SERVICE_NAME_DOCUMENT, code);
            }
            else
            {
                error_code = PholioError.INVALID_PARAMETER;
            }

            LogManager.Debug("[Pholio][Performance] Get files in storage folder end!");
            return error_code;
        }

        
        /// <summary>
        /// Share a file
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="documentId"></param>
        public int StartShare(string provider, string documentId)
        {
            // Returns 0 immediately in every case. Whether the share succeeded is only visible
            // through later status changes: SHARING on ContentAdd, or PAIRED or SHARING after a
            // failure or the timeout.
            LogManager.Debug("[Pholio][Performance] StartShare begin!");

            // The timer, pending id and STARTSHARE are all set before sending, because the
            // RemoterCreateSessionResponse and ContentAdd handlers accept replies only while the
            // status is STARTSHARE.
            m_shareTimeOut.Start();
            m_pendingShareDocumentId = documentId;
            CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.STARTSHARE;
            // With no open socket nothing is sent; the share timer then expires after 20 seconds
            // and resets the status through StopShare.
            WssCreateSessionRequestForShare(provider, documentId);

            return 0;
        }

        /// <summary>
        /// Stop sharing
        /// </summary>
        public void StopShare(string documentId)
        {
            // Stopped first so a pending share timeout cannot fire after an explicit stop.
            m_shareTimeOut.Stop();

            // Outside SHARING and STARTSHARE nothing happens beyond stopping the timer.
            if ((CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.SHARING) ||
                (CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.STARTSHARE))
            {
                // STOPSHARE is published as a transient status before the final PAIRED or SHARING.
                CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.STOPSHARE;
                lock (m_sharingDocumentSessionListLock)
                {
                    // Looks the session up by document id. A share still pending has no entry yet,
                    // so no close request is sent for it.
                    ContentSession stopSharingContentSession = m_sharingDocumentSessionList.Find(c => c.SharingDocumentID == documentId);
                    if (stopSharingContentSession != null)
                    {
                        // The close request names the content session id, not the document id.
                        WssCloseSessionRequestForShare(stopSharingContentSession.ContentSessionID);
                        m_sharingDocumentSessionList.Remove(stopSharingContentSession);
                    }
                }

                // The remaining count picks the final status: no shares means PAIRED, any left
                // means SHARING.
                if (m_sharingDocumentSessionList.Count == 0)
                {
                    CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.PAIRED;
                }
                else
                {
                    CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.SHARING;
                }
            }            
        }

        #endregion

        #region Method of websocket
        
        /// <summary>
        /// Error event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webSocket_OnError(object sender, WebSocketSharp.ErrorEventArgs e)
        {
            // Only logs; no state changes here, so a failed pairing is ended by the pair timeout.
            if (!string.IsNullOrEmpty(e.Message))
            {
                LogManager.Error(string.Format("[Pholio] WSS Error: {0}", e.Message));
            }            
        }

        /// <summary>
        /// Websocket message handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void webSocket_OnMessage(object sender, MessageEventArgs e)
        {
            // Every message is dispatched on its "name" field. A malformed message, or one without
            // "name", throws into the catch below and is logged and ignored.
            try
            {
                if (!String.IsNullOrEmpty(e.Data) )
                {
                    LogManager.Debug(string.Format("[Pholio] WSS Receieve: {0}", e.Data));
                    string name = JObject.Parse(e.Data)["name"].ToString();
                    if (name.Equals("Connected", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A connection that completes after a cancel is closed at once. The status
                        // is then UNPAIRED, so the join below is skipped too.
                        if (m_isCancel)
                        {
                            WssClose();
                        }

                        // Requiring CONNECT as the last command keeps a repeated Connected message
                        // from sending a second join request.
                        if ((CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.PAIRING) &&
                            (m_latestWssCommand == WSS_COMMAND_TYPE.CONNECT))
                        {                            
                            //Join session
                            WssJoinSessionRequest(m_currentSessionName);
                        }
                    }
                    else if (name.Equals("JoinSessionResponse", StringComparison.InvariantCultureIgnoreCase))
                    {
                        //No operation
                    }
                    else if (name.Equals("ContentState", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ContentState response = JsonHelper.ParseDetailResponse(e.Data, typeof(ContentState)) as ContentState;
                        //Do nothing
                    }
                    else if (name.Equals("EndpointState", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Same late-cancel close as for Connected.
                        if (m_isCancel)
                        {
                            WssClose();
                        }

                        // Endpoint state counts only after the join request, while the pairing is
                        // still in progress.
                        if ((CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.PAIRING) &&
                            (m_latestWssCommand == WSS_COMMAND_TYPE.JOIN_SESSION))
                        {
                            EndpointState response = JsonHelper.ParseDetailResponse(e.Data, typeof(EndpointState)) as EndpointState;
                            if (response != null)
                            {
                                string hendrixEndpointId = string.Empty;
                                // Searches the reported endpoints for the target master. On a
                                // match its endpoint id is kept for EndpointLeft matching, the
                                // timer stops and the status becomes PAIRED.
                                if (response.IsHendrixJoinedSession(m_targetMasterId, out hendrixEndpointId))
                                {
                                    m_currentHendrixEndPointId = hendrixEndpointId;
                                    m_pairTimeOut.Stop();
                                    CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.PAIRED;
                                    LogManager.Debug("[Pholio][Performance] StartPair end!");
                                }
                            }
                        }
                    }
                    else if (name.Equals("EndpointJoined", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A second way to finish pairing. Whichever of EndpointState and
                        // EndpointJoined matches first sets PAIRED, and the other then fails this
                        // PAIRING guard.
                        if (CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.PAIRING && 
                            m_latestWssCommand == WSS_COMMAND_TYPE.JOIN_SESSION)
                        {
                            EndpointJoined response = JsonHelper.ParseDetailResponse(e.Data, typeof(EndpointJoined)) as EndpointJoined;
                            if (response != null && response.IsHendrixJoinedSession(m_targetMasterId))
                            {
                                m_currentHendrixEndPointId = response.data.id;
                                m_pairTimeOut.Stop();
                                CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.PAIRED;
                                LogManager.Debug("[Pholio][Performance] StartPair end!");
                            }
                        }                        
                    }
                    else if (name.Equals("EndpointLeft", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Processed in any status. Only the departure of the recorded master
                        // endpoint raises the end-session event, compared case-insensitively;
                        // before pairing the recorded id is empty and never matches a real id.
                        EndpointLeft response = JsonHelper.ParseDetailResponse(e.Data, typeof(EndpointLeft)) as EndpointLeft;

                        if (response != null && response.data != null &&
                            m_currentHendrixEndPointId.Equals(response.data.id, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Listeners are told the master left; the pair status is not changed
                            // here.
                            RaiseHendrixEndSessionEvent();
                        }
                    }
                    else if (name.Equals("RemoterCreateSessionResponse", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Accepted only while a share is pending and the share request was the
                        // last command sent.
                        if ((CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.STARTSHARE) &&
                            (m_latestWssCommand == WSS_COMMAND_TYPE.CREATE_SESSION_FOR_SHARE))
                        {
                            RemoterCreateSessionResponse response = JsonHelper.ParseDetailResponse(e.Data, typeof(RemoterCreateSessionResponse)) as RemoterCreateSessionResponse;
                            if (response != null && response.data != null)
                            {
                                // A non-empty rid is kept until the matching ContentAdd arrives.
                                // An empty rid ends the pending share at once: the timer stops and
                                // the status passes through STOPSHARE.
                                if (!string.IsNullOrEmpty(response.data.rid))
                                {
                                    m_pendingShareSessionId = response.data.rid;
                                }
                                else
                                {
                                    m_shareTimeOut.Stop();
                                    CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.STOPSHARE;

                                    // Example: with one share already running, a refused second
                                    // share returns the status to SHARING rather than PAIRED.
                                    if (SharingDocumentSessionList.Count > 0)
                                    {
                                        CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.SHARING;
                                    }
                                    else
                                    {
                                        CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.PAIRED;
                                    } 
                                }
                            }
                        }
                    }
                    else if (name.Equals("ContentAdd", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Same pending-share guard as RemoterCreateSessionResponse, so ContentAdd
                        // is ignored unless a share request is outstanding.
                        if ((CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.STARTSHARE) &&
                            (m_latestWssCommand == WSS_COMMAND_TYPE.CREATE_SESSION_FOR_SHARE))
                        {
                            ContentAdd response = JsonHelper.ParseDetailResponse(e.Data, typeof(ContentAdd)) as ContentAdd;
                            // The content id must equal the rid stored from
                            // RemoterCreateSessionResponse, compared case-insensitively, so
                            // content added by anyone else is ignored.
                            if (response != null && response.data != null && response.data.id != null 
                                && m_pendingShareSessionId.Equals(response.data.id, StringComparison.CurrentCultureIgnoreCase))
                            {
                                lock (m_sharingDocumentSessionListLock)
                                {
                                    // The new session joins the pending document id with the
                                    // remote and viewer URLs from the message attributes. If
                                    // attributes is missing, this throws, the share stays pending
                                    // and the timer later resets it.
                                    m_sharingDocumentSessionList.Add(new ContentSession { ContentSessionID = m_pendingShareSessionId, SharingDocumentID = m_pendingShareDocumentId, SharingRemoteURL = response.data.attributes.remoterUrl, SharingViewerURL = response.data.attributes.viewerUrl});
                                }
                                // Cleared so the next StartShare starts from empty pending ids.
                                m_pendingShareDocumentId = String.Empty;
                                m_pendingShareSessionId = String.Empty;
                                // SHARING is set before the timer stops. Once the status is
                                // SHARING the timeout's STARTSHARE check would not act anyway.
                                CloudPairStatusManager.Instance.PairStatus = CLOUD_PAIR_STATUS.SHARING;
                                m_shareTimeOut.Stop();
                                LogManager.Debug("[Pholio][Performance] StartShare end!");
                            }
                        }
                    }
                    else if (name.Equals("ContentRemove", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if ((CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.SHARING) &&
                            (m_latestWssCommand == WSS_COMMAND_TYPE.CREATE_SESSION_FOR_SHARE))
                        {
                            ContentRemove response = JsonHelper.ParseDetailResponse(e.Data, typeof(ContentRemove)) as ContentRemove;
                            if (response != null && response.data != null)
                            {
                            }
                        }
                    }
                    else if (name.Equals("ContentStop", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The far side stopped a share. It is processed only while SHARING, and
                        // the session is found by content session id with case-sensitive equality.
                        if (CloudPairStatusManager.Instance.PairStatus == CLOUD_PAIR_STATUS.SHARING)
                        {
                            ContentStop response = JsonHelper.ParseDetailResponse(e.Data, typeof(ContentStop)) as ContentStop;
                            if (response != null && response.data != null)
                            {
                                lock (m_sharingDocumentSessionListLock)
                                {
                                    ContentSession stopSharingContentSession = m_sharingDocumentSessionList.Find(c => c.ContentSessionID == response.data.id);
                                    if (stopSharingContentSession != null)
                                    {
                                        // The event is raised while the list lock is held, so
                                        // listeners run inside it, and it carries the document id
                                        // rather than the session id.
                                        RaiseHendrixStopShareEvent(stopSharingContentSession.SharingDocumentID);
                                        m_sharingDocumentSessionList.Remove(stopSharingContentSession);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }
        
        /// <summary>
        /// Connect websocket
        /// </summary>
        /// <param name="sessionName">sessionName</param>
        /// <param name="tid">tid</param>
        private bool WssConnect(string sessionUrl, string sessionName, string tid)
        {
            // Recorded before connecting, because the Connected handler sends the join only when
            // CONNECT is the last command.
            m_latestWssCommand = WSS_COMMAND_TYPE.CONNECT;
            string sessionManagerServiceUrl = m_orionEngine.GetUrl("session-manager");
            // The session manager URL from joinSession is preferred and the session-manager
            // service URL is the fallback. If both are empty, no socket is opened.
            if (!string.IsNullOrEmpty(sessionManagerServiceUrl) || !string.IsNullOrEmpty(sessionUrl))
            {
                string wssUrl = string.Empty;
                if (!string.IsNullOrEmpty(sessionUrl))
                {
                    // Both forms append the session name as id and the Tid as query parameters to
                    // the chosen base URL.
                    wssUrl = string.Format("{0}?id={1}&tid={2}", sessionUrl, sessionName, tid);
                }
                else
                {
                    wssUrl = string.Format("{0}?id={1}&tid={2}", sessionManagerServiceUrl, sessionName, tid);
                }
                LogManager.Debug(string.Format("[Pholio] WSS Connect: {0}", wssUrl));

                WssClose(); // the socket of an earlier pairing that timed out or was canceled
                m_webSocket = new WebSocket(wssUrl);
                // The socket accepts TLS 1.2 only.
                m_webSocket.SslConfiguration.EnabledSslProtocols = System.Security.Authentication.SslProtocols.Tls12;

                if (m_cookie != null)
                {
                    // Only the name and value of the Pholio cookie are copied to the socket's own
                    // cookie type.
                    m_webSocket.SetCookie(new WebSocketSharp.Net.Cookie(m_cookie.Name, m_cookie.Value));
                }                
                m_webSocket.Origin = PHOLIO_ORIGIN_HEADER;
                // Handlers are attached before Connect, so messages sent right after connecting
                // are handled.
                m_webSocket.OnMessage += new EventHandler<MessageEventArgs>(webSocket_OnMessage);
                m_webSocket.OnError += new EventHandler<WebSocketSharp.ErrorEventArgs>(webSocket_OnError);
                m_webSocket.OnClose += new EventHandler<CloseEventArgs>(m_webSocket_OnClose);
                m_webSocket.Connect();
            }

            return false;
        }

        void m_webSocket_OnClose(object sender, CloseEventArgs e)
        {
            // Only logs; the pair status is not changed when the socket closes.
            LogManager.Debug("WSS closed");
        }

        /// <summary>
        /// Close websocket
        /// </summary>
        private void WssClose()
        {
            try
            {
                // The null check and reset make repeated calls harmless. Once the socket is null,
                // every Wss request method sends nothing.
                if (null != m_webSocket)
                {
                    m_webSocket.Close();
                    m_webSocket = null;
                }
            }
            catch (Exception ex)
            {
                // Errors while closing are logged; the socket reference is kept in that case.
                LogManager.Exception(ex);
            }
        }

        /// <summary>
        /// Send JOIN_SESSION request over websocket
        /// </summary>
        /// <param name="sessionName">sessionName</param>
        private void WssJoinSessionRequest(string sessionName)
        {
            if (null != m_webSocket)
            {
                // Set before sending so the EndpointState and EndpointJoined handlers accept the
                // replies to this join.
                m_latestWssCommand = WSS_COMMAND_TYPE.JOIN_SESSION;
                JoinSessionRequest request = new JoinSessionRequest(sessionName);
                string message = JsonHelper.ConvertToJson(request);
                WssSend(message);
            }
        }

        /// <summary>
        /// Send CREATE_SESSION request over websocket for share
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="documentId"></param>
        private void WssCreateSessionRequestForShare(string provider, string documentId)
        {
            if (null != m_webSocket)
            {
                // Set before sending because the RemoterCreateSessionResponse and ContentAdd
                // handlers require CREATE_SESSION_FOR_SHARE as the last command.
                m_latestWssCommand = WSS_COMMAND_TYPE.CREATE_SESSION_FOR_SHARE;
                RemoterCreateSessionRequest request = new RemoterCreateSessionRequest(provider, documentId);
                string message = JsonHelper.ConvertToJson(request);
                WssSend(message);
            }
        }

        /// <summary>
        /// Send CLOSE_SESSION request over websocket
        /// </summary>
        /// <param name="sessionId"></param>
        private void WssCloseSessionRequestForShare(string sessionId)
        {
            if (null != m_webSocket)
            {
                // Changes the last command, which decides whether later
                // RemoterCreateSessionResponse and ContentAdd messages pass their guards.
                m_latestWssCommand = WSS_COMMAND_TYPE.CLOSE_SESSION_FOR_SHARE;
                RemoterCloseSessionRequest request = new RemoterCloseSessionRequest(sessionId);
                string message = JsonHelper.ConvertToJson(request);
                WssSend(message);
            }
        }

        /// <summary>
        /// Send message over websocket
        /// </summary>
        /// <param name="message">message</param>
        private void WssSend(string message)
        {
            // Logs the full outgoing message. Callers check that the socket exists, because Send
            // is called on m_webSocket directly.
            LogManager.Debug(string.Format("[Pholio] WSS Send: {0}", message));
            m_webSocket.Send(message);
        }
        #endregion

        #region Method of web request

        /// <summary>
        /// Get pairing id
        /// </summary>
        /// <param name="pin"></param>
        /// <param name="tid"></param>
        /// <param name="pairingId"></param>
        private PholioError HttpsGetPairingId(string locationId, string pin, string tid, out string pairingId)
        {
            // pairingId stays empty unless the reply is 200 and carries a "pairingId" field.
            pairingId = string.Empty;

            string locationServiceUrl = m_orionEngine.GetUrl(SERVICE_NAME_LOCATION);
            string requestUrl = string.Format("{0}/{1}/pair?tid={2}", locationServiceUrl, locationId, tid);
            string responseMessage = string.Empty;
            // Built as a JObject so the PIN is JSON-escaped in the {"pin": ...} body.
            JObject request_Content = new JObject(new JProperty("pin", pin));

            string requestData = request_Content.ToString();
            // HttpsPost masks any body containing "pin" in its log, so the PIN is not written
            // there.
            HttpStatusCode statusCode = HttpsPost(requestUrl, m_cookie, requestData, out responseMessage);
            if (statusCode == HttpStatusCode.OK)
            {
                JObject jsonObject = JObject.Parse(responseMessage);
                if (jsonObject["pairingId"] != null)
                {
                    pairingId = jsonObject["pairingId"].ToString();
                }
            }

            // Location errors map as follows: 401 to LOCATION_REQUIRE_PIN, 403 to
            // LOCATION_INVALID_PIN and 404 to LOCATION_NOT_FOUND.
            return ConvertToPholioError(SERVICE_NAME_LOCATION, statusCode);
        }

        /// <summary>
        /// Join session
        /// </summary>
        /// <param name="pairingId"></param>
        /// <param name="tid"></param>
        /// <param name="sessionName"></param>
        /// <param name="sessionUrl"></param>
        private PholioError HttpsJoinSession(string locationId, string pairingId, string tid, out string sessionName, out string sessionUrl)
        {
            sessionName = string.Empty;
            sessionUrl = string.Empty;

            string orchestrationServiceUrl = m_orionEngine.GetUrl(SERVICE_NAME_ORCHESTRATION);
            string requestUrl = String.Format("{0}/joinSession?&tid={1}", orchestrationServiceUrl, tid);
            string responseMessage = string.Empty;
            JObject request_Content = new JObject(
                                            new JProperty("locationId", locationId),
                                            new JProperty("pairingId",pairingId)
                                            );

            string requestData = request_Content.ToString();
            HttpStatusCode statusCode = HttpsPost(requestUrl, m_cookie, requestData, out responseMessage);
            // Both 200 and 202 are read as success; ConvertToPholioError maps 202 from
            // orchestration to OK as well.
            if (statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.Accepted)
            {
                JObject jsonObject = JObject.Parse(responseMessage);
                if (jsonObject["sessionName"] != null)
                {
                    // Both fields are optional. An empty sessionUrl makes WssConnect fall back to
                    // the session-manager service URL.
                    sessionName = jsonObject["sessionName"].ToString();
                }

                if (jsonObject["sessionManagerUrl"] != null)
                {
                    sessionUrl = jsonObject["sessionManagerUrl"].ToString();
                }                
            }

            return ConvertToPholioError(SERVICE_NAME_ORCHESTRATION, statusCode);
        }


        /// <summary>
        /// Https get
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cookie"></param>
        /// <param name="responseMessage"></param>
        /// <returns>
        /// response HttpStatusCode if success, unused for others
        /// </returns>
        private HttpStatusCode HttpsGet(string url, Cookie cookie, out string responseMessage)
        {
            // Unused is returned when no HTTP response is received at all.
            HttpStatusCode statusCode = HttpStatusCode.Unused;
            responseMessage = string.Empty;
            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(url);
                request.Method = "GET";
                request.ContentType = "application/json";
                request.Headers["Origin"] = PHOLIO_ORIGIN_HEADER;

                // A fresh container holding only the given cookie is used per request, so no other
                // cookies are sent.
                if (null != cookie)
                {
                    request.CookieContainer = new CookieContainer();
                    request.CookieContainer.Add(cookie);
                }
                // GetResponse throws for error statuses, so those codes are read in the
                // WebException catch.
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    statusCode = response.StatusCode;
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    responseMessage = reader.ReadToEnd();
                    reader.Close();
                    // A Set-Cookie on any successful GET replaces m_cookie with the first cookie
                    // parsed, so later calls, KeepLive's check among them, send the renewed value.
                    string setCookie = response.Headers["Set-Cookie"];
                    if (!string.IsNullOrEmpty(setCookie))
                    {
                        CookieContainer tempContainer = new CookieContainer();
                        Uri uri = new Uri(url);
                        tempContainer.SetCookies(uri, setCookie);
                        CookieCollection cookieCollection = tempContainer.GetCookies(uri);
                        if (cookieCollection.Count > 0)
                        {
                            m_cookie = cookieCollection[0];
                        }
                    }
                }
            }
            catch (WebException webEx)
            {
                // An error response's status is returned and its body logged; without a response
                // the status stays Unused.
                HttpWebResponse tempResponse = webEx.Response as HttpWebResponse;
                if (null != tempResponse)
                {
                    statusCode = tempResponse.StatusCode;
                    using (tempResponse)
                    using (StreamReader reader = new StreamReader(tempResponse.GetResponseStream()))
                    {
                        LogManager.Error("[Pholio] WebError, status_code: [{0}], response: [{1}]", (int)tempResponse.StatusCode, reader.ReadToEnd());
                    }
                }

                LogManager.Exception(webEx);
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            return statusCode;
        }

        /// <summary>
        /// Https post
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cookie"></param>
        /// <param name="requestData"></param>
        /// <param name="responseMessage"></param>
        /// <returns>
        /// response HttpStatusCode if success, unused for others
        /// </returns>
        private HttpStatusCode HttpsPost(string url, Cookie cookie, string requestData, out string responseMessage)
        {
            // Only the URL is logged here; the body is logged below with the PIN masked.
            LogManager.Debug("[Pholio] HttpsPost Request {0}", url);
            HttpStatusCode statusCode = HttpStatusCode.Unused;
            responseMessage = string.Empty;

            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers["Origin"] = PHOLIO_ORIGIN_HEADER;
                if (null != cookie)
                {
                    request.CookieContainer = new CookieContainer();
                    request.CookieContainer.Add(cookie);
                }

                // An empty body sends a POST without content or ContentLength.
                if (!string.IsNullOrEmpty(requestData))
                {
                    string loggingRequestConetent = requestData;

                    // Any body containing "pin" anywhere is logged as a fixed masked placeholder
                    // instead of its text, while the real body is still sent.
                    if (loggingRequestConetent.Contains("pin"))
                    {
                        loggingRequestConetent = "\"pin\" : \"******\"";
                    }
                    LogManager.Debug(string.Format("[Pholio] HttpsPost request body is {0}", loggingRequestConetent));

                    request.ContentLength = requestData.Length;
                    // The body is written ASCII-encoded, one byte per character, so the
                    // ContentLength above is taken from the character count.
                    StreamWriter writer = new StreamWriter(request.GetRequestStream(), Encoding.ASCII);
                    writer.Write(requestData);
                    writer.Close();                
                }

                // Unlike HttpsGet, Set-Cookie headers of POST replies are not read, so POSTs never
                // change m_cookie.
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    statusCode = response.StatusCode;
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    responseMessage = reader.ReadToEnd();
                    reader.Close();
                    LogManager.Debug("[Pholio] HttpsPost response {0}", responseMessage);
                }
            }
            catch (WebException webEx)
            {
                HttpWebResponse tempResponse = webEx.Response as HttpWebResponse;
                if (null != tempResponse)
                {
                    // Same error handling as HttpsGet: the status is taken from the error response
                    // when there is one.
                    statusCode = tempResponse.StatusCode;
                    using (tempResponse)
                    using (StreamReader reader = new StreamReader(tempResponse.GetResponseStream()))
                    {
                        LogManager.Error("[Pholio] WebError, status_code: [{0}], response: [{1}]", (int)tempResponse.StatusCode, reader.ReadToEnd());
                    }
                }

                LogManager.Exception(webEx);
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            return statusCode;
        }

        /// <summary>
        /// Convert http status code to pholio error code
        /// </summary>
        /// <param name="serviceName">device-location device-registry document orchestration</param>
        /// <param name="code">http status code</param>
        private PholioError ConvertToPholioError(string serviceName, HttpStatusCode code)
        {
            // 200 and 500 map the same for every service; other codes depend on the service, and
            // anything unmapped, including Unused, stays UNKNOWN. Example: 409 from document gives
            // DOCS_TOKEN_ERROR, while 404 from document gives UNKNOWN.
            PholioError result = PholioError.UNKNOWN;
            if (code == HttpStatusCode.OK)
            {
                result = PholioError.OK;
            }
            else if (code == HttpStatusCode.InternalServerError)
            {
                result = PholioError.INTERNAL_SERVER_ERROR;
            }
            else
            {
                // Service names are compared case-insensitively against the constants above.
                if (serviceName.Equals(SERVICE_NAME_LOCATION, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (code == HttpStatusCode.Unauthorized)
                    {
                        result = PholioError.LOCATION_REQUIRE_PIN;
                    }
                    else if (code == HttpStatusCode.Forbidden)
                    {
                        result = PholioError.LOCATION_INVALID_PIN;
                    }
                    else if (code == HttpStatusCode.NotFound)
                    {
                        result = PholioError.LOCATION_NOT_FOUND;
                    }
                }
                else if (serviceName.Equals(SERVICE_NAME_DEVICE_REGISTRY, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (code == HttpStatusCode.NotFound)
                    {
                        result = PholioError.DEVICE_NOT_FOUND;
                    }
                }
                else if (serviceName.Equals(SERVICE_NAME_DOCUMENT, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (code == HttpStatusCode.Unauthorized)
                    {
                        result = PholioError.DOCS_PERMISSION_ERROR;
                    }
                    else if (code == HttpStatusCode.Forbidden)
                    {
                        result = PholioError.DOCS_RESOURCE_ERROR;
                    }
                    else if (code == HttpStatusCode.Conflict)
                    {
                        result = PholioError.DOCS_TOKEN_ERROR;
                    }
                    else if (code == HttpStatusCode.GatewayTimeout)
                    {
                        result = PholioError.DOCS_OAUTH_TIME_OUT;
                    }
                }
                else if (serviceName.Equals(SERVICE_NAME_ORCHESTRATION, StringComparison.InvariantCultureIgnoreCase))
                {
                    // 202 counts as success only for orchestration, matching HttpsJoinSession's
                    // acceptance of Accepted.
                    if (code == HttpStatusCode.Accepted)
                    {
                        result = PholioError.OK;
                    }
                    else if (code == HttpStatusCode.NotFound)
                    {
                        result = PholioError.LOCATION_NOT_FOUND;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Keep Orion session and pholio cookie alive
        /// </summary>
        private void KeepLive()
        {
            // Skipped while Orion is logged out, so ticks between an Orion logout and the next
            // login do nothing.
            if (m_orionEngine.IsOrionLoginSuccess)
            {
                string authPholioServiceUrl = m_orionEngine.GetUrl("auth-user-pholio");
                if (!string.IsNullOrEmpty(authPholioServiceUrl))
                {
                    string requestUrl = string.Format("{0}/check?tid={1}", authPholioServiceUrl, m_orionEngine.Tid);
                    string responseMsg;
                    // Any status but 200, including Unused from a network failure, is treated as
                    // an expired session.
                    HttpStatusCode code = HttpsGet(requestUrl, m_cookie, out responseMsg);
                    if (code != HttpStatusCode.OK)
                    {
                        // Logs out through OrionEngine's static instance.
                        OrionEngine.Instance().Logout();

                        // BeginInvoke queues the expiry box on the application dispatcher, so it
                        // appears after this tick returns rather than inside it.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            SessionExpirationMessageBox sessionExpiredMessageBox = new SessionExpirationMessageBox();
                            sessionExpiredMessageBox.ShowMessageBox();
                        }), null);
                    }
                }
            }
        }

        #endregion

        #region Orion event

        /// <summary>
        /// Hendrix stop sharing event
        /// </summary>
        private void RaiseHendrixStopShareEvent(String stopSharingFileId)
        {
            // The stopped document's id goes to listeners through
            // HendrixStopSharingContentEventArgs inside the common notification args.
            if (NotificationReceived != null)
            {
                NotificationReceived(this, new ServiceEngineNotificationEventArgs(new HendrixStopSharingContentEventArgs() { StopSharingFileId = stopSharingFileId }));
            }
        }

        /// <summary>
        /// Hendrix end session event
        /// </summary>
        private void RaiseHendrixEndSessionEvent()
        {
            // Raised when the paired master endpoint leaves. The pair status is left to listeners
            // and later calls.
            if (NotificationReceived != null)
            {
                NotificationReceived(this, new ServiceEngineNotificationEventArgs(new HendrixEndSessionEventArgs()));
            }
        }
        #endregion
    }
}
