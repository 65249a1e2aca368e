/*
 * Hosts a web page that shows a shared cloud document and talks to that page through script calls
 * in both directions, plus buttons that change the document's layout on the paired device. After
 * construction, a caller runs Initialize to load the view model and navigate. The page reports its
 * status through ScriptInterface, and each new status reaches script_StatusChanged. On "ready",
 * the view sends an "open" event with the content URL and session ID back into the page. On
 * closing, the view records the share duration, sends a "close" event, and then tears the browser
 * down.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Timers;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Model.DataCollection;
using RealPresenceContent.Model.Orion;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel.SignInMode;
using Newtonsoft.Json.Linq;
using RealPresenceContent.Model.SmartPairing;
using Reflection = System.Reflection;
using RealPresenceContent.ViewModel;
using RealPresenceContent.Model.Hendrix;

namespace RealPresenceContent.View.SignInMode
{
    public partial class CloudWebBrowserView : Window
    {
        private bool layOutControlVisible = false;
        private bool toggleBtnClickedForShowTip = false;
        private double horizontalOffset = 0;
        private double verticalOffset = 0;

        /// <summary>
        /// The script object must be attached before any page is navigated so the page can call
        /// back into it; the view model is created here, so ViewModel is non-null once construction
        /// ends.
        /// </summary>
        public CloudWebBrowserView()
        {
            InitializeComponent();
            ScriptInterface scriptInterface = new ScriptInterface();
            this.Loaded += CloudWebBrowserView_Loaded;
            this.Closing += CloudWebBrowserView_Closing;
            webBrowser.ObjectForScripting = scriptInterface;
            scriptInterface.StatusChanged += script_StatusChanged;
            DoBinding();
        }

        /// <summary>
        /// Layout control is enabled only when the paired device reports a numeric version of 2 or
        /// higher. For example, "3" enables it, while "1", "abc" or an empty version disables it.
        /// </summary>
        private void CloudWebBrowserView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            FirstSwitchBtn.Visibility = Visibility.Collapsed;
            this.ViewModel.SecondSwitchBtnVisiblility = SharingManager.Instance.LayoutControlVisible;
            if (int.TryParse(SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceVersion, out int deviceVersion) && deviceVersion >= 2)
            {
                this.ViewModel.BSupportLayoutControl = true;
                this.ViewModel.SharingFileItem.BSupportLayoutControl = true;
            }
            else
            {
                this.ViewModel.BSupportLayoutControl = false;
                this.ViewModel.SharingFileItem.BSupportLayoutControl = false;
            }
        }

        /// <summary>
        /// closeRemoteWebView must run before ClearWebBrowser, because ClearWebBrowser disposes
        /// webBrowser and sets it to null.
        /// </summary>
        private void CloudWebBrowserView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(DataCollectionType.PERFORMANCE, DataCollectionAction.shareDuration, ModuleContext.Instance.DataCollectionInfoManager.shareStartTime);
            closeRemoteWebView();
            ClearWebBrowser();
        }

        /// <summary>
        /// Detaches everything that ties the browser control to this window before disposing it.
        /// Clearing Source is wrapped in a try because a failure there must not stop the rest of
        /// the teardown.
        /// </summary>
        private void ClearWebBrowser()
        {
            webBrowser.ObjectForScripting = null;
            BindingOperations.ClearAllBindings(webBrowser);
            try
            {
                webBrowser.Source = null;
            }
            catch { }

            if (webBrowser != null)
            {
                try
                {
                    // Unregisters the control's keyboard input site and, if the site type has a
                    // private _sinkElement field, sets it to null so the site no longer holds this
                    // control.
                    IKeyboardInputSite site = ((IKeyboardInputSink)webBrowser).KeyboardInputSite;
                    if (site != null)
                    {
                        site.Unregister();
                        System.Reflection.FieldInfo info = site.GetType().GetField("_sinkElement", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        if (info != null)
                        {
                            info.SetValue(site, null);
                        }
                    }
                }
                catch { }
                webBrowser.Dispose();  // to release AxWebBrowser instance
                webBrowser = null;
            }
        }

        /// <summary>
        /// Elapsed of a System.Timers.Timer can run off the UI thread, so Close is marshalled
        /// through the application dispatcher.
        /// </summary>
        private void OnCloseWindowTimerElapsed(object source, ElapsedEventArgs e)
        {

            LogManager.Debug("[Remote Viewer] No closed event after 5s, force close");
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.Close();
            }));
        }

        /// <summary>
        /// The status is JSON text with a "status" field; only "ready" triggers a reply. A missing
        /// field, unparsable JSON or no session entry for the document throws, and the exception is
        /// caught and logged.
        /// </summary>
        private void script_StatusChanged(object sender, RemoteViewerStatusChangeEventArgs e)
        {
            try
            {
                var contentEvent = JObject.Parse(e.Status);
                string status = (string)contentEvent["status"];
                if (status.Equals("ready", StringComparison.CurrentCultureIgnoreCase))
                {
                    JObject thisEvent = new JObject();
                    thisEvent["name"] = "open";
                    thisEvent["url"] = ModuleContext.Instance.PholioManager.GetContentRemoterUrl(this.ViewModel.SharingFileItem.FileObject.id);
                    // Looks up the content session whose document ID matches the shared file,
                    // comparing IDs case-insensitively.
                    thisEvent["rid"] = ServiceEngineFactory.Instance().GetPholioEngine().SharingDocumentSessionList.Find(s => s.SharingDocumentID.Equals(this.ViewModel.SharingFileItem.FileObject.id, StringComparison.CurrentCultureIgnoreCase)).ContentSessionID;
                    webBrowser.InvokeScript("handleEvent", new object[] { thisEvent.ToString() });
                    ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(DataCollectionType.PERFORMANCE, DataCollectionAction.shareSuccessDuration, ModuleContext.Instance.DataCollectionInfoManager.shareStartTime);
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

        }

        #region binding

        /// <summary>
        /// Returns null if DataContext is replaced by an object of another type.
        /// </summary>
        public CloudWebBrowserViewModel ViewModel => DataContext as CloudWebBrowserViewModel;
        private void DoBinding()
        {
            DataContext = new CloudWebBrowserViewModel();
        }

        private void stopContent_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion

        #region methods
        /// <summary>
        /// Loads the file into the view model and registers the URL with IEHelper before Navigate
        /// runs, so the page loads after that setup. Any failure is only logged, leaving the window
        /// open with no page.
        /// </summary>
        public void Initialize(string url, CloudFileItem sharingFileItem)
        {
            try
            {                
                ViewModel.Initialize(sharingFileItem);
                IEHelper.AddTrustedSite(url);
                IEHelper.AddLocalIntranet(url);
                this.webBrowser.Navigate(url);
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        /// <summary>
        /// Asks the page to close the remote view; failures such as a missing script function are
        /// logged and do not stop the window from closing.
        /// </summary>
        public void closeRemoteWebView()
        {
            try
            {
                JObject thisEvent = new JObject();
                thisEvent["name"] = "close";
                LogManager.Debug("[Remote Viewer] Send Close event to Server");
                webBrowser.InvokeScript("handleEvent", new object[] { thisEvent.ToString() });
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }
        #endregion
        private void showMainWindow_Click(object sender, RoutedEventArgs e)
        {
            ViewUtils.WPFWindow().RestoreWindow();
        }

        private void FirstSwitchBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Toggles full screen for this document's session on the paired device. On stage and
        /// restorable, it restores. On stage and not restorable, it maximizes. Otherwise it first
        /// adds the document to the stage and then maximizes, in that order.
        /// </summary>
        private void SecondSwitchBtn_Click(object sender, RoutedEventArgs e)
        {
            string ip = SmartPairingManager.SharedInstance().CurrentConnectItem.IP;
            string password = SmartPairingManager.SharedInstance().CurrentConnectItem.PPCIPPassword;
            string sharingdocumentID = ViewModel.SharingFileItem.FileObject.id;
            string session = ModuleContext.Instance.PholioManager.GetContentSessionID(sharingdocumentID);
            string[] sessions = new string[1] { session };
            PanelViewState state = ViewModel.SharingFileItem.State;
            bool restorable = ViewModel.SharingFileItem.Restorable;
            if (state == PanelViewState.onstage && restorable)
            {
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, sessions, PanelActions.RESTORE_FROM_FULL_SCREEN, password);
            }
            else if (state == PanelViewState.onstage && restorable == false)
            {
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, sessions, PanelActions.MAXIMIZE_TO_FULL_SCREEN, password);
            }
            else
            {
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, sessions, PanelActions.ADD_TO_STAGE, password);
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, sessions, PanelActions.MAXIMIZE_TO_FULL_SCREEN, password);
            }
            toggleBtnClickedForShowTip = true;
        }               
    }
    public class RemoteViewerStatusChangeEventArgs : EventArgs
    {
        public RemoteViewerStatusChangeEventArgs(string _status)
        {
            this.Status = _status;
        }
        public string Status { get; set; }
    }
    /// <summary>
    /// ComVisible is required for an object assigned to WebBrowser.ObjectForScripting, so page
    /// script can call handleRemoterEvent and consoleOutPut.
    /// </summary>
    [ComVisible(true)]
    public class ScriptInterface
    {
        public event EventHandler<RemoteViewerStatusChangeEventArgs> StatusChanged;

        protected virtual void OnStatusChanged(RemoteViewerStatusChangeEventArgs e)
        {
            var statusChanged = StatusChanged;
            if (statusChanged != null)
            {
                statusChanged(this, e);
            }
        }
        private string m_remoteViewerStatus;
        /// <summary>
        /// Write-only. The stored value starts as null, so the first non-null status always raises
        /// StatusChanged, and an identical repeat of the same text raises nothing.
        /// </summary>
        public string RemoteViewerStatus
        {
            set
            {
                // Only status is different than previous will call the event handler.
                if (m_remoteViewerStatus != value)
                {
                    m_remoteViewerStatus = value;
                    OnStatusChanged(new RemoteViewerStatusChangeEventArgs(value));
                }
            }
        }
        public void handleRemoterEvent(string remoteEvent)
        {
            LogManager.Debug("[Remote Viewer] Event is: " + remoteEvent);
            RemoteViewerStatus = remoteEvent;
        }
        public void consoleOutPut(string output)
        {
            LogManager.Debug("[Remote Viewer] Output from JavaScipt: " + output);
        }
    }
}
