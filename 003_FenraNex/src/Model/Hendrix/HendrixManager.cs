/*
 * Tracks nearby conference rooms found through Bluetooth beacon advertisements, and wraps the REST
 * and WebSocket calls the app makes to a room device. Each advertisement whose 16-byte GUID
 * matches one of two filters carries four data bytes. These are either an IP address, which is
 * looked up through the device's room endpoint, or a locator id, which is resolved to a location
 * through the cloud search in PholioManager. Both paths merge into one shared list of HendrixInfo
 * entries, which is updated under lock(this). A 5-second timer drops entries not seen for 30
 * seconds, and a 1-minute timer re-raises HendrixDetected with the current list. Once
 * OpenWebSocket has run, layout notifications from the engine are turned into per-item panel state
 * and button-enable events for the cloud and local items being shared.
 */
using RealPresenceContent;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel;
using RealPresenceContent.ViewModel.SignInMode;
using RealPresenceContent.Model.SmartPairing;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Threading;

namespace RealPresenceContent.Model.Hendrix
{
    /// <summary>
    /// Implements IHendrixManager on top of the singleton beacon and Hendrix engines it takes in
    /// its constructor. Beacon handling runs only on Windows 10 or later.
    /// </summary>
    public class HendrixManager : IHendrixManager
    {
        #region Public Events

        /// <summary>
        /// Always carries the live detected list, not a copy. It is raised when a new entry is
        /// added and again on every tick of the 1-minute timer.
        /// </summary>
        public event EventHandler<HendrixListEventArgs> HendrixDetected;
        /// <summary>
        /// Raised only when a WebSocket error arrives and the main window has no toolbar; otherwise
        /// the toolbar's switch button is hidden instead.
        /// </summary>
        public event EventHandler<OpenWebSocketForCloudEventArgs> OpenWebSocketForCloudErrorNotified;
        /// <summary>
        /// Raised by changeCloudFileStatus together with
        /// CloudFileSwitchBtnEnableStateChangeDetected, once per cloud item each time a layout
        /// notification is processed.
        /// </summary>
        public event EventHandler<CloudFileEventArgs> CloudFileStateChangeDetected;
        public event EventHandler<CloudFileSwitchBtnEnableEventArgs> CloudFileSwitchBtnEnableStateChangeDetected;
        /// <summary>
        /// The local-file events come in pairs: one for the panel and one for the toolbar.
        /// changeLocalFileStatus raises all four local events each time it runs.
        /// </summary>
        public event EventHandler<LocalFileEventArgs> LocalFileStateChangeDetected;
        public event EventHandler<LocalFileEventArgs> LocalFileToolBarStateChangeDetected;
        public event EventHandler<LocalFileSwitchBtnEnableEventArgs> LocalFileSwitchBtnEnableStateChangeDetected;
        public event EventHandler<LocalFileSwitchBtnEnableEventArgs> LocalFileToolBarSwitchBtnEnableStateChangeDetected;

        public event EventHandler<EventArgs> EndSessionSucceed;

        #endregion

        #region Private Instance Fields

        private const string HENDRIX_CONFIG_URL_FORMAT = "https://{0}/rest/{1}config";

        private const string HENDRIX_SYSTEM_ROOM_URL_FORMAT = "https://{0}/rest/{1}system/room";
        private const string HENDRIX_TRIGGER_PIN_URL_FORMAT = "https://{0}/rest/{1}clustercontrol/pin";
        /// <summary>
        /// {1} is the panel id, or empty when null, {2} is the state name, or empty for allState,
        /// and {3} is the pairing pin.
        /// </summary>
        private const string HENDRIX_GET_LAYOUTCONTROL_FORMAT = "https://{0}/rest/current/uicontrol/panel?id={1}&state={2}&pin={3}";
        private const string HENDRIX_SET_LAYOUTCONTROL_FORMAT = "https://{0}/rest/current/uicontrol/panel?pin={1}";
        private const string HENDRIX_END_SESSION = "https://{0}/rest/current/collaboration/session?pin={1}";
        /// <summary>
        /// The bare "rest/current" root; GetHendrixCurrentVersion requests it and returns the raw
        /// body.
        /// </summary>
        private const string HENDRIX_SUPPORT_LAYOUT_CONTROL_INFO = "https://{0}/rest/current";
        private const string HENDRIX_CONTENT_SAVING_AVAILABLE = "https://{0}/rest/collaboration/contentsavestatus?pin={1}";

        /// <summary>
        /// Pruning timer with a 5-second interval. It runs only while beacon scanning is on and
        /// stops on suspend.
        /// </summary>
        private DispatcherTimer m_iBeaconDectedTimer;
        /// <summary>
        /// Re-broadcast timer with a 1-minute interval. It is started in the constructor on every
        /// Windows version, so on older systems it keeps raising HendrixDetected with an empty
        /// list.
        /// </summary>
        private DispatcherTimer m_detectedEventTImer;
        /// <summary>
        /// The two GUID filters are compared with bytes 2 to 17 of each advertisement payload. They
        /// are set only on Windows 10 or later; otherwise they remain Guid.Empty.
        /// </summary>
        private Guid m_ipAddressGuidFilter;
        private Guid m_locatorGuidFilter;
        /// <summary>
        /// Keeps OpenWebSocket from attaching the engine handlers more than once; CloseWebSocket
        /// resets it.
        /// </summary>
        private bool bRegistEventHandler;
        private RealPresenceContent.ServiceEngine.IBeaconEngine m_beaconEngine;
        private RealPresenceContent.ServiceEngine.IHendrixEngine m_hendrixEngine;
        /// <summary>
        /// Shared list of detected rooms. The pruning timer may replace it with a new list, so any
        /// reference handed out earlier can go stale.
        /// </summary>
        private List<HendrixInfo> m_dectedHendixInfoList;

        #endregion

