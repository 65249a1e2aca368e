/*
 * Backs a manual pairing screen where the user types either an IPv4 address or a location name.
 * Each change to PairIpAddress resets session state and arms a 500 ms one-shot timer; when it
 * fires, the cached results are cleared and a SearchResult change is raised, so bound views
 * re-read the getter, which runs the cloud name search with the current text. Connect picks one of
 * three targets: the typed address, the selected PairLocation, or an exact-name match from a fresh
 * search. Setting TriggerInSessionQuery to true runs QueryPanoInSession on a background task,
 * which stores the found device in endSessionPano and updates IsPanoInSession. endConnection acts
 * on that stored device, so a query must have found one first.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.Pholio;
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.ViewModel.SignInMode
{
    public class ManualInputViewModel : ViewModelBase
    {
        /// <summary>
        /// Time of the last accepted text change, compared with the current time to decide whether
        /// to restart the search countdown.
        /// </summary>
        private DateTime m_InputTime = DateTime.Now;
        private string m_pairIpAddress = string.Empty;
        private string m_errorMessage = string.Empty;

        private List<Location> m_searchResult = new List<Location>();
        /// <summary>
        /// Debounce timer for the search; with no SynchronizingObject set, Elapsed is raised on a
        /// thread pool thread.
        /// </summary>
        private System.Timers.Timer m_SearchTimer;
        /// <summary>
        /// Address of the device found by the last in-session query; emptied when the query is
        /// switched off.
        /// </summary>
        private string endSessionIp = string.Empty;
        private Location m_pairLocation;
        private bool m_isPanoInSession = false;
        /// <summary>
        /// Device info from the last successful in-session query; switching the query off does not
        /// clear it.
        /// </summary>
        private HendrixInfo endSessionPano;
        public ManualInputViewModel()
        {
            m_SearchTimer = new System.Timers.Timer();
            m_SearchTimer.Interval = 500;
            // One Elapsed per Start, so each burst of typing produces at most one refresh.
            m_SearchTimer.AutoReset = false;
            m_SearchTimer.Elapsed += new ElapsedEventHandler(m_SearchTimer_Elapsed);

        }
        void m_SearchTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // After the clear, the change notice makes views read SearchResult, whose getter
            // refills the list by searching with the current text.
            m_searchResult.Clear();
            OnPropertyChanged("SearchResult");
        }

        public string PairIpAddress 
        {
            get { return m_pairIpAddress; }
            set
            {
                // Assigning the same text again neither restarts the search nor drops the selected
                // location.
                if (value != m_pairIpAddress)
                {
                    m_pairIpAddress = value;

                    // Modify the pano in session related parameters before query.
                    TriggerInSessionQuery = false;
                    // The selection belonged to the old text; once it is cleared, Connect and
                    // QueryPanoInSession fall back to searching by name.
                    PairLocation = null;
                    if (!string.IsNullOrWhiteSpace(m_pairIpAddress))
                    {
                        if (!m_SearchTimer.Enabled)
                        {
                            m_SearchTimer.Start();
                        }

                        // Stop then Start restarts the 500 ms countdown. For example, typing "ab"
                        // and then "abc" 300 ms later moves the refresh to 500 ms after the last
                        // key.
                        if (DateTime.Now.Subtract(m_InputTime).TotalSeconds < 1)
                        {
                            m_SearchTimer.Stop();
                            m_SearchTimer.Start();
                        }
                    }
                    else
                    {
                        // Blank text empties the list at once, without the timer and without a
                        // SearchResult notice.
                        m_searchResult.Clear();
                    }

                    OnPropertyChanged("PairIpAddress");
                    // Set after notifying, so the next edit measures its gap from this one.
                    m_InputTime = DateTime.Now;
                    ErrorMessage = string.Empty;
                }
            }
        }
        public Location PairLocation
        {
            get
            {
                return m_pairLocation;
            }
            set
            {
                if(value != m_pairLocation)
                {
                    m_pairLocation = value;
                    OnPropertyChanged("PairLocation");
                }
            }
        }
        public string ErrorMessage
        {
            get { return m_errorMessage; }
            set { m_errorMessage = value; OnPropertyChanged("ErrorMessage"); }
        }

        /// <summary>
        /// The getter has a side effect: every read runs a search and replaces the cached list.
        /// </summary>
        public List<Location> SearchResult
        {
            get
            {
                SearchByLocationName(PairIpAddress);
                return m_searchResult;
            }
        }


        /// <summary>
        /// Query the target pano status and trigger query when modifying PairIpAddress property
        /// </summary>
        public bool TriggerInSessionQuery
        {
            set
            {
                if(value)
                {
                    // Runs the network lookups on a separate task, so IsPanoInSession changes and
                    // its notice come from that task's thread.
                    Task trigger = new Task(() => {
                        QueryPanoInSession(this.PairIpAddress);
                    });
                    trigger.Start();
                }
                else
                {
                    // Turning the query off only resets the flag and the stored address.
                    IsPanoInSession = false;
                    endSessionIp = string.Empty;
                }
                OnPropertyChanged("TriggerInSessionQuery");
            }
        }

        /// <summary>
        /// Determine whether target pano is in session
        /// </summary>
        public bool IsPanoInSession
        {
            get
            {
                return m_isPanoInSession;
            }
            set
            {
                if(m_isPanoInSession != value)
                {
                    m_isPanoInSession = value;
                    OnPropertyChanged("IsPanoInSession");
                }
            }
        }

        /// <summary>
        /// Start pairing process according to ip text input or click item in search list.
        /// </summary>
        public void Connect()
        {
            string ipAddress = this.PairIpAddress;
            // A valid IPv4 text wins over any selection; otherwise the selected location is used,
            // and only then a name search.
            if (Util.IsValidIpv4Address(this.PairIpAddress))
            {
                // Ip text input, start pairing directly
                ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairingView, null);
                ViewUtils.InitializePairingView(new BaseDeviceInfo(ipAddress), PairFrom.MANUAL);
            }
            else
            {
                // Local search by name, click the target item and start pairing
                if(this.PairLocation != null)
                {
                    ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairingView, null);
                    ViewUtils.InitializePairingView(PairLocation, PairFrom.MANUAL);
                }else
                {
                    // Cloud search by name, query is triggered and the search result is put into search list
                    List<Location> locations = ModuleContext.Instance.PholioManager.SearchByLocationName(this.PairIpAddress);
                    // Needs a result whose locationName equals the text exactly under ordinal ==;
                    // if there is none, nothing happens and no error is set.
                    if (locations.Count > 0)
                    {
                        Location match = locations.Find(p => p.locationName == this.PairIpAddress);
                        if (match != null)
                        {
                            ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairingView, null);
                            ViewUtils.InitializePairingView(match, PairFrom.MANUAL);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Start end connection process according to ip text input or click item in search list.
        /// </summary>
        public void endConnection()
        {
            bool isEndSession = true;
            // A PIN-protected device hands over to the PIN view with the end-session flag set; any
            // other device is ended directly with an empty string argument.
            if (endSessionPano.pinRequired)
            {
                ViewUtils.NavigateToTargetView(CentralViewType.PinCodeView, null);
                ViewUtils.InitializePinCodeView(endSessionPano, true, isEndSession);
            }
            else
            {
                // Initial value only satisfies the out parameter; EndSession supplies the real
                // status.
                HttpStatusCode resCode = HttpStatusCode.OK;
                ModuleContext.Instance.HendrixManager.EndSession(endSessionPano.IpAddress, String.Empty, out resCode);
                // Both 200 and 204 count as success; on any other status the in-session flags are
                // left unchanged.
                if (resCode == HttpStatusCode.OK|| resCode == HttpStatusCode.NoContent)
                {
                    endSessionPano.Data.inSession = false;
                    IsPanoInSession = false;
                }
            }
        
        }
        /// <summary>
        /// Query the in session status of certain name
        /// </summary>
        /// <param name="targetIpOrName"></param>
        private void QueryPanoInSession(string targetIpOrName)
        {
            // Reset first, so a failed lookup leaves the flag false.
            IsPanoInSession = false;
            // Query in session status according to local input
            if (Util.IsValidIpv4Address(targetIpOrName))
            {
                HendrixInfo nowinfo = ModuleContext.Instance.HendrixManager.GetHendrixInfo(targetIpOrName);
                // A null result leaves endSessionPano and endSessionIp with their previous values.
                if (nowinfo != null)
                {
                    IsPanoInSession = nowinfo.Data.inSession;
                    endSessionPano = nowinfo;
                    endSessionIp = targetIpOrName;
                }
            }
            else
            {
                // Query cloud in session status
                if (PairLocation != null)
                {
                    // A selected location is turned into an address through its master device id
                    // before the device is queried.
                    string ipAddress = ModuleContext.Instance.PholioManager.GetIpv4Address(PairLocation.masterDeviceId);
                    HendrixInfo nowinfo = ModuleContext.Instance.HendrixManager.GetHendrixInfo(ipAddress);
                    if (nowinfo != null)
                    {
                        IsPanoInSession = nowinfo.Data.inSession;
                        endSessionPano = nowinfo;
                        endSessionIp = ipAddress;
                    }
                }
                else
                {
                    // Query cloud in session status for the first time of the input (without manually drop down list trigger) 
                    List<Location> locations = ModuleContext.Instance.PholioManager.SearchByLocationName(targetIpOrName);
                    if (locations.Count > 0)
                    {
                        // Same exact-name rule as Connect, so both paths resolve the same typed
                        // name to the same location.
                        Location match = locations.Find(p => p.locationName == targetIpOrName);
                        if (match != null)
                        {
                            string ipAddress = ModuleContext.Instance.PholioManager.GetIpv4Address(match.masterDeviceId);
                            HendrixInfo nowinfo = ModuleContext.Instance.HendrixManager.GetHendrixInfo(ipAddress);
                            if (nowinfo != null)
                            {
                                IsPanoInSession = nowinfo.Data.inSession;
                                endSessionPano = nowinfo;
                                endSessionIp = ipAddress;
                            }
                        }
                    }
                }
                
            }
        }
        /// <summary>
        /// Clear pop up layer close to display default state
        /// </summary>
        public void ClearStatus()
        {
            // Clearing PairIpAddress goes through its setter, which also resets the session flags,
            // the selection and the results, but only if the text was not already empty.
            ErrorMessage = "";
            PairIpAddress = string.Empty;
        }

        /// <summary>
        /// Query cloud search result based on input
        /// </summary>
        /// <param name="name"></param>
        private void SearchByLocationName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                m_searchResult.Clear();
                return;
            }
            // Replaces the cached list with the list the manager returns, not a copy of it.
            m_searchResult = PholioManager.Instance.SearchByLocationName(name);
        }
    }

    /// <summary>
    /// Event data holding the target device, an error value and whether the device is in the cloud,
    /// all set by the constructor and writable afterwards.
    /// </summary>
    public class PairCompleteEventArgs : EventArgs
    {
        public BaseDeviceInfo Device { get; set; }
        public RealPresenceDesktop.XMLAPI.schema.PPCIPError Error { get; set; }

        public bool IsInCloud { get; set; }

        public PairCompleteEventArgs(BaseDeviceInfo targetDevice, RealPresenceDesktop.XMLAPI.schema.PPCIPError error, bool isInCloud)
        {
            Device = targetDevice;
            Error = error;
            IsInCloud = isInCloud;
        }
    }
}
