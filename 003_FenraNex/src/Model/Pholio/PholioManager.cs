/*
 * Gives the rest of the app one lazily created manager over the pholio cloud engine and the orion
 * account engine. The constructor takes both engines from ServiceEngineFactory and subscribes to
 * the pholio dispatcher, orion logout and network changes. Pair-status events update
 * CurrentPairStatus, LastPairStatus and sleep prevention before being re-raised. Query methods
 * call an engine, store its PholioError in LatestError, parse the JSON with JsonHelper and return
 * an empty list rather than null on failure. GetSupportedCloudStorage also rebuilds the extension
 * list that IsFileSupportedToShare checks, using the MIME map read from XML at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.NetworkInformation;

using System.Threading;

using RealPresenceContent.ServiceEngine;

using RealPresenceContent.Utilities;
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Model.SmartPairing.PPCIP;
using System.Xml;

namespace RealPresenceContent.Model.Pholio
{
    public class PholioManager : IPholioManager
    {
        private IPholioEngine m_pholioEngine;
        private IOrionEngine m_orionEngine;

        private IPholioEngineEventDispatcher m_pholioEventDispatcher;

        /// <summary>
        /// Document ids passed to StartShare, in call order. StopShare removes one, and a start
        /// that does not reach SHARING removes the newest. The 4 is only the initial capacity.
        /// </summary>
        private List<string> m_sharingFilesId;


        #region EventDefines
        public event EventHandler<CloudPairStatusChangedEventArgs> PairStatusChanged;
        public event EventHandler<EventArgs> IsSynchingCloudFilesChanged;

        public event EventHandler<HendrixStopSharingContentEventArgs> HendrixStopSharingContentEvent;
        public event EventHandler<EventArgs> HendrixEndSessionEvent;
        public event EventHandler<EventArgs> GetCloudResourceErrored;
        #endregion

        #region Member
        /// <summary>
        /// Starts as UNKNOWN, the enum's zero value, and changes only in the two pair-status
        /// handlers below.
        /// </summary>
        public CLOUD_PAIR_STATUS CurrentPairStatus
        {
            get { return m_currentPairStatus; }
        }
        public CLOUD_PAIR_STATUS LastPairStatus
        {
            get { return m_lastPairStatus; }
        }
        /// <summary>
        /// Holds the code from the most recent call that records one, so read it right after the
        /// call it belongs to. StartShare, StopShare, CalcelPairing, Unpair and GetIpv4Address
        /// leave it unchanged, and a PAIRED status resets it to OK.
        /// </summary>
        public PholioError LatestError
        {
            get { return m_latestError; }
        }

        /// <summary>
        /// Each cloud query sets this true on entry and false on exit. The setter raises
        /// IsSynchingCloudFilesChanged only when the value flips. It is also forced false when the
        /// pair status moves to UNPAIRING, UNPAIRED, UNKNOWN or PAIRING.
        /// </summary>
        public bool IsSynchingCloudFiles
        {
            get
            {
                return m_isSynchingCloudFiles;
            }

            set
            {
                if (m_isSynchingCloudFiles != value)
                {
                    m_isSynchingCloudFiles = value;
                    LogManager.Debug("PholioManager::IsSyncingCloudFiles:: changed value to {0}", m_isSynchingCloudFiles.ToString());
                    if (IsSynchingCloudFilesChanged != null)
                    {
                        IsSynchingCloudFilesChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        #region private members
        private CLOUD_PAIR_STATUS m_currentPairStatus;
        private CLOUD_PAIR_STATUS m_lastPairStatus;

        private PholioError m_latestError;
        private bool m_isSynchingCloudFiles = false;
        #endregion
        #endregion
        #region static member
        private static PholioManager m_instance;
        /// <summary>
        /// The private constructor makes this getter the only way to obtain a PholioManager.
        /// </summary>
        public static PholioManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new PholioManager();
                }
                return m_instance;
            }
        }
        #endregion
        #region private members
        /// <summary>
        /// Both stay null until AsyncGetCloudDocs assigns them, and they are assigned only when the
        /// OneDrive link check passes.
        /// </summary>
        private List<CloudFileObject> m_recentSharedCloudFiles;
        private List<CloudStorageType> m_availableCloudStorages;
        /// <summary>
        /// Maps a lower-cased MIME type to the lower-cased extensions listed for it in
        /// MimeTypeMap.xml. It is filled once by the constructor.
        /// </summary>
        private Dictionary<string, List<string>> m_mimeTypeDictionary;
        /// <summary>
        /// Rebuilt by GetSupportedCloudStorage and read by IsFileSupportedToShare, both under a
        /// lock on this list. It is never reassigned, so the lock target stays the same object.
        /// </summary>
        private List<string> m_supportedFileExtentionList = new List<string>();
        #endregion
        public List<CloudFileObject> RecentSharedCloudFiles
        {
            get { return m_recentSharedCloudFiles; }
            private set { m_recentSharedCloudFiles = value; }
        }
        public List<CloudStorageType> AvailableCloudStorages
        {
            get { return m_availableCloudStorages; }
            private set { m_availableCloudStorages = value; }
        }


        #region Constructor
        /// <summary>
        /// The MIME map is loaded last. If the XML file is missing or invalid, the map stays empty,
        /// no extension is ever added, and IsFileSupportedToShare returns false for everything.
        /// </summary>
        private PholioManager()
        {
            m_sharingFilesId = new List<string>(4);

            m_pholioEngine = ServiceEngineFactory.Instance().GetPholioEngine();

            m_pholioEventDispatcher = ServiceEngineFactory.Instance().GetPholioEngineEventDispatcher();
            m_pholioEventDispatcher.PairStatusChanged += new EventHandler<CloudPairStatusChangedEventArgs>(m_pholioEventDispatcher_PairStatusChanged);
            m_pholioEventDispatcher.HendrixStopSharingContentEvent += m_pholioEventDispatcher_HendrixStopSharingContentEvent;
            m_pholioEventDispatcher.HendrixEndSessionEvent += m_pholioEventDispatcher_HendrixEndSessionEvent;


            m_orionEngine = ServiceEngineFactory.Instance().GetOrionEngine();
            m_orionEngine.LogoutCompleted += new EventHandler<EventArgs>(PholioManager_LogoutCompleted);

            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
            m_mimeTypeDictionary = LoadMimeMap();

        }

        void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            if (e.IsAvailable == false)
            {
            }
        }

        /// <summary>
        /// Re-raises with the dispatcher's sender, whereas the stop-sharing forwarder below
        /// substitutes this manager as sender.
        /// </summary>
        void m_pholioEventDispatcher_HendrixEndSessionEvent(object sender, HendrixEndSessionEventArgs e)
        {
            if (HendrixEndSessionEvent != null)
            {
                HendrixEndSessionEvent(sender, e);
            }
        }

        void m_pholioEventDispatcher_HendrixStopSharingContentEvent(object sender, HendrixStopSharingContentEventArgs e)
        {
            if (HendrixStopSharingContentEvent != null)
            {
                HendrixStopSharingContentEvent(this, e);
            }
        }

        /// <summary>
        /// Treats an orion logout as a change to UNKNOWN: the old current status becomes
        /// LastPairStatus and subscribers get freshly built args. Unlike the dispatcher path, it
        /// does not touch IsSynchingCloudFiles, LatestError or the share list.
        /// </summary>
        void PholioManager_LogoutCompleted(object sender, EventArgs e)
        {
            m_lastPairStatus = m_currentPairStatus;
            m_currentPairStatus = CLOUD_PAIR_STATUS.UNKNOWN;
            if (PairStatusChanged != null)
            {
                PairStatusChanged(this, new CloudPairStatusChangedEventArgs(m_currentPairStatus, m_lastPairStatus));
            }
        }

        #region Event Handler
        /// <summary>
        /// Copies both statuses before re-raising, so subscribers reading the properties see the
        /// new values. For example, PAIRED to SHARING calls Util.PreventSleep(true). SHARING to
        /// PAIRED resets LatestError to OK and calls Util.PreventSleep(false), unless the PPCIP
        /// manager reports Playing or ContentCovered.
        /// </summary>
        private void m_pholioEventDispatcher_PairStatusChanged(object sender, CloudPairStatusChangedEventArgs e)
        {
            m_lastPairStatus = e.OldPairStatus;
            m_currentPairStatus = e.NewPairStatus;

            if (e.NewPairStatus == CLOUD_PAIR_STATUS.PAIRED)
            {
                m_latestError = PholioError.OK;
                if (PPCIPManager.SharedInstance().CurrentPlayContentStatus != PlayContentStatus.Playing
                        && PPCIPManager.SharedInstance().CurrentPlayContentStatus != PlayContentStatus.ContentCovered)
                {
                    Util.PreventSleep(false);
                }
            }

            if (e.NewPairStatus == CLOUD_PAIR_STATUS.UNPAIRING
                || e.NewPairStatus == CLOUD_PAIR_STATUS.UNPAIRED
                || e.NewPairStatus == CLOUD_PAIR_STATUS.UNKNOWN
                || e.NewPairStatus == CLOUD_PAIR_STATUS.PAIRING)
            {
                IsSynchingCloudFiles = false;
                if (PPCIPManager.SharedInstance().CurrentPlayContentStatus != PlayContentStatus.Playing
                        && PPCIPManager.SharedInstance().CurrentPlayContentStatus != PlayContentStatus.ContentCovered)
                {
                    Util.PreventSleep(false);
                }
            }

            // start share potentially failed
            if (e.OldPairStatus == CLOUD_PAIR_STATUS.STARTSHARE
                && e.NewPairStatus != CLOUD_PAIR_STATUS.SHARING)
            {
                // StartShare appended the id before calling the engine, so when STARTSHARE is
                // followed by anything but SHARING, the newest id is removed again.
                m_sharingFilesId.Remove(m_sharingFilesId.Last());
            }

            if (CLOUD_PAIR_STATUS.SHARING == e.NewPairStatus)
            {
                Util.PreventSleep(true);
            }

            if (PairStatusChanged != null)
            {
                PairStatusChanged(this, e);
            }
        }
        #endregion
        #endregion

        #region Interfaces and functions

        /// <summary>
        /// Search by location name
        /// </summary>
        /// <param name="locationName"></param>
        /// <returns>The matched locatin list</returns>
        public List<Location> SearchByLocationName(string locationName)
        {
            List<Location> result = new List<Location>();

            try
            {
                string locationResults = string.Empty;
                // The engine writes JSON into locationResults. A non-OK status, a null parse
                // result or an exception leaves the empty list created above as the return value.
                m_latestError = m_orionEngine.SearchByLocationName(locationName, out locationResults);
                if (m_latestError == PholioError.OK)
                {
                    LocationsObject locationResultsObj = JsonHelper.ParseDetailResponse(locationResults, typeof(LocationsObject)) as LocationsObject;
                    if (locationResultsObj != null)
                    {
                        result = locationResultsObj.locations;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
            return result;
        }

        /// <summary>
        /// Search by locatorID
        /// </summary>
        /// <param name="locatorId"></param>
        /// <returns>The matched locatin list</returns>
        public List<Location> SearchByLocatorId(int locatorId)
        {
            List<Location> result = new List<Location>();

            try
            {
                string locationResults = string.Empty;
                // Formats the id as upper-case hex of at least four digits, then zero-pads it to
                // eight. For example, 255 gives "00FF" then "000000FF", and 70000 gives "11170"
                // then "00011170".
                m_latestError = m_orionEngine.SearchByLocatorId(locatorId.ToString("X4").PadLeft(8, '0'), out locationResults);
                if (m_latestError == PholioError.OK)
                {
                    LocationsObject locationResultsObj = JsonHelper.ParseDetailResponse(locationResults, typeof(LocationsObject)) as LocationsObject;
                    if (locationResultsObj != null)
                    {
                        result = locationResultsObj.locations;
                    }

                    // An OK reply with no locations becomes LOCATION_NOT_FOUND, so callers can
                    // tell an empty match from success through LatestError.
                    if (result.Count == 0)
                    {
                        m_latestError = PholioError.LOCATION_NOT_FOUND;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
            return result;
        }

        /// <summary>
        /// try to pair with the specfiscal Location and pin
        /// </summary>
        /// <param name="locationId"></param>
        /// <param name="pin"></param>
        /// <param name="masterDeviceId"></param>
        /// <returns></returns>
        public PholioError StartPair(string locationId, string pin, string masterDeviceId)
        {
            // The result is both stored and returned. Later status transitions arrive separately
            // through the dispatcher's PairStatusChanged.
            m_latestError = m_pholioEngine.StartPair(locationId, pin, masterDeviceId);
            return m_latestError;
        }

        /// <summary>
        /// Cancel the current pairing
        /// </summary>
        public void CalcelPairing()
        {
            m_pholioEngine.CancelPairing();
        }

        /// <summary>
        /// Unpair
        /// </summary>
        public void Unpair()
        {
            m_pholioEngine.Unpair();
        }

        /// <summary>
        /// Start share
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="documentID"></param>
        /// <returns></returns>
        public int StartShare(string provider, string documentID)
        {
            // Recording the id before the engine call lets the pair-status handler remove it if
            // sharing never starts. The engine's int result is returned unchanged and does not
            // affect the list.
            m_sharingFilesId.Add(documentID);
            return m_pholioEngine.StartShare(provider, documentID);
        }

        /// <summary>
        /// Stop share
        /// </summary>
        /// <param name="documentId"></param>
        public void StopShare(string documentId)
        {
            m_pholioEngine.StopShare(documentId);
            // List.Remove drops only the first matching id, so a document started twice is still
            // listed once after one stop.
            m_sharingFilesId.Remove(documentId);
        }

        /// <summary>
        /// Get the remote URL of a document with documentID
        /// </summary>
        /// <param name="documentID"></param>
        /// <returns></returns>
        public string GetContentRemoterUrl(string documentID)
        {
            string result = string.Empty;
            if (m_pholioEngine.SharingDocumentSessionList.Count > 0)
            {
                // Takes the first session whose SharingDocumentID matches, ignoring case under the
                // current culture. With no match, or no sessions, the method returns the empty
                // string.
                ContentSession session = m_pholioEngine.SharingDocumentSessionList.Find((ContentSession s) => { return s.SharingDocumentID.Equals(documentID, StringComparison.CurrentCultureIgnoreCase); });
                if (session != null)
                {
                    result = session.SharingRemoteURL;
                }
            }

            return result;
        }

        /// <summary>
        /// Get the viewer URL of a document with documentID
        /// </summary>
        /// <param name="documentID"></param>
        /// <returns></returns>
        public string GetContentViewerUrl(string documentID)
        {
            string result = string.Empty;
            if (m_pholioEngine.SharingDocumentSessionList.Count > 0)
            {
                ContentSession session = m_pholioEngine.SharingDocumentSessionList.Find((ContentSession s) => { return s.SharingDocumentID.Equals(documentID, StringComparison.CurrentCultureIgnoreCase); });
                if (session != null)
                {
                    result = session.SharingViewerURL;
                }
            }

            return result;
        }

        /// <summary>
        /// Get the session ID of a current sharing document with document id
        /// </summary>
        /// <param name="documentID"></param>
        /// <returns></returns>
        public string GetContentSessionID(string documentID)
        {
            string result = string.Empty;
            if (m_pholioEngine.SharingDocumentSessionList.Count > 0)
            {
                ContentSession session = m_pholioEngine.SharingDocumentSessionList.Find((ContentSession s) => { return s.SharingDocumentID.Equals(documentID, StringComparison.CurrentCultureIgnoreCase); });
                if (session != null)
                {
                    result = session.ContentSessionID;
                }
            }

            return result;
        }

        /// <summary>
        /// Get the document id of a current sharing document by session id
        /// </summary>
        /// <param name="sessionID"></param>
        /// <returns></returns>
        public string GetDocumentID(string sessionID)
        {
            string result = string.Empty;
            if (m_pholioEngine.SharingDocumentSessionList.Count > 0)
            {
                // The reverse lookup: matches ContentSessionID, also ignoring case, and returns
                // the document id.
                ContentSession session = m_pholioEngine.SharingDocumentSessionList.Find((ContentSession s) => { return s.ContentSessionID.Equals(sessionID, StringComparison.CurrentCultureIgnoreCase); });
                if (session != null)
                {
                    result = session.SharingDocumentID;
                }
            }

            return result;
        }

        /// <summary>
        /// Get Ipv4 address by master device id
        /// </summary>
        /// <param name="masterDeviceId"></param>
        /// <returns></returns>
        public string GetIpv4Address(string masterDeviceId)
        {
            string ipv4Address = string.Empty;

            // The PholioError from GetIpAddress is discarded and not written to LatestError, so
            // callers get only the out value.
            m_orionEngine.GetIpAddress(masterDeviceId, out ipv4Address);

            return ipv4Address;
        }

        /// <summary>
        /// Get Master ID storee in PholioEngine
        /// </summary>
        /// <returns></returns>
        public string GetTargetMasterId()
        {
            return m_pholioEngine.TargetMasterId;
        }
        #endregion

        /// <summary>
        /// Returns immediately and runs both queries in a task started by Task.Factory.StartNew.
        /// Storages are fetched first, which refreshes the extension list, then recent files, each
        /// replacing its property. Both calls go through ModuleContext.Instance.PholioManager and
        /// OrionEngine.Instance() rather than this instance's fields.
        /// </summary>
        public void AsyncGetCloudDocs()
        {
            CancellationTokenSource tokenSourece = new CancellationTokenSource();
            try
            {
                Task.Factory.StartNew(() =>
                {
                    if(ServiceEngine.OrionEngine.Instance().IsOneDriveLinked())
                    {
                        AvailableCloudStorages = ModuleContext.Instance.PholioManager.GetSupportedCloudStorage();
                        RecentSharedCloudFiles = ModuleContext.Instance.PholioManager.GetRecentShareFiles();
                    }
                }, tokenSourece.Token);
            }
            catch
            { }
        }

        /// <summary>
        /// Synchronous. A non-OK status, a null parse result or a caught exception all return an
        /// empty list, and the sync flag is cleared afterwards in each case.
        /// </summary>
        public List<CloudFileObject> GetRecentShareFiles()
        {
            IsSynchingCloudFiles = true;

            List<CloudFileObject> result = new List<CloudFileObject>();

            try
            {
                string fileResults = string.Empty;
                m_latestError = m_pholioEngine.GetRecentShareFiles(out fileResults);

                if (m_latestError == PholioError.OK)
                {
                    CloudFileObject[] objResult = JsonHelper.ParseDetailResponse(fileResults, typeof(CloudFileObject[])) as CloudFileObject[];
                    if (objResult != null)
                    {
                        result.AddRange(objResult);
                    }

                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            IsSynchingCloudFiles = false;

            return result;
        }

        /// <summary>
        /// The only place that refreshes the supported extensions. A non-OK status raises
        /// GetCloudResourceErrored, then still reaches the rebuild with an empty result, which
        /// clears every extension. An exception before the lock leaves the old list in place.
        /// </summary>
        public List<CloudStorageType> GetSupportedCloudStorage()
        {
            IsSynchingCloudFiles = true;

            List<CloudStorageType> result = new List<CloudStorageType>();

            try
            {
                string storageResults = string.Empty;
                m_latestError = m_pholioEngine.GetSupportedCloudStorage(out storageResults);

                if (m_latestError == PholioError.OK)
                {
                    CloudStorageType[] objResult = JsonHelper.ParseDetailResponse(storageResults, typeof(CloudStorageType[])) as CloudStorageType[];
                    if (objResult != null)
                    {
                        result.AddRange(objResult);
                    }

                }
                else
                {
                    if (GetCloudResourceErrored != null)
                    {
                        GetCloudResourceErrored(this, new EventArgs());
                    }
                }

                //update the supported extention list
                lock (m_supportedFileExtentionList)
                {
                    m_supportedFileExtentionList.Clear();

                    foreach (CloudStorageType storageItem in result)
                    {
                        // Only the provider named OneDrive, in any case, contributes extensions. A
                        // MIME type "Application/PDF" looks up "application/pdf" and appends all
                        // its extensions. Unknown types add nothing, and duplicates are kept.
                        if (storageItem.provider.Equals("OneDrive", StringComparison.InvariantCultureIgnoreCase))
                        {
                            foreach (string mimeType in storageItem.mimeTypes)
                            {
                                if (m_mimeTypeDictionary.ContainsKey(mimeType.ToLower()))
                                {
                                    m_supportedFileExtentionList.AddRange(m_mimeTypeDictionary[mimeType.ToLower()]);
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

            IsSynchingCloudFiles = false;

            return result;
        }

        /// <summary>
        /// Lower-cases the argument and needs an exact match with entries that were lower-cased and
        /// trimmed at load. No dot or whitespace is added or removed, so callers must use the map
        /// file's fileExtension form. Null or empty input returns false without locking.
        /// </summary>
        public bool IsFileSupportedToShare(string fileExtention)
        {
            bool result = false;

            if (!string.IsNullOrEmpty(fileExtention))
            {
                lock (m_supportedFileExtentionList)
                {
                    if (m_supportedFileExtentionList.IndexOf(fileExtention.ToLower()) >= 0)
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A null or empty provider skips the engine, leaves LatestError alone and returns an empty
        /// list. Without a try/catch here, an engine or parser exception propagates and leaves
        /// IsSynchingCloudFiles true.
        /// </summary>
        public List<CloudFileObject> GetFilesFromStorage(string storageProvider)
        {
            IsSynchingCloudFiles = true;

            List<CloudFileObject> result = new List<CloudFileObject>();

            if (!string.IsNullOrEmpty(storageProvider))
            {
                string fileResults = string.Empty;
                m_latestError = m_pholioEngine.GetFilesFromStorage(storageProvider, out fileResults);

                if (m_latestError == PholioError.OK)
                {
                    CloudFileObject[] objResult = JsonHelper.ParseDetailResponse(fileResults, typeof(CloudFileObject[])) as CloudFileObject[];
                    if (objResult != null)
                    {
                        result.AddRange(objResult);
                    }

                }
            }

            IsSynchingCloudFiles = false;

            return result;
        }

        /// <summary>
        /// Both provider and folder id must be non-empty. Otherwise the engine is not called and an
        /// empty list is returned.
        /// </summary>
        public List<CloudFileObject> GetFilesFromStorage(string storageProvider, string folderId)
        {
            IsSynchingCloudFiles = true;

            List<CloudFileObject> result = new List<CloudFileObject>();
            if (!string.IsNullOrEmpty(storageProvider) && !string.IsNullOrEmpty(folderId))
            {

                string fileResults = string.Empty;
                m_latestError = m_pholioEngine.GetFilesFromStorage(storageProvider, folderId, out fileResults);

                if (m_latestError == PholioError.OK)
                {
                    CloudFileObject[] objResult = JsonHelper.ParseDetailResponse(fileResults, typeof(CloudFileObject[])) as CloudFileObject[];
                    if (objResult != null)
                    {
                        result.AddRange(objResult);
                    }

                }
            }

            IsSynchingCloudFiles = false;

            return result;
        }

        /// <summary>
        /// Reads ./Resources/MimeTypeMap.xml relative to the current directory. Each mimeMap
        /// element with both attributes adds its trimmed, lower-cased extension under its trimmed,
        /// lower-cased type, so two elements with one type give one key with two extensions. On any
        /// failure it logs and returns what was collected so far.
        /// </summary>
        private Dictionary<string, List<string>> LoadMimeMap()
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();

            try
            {
                XmlDocument doc = new XmlDocument();
                // A null resolver stops XmlDocument from fetching external resources, such as
                // DTDs, that the file references.
                doc.XmlResolver = null;
                doc.Load("./Resources/MimeTypeMap.xml");
                XmlNodeList mimeNodeList = doc.GetElementsByTagName("mimeMap");
                foreach (XmlNode node in mimeNodeList)
                {
                    if (node.Attributes["mimeType"] != null
                        && (node.Attributes["fileExtension"] != null))
                    {
                        string mimeType = node.Attributes["mimeType"].Value.ToLower().Trim();
                        string fileExtention = node.Attributes["fileExtension"].Value.ToLower().Trim();
                        if (result.ContainsKey(mimeType))
                        {
                            result[mimeType].Add(fileExtention);
                        }
                        else
                        {
                            List<string> extentionList = new List<string>();
                            extentionList.Add(fileExtention);
                            result.Add(mimeType, extentionList);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            return result;
        }
    }
}