        #region Constructors
        /// <summary>
        /// The timers are created before beacon handling is wired up, because StartBeaconDetect
        /// starts m_iBeaconDectedTimer and would fail if it were still null.
        /// </summary>
        public HendrixManager()
        {
            m_dectedHendixInfoList = new List<HendrixInfo>();
            m_beaconEngine = BeaconEngine.Instance();
            m_hendrixEngine = HendrixEngine.Instance();

            m_iBeaconDectedTimer = new DispatcherTimer();
            m_iBeaconDectedTimer.Interval = new TimeSpan(0, 0, 5);
            m_iBeaconDectedTimer.Tick += new EventHandler(m_iBeaconDectedTimer_Tick);

            m_detectedEventTImer = new DispatcherTimer();
            m_detectedEventTImer.Interval = TimeSpan.FromMinutes(1);
            m_detectedEventTImer.Tick += m_detectedEventTImer_Tick;
            m_detectedEventTImer.Start();

            if (WindowsUtil.IsWindows10OrGreater)
            {
                // An app setting can override either filter GUID. A value that is not a
                // well-formed GUID makes the Guid constructor throw, and the constructor throws
                // with it.
                string ipAddressGuidText = ConfigurationManager.AppSettings["BLE_SIGNAL_GUID_IP_ADDRESS"];
                if (!String.IsNullOrEmpty(ipAddressGuidText))
                {
                    m_ipAddressGuidFilter = new Guid(ipAddressGuidText);
                }
                else
                {
                    // Built-in default, used when the setting is missing or empty.
                    m_ipAddressGuidFilter = new Guid("{9347a518-755c-ae49-af6d-3edda84dffc3}");
                }
                string locatorGuidText = ConfigurationManager.AppSettings["BLE_SIGNAL_GUID_LOCATOR"];
                if (!String.IsNullOrEmpty(locatorGuidText))
                {
                    m_locatorGuidFilter = new Guid(locatorGuidText);
                }
                else
                {
                    m_locatorGuidFilter = new Guid("{9347a518-755c-ae49-af6d-3edda84dffc4}");
                }
                // The handler is attached before the scan starts, so advertisements from the first
                // scan are delivered here.
                m_beaconEngine.BeaconDetected += new EventHandler<BeaconDetectedEventArgs>(_beaconEngine_BeaconDetected);
                StartBeaconDetect();
                // PowerModeChanged is a static system event, so the handler stays attached for the
                // life of the process. It stops scanning on suspend and restarts it on resume.
                SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);
            }
        }
        #endregion

        #region Public Properties

        // Get the detected beacon device list.
        public List<HendrixInfo> DectedHendixInfoList
        {
            // Returns the live list itself, so callers see later in-place updates but not a
            // replacement list made by pruning.
            get
            {
                return m_dectedHendixInfoList;
            }
        }

        /// <summary>
        /// Set only when the synchronous room lookup fails. A later success does not reset it to
        /// OK.
        /// </summary>
        public HttpStatusCode LastHttpErrCode { get; private set; } = HttpStatusCode.OK;

        #endregion

        #region Public Methods

        public void StartBeaconDetect()
        {
            // Starts the engine scan and the pruning timer together. On systems older than Windows
            // 10 this only logs.
            LogManager.Debug("[Hendrix] StartBeaconDetect");
            if (WindowsUtil.IsWindows10OrGreater)
            {
                m_beaconEngine.StartBeaconScan();
                m_iBeaconDectedTimer.Start();
            }
        }

        public void StopBeaconDetect()
        {
            // Mirrors StartBeaconDetect. After this, no advertisements arrive and no pruning
            // happens, so the list stays as it was.
            LogManager.Debug("[Hendrix] StopBeaconDetect");
            if (WindowsUtil.IsWindows10OrGreater)
            {
                m_beaconEngine.StopBeaconScan();
                m_iBeaconDectedTimer.Stop();
            }
        }

        // Get hendrix device information by ipaddress.
        // Return null if no device found on the specified ip address.
        public HendrixInfo GetHendrixInfo(string ipAddress)
        {
            HendrixInfo hendrixInfo = null;
            try
            {
                string resultString;
                string roomUrl = null;
                if (SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceVersion != null)
                {
                    roomUrl = string.Format(HENDRIX_SYSTEM_ROOM_URL_FORMAT, ipAddress, "current/");
                }
                else
                {
                    roomUrl = string.Format(HENDRIX_SYSTEM_ROOM_URL_FORMAT, ipAddress, "");
                }
                if (m_hendrixEngine.GetHendrixInfoEx(ipAddress, roomUrl, string.Empty, out resultString, out HttpStatusCode statusCode))
                {
                    // The response body is mapped to HendrixRestData, and the HendrixInfo built
                    // from it keeps the ip that was asked for.
                    HendrixRestData restData = (HendrixRestData)JsonHelper.ParseDetailResponse(resultString, typeof(HendrixRestData));
                    hendrixInfo = new HendrixInfo(ipAddress, restData);
                }
                else
                {
                    LogManager.Error("[Hendrix] GetHendrixInfoEx failed.");
                    LastHttpErrCode = statusCode;
                }
            }
            catch (Exception e)
            {
                LogManager.Exception(e);
            }
            return hendrixInfo;
        }

        #region async

        public void AsyncGetHendrixInfo(string ipAddress, AsyncGetHendrixInfoResultCallback resultCallback)
        {
            // Builds the same room URL as GetHendrixInfo, but the result comes through the
            // engine's callback. The catch covers only exceptions thrown while
            // AsyncGetHendrixInfoEx itself runs; exceptions thrown later inside the lambda reach
            // whoever invokes it.
            HendrixInfo hendrixInfo = null;
            try
            {
                string roomUrl = null;
                if (SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceVersion != null)
                {
                    roomUrl = string.Format(HENDRIX_SYSTEM_ROOM_URL_FORMAT, ipAddress, "current/");
                }
                else
                {
                    roomUrl = string.Format(HENDRIX_SYSTEM_ROOM_URL_FORMAT, ipAddress, "");
                }

                m_hendrixEngine.AsyncGetHendrixInfoEx(ipAddress, roomUrl, string.Empty, (string resultString) =>
                {
                    HendrixRestData restData = (HendrixRestData)JsonHelper.ParseDetailResponse(resultString, typeof(HendrixRestData));
                    hendrixInfo = new HendrixInfo(ipAddress, restData);

                    // A null callback is allowed; the result is then parsed and dropped.
                    if (resultCallback != null)
                    {
                        resultCallback(hendrixInfo);
                    }
                    return;
                });
            }
            catch (Exception err)
            {
                LogManager.Exception(err);
            }

        }

