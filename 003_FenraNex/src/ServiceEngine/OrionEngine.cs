/*
 * Client for the Orion cloud, kept as a single instance. The call order is: StoreTidByMail finds
 * the tenant and drops the cached service directory, CreateLoginURI reads the directory's auth
 * address, and Login shows the sign-in page in the WebBrowser given through Browser.
 * Browser_Navigating catches the redirect to the login callback, copies the browser's cookies for
 * each directory address into m_cookies, and raises LoginSuccess or LoginFail. Every later service
 * call resolves its address through GetUrl and goes through HttpsRequest, which sends m_cookies
 * when set and returns the HTTP status.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RealPresenceContent.Model.Orion;
using RealPresenceContent.Model.Orion.JsonData;
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace RealPresenceContent.ServiceEngine
{
    /// <summary>
    /// Orion engine: the client of the Orion cloud. It finds the user's tenant (tid) by mail address, reads the tenant's
    /// service directory at the address of the app setting GLOBLE_SERVICE_DIRECTORY, signs the user in through the
    /// sign-in page in the WebBrowser, and asks the cloud's services for locations, devices, linked storage and updates.
    /// </summary>
    internal class OrionEngine : IOrionEngine
    {
        /// <summary>
        /// Name of the app setting that holds the base address of the tenant and service lookups.
        /// </summary>
        private const string SERVICE_DIRECTORY_SETTING = "GLOBLE_SERVICE_DIRECTORY";

        /// <summary>
        /// Where the sign-in page and the storage link page send the browser back when they are done (the app's own scheme).
        /// </summary>
        private const string LOGIN_CALLBACK = "cydezo://companionapp/login";
        private const string O365_CALLBACK = "cydezo://companionapp/o365";

        #region Define constant
        /// <summary>
        /// Keys looked up in the tenant's service directory returned by GetUrl.
        /// </summary>
        private const string SERVICE_NAME_AUTH = "auth-user";
        private const string SERVICE_NAME_LOCATION = "device-location";
        private const string SERVICE_NAME_DEVICE_REGISTRY = "device-registry";
        private const string SERVICE_NAME_USER_QUERY_OAUTH = "user-query-oauth-resource";
        private const string SERVICE_NAME_SOFTWARE_UPDATE = "software-update";
        private const string ONEDRIVE_PROVIDER = "OneDrive";
        #endregion

        /// <summary>
        /// Created eagerly when the type is first used; Instance always returns this object.
        /// </summary>
        private static readonly OrionEngine m_engine = new OrionEngine();

        /// <summary>
        /// Guards m_serviceDirectory, which is read and filled by GetUrl, reset by StoreTidByMail
        /// and enumerated by Browser_Navigating.
        /// </summary>
        private readonly object m_directoryLock = new object();

        /// <summary>
        /// Service name to address, for the current tenant; null until read.
        /// </summary>
        private Dictionary<string, string> m_serviceDirectory;

        private WebBrowser m_browser;
        private string m_loginUri = string.Empty;
        private string m_tid = string.Empty;
        private string m_uuid = string.Empty;
        private string m_accountMail = string.Empty;

        /// <summary>
        /// The Orion session cookies the sign-in left in the WebBrowser, for each service of the tenant.
        /// </summary>
        private CookieContainer m_cookies;

        public event EventHandler<EventArgs> LoginSuccess;
        public event EventHandler<LoginFailEventArgs> LoginFail;
        public event EventHandler<EventArgs> LogoutCompleted;

        public static OrionEngine Instance()
        {
            return m_engine;
        }

        private OrionEngine()
        {
        }

        public WebBrowser Browser
        {
            get { return m_browser; }
            // Moves the Navigating handler to the new browser, so only the current one is watched.
            // Setting the same browser again does nothing, which avoids a double subscription.
            set
            {
                if (m_browser != value)
                {
                    if (m_browser != null)
                    {
                        m_browser.Navigating -= Browser_Navigating;
                    }
                    m_browser = value;
                    if (m_browser != null)
                    {
                        m_browser.Navigating += Browser_Navigating;
                    }
                }
            }
        }

        public bool IsOrionLoginSuccess { get; set; }

        public string Tid
        {
            get { return m_tid; }
        }

        public string Uuid
        {
            get { return m_uuid; }
        }

        public string O365CallBack
        {
            get { return O365_CALLBACK; }
        }

        public string accountMail
        {
            get { return m_accountMail; }
        }

        public string GLOBLE_SERVICE_DIRECTORY
        {
            // A setting ending in '/' loses it, so the appended '/tenant' and '/services' give a
            // single slash. A missing setting gives empty, and StoreTidByMail and GetUrl then skip
            // their requests.
            get { return (ConfigurationManager.AppSettings[SERVICE_DIRECTORY_SETTING] ?? string.Empty).TrimEnd('/'); }
        }

        #region Method of login/logout

        /// <summary>
        /// Finds the tenant of the mail address: GET {directory}/tenant?mail= answers {"tid": ...}.
        /// </summary>
        /// <returns>null when stored, else the error to show</returns>
        public string StoreTidByMail(string mail)
        {
            string tid = null;
            string responseMessage;
            // The request is skipped when no directory address is configured. A non-200 answer
            // leaves tid null, which leads to the error text below.
            if (!string.IsNullOrEmpty(GLOBLE_SERVICE_DIRECTORY) &&
                HttpsRequest("GET", string.Format("{0}/tenant?mail={1}", GLOBLE_SERVICE_DIRECTORY, Uri.EscapeDataString(mail)), null, out responseMessage) == HttpStatusCode.OK)
            {
                try
                {
                    // A body without 'tid' gives null, and a body that is not a JSON object
                    // throws; the exception is logged.
                    tid = (string)JObject.Parse(responseMessage)["tid"];
                }
                catch (Exception ex)
                {
                    LogManager.Exception(ex);
                }
            }

            if (string.IsNullOrEmpty(tid))
            {
                return StringUtils.GetString("PPA_ORION_CONNECTION_FAIL");
            }

            m_tid = tid;
            m_accountMail = mail;
            // Dropping the cached directory makes the next GetUrl fetch the services of the new
            // tenant.
            lock (m_directoryLock)
            {
                m_serviceDirectory = null;
            }
            return null;
        }

        /// <summary>
        /// The sign-in page of the tenant for the stored mail address; empty when the cloud can't be reached.
        /// </summary>
        public string CreateLoginURI()
        {
            m_loginUri = string.Empty;
            // GetUrl may fetch the directory here. If it can't, m_loginUri stays empty, and Login
            // then raises LoginFail.
            string authServiceUrl = GetUrl(SERVICE_NAME_AUTH);
            if (!string.IsNullOrEmpty(authServiceUrl))
            {
                // The mail and callback are escaped because they contain characters such as '@',
                // ':' and '/' that would break the query. m_tid is inserted as it was stored.
                m_loginUri = string.Format("{0}/login?tid={1}&mail={2}&callback={3}", authServiceUrl, m_tid, Uri.EscapeDataString(m_accountMail), Uri.EscapeDataString(LOGIN_CALLBACK));
            }
            return m_loginUri;
        }

        /// <summary>
        /// Shows the sign-in page in the Browser; it ends at the callback address (Browser_Navigating).
        /// </summary>
        public void Login()
        {
            // Requires Browser to be set and CreateLoginURI to have produced an address; otherwise
            // sign-in fails at once.
            if (m_browser != null && !string.IsNullOrEmpty(m_loginUri))
            {
                LogManager.Debug("[Orion] Login: {0}", m_loginUri);
                m_browser.Navigate(m_loginUri);
            }
            else
            {
                RaiseLoginFail(StringUtils.GetString("PPA_ORION_CONNECTION_FAIL"));
            }
        }

        /// <summary>
        /// The sign-in page sends the browser to the callback: ?uuid=(user id) when signed in, ?error=(message) when not.
        /// </summary>
        private void Browser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Case-insensitive prefix match on the login callback. Every other navigation,
            // including the sign-in pages themselves, goes on untouched.
            if (e.Uri == null || !e.Uri.AbsoluteUri.StartsWith(LOGIN_CALLBACK, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            // Cancelling stops the browser from trying to open the app's own scheme.
            e.Cancel = true;
            NameValueCollection query = HttpUtility.ParseQueryString(e.Uri.Query);
            // An error parameter takes precedence even if a uuid is also present.
            if (!string.IsNullOrEmpty(query["error"]))
            {
                RaiseLoginFail(query["error"]);
                return;
            }

            // A missing uuid becomes empty, and sign-in still counts as a success.
            m_uuid = query["uuid"] ?? string.Empty;
            m_cookies = new CookieContainer();
            lock (m_directoryLock)
            {
                // Cookies are read for each service address in the directory that CreateLoginURI
                // loaded. With no directory, m_cookies stays empty. Each ';'-separated name=value
                // pair is added under that address.
                foreach (string serviceUrl in (m_serviceDirectory ?? new Dictionary<string, string>()).Values)
                {
                    try
                    {
                        Uri uri = new Uri(serviceUrl);
                        foreach (string cookie in System.Windows.Application.GetCookie(uri).Split(';'))
                        {
                            m_cookies.SetCookies(uri, cookie.Trim());
                        }
                    }
                    catch (Exception)
                    {
                        // no cookie for this service
                    }
                }
            }

            IsOrionLoginSuccess = true;
            LogManager.Debug("[Orion] Login success: {0}", m_accountMail);
            if (LoginSuccess != null)
            {
                LoginSuccess(this, EventArgs.Empty);
            }
        }

        private void RaiseLoginFail(string error)
        {
            LogManager.Error("[Orion] Login fail: {0}", error);
            if (LoginFail != null)
            {
                LoginFail(this, new LoginFailEventArgs(error));
            }
        }

        /// <summary>
        /// Ends the Orion session: forgets the user and clears the WebBrowser's cookies.
        /// </summary>
        public bool Logout()
        {
            // m_tid and the cached service directory are kept. Dropping m_cookies makes
            // HttpsRequest send no session cookies from now on.
            IsOrionLoginSuccess = false;
            m_cookies = null;
            m_uuid = string.Empty;
            m_accountMail = string.Empty;
            m_loginUri = string.Empty;
            IEHelper.ClearCookie();

            LogManager.Debug("[Orion] Logout");
            if (LogoutCompleted != null)
            {
                LogoutCompleted(this, EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// Null before sign-in and after Logout.
        /// </summary>
        public CookieContainer GetCookie()
        {
            return m_cookies;
        }

        #endregion

        #region Method of service directory

        /// <summary>
        /// The address of a service of the tenant: GET {directory}/services?tid= answers {"(service name)": "(address)", ...}.
        /// </summary>
        /// <returns>the address, empty when the directory lacks it or can't be read</returns>
        public string GetUrl(string keyName)
        {
            string url = string.Empty;
            lock (m_directoryLock)
            {
                string responseMessage;
                // The directory is fetched lazily and only while the cache is null. A failed or
                // unparsable fetch leaves it null, so the next call tries again. The fetch runs
                // inside the lock, so concurrent callers wait instead of fetching twice.
                if (m_serviceDirectory == null && !string.IsNullOrEmpty(GLOBLE_SERVICE_DIRECTORY) &&
                    HttpsRequest("GET", string.Format("{0}/services?tid={1}", GLOBLE_SERVICE_DIRECTORY, m_tid), null, out responseMessage) == HttpStatusCode.OK)
                {
                    try
                    {
                        m_serviceDirectory = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseMessage);
                    }
                    catch (Exception ex)
                    {
                        LogManager.Exception(ex);
                    }
                }

                // A name that is missing from the directory gives empty, which callers treat as
                // the service being unreachable.
                if (m_serviceDirectory != null && m_serviceDirectory.ContainsKey(keyName))
                {
                    url = m_serviceDirectory[keyName];
                }
            }
            return url;
        }

        #endregion

        #region Method of location, device and storage

        /// <summary>
        /// GET {device-location}?name=&amp;tid= answers a LocationsObject.
        /// </summary>
        public PholioError SearchByLocationName(string locationName, out string jsonStr)
        {
            // The location name is escaped because it is user text that may contain spaces or '&'.
            return HttpsGetService(SERVICE_NAME_LOCATION, string.Format("?name={0}&tid={1}", Uri.EscapeDataString(locationName), m_tid), out jsonStr);
        }

        /// <summary>
        /// GET {device-location}?locatorId=&amp;tid= answers a LocationsObject.
        /// </summary>
        public PholioError SearchByLocatorId(string locatorId, out string jsonStr)
        {
            return HttpsGetService(SERVICE_NAME_LOCATION, string.Format("?locatorId={0}&tid={1}", locatorId, m_tid), out jsonStr);
        }

        /// <summary>
        /// GET {device-registry}/(deviceId)?tid= answers a DeviceObject.
        /// </summary>
        /// <param name="ipv4Address">the device's IPv4 address</param>
        public PholioError GetIpAddress(string masterDeviceId, out string ipv4Address)
        {
            ipv4Address = string.Empty;
            string deviceJson;
            // The device id becomes a path segment under the registry address.
            PholioError error = HttpsGetService(SERVICE_NAME_DEVICE_REGISTRY, string.Format("/{0}?tid={1}", masterDeviceId, m_tid), out deviceJson);
            if (error == PholioError.OK)
            {
                try
                {
                    DeviceObject device = JsonHelper.ParseDetailResponse(deviceJson, typeof(DeviceObject)) as DeviceObject;
                    if (device != null)
                    {
                        ipv4Address = device.GetIpv4Address();
                    }
                }
                catch (Exception ex)
                {
                    LogManager.Exception(ex);
                    // A parse failure turns OK into UNKNOWN, and ipv4Address stays empty.
                    error = PholioError.UNKNOWN;
                }
            }
            return error;
        }

        /// <summary>
        /// GET {user-query-oauth-resource}?provider=OneDrive&amp;tid= answers 200 when the user has linked OneDrive.
        /// </summary>
        public bool IsOneDriveLinked()
        {
            string responseMessage;
            // Any result other than OK, including an unreachable service, counts as not linked.
            return HttpsGetService(SERVICE_NAME_USER_QUERY_OAUTH, string.Format("?provider={0}&tid={1}", ONEDRIVE_PROVIDER, m_tid), out responseMessage) == PholioError.OK;
        }

        /// <summary>
        /// The page that links the user's OneDrive; it ends at O365CallBack.
        /// </summary>
        public string getAddResourceUrl()
        {
            string oauthServiceUrl = GetUrl(SERVICE_NAME_USER_QUERY_OAUTH);
            if (string.IsNullOrEmpty(oauthServiceUrl))
            {
                return string.Empty;
            }
            // Empty when the OAuth service is missing from the directory; otherwise the add page,
            // whose callback is escaped like the login one.
            return string.Format("{0}/add?provider={1}&tid={2}&callback={3}", oauthServiceUrl, ONEDRIVE_PROVIDER, m_tid, Uri.EscapeDataString(O365_CALLBACK));
        }

        /// <summary>
        /// POST {software-update}/check?tid= with a CheckUpdateRequest: 200 with a CheckUpdateResponse when a newer version exists.
        /// </summary>
        public bool CheckUpgrade(string productName, string currentVersion, out string jsonStr)
        {
            jsonStr = string.Empty;
            string updateServiceUrl = GetUrl(SERVICE_NAME_SOFTWARE_UPDATE);
            if (string.IsNullOrEmpty(updateServiceUrl))
            {
                return false;
            }

            string requestData = JsonHelper.ConvertToJson(new CheckUpdateRequest(productName, currentVersion));
            // True only for a 200 answer with a non-empty body. An empty directory entry gives
            // false without any request.
            return HttpsRequest("POST", string.Format("{0}/check?tid={1}", updateServiceUrl, m_tid), requestData, out jsonStr) == HttpStatusCode.OK
                && !string.IsNullOrEmpty(jsonStr);
        }

        #endregion

        #region Method of web request

        private PholioError HttpsGetService(string serviceName, string pathAndQuery, out string responseMessage)
        {
            responseMessage = string.Empty;
            string serviceUrl = GetUrl(serviceName);
            if (string.IsNullOrEmpty(serviceUrl))
            {
                // A service missing from the directory is reported as INVALID_PARAMETER, before
                // any request is made.
                return PholioError.INVALID_PARAMETER;
            }

            HttpStatusCode code = HttpsRequest("GET", serviceUrl + pathAndQuery, null, out responseMessage);
            // The status is mapped to a PholioError. 404 from device-registry gives
            // DEVICE_NOT_FOUND, and 404 from any other service, the OAuth one included, gives
            // LOCATION_NOT_FOUND. No response (Unused) or any other code gives UNKNOWN.
            if (code == HttpStatusCode.OK)
            {
                return PholioError.OK;
            }
            else if (code == HttpStatusCode.InternalServerError)
            {
                return PholioError.INTERNAL_SERVER_ERROR;
            }
            else if (code == HttpStatusCode.Unauthorized)
            {
                return PholioError.LOGIN_AUTHERTICATON_FAIL;
            }
            else if (code == HttpStatusCode.NotFound)
            {
                return serviceName == SERVICE_NAME_DEVICE_REGISTRY ? PholioError.DEVICE_NOT_FOUND : PholioError.LOCATION_NOT_FOUND;
            }
            return PholioError.UNKNOWN;
        }

        /// <summary>
        /// Https request with the Orion session cookies
        /// </summary>
        /// <returns>response HttpStatusCode, Unused when there was no response</returns>
        private HttpStatusCode HttpsRequest(string method, string url, string requestData, out string responseMessage)
        {
            LogManager.Debug("[Orion] Https{0} Request {1}", method, url);
            // Unused stands for no response at all, such as a name, connection or timeout failure,
            // and is returned when nothing else sets the status.
            HttpStatusCode statusCode = HttpStatusCode.Unused;
            responseMessage = string.Empty;

            try
            {
                HttpWebRequest request = HttpWebRequestUtil.Create(url);
                request.Method = method;
                // The JSON content type is sent on every request, including GETs without a body.
                request.ContentType = "application/json";
                // Before sign-in m_cookies is null, so the tenant and directory lookups are sent
                // without cookies.
                if (m_cookies != null)
                {
                    request.CookieContainer = m_cookies;
                }

                if (!string.IsNullOrEmpty(requestData))
                {
                    byte[] data = Encoding.UTF8.GetBytes(requestData);
                    // The length is set from the UTF-8 bytes, not from the string length, so
                    // non-ASCII text is counted correctly.
                    request.ContentLength = data.Length;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(data, 0, data.Length);
                    }
                }

                // HttpWebRequest throws a WebException for 4xx and 5xx statuses, so those arrive
                // in the catch below instead of here.
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    statusCode = response.StatusCode;
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        responseMessage = reader.ReadToEnd();
                    }
                }
            }
            catch (WebException webEx)
            {
                // For an HTTP error the exception carries the response, whose status is returned.
                // Its body is not read, so responseMessage stays empty. Closing the response frees
                // its connection.
                HttpWebResponse tempResponse = webEx.Response as HttpWebResponse;
                if (null != tempResponse)
                {
                    statusCode = tempResponse.StatusCode;
                    LogManager.Error("[Orion] WebError, status_code: [{0}], url: [{1}]", (int)tempResponse.StatusCode, url);
                    tempResponse.Close();
                }

                LogManager.Exception(webEx);
            }
            catch (Exception ex)
            {
                // Any other failure is logged and leaves the status as Unused.
                LogManager.Exception(ex);
            }

            return statusCode;
        }

        #endregion
    }
}