        #endregion async

        /// <summary>
        /// Trigger pin process.
        /// </summary>
        /// <param name="hendrixIp"></param>
        public void TriggerPin(string hendrixIp)
        {
            // Sends a fixed JSON body that sets pinState to "true" on the clustercontrol/pin
            // endpoint. It uses the same "current/" prefix rule as the room lookup and ignores the
            // result.
            LogManager.DebugMethodEnter();

            string url = null;
            if (SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceVersion != null)
            {
                url = string.Format(HENDRIX_TRIGGER_PIN_URL_FORMAT, hendrixIp, "current/");
            }
            else
            {
                url = string.Format(HENDRIX_TRIGGER_PIN_URL_FORMAT, hendrixIp, "");
            }
            m_hendrixEngine.TriggerPin(url, "{\"pinState\": \"true\"}");

            LogManager.DebugMethodExit();
        }

        public ContentLayoutState GetContentLayoutState(string ip, string id, PanelViewState state, string pinCode)
        {
            ContentLayoutState contentLayoutState = null;
            string resultString = string.Empty;
            // allState means "no filter" and becomes an empty query value. Any other state is sent
            // by its enum name; for example, PanelViewState.minimized becomes "state=minimized".
            string stateString = state == PanelViewState.allState ? string.Empty : Enum.GetName(typeof(PanelViewState), state);
            string url = string.Format(HENDRIX_GET_LAYOUTCONTROL_FORMAT, ip, id == null ? string.Empty : id, stateString, pinCode);
            // The return value of the engine call is not checked; only the output string decides
            // the result. An empty response or a parse failure both return null.
            m_hendrixEngine.GetContentLayoutStates(ip, url, string.Empty, out resultString);

            if (!string.IsNullOrEmpty(resultString))
            {
                try
                {
                    contentLayoutState = (ContentLayoutState)JsonHelper.ParseDetailResponse(resultString, typeof(ContentLayoutState));
                }
                catch (Exception e)
                {
                    LogManager.Exception(e);
                }
            }
            return contentLayoutState;
        }

        public string GetHendrixCurrentVersion(string ip)
        {
            var url = string.Format(HENDRIX_SUPPORT_LAYOUT_CONTROL_INFO, ip);
            string resultString = string.Empty;
            // Returns the raw response text, or null when it is empty. This method does not parse
            // it.
            m_hendrixEngine.GetHendrixCurrentVersion(ip, url,out resultString);
            if (!string.IsNullOrEmpty(resultString))
            {
                return resultString;
            }
            return null;
        }

        public void SetContentLayoutState(string ip, string[] id, PanelActions action, string pinCode)
        {
            // The pin travels in the query string, while the panel ids and the action go in the
            // JSON body built below.
            string url = string.Format(HENDRIX_SET_LAYOUTCONTROL_FORMAT, ip, pinCode);
            string resultString = string.Empty;

            // id must not be null, because ToList throws ArgumentNullException on a null source.
            // The response text is fetched but never used.
            string body = JsonHelper.ConvertToJson(new SetPanelStateBody { panelIds = id.ToList<string>(), Action = action });
            m_hendrixEngine.SetContentLayoutState(ip, url,body, out resultString);
        }

        public bool EndSession(string ip, string pinCode, out HttpStatusCode statusCode)
        {
            // Both 200 OK and 204 No Content count as success, and the actual status is always
            // handed back through statusCode.
            string url = string.Format(HENDRIX_END_SESSION, ip, pinCode);
            string resultString = string.Empty;
            statusCode = m_hendrixEngine.EndSession(ip, url, out resultString);
            return statusCode == HttpStatusCode.OK || statusCode == HttpStatusCode.NoContent;
        }

        public bool GetPanoContentSavingAvailableFlag(string ip, string pinCode)
        {
            // The body is read only on a 200 response; any other code gives false. On 200 the
            // "status" field's text is lower-cased before the comparison, so "True" and "true"
            // both give true, and any other text gives false.
            string url = string.Format(HENDRIX_CONTENT_SAVING_AVAILABLE, ip ,pinCode);
            var resultString = string.Empty;
            var resultCode = this.m_hendrixEngine.GetPanoContentSavingAvailableFlag(ip, url, out resultString);
            RealPresenceContent.Utilities.LogManager.Debug("HendrixManager::GetPanoContentSavingAvailableFlag return code:{0}", resultCode.ToString());
            if(resultCode == HttpStatusCode.OK)
            {
                var body = JToken.Parse(resultString);
                var status = body["status"].ToString();
                RealPresenceContent.Utilities.LogManager.Debug("HendrixManager::GetPanoContentSavingAvailableFlag status:{0}", status);
                return status.ToLower() == "true";
            }
            else
            {
                return false;
            }
        }

        public string GetUserNameForPair()
        {
            return Environment.UserName;
        }

        /// <summary>
        /// The handlers are attached only once even if this is called repeatedly, but the engine's
        /// OpenWebSocket runs on every call.
        /// </summary>
        public void OpenWebSocket()
        {
            if (!bRegistEventHandler)
            {
                m_hendrixEngine.LayoutInfoNotified += HendrixManager_LayoutInfoNotified;
                m_hendrixEngine.OpenWebSocketErrorNotified += HendrixManager_OpenWebSocketErrorNotified;
                bRegistEventHandler = true;
            }
            m_hendrixEngine.OpenWebSocket();
        }
        public void CloseWebSocket()
        {
            // Removing a handler that was never attached has no effect on a C# event, so calling
            // this before OpenWebSocket does nothing harmful.
            m_hendrixEngine.LayoutInfoNotified -= HendrixManager_LayoutInfoNotified;
            m_hendrixEngine.OpenWebSocketErrorNotified -= HendrixManager_OpenWebSocketErrorNotified;
            bRegistEventHandler = false;
            m_hendrixEngine.CloseWebSocket();
        }

        /// <summary>
        /// Matches "vclan" followed by at least one digit and nothing else. For example, "vclan12"
        /// matches, while "vclan", "VCLAN1" and "vclan1a" do not.
        /// </summary>
        private bool IsLocalId(string sourceId)
        {
            string pattern = @"^(vclan)\d{1,}$";
            return System.Text.RegularExpressions.Regex.IsMatch(sourceId, pattern);
        }

        /// <summary>
        /// Matches an id made only of digits, such as "123". An empty string does not match.
        /// </summary>
        private bool IsWhiteBoardInPano(string sourceId)
        {
            string pattern = @"^\d{1,}$";
            return System.Text.RegularExpressions.Regex.IsMatch(sourceId, pattern);
        }

        /// <summary>
        /// Handles a beacon that carries an IP address. It refreshes an entry with the same
        /// address, or fills in an address-less cloud entry with the same locationId, or adds a new
        /// entry. Every path that reaches the device makes a synchronous REST call on the calling
        /// thread.
        /// </summary>
        private void ProcessDetectedIpAddressSignal(BeaconDetectedEventArgs e, byte[] ipBytes)
        {
            // Only four-byte payloads are accepted; anything else is dropped silently.
            if (ipBytes.Length != 4)
            {
                return;
            }
            string ipAddress = DecryptIpAddress(ipBytes);
            // A decoded all-zero address means there is nothing to query, so the advertisement is
            // ignored.
            if (string.IsNullOrEmpty(ipAddress) || ipAddress == "0.0.0.0")
            {
                return;
            }

            HendrixInfo hendrixInfo = null;
            bool found = false;
            for (int i = 0; i < m_dectedHendixInfoList.Count; i++)
            {
                if (m_dectedHendixInfoList[i].IpAddress.Equals(ipAddress))
                {
                    found = true;
                    lock (this)
                    {
                        // Time and signal strength are refreshed on every advertisement; the
                        // pruning timer relies on LastDetectedTime.
                        m_dectedHendixInfoList[i].LastDetectedTime = DateTime.Now;
                        m_dectedHendixInfoList[i].Rssi = e.Rssi;
                    }
                    // A non-empty advertised name replaces the stored one. When room data is
                    // fetched below, its name takes over again.
                    if (!string.IsNullOrEmpty(e.Name) && !m_dectedHendixInfoList[i].Name.Equals(e.Name))
                    {
                        lock (this)
                        {
                            m_dectedHendixInfoList[i].Name = e.Name;
                        }
                    }
                    // Re-queries the device at most once every 50 seconds per entry. For example,
                    // an entry last updated 20 seconds ago returns here without any HTTP call.
                    if (DateTime.Now.Subtract(m_dectedHendixInfoList[i].LastUpdateTime) < TimeSpan.FromSeconds(50))
                    {
                        return;
                    }
                    hendrixInfo = GetHendrixInfo(ipAddress);
                    // The update time is stamped even when the lookup fails, so a failed refresh
                    // is not retried for another 50 seconds.
                    m_dectedHendixInfoList[i].LastUpdateTime = DateTime.Now;
                    if (hendrixInfo != null && hendrixInfo.Data != null)
                    {
                        lock (this)
                        {
                            m_dectedHendixInfoList[i].Data = hendrixInfo.Data;
                            m_dectedHendixInfoList[i].Name = hendrixInfo.Name;
                        }
                    }
                    break;
                }
                // Entries with no IP address come from the locator path. Each one triggers a room
                // lookup so it can be linked to this address if the locationIds agree.
                if (string.IsNullOrEmpty(m_dectedHendixInfoList[i].IpAddress))
                {
                    hendrixInfo = GetHendrixInfo(ipAddress);
                    // The merge happens only when the entry has cloud data but no device data, and
                    // the cloud locationId equals the one the device reports. Otherwise the loop
                    // moves on, and the lookup may repeat for the next address-less entry.
                    if (hendrixInfo != null && hendrixInfo.Data != null && m_dectedHendixInfoList[i].Data == null && m_dectedHendixInfoList[i].CloudLocation != null && m_dectedHendixInfoList[i].CloudLocation.locationId == hendrixInfo.Data.locationId)
                    {
                        found = true;
                        lock (this)
                        {
                            m_dectedHendixInfoList[i].Rssi = e.Rssi;
                            m_dectedHendixInfoList[i].LastDetectedTime = DateTime.Now;
                            m_dectedHendixInfoList[i].LastUpdateTime = DateTime.Now;
                            m_dectedHendixInfoList[i].Data = hendrixInfo.Data;
                            m_dectedHendixInfoList[i].IpAddress = hendrixInfo.IpAddress;
                            m_dectedHendixInfoList[i].Name = hendrixInfo.Name;
                        }
                        break;
                    }
                }
            }
            // No existing entry matched, so a new one is added. If the lookup returns null,
            // nothing is added, and the next advertisement tries again.
            if (!found)
            {
                hendrixInfo = GetHendrixInfo(ipAddress);
                if (hendrixInfo != null)
                {
                    hendrixInfo.Rssi = e.Rssi;
                    hendrixInfo.LastDetectedTime = DateTime.Now;
                    lock (this)
                    {
                        m_dectedHendixInfoList.Add(hendrixInfo);
                    }
                    // Listeners get the live list right after the addition.
                    RaisedHendrixDetectedEvent(m_dectedHendixInfoList);
                }
            }
        }

        /// <summary>
        /// Handles a beacon that carries a locator id. It resolves the id through the cloud, then
        /// either attaches the resulting location to a matching entry or adds a new address-less
        /// entry named after the location.
        /// </summary>
        private void ProcessDetectedLocatorSignal(BeaconDetectedEventArgs e, byte[] locatorBytes)
        {
            if (locatorBytes.Length != 4)
            {
                return;
            }
            // The four bytes are read as a big-endian signed integer, so the first byte is the
            // most significant.
            int locatorId = DecryptLocatorID(locatorBytes);
            // An entry matches when its cloud location's first locator id, read as hexadecimal,
            // equals the decoded id, or when it has no cloud location but its device data has the
            // service enabled and the same locatorId. For example, a cloud locatorId of "1A2B"
            // parses to 6699.
            HendrixInfo hendrixInfo = m_dectedHendixInfoList.Find((HendrixInfo p) =>
                (p.CloudLocation != null && int.Parse(p.CloudLocation.locators[0].locatorId, NumberStyles.HexNumber) == locatorId)
                || (p.CloudLocation == null && p.Data != null && p.Data.serviceEnabled && p.Data.locatorId == locatorId));
            // A match updated within the last 50 seconds skips the cloud search. When no entry
            // matches, the search always runs.
            if (hendrixInfo != null && DateTime.Now.Subtract(hendrixInfo.LastUpdateTime) < TimeSpan.FromSeconds(50))
            {
                return;
            }

            // A synchronous cloud query. Only the first returned location is used, and an empty
            // result ends the method with no change.
            List<RealPresenceContent.Model.Pholio.JsonData.Location> locations = RealPresenceContent.Model.Pholio.PholioManager.Instance.SearchByLocatorId(locatorId);
            LogManager.Debug("Get location info from Cloud, result count is {0}", locations.Count);
            if (locations.Count > 0)
            {
                bool found = false;
                for (int i = 0; i < m_dectedHendixInfoList.Count; i++)
                {
                    // A location is linked by locationId, either against device data already
                    // fetched over IP or against a cloud location stored earlier.
                    if ((m_dectedHendixInfoList[i].Data != null && m_dectedHendixInfoList[i].Data.locationId == locations[0].locationId)
                        || (m_dectedHendixInfoList[i].CloudLocation != null && m_dectedHendixInfoList[i].CloudLocation.locationId == locations[0].locationId))
                    {
                        found = true;
                        lock (this)
                        {
                            // A cloud location that is already attached is kept; only entries that
                            // lack one get this one.
                            if (m_dectedHendixInfoList[i].CloudLocation == null)
                            {
                                m_dectedHendixInfoList[i].CloudLocation = locations[0];
                            }
                            m_dectedHendixInfoList[i].Rssi = e.Rssi;
                            m_dectedHendixInfoList[i].LastDetectedTime = DateTime.Now;
                        }
                        // In this method, LastUpdateTime is stamped only on a rename or on
                        // creation. Otherwise the 50-second skip above depends on stamps made by
                        // the IP-address path.
                        if (!string.IsNullOrEmpty(e.Name) && !m_dectedHendixInfoList[i].Name.Equals(e.Name))
                        {
                            lock (this)
                            {
                                m_dectedHendixInfoList[i].Name = e.Name;
                                m_dectedHendixInfoList[i].LastUpdateTime = DateTime.Now;
                            }
                        }
                        break;
                    }
                }
                if (!found)
                {
                    // The new entry has an empty IP address, which makes it a candidate for the
                    // address-less merge in ProcessDetectedIpAddressSignal when its room is later
                    // seen by address.
                    HendrixInfo newInfo = new HendrixInfo(string.Empty, locations[0]);
                    newInfo.Rssi = e.Rssi;
                    newInfo.LastDetectedTime = DateTime.Now;
                    newInfo.LastUpdateTime = DateTime.Now;
                    newInfo.Name = newInfo.CloudLocation.locationName;
                    lock (this)
                    {
                        m_dectedHendixInfoList.Add(newInfo);
                    }
                    RaisedHendrixDetectedEvent(m_dectedHendixInfoList);
                }
            }
        }

        private string DecryptIpAddress(byte[] bytesData)
        {
            uint value;
            if (BitConverter.IsLittleEndian)
            {
                // BitConverter follows machine byte order, so on little-endian machines the bytes
                // are reversed first to keep the big-endian reading.
                value = BitConverter.ToUInt32(new byte[] { bytesData[3], bytesData[2], bytesData[1], bytesData[0] }, 0);
            }
            else
            {
                value = BitConverter.ToUInt32(bytesData, 0);
            }
            // shifted comes back in machine byte order, which is why the output order below
            // depends on IsLittleEndian.
            byte[] shifted = BitConverter.GetBytes(CircularShiftLeft(value, 5));
            string ipAddress;
            if (BitConverter.IsLittleEndian)
            {
                ipAddress = string.Format("{0}.{1}.{2}.{3}", CircularShiftRight(shifted[3], 2), CircularShiftRight(shifted[2], 3), CircularShiftRight(shifted[1], 2), CircularShiftRight(shifted[0], 3));
            }
            else
            {
                ipAddress = string.Format("{0}.{1}.{2}.{3}", CircularShiftRight(shifted[0], 2), CircularShiftRight(shifted[1], 3), CircularShiftRight(shifted[2], 2), CircularShiftRight(shifted[3], 3));
            }
            return ipAddress;
        }

        /// <summary>
        /// Example: bytes 00 00 1A 2B give 0x1A2B, which is 6699. A first byte of 0x80 or higher
        /// gives a negative id.
        /// </summary>
        private int DecryptLocatorID(byte[] bytesData)
        {
            int locatorId = 0;
            if (BitConverter.IsLittleEndian)
            {
                locatorId = BitConverter.ToInt32(new byte[] { bytesData[3], bytesData[2], bytesData[1], bytesData[0] }, 0);
            }
            else
            {
                locatorId = BitConverter.ToInt32(bytesData, 0);
            }
            return locatorId;
        }

        private uint CircularShiftRight(uint data, int bits)
        {
            // bits may be anywhere from 0 to 32. At 0 or 32 the value comes back unchanged,
            // because C# masks uint shift counts to 5 bits, so a shift by 32 acts as a shift by 0.
            if (bits < 0 || bits > 32)
            {
                throw new ArgumentOutOfRangeException();
            }
            return (data >> bits) | (data << (32 - bits));
        }

        private byte CircularShiftRight(byte data, int bits)
        {
            if (bits < 0 || bits > 8)
            {
                throw new ArgumentOutOfRangeException();
            }
            // The byte is widened to int, so the left shift brings the low bits above bit 7; the
            // cast to byte keeps only the low 8 bits, which completes the rotation. For example,
            // 0x20 rotated right by 3 gives 0x04.
            return (byte)((data >> bits) | (data << (8 - bits)));
        }

        private byte CircularShiftLeft(byte data, int bits)
        {
            if (bits < 0 || bits > 8)
            {
                throw new ArgumentOutOfRangeException();
            }
            // Same widening-and-truncation rotation as the byte CircularShiftRight, in the other
            // direction. For example, 0x81 rotated left by 1 gives 0x03.
            return (byte)((data << bits) | (data >> (8 - bits)));
        }

        private uint CircularShiftLeft(uint data, int bits)
        {
            if (bits < 0 || bits > 32)
            {
                throw new ArgumentOutOfRangeException();
            }
            // The left-rotate counterpart. For example, 0x80000001 rotated left by 5 gives
            // 0x00000030.
            return (data << bits) | (data >> (32 - bits));
        }

        private void RaisedHendrixDetectedEvent(List<HendrixInfo> infoList)
        {
            // Listeners receive the list object itself; a later pruning may replace the field with
            // a new list without touching that reference.
            if (HendrixDetected != null)
            {
                HendrixDetected.Invoke(this, new HendrixListEventArgs(infoList));
            }
        }

        private void changeCloudFileStatus(string fileId, PanelViewState state, bool restorable, bool bEnable)
        {
            // Fires two events for one cloud item: its panel state with the restorable flag, and
            // whether its switch button is enabled.
            if (CloudFileStateChangeDetected != null)
            {
                CloudFileStateChangeDetected.Invoke(this, new CloudFileEventArgs(fileId, state, restorable));
            }
            if (CloudFileSwitchBtnEnableStateChangeDetected != null)
            {
                CloudFileSwitchBtnEnableStateChangeDetected.Invoke(this, new CloudFileSwitchBtnEnableEventArgs(fileId, bEnable));
            }
        }

        private void changeLocalFileStatus(PanelViewState state, bool restorable, bool bEnable)
        {
            // Fires two state events, for the panel and the toolbar, followed by two enable events
            // for their switch buttons. All four always carry the same values.
            if (LocalFileStateChangeDetected != null)
            {
                LocalFileStateChangeDetected.Invoke(this, new LocalFileEventArgs(state, restorable));
            }
            if (LocalFileToolBarStateChangeDetected != null)
            {
                LocalFileToolBarStateChangeDetected.Invoke(this, new LocalFileEventArgs(state, restorable));
            }

            if (LocalFileSwitchBtnEnableStateChangeDetected != null)
            {
                LocalFileSwitchBtnEnableStateChangeDetected.Invoke(this, new LocalFileSwitchBtnEnableEventArgs(bEnable));
            }
            if (LocalFileToolBarSwitchBtnEnableStateChangeDetected != null)
            {
                LocalFileToolBarSwitchBtnEnableStateChangeDetected.Invoke(this, new LocalFileSwitchBtnEnableEventArgs(bEnable));
            }
        }
        private void parseLayoutInfo(List<StateChangedPanelView> viewObjects)
        {
            try
            {
                // No panels are open, so every shared cloud item, and the local content when it is
                // being shared, is reported as minimized, not restorable and enabled.
                if (viewObjects.Count == 0)
                {
                    foreach (object fileItem in SharingManager.Instance.SharingItems)
                    {
                        if (fileItem is CloudFileItem)
                        {
                            string fileId = ((CloudFileItem)fileItem).FileObject.id;
                            changeCloudFileStatus(fileId, PanelViewState.minimized, false, true);
                        }
                        else if (SharingManager.Instance.IsLocalContentSharing())
                        {
                            changeLocalFileStatus(PanelViewState.minimized, false, true);
                        }
                    }
                }
                else if (1 == viewObjects.Count)
                {
                    foreach (object fileItem in SharingManager.Instance.SharingItems)
                    {
                        if (fileItem is CloudFileItem)
                        {
                            string fileId = ((CloudFileItem)fileItem).FileObject.id;
                            // A cloud item matches the single panel when its content session id
                            // equals the panel's sourceId. A match takes the panel's state and
                            // uses restorable for both the restorable flag and the button enable.
                            if (ModuleContext.Instance.PholioManager.GetContentSessionID(fileId).Equals(viewObjects[0].sourceId))
                            {
                                bool bEnable = viewObjects[0].restorable;
                                changeCloudFileStatus(fileId, viewObjects[0].State, viewObjects[0].restorable, bEnable);
                            }
                            else
                            {
                                changeCloudFileStatus(fileId, PanelViewState.minimized, false, true);
                            }
                        }
                        else if (SharingManager.Instance.IsLocalContentSharing())
                        {
                            // The first panel id that looks like "vclan" plus digits is adopted as
                            // the local sharing id, but only while no id is stored yet.
                            if (null == SharingManager.Instance.LocalContentSharingId && IsLocalId(viewObjects[0].sourceId))
                            {//vlan sharing
                                SharingManager.Instance.LocalContentSharingId = viewObjects[0].sourceId;
                            }

                            if (viewObjects[0].sourceId.Equals(SharingManager.Instance.LocalContentSharingId))
                            {
                                bool bEnable = viewObjects[0].restorable;
                                changeLocalFileStatus(viewObjects[0].State, viewObjects[0].restorable, bEnable);
                            }
                            else
                            {
                                changeLocalFileStatus(PanelViewState.minimized, false, true);
                            }
                        }
                    }
                }
                else
                {//has more than one paneils
                    // With several panels, each cloud item takes the state of the first panel
                    // whose sourceId matches its session id. Items with no match are reported
                    // minimized. In this branch the button is always enabled.
                    foreach (object fileItem in SharingManager.Instance.SharingItems)
                    {
                        if (fileItem is CloudFileItem)
                        {
                            bool found = false;
                            string fileId = ((CloudFileItem)fileItem).FileObject.id;
                            string epsSessionId = ModuleContext.Instance.PholioManager.GetContentSessionID(fileId);
                            foreach (var obj in viewObjects)
                            {
                                if (obj.sourceId.Equals(epsSessionId))
                                {
                                    found = true;
                                    changeCloudFileStatus(fileId, obj.State, obj.restorable, true);
                                    break;
                                }
                            }
                            if (!found)
                            {
                                changeCloudFileStatus(fileId, PanelViewState.minimized, false, true);
                            }
                        }
                        else if (SharingManager.Instance.IsLocalContentSharing())
                        {
                            // When no local id is stored yet, the vclan-style panel ids are
                            // compared with String.Compare and the greatest one wins. For example,
                            // "vclan2" beats "vclan10", because '2' sorts after '1'. If none
                            // qualifies, null is stored and allState is reported with restorable
                            // false.
                            if (null == SharingManager.Instance.LocalContentSharingId)
                            {
                                string localSessionId = null;
                                PanelViewState state = PanelViewState.allState;
                                bool localRestorable = false;
                                foreach (var obj in viewObjects)
                                {
                                    if (IsLocalId(obj.sourceId))
                                    {
                                        if (null == localSessionId)
                                        {
                                            localSessionId = obj.sourceId;
                                            state = obj.State;
                                            localRestorable = obj.restorable;
                                        }
                                        else
                                        {
                                            if (String.Compare(localSessionId, obj.sourceId) < 0)
                                            {
                                                localSessionId = obj.sourceId;
                                                state = obj.State;
                                                localRestorable = obj.restorable;
                                            }
                                        }
                                    }
                                }
                                SharingManager.Instance.LocalContentSharingId = localSessionId;
                                changeLocalFileStatus(state, localRestorable, true);
                            }
                            else
                            {
                                bool localFolderFound = false;
                                foreach (var obj in viewObjects)
                                {
                                    if (obj.sourceId.Equals(SharingManager.Instance.LocalContentSharingId))
                                    {
                                        localFolderFound = true;
                                        changeLocalFileStatus(obj.State, obj.restorable, true);
                                        break;
                                    }
                                }
                                // The stored local id is not among the panels, so the local
                                // content is reported as minimized.
                                if (!localFolderFound)
                                {
                                    changeLocalFileStatus(PanelViewState.minimized, false, true);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Applies the same rules as parseLayoutInfo, case for case, to the newer notification
        /// format, matching on panelId instead of sourceId.
        /// </summary>
        private void parseNewVersionLayoutInfo(List<StateChangedPanelView_NewVersion> viewObjects)
        {
            try
            {
                if (viewObjects.Count == 0)
                {
                    foreach (object fileItem in SharingManager.Instance.SharingItems)
                    {
                        if (fileItem is CloudFileItem)
                        {
                            string fileId = ((CloudFileItem)fileItem).FileObject.id;
                            changeCloudFileStatus(fileId, PanelViewState.minimized, false, true);
                        }
                        else if (SharingManager.Instance.IsLocalContentSharing())
                        {
                            changeLocalFileStatus(PanelViewState.minimized, false, true);
                        }
                    }
                }
                else if (1 == viewObjects.Count)
                {
                    foreach (object fileItem in SharingManager.Instance.SharingItems)
                    {
                        if (fileItem is CloudFileItem)
                        {
                            string fileId = ((CloudFileItem)fileItem).FileObject.id;
                            if (ModuleContext.Instance.PholioManager.GetContentSessionID(fileId).Equals(viewObjects[0].panelId))
                            {
                                bool bEnable = viewObjects[0].restorable;
                                changeCloudFileStatus(fileId, viewObjects[0].State, viewObjects[0].restorable, bEnable);
                            }
                            else
                            {
                                changeCloudFileStatus(fileId, PanelViewState.minimized, false, true);
                            }
                        }
                        else if (SharingManager.Instance.IsLocalContentSharing())
                        {
                            // The same one-time adoption of a vclan-style id as the local sharing
                            // id as in the older format.
                            if (null == SharingManager.Instance.LocalContentSharingId && IsLocalId(viewObjects[0].panelId))
                            {//vlan sharing
                                SharingManager.Instance.LocalContentSharingId = viewObjects[0].panelId;
                            }

                            if (viewObjects[0].panelId.Equals(SharingManager.Instance.LocalContentSharingId))
                            {
                                bool bEnable = viewObjects[0].restorable;
                                changeLocalFileStatus(viewObjects[0].State, viewObjects[0].restorable, bEnable);
                            }
                            else
                            {
                                changeLocalFileStatus(PanelViewState.minimized, false, true);
                            }
                        }
                    }
                }
                else
                {//has more than one paneils
                    foreach (object fileItem in SharingManager.Instance.SharingItems)
                    {
                        if (fileItem is CloudFileItem)
                        {
                            bool found = false;
                            string fileId = ((CloudFileItem)fileItem).FileObject.id;
                            string epsSessionId = ModuleContext.Instance.PholioManager.GetContentSessionID(fileId);
                            foreach (var obj in viewObjects)
                            {
                                
                                if (obj.panelId.Equals(epsSessionId))
                                {
                                    found = true;
                                    changeCloudFileStatus(fileId, obj.State, obj.restorable, true);
                                    break;
                                }
                            }
                            if (!found)
                            {
                                changeCloudFileStatus(fileId, PanelViewState.minimized, false, true);
                            }
                        }
                        else if (SharingManager.Instance.IsLocalContentSharing())
                        {
                            if (null == SharingManager.Instance.LocalContentSharingId)
                            {
                                string localSessionId = null;
                                PanelViewState state = PanelViewState.allState;
                                bool localRestorable = false;
                                foreach (var obj in viewObjects)
                                {
                                    if (IsLocalId(obj.panelId))
                                    {
                                        if (null == localSessionId)
                                        {
                                            localSessionId = obj.panelId;
                                            state = obj.State;
                                            localRestorable = obj.restorable;
                                        }
                                        else
                                        {
                                            // The greatest id by String.Compare wins here as well,
                                            // so the choice matches what the older format would
                                            // pick for the same ids.
                                            if (String.Compare(localSessionId, obj.panelId) < 0)
                                            {
                                                localSessionId = obj.panelId;
                                                state = obj.State;
                                                localRestorable = obj.restorable;
                                            }
                                        }
                                    }
                                }
                                SharingManager.Instance.LocalContentSharingId = localSessionId;
                                changeLocalFileStatus(state, localRestorable, true);
                            }
                            else
                            {
                                bool localFolderFound = false;
                                foreach (var obj in viewObjects)
                                {
                                    if (obj.panelId.Equals(SharingManager.Instance.LocalContentSharingId))
                                    {
                                        localFolderFound = true;
                                        changeLocalFileStatus(obj.State, obj.restorable, true);
                                        break;
                                    }
                                }
                                if (!localFolderFound)
                                {
                                    changeLocalFileStatus(PanelViewState.minimized, false, true);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }

        }
        #endregion

        #region Delegates and Events (Event Handlers)

        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // On resume, scanning restarts. The pruning timer restarts only if it was stopped, so
            // entries whose last sighting is 30 seconds or more before the resume are dropped on
            // the first tick.
            if (e.Mode == PowerModes.Resume)
            {
                LogManager.Debug("HendrixManager::Detected system resumed, start beacon scan and timeout timer");
                m_beaconEngine.StartBeaconScan();
                if (!m_iBeaconDectedTimer.IsEnabled)
                {
                    m_iBeaconDectedTimer.Start();
                }
            }
            else if (e.Mode == PowerModes.Suspend)
            {
                // On suspend, scanning and pruning stop together, so the list stays unchanged
                // while the machine sleeps.
                LogManager.Debug("HendrixManager::Detected system suspended, stop beacon scan and timeout timer");
                m_beaconEngine.StopBeaconScan();
                if (m_iBeaconDectedTimer.IsEnabled)
                {
                    m_iBeaconDectedTimer.Stop();
                }
            }
        }

        private void m_detectedEventTImer_Tick(object sender, EventArgs e)
        {
            // Re-raises the event even when nothing has changed, so listeners refresh at least
            // once a minute.
            if (m_dectedHendixInfoList != null)
            {
                RaisedHendrixDetectedEvent(m_dectedHendixInfoList);
            }
        }

        private void m_iBeaconDectedTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The same lock as the list updates, so pruning never runs in the middle of a
                // locked update.
                lock (this)
                {
                    if (m_dectedHendixInfoList.Count > 0)
                    {
                        List<HendrixInfo> aliveList = new List<HendrixInfo>();
                        foreach (HendrixInfo info in m_dectedHendixInfoList)
                        {
                            // An entry survives only if it was seen less than 30 seconds ago. For
                            // example, entries last seen 10 and 45 seconds ago leave a list
                            // holding just the first.
                            if ((DateTime.Now - info.LastDetectedTime).TotalSeconds < 30)
                            {
                                aliveList.Add(info);
                            }
                            else
                            {
                                LogManager.Debug("[Hendrix] One device can't be detected in 30s, remove it. Name : {0}", info.Name);
                            }
                        }
                        // The field is replaced only when something was removed. Holders of the
                        // old list, including earlier event listeners, keep the old contents.
                        if (aliveList.Count < m_dectedHendixInfoList.Count)
                        {
                            m_dectedHendixInfoList = aliveList;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void _beaconEngine_BeaconDetected(object sender, BeaconDetectedEventArgs e)
        {
            // The payload must be at least 23 bytes long. Bytes 2 to 17 form the GUID and bytes 18
            // to 21 carry the data; shorter payloads are ignored.
            if (e.PayloadData.Length >= 23)
            {
                byte[] guidBytes = new byte[16];
                for (int i = 0; i < 16; i++)
                {
                    guidBytes[i] = e.PayloadData[i + 2];
                }
                // The Guid(byte[]) constructor reads the first three GUID fields in little-endian
                // order, so the filters must be written in that same layout to match.
                Guid signalGuid = new Guid(guidBytes);
                // The IP-address filter is checked first; any GUID that matches neither filter is
                // ignored.
                if (m_ipAddressGuidFilter == signalGuid)
                {
                    byte[] ipBytes = new byte[] { e.PayloadData[18], e.PayloadData[19], e.PayloadData[20], e.PayloadData[21] };
                    ProcessDetectedIpAddressSignal(e, ipBytes);
                }
                else if (m_locatorGuidFilter == signalGuid)
                {
                    byte[] locatorBytes = new byte[] { e.PayloadData[18], e.PayloadData[19], e.PayloadData[20], e.PayloadData[21] };
                    ProcessDetectedLocatorSignal(e, locatorBytes);
                }
            }
        }

        private void HendrixManager_LayoutInfoNotified(object sender, LayoutInfoEventArgs layoutInfo)
        {
            NotifiedPanelViewsState objects = null;
            NotifiedPanelViewsState_NewVersion objectsV4 = null;
            // The format is chosen by looking for the text "panelId" anywhere in the raw JSON. If
            // it is present, the newer format with a nested panelViews object is assumed.
            if (layoutInfo.LayoutInfo.IndexOf("panelId") >= 0)
            {
                objectsV4 = (NotifiedPanelViewsState_NewVersion)JsonHelper.ParseDetailResponse(layoutInfo.LayoutInfo, typeof(NotifiedPanelViewsState_NewVersion));
                parseNewVersionLayoutInfo(objectsV4.panelViews.stateChangedObjs);
            }
            else
            {
                objects = (NotifiedPanelViewsState)JsonHelper.ParseDetailResponse(layoutInfo.LayoutInfo, typeof(NotifiedPanelViewsState));
                parseLayoutInfo(objects.stateChangedObjs);
            }
        }

        private void HendrixManager_OpenWebSocketErrorNotified(object seder, OpenWebSocketEventArgs errorInfo)
        {
            // A failed socket hides layout control. The toolbar's second switch button is hidden
            // if the window has a toolbar; otherwise listeners are told through
            // OpenWebSocketForCloudErrorNotified.
            RealPresenceContent.ViewModel.SharingManager.Instance.LayoutControlVisible = false;
            if(ViewUtils.WPFWindow().ToolBar != null)
            {
                ViewUtils.WPFWindow().ToolBar.ViewModel.SecondSwitchBtnVisiblility = false;
            }
            else
            {
                if (this.OpenWebSocketForCloudErrorNotified != null)
                {
                    OpenWebSocketForCloudErrorNotified.Invoke(this, new OpenWebSocketForCloudEventArgs());
                }
            }
        }

        #endregion
    }
}
