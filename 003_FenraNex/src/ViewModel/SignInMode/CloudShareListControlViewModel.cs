/*
 * Drives the cloud-sharing list panel: it fills the recent-files and cloud-storage lists, browses
 * storage folders, and starts and stops sharing of cloud files, with one browser window per shared
 * file, keyed by file id. The constructor subscribes to pairing, session and file-state events
 * from the ModuleContext managers and to SharingManager.SharingItems, whose contents decide
 * expander visibility and the IsSharing flags on items in StorageFileList and RecentFiles. A share
 * starts in StartShare, which adds the item to SharingItems and sets IsPendingSharing; the
 * pair-status handler then opens the viewer on STARTSHARE to SHARING, or drops the item on
 * STARTSHARE to STOPSHARE. StopShare removes the item, closes the web socket once nothing is
 * shared, and closes the viewer, whose Closed event otherwise routes back into StopShare. Folder
 * browsing keeps a stack of snapshots so that MoveCloudFilesBack can restore the level above.
 */
using Microsoft.Win32;
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using RealPresenceContent.View;
using RealPresenceContent.View.SignInMode;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace RealPresenceContent.ViewModel.SignInMode
{
   
    public class CloudShareListControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Snapshot of one folder level: the folder's display name and its file list, pushed by
        /// GoToSubFolder and popped by MoveCloudFilesBack.
        /// </summary>
        private class CloudFolderInfo
        {
            public string FolderName { get; set; }
            public ObservableCollection<CloudFileItem> Files { get; set; }
            public CloudFolderInfo(string name, ObservableCollection<CloudFileItem> files)
            {
                FolderName = name;
                // When files is null, Files stays null.
                if (files != null)
                {
                    // The items are copied into a new collection because SetStorageFileList clears
                    // and refills StorageFileList in place right after the push; holding the same
                    // reference would leave the snapshot empty.
                    Files = new ObservableCollection<CloudFileItem>();
                    foreach (CloudFileItem file in files)
                    {
                        Files.Add(file);
                    }
                }
            }
        }
        /// <summary>
        /// Open viewer windows keyed by FileObject.id. Entries are added only in
        /// ShowCloudWebBrowserView and removed by StopShare or CloseAllCloudShareWebView.
        /// </summary>
        public Dictionary<string, CloudWebBrowserView> CloudWebBrowserViewDic
        {
            get { return m_cloudWebBrowserViewDic; }
        }

        public SharingManager SharingMgr
        {
            get
            {
                // Always the shared singleton, so SharingItems here is the same list that other
                // parts of the program add local content to.
                return SharingManager.Instance;
            }
        }
        #region private properties

        private Dictionary<string, CloudWebBrowserView> m_cloudWebBrowserViewDic = new Dictionary<string, CloudWebBrowserView>();
        private bool m_isCloudFilesTreeExpanded = true;
        private bool m_isSharingCloudFilesTreeExpanded = true;
        private bool m_isSharingContentTreeExpanded = true;
        private bool m_isSharingCloudFilesExpanderVisible = true;
        private bool m_isSharingContentExpanderVisible = true;
        private bool m_isRecentFileTreeExpanded = true;
        private bool m_isCloudStorgaeTreeExpanded = true;
        private bool m_isPendingSharing = false;
        private ObservableCollection<CloudFileItem> m_recentFiles = new ObservableCollection<CloudFileItem>();
        private ObservableCollection<CloudStorageItem> m_cloudStorage = new ObservableCollection<CloudStorageItem>();
        private bool m_isAddCloudStorageBtnVisible = true;
        private ObservableCollection<CloudStorageItem> m_supportedStorageList = new ObservableCollection<CloudStorageItem>();
        private string m_currentFolderName;
        private ObservableCollection<CloudFileItem> m_storageFileList = new ObservableCollection<CloudFileItem>();
        /// <summary>
        /// Non-generic stack of CloudFolderInfo entries; MoveCloudFilesBack casts each popped entry
        /// with as.
        /// </summary>
        private Stack m_storageFolderStack = new Stack();
        private bool m_isSwitchShare;


        #endregion

        #region Construction Function

        /// <summary>
        /// RegisterEvents comes first so no pair-status change is missed while the lists load.
        /// SetSharingExpanderVisibility then corrects the expander flags, which start as true, to
        /// match the current SharingItems: with an empty list both become false.
        /// </summary>
        public CloudShareListControlViewModel()
        {
            RegisterEvents();
            ResetShareCloudDocumentView();
            SetSharingExpanderVisibility();
            SystemEvents.SessionSwitch += new SessionSwitchEventHandler(SystemEvents_SessionSwitch);
        }
        #endregion

        /// <summary>
        /// process session lock event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            // On lock, every shared item is stopped. Unlock only logs, so nothing is restarted
            // when the session returns.
            switch (e.Reason)
            {
                case SessionSwitchReason.SessionLock:
                    LogManager.Debug("Screen Locked");
                    StopAllContents();
                    break;

                case SessionSwitchReason.SessionUnlock:
                    LogManager.Debug("Screen Unlocked");
                    break;
            }
        }
        #region public methods
        /// <summary>
        /// register events needed for this instance
        /// </summary>
        public void RegisterEvents()
        {
            // Detaching first keeps a repeated RegisterEvents call from attaching each handler
            // twice. Removing a handler that is not attached does nothing in C#.
            UnRegisterEvents();
            ModuleContext.Instance.PholioManager.PairStatusChanged += PholioManager_PairStatusChanged;
            ModuleContext.Instance.PholioManager.HendrixStopSharingContentEvent += PholioManager_HendrixStopSharingContentEvent;
            ModuleContext.Instance.PholioManager.HendrixEndSessionEvent += PholioManager_HendrixEndSessionEvent;
            ModuleContext.Instance.PholioManager.IsSynchingCloudFilesChanged += PholioManager_IsSynchingCloudFilesChanged;
            SharingMgr.SharingItems.CollectionChanged += SharingItems_CollectionChanged;
            // Delegates built with new over the same method and target compare equal, so the
            // matching -= lines in UnRegisterEvents detach these.
            ModuleContext.Instance.HendrixManager.OpenWebSocketForCloudErrorNotified += new EventHandler<Model.Hendrix.OpenWebSocketForCloudEventArgs>(HendrixManager_OpenWebSocketForCloudErrorNotified);
            ModuleContext.Instance.HendrixManager.CloudFileStateChangeDetected += new EventHandler<Model.Hendrix.CloudFileEventArgs>(HendrixManager_CloudFileStateChangeDetected);
            ModuleContext.Instance.HendrixManager.CloudFileSwitchBtnEnableStateChangeDetected += new EventHandler<Model.Hendrix.CloudFileSwitchBtnEnableEventArgs>(HendrixManager_CloudFileSwitchBtnEnableStateChangeDetected);
        }

        private void PholioManager_IsSynchingCloudFilesChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Runs on any add, remove or clear of SharingItems, including changes made by other
        /// classes.
        /// </summary>
        private void SharingItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            SetSharingExpanderVisibility();
        }

        void PholioManager_HendrixEndSessionEvent(object sender, EventArgs e)
        {
            // All content is stopped before Unpair, so the share-stop requests go out while the
            // pairing still exists.
            LogManager.Debug("Received Session end event, stop content and unpair from cloud");
            StopAllContents();
            ModuleContext.Instance.PholioManager.Unpair();
         
        }

        private void StopAllContents()
        {
            // The loop runs over a copy because StopShare removes items from SharingItems, which
            // would break an enumerator over the live collection. Any non-cloud item is stopped
            // through the smart-pairing content player, with one StopPlayingContent call for each
            // such item.
            List<object> sessions = new List<object>(SharingMgr.SharingItems);
            foreach (var item in sessions)
            {
                if (item is CloudFileItem)
                {
                    StopShare(item as CloudFileItem);
                }
                else
                {
                    SmartPairingManager.SharedInstance().PPCIP.StopPlayingContent();
                }
            }
            sessions.Clear();
        }

        /// <summary>
        /// unregister events
        /// </summary>
        public void UnRegisterEvents()
        {
            // Mirrors RegisterEvents one for one, so any handler added there must also be removed
            // here.
            ModuleContext.Instance.PholioManager.PairStatusChanged -= PholioManager_PairStatusChanged;
            ModuleContext.Instance.PholioManager.HendrixStopSharingContentEvent -= PholioManager_HendrixStopSharingContentEvent;
            ModuleContext.Instance.PholioManager.HendrixEndSessionEvent -= PholioManager_HendrixEndSessionEvent;
            ModuleContext.Instance.PholioManager.IsSynchingCloudFilesChanged -= PholioManager_IsSynchingCloudFilesChanged;
            SharingMgr.SharingItems.CollectionChanged -= SharingItems_CollectionChanged;
            ModuleContext.Instance.HendrixManager.OpenWebSocketForCloudErrorNotified -= new EventHandler<Model.Hendrix.OpenWebSocketForCloudEventArgs>(HendrixManager_OpenWebSocketForCloudErrorNotified);
            ModuleContext.Instance.HendrixManager.CloudFileStateChangeDetected -= new EventHandler<Model.Hendrix.CloudFileEventArgs>(HendrixManager_CloudFileStateChangeDetected);
            ModuleContext.Instance.HendrixManager.CloudFileSwitchBtnEnableStateChangeDetected -= new EventHandler<Model.Hendrix.CloudFileSwitchBtnEnableEventArgs>(HendrixManager_CloudFileSwitchBtnEnableStateChangeDetected);
        }

        void PholioManager_HendrixStopSharingContentEvent(object sender, HendrixStopSharingContentEventArgs e)
        {
            // An id that matches no shared cloud file is ignored.
            var sharingFile = SharingMgr.GetSharingCloudFile(e.StopSharingFileId);
            if (sharingFile != null)
            {
                StopShare(sharingFile);
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    // BeginInvoke shows the dialog on the UI thread without blocking this handler;
                    // no dialog is shown when the network is down.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CustomMessageBox.Show(string.Format(StringUtils.GetString("PPA_CLOUD_CONTENT_SHARING_IS_STOPPED"), sharingFile.FileObject.name), MessageBoxButton.OK);
                    }));
                }
            }
        }

        /// <summary>
        /// Only the first matching branch runs. Because PAIRING to PAIRED is tested first, the
        /// later bare PAIRED branch handles entries into PAIRED from any other status.
        /// </summary>
        void PholioManager_PairStatusChanged(object sender, CloudPairStatusChangedEventArgs e)
        {
            //Pairing -> Paired
            if ((e.OldPairStatus == CLOUD_PAIR_STATUS.PAIRING) && (e.NewPairStatus == CLOUD_PAIR_STATUS.PAIRED))
            {
                ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(Model.DataCollection.DataCollectionType.PERFORMANCE, Model.DataCollection.DataCollectionAction.cloudPairSuccessDuration, ModuleContext.Instance.DataCollectionInfoManager.cloudPairStartTime);
                ResetShareCloudDocumentView();
            }
            //* -> Unpaired
            else if (e.NewPairStatus == CLOUD_PAIR_STATUS.UNPAIRED)
            {
                // Unpairing empties every list and closes all viewers. Each viewer still has its
                // Closed handler attached, so closing it goes through
                // m_cloudWebBrowserView_Closed.
                RecentFiles.Clear();
                CloudStorage.Clear();
                StorageFileList.Clear();
                SupportedStorageList.Clear();
                CloseAllCloudShareWebView();

                if (SharingMgr.SharingItems.Count != 0)
                {
                    // With no local content shared, all items are dropped and the web socket is
                    // closed. Otherwise only cloud items are removed, and the local content and
                    // the socket are kept.
                    if (!SharingMgr.IsLocalContentSharing())
                    {
                        SharingMgr.SharingItems.Clear();
                        SharingMgr.LocalContentSharingId = null;
                        ModuleContext.Instance.HendrixManager.CloseWebSocket();
                    }
                    else
                    {
                        // Iterates a copy because items are removed from the live collection
                        // inside the loop.
                        foreach (object item in new List<object>(SharingManager.Instance.SharingItems))
                        {
                            if (item is CloudFileItem)
                            {

                                SharingMgr.SharingItems.Remove(item);
                            }
                        }
                    }
                    ClearSharingFlag();
                }
                // The pending flag is cleared whether or not anything was being shared.
                IsPendingSharing = false;

            }
            else if (e.NewPairStatus == CLOUD_PAIR_STATUS.PAIRED)
            {
                // Flags are reset only when nothing is shared, so items that are still shared keep
                // their IsSharing marks.
                if (SharingMgr.SharingItems.Count == 0)
                {
                    ClearSharingFlag();
                }
                IsPendingSharing = false;
            }
            // start -> sharing
            else if ((e.OldPairStatus == CLOUD_PAIR_STATUS.STARTSHARE) && (e.NewPairStatus == CLOUD_PAIR_STATUS.SHARING))
            {
                // The last entry of SharingDocumentSessionList is taken as the file that just
                // started. Its id finds the item that Share added to SharingItems, and that item's
                // viewer is opened and its list entries are flagged.
                var lastSharingFileId = PholioEngine.Instance.SharingDocumentSessionList.Last().SharingDocumentID;
                var sharingFile = SharingMgr.GetSharingCloudFile(lastSharingFileId);
                ShowCloudWebBrowserView(ModuleContext.Instance.PholioManager.GetContentViewerUrl(sharingFile.FileObject.id), sharingFile);
                SetSharingFlag(sharingFile);
                IsPendingSharing = false;
            }

            // start -> stopshare, remove the file from the list
            else if ((e.OldPairStatus == CLOUD_PAIR_STATUS.STARTSHARE) && (e.NewPairStatus == CLOUD_PAIR_STATUS.STOPSHARE))
            {
                // Share appends to the end of SharingItems, so the last cloud item is the one
                // whose start just failed. Only the list state is undone here; no stop request is
                // sent and no viewer is closed.
                var sharingItem = SharingMgr.SharingItems.LastOrDefault(o => o is CloudFileItem) as CloudFileItem;
                if (sharingItem != null)
                {
                    RemoveSharingFileFromList(sharingItem);
                }
                IsPendingSharing = false;
            }
        }

        private void SetSharingExpanderVisibility()
        {
            // Both expanders follow the same condition: hidden when nothing is shared, shown
            // otherwise.
            if (SharingMgr.SharingItems.Count == 0)
            {
                IsSharingCloudFilesExpanderVisible = false;
                IsSharingContentExpanderVisible = false;

            }
            else
            {
                IsSharingCloudFilesExpanderVisible = true;
                IsSharingContentExpanderVisible = true;
            }
        }

        /// <summary>
        /// reflush total cloud view
        /// </summary>
        public void ResetShareCloudDocumentView()
        {
            // The lists are read on a worker task. The two posted dispatcher actions then update
            // the bound collections on the UI thread, in the order they were posted.
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            try
            {
                Task.Factory.StartNew(() =>
                {
                    //STEP 1: try to update two cache data
                    List<CloudFileObject> recentCloudFiles = null;
                    List<CloudStorageType> availableStorages = null;
                    // The cached list is preferred. A fetch happens only when there is no cache
                    // and no sync is running; if neither applies, the value stays null and the
                    // visible list is left unchanged.
                    if (ModuleContext.Instance.PholioManager.RecentSharedCloudFiles != null)
                    {
                        recentCloudFiles = ModuleContext.Instance.PholioManager.RecentSharedCloudFiles;
                    }
                    else if (!ModuleContext.Instance.PholioManager.IsSynchingCloudFiles)
                    {
                        recentCloudFiles = ModuleContext.Instance.PholioManager.GetRecentShareFiles();
                    }

                    if (ModuleContext.Instance.PholioManager.AvailableCloudStorages != null)
                    {
                        availableStorages = ModuleContext.Instance.PholioManager.AvailableCloudStorages;
                    }
                    else if (!ModuleContext.Instance.PholioManager.IsSynchingCloudFiles)
                    {
                        availableStorages = ModuleContext.Instance.PholioManager.GetSupportedCloudStorage();
                    }

                    //STEP 2: if there is new data, reflush

                    //reflush recent files
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (recentCloudFiles != null)
                        {
                            RecentFiles.Clear();
                            int count = recentCloudFiles.Count;
                            // At most three recent files are shown. For example, 5 files give
                            // count 3, and 2 files give count 2.
                            if (recentCloudFiles.Count >= 3)
                            {
                                count = 3;
                            }
                            for (int i = 0; i < count; i++)
                            {
                                RecentFiles.Add(new CloudFileItem(recentCloudFiles[i]));
                            }
                        }
                    }));

                    //reflush cloud storage
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (availableStorages != null)
                        {
                            SupportedStorageList.Clear();
                            CloudStorage.Clear();

                            foreach (CloudStorageType storage in availableStorages)
                            {
                                // Only the provider named in the comparison can show as paired;
                                // every other provider gets false. Once any paired storage is seen
                                // the add button is hidden, and nothing in this class sets it back
                                // to true.
                                bool isPaired = false;
                                //only onedrive is special
                                if (storage.provider.Equals("OneDrive", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    isPaired = ServiceEngineFactory.Instance().GetOrionEngine().IsOneDriveLinked();
                                }
                                if (isPaired)
                                {
                                    IsAddCloudStorageBtnVisible = false;
                                }
                                CloudStorageItem item = new CloudStorageItem(storage.provider, isPaired);
                                SupportedStorageList.Add(item);
                                // The same item instance goes into both lists, so a change to one
                                // item shows in both.
                                CloudStorage.Add(item);
                            }
                        }
                    }));

                }, tokenSource.Token);
            }
            catch
            { }
        }



        #endregion
        #region properties binding
        /// <summary>
        /// Each setter below raises PropertyChanged only when the value actually changes, so
        /// assigning the same value sends no notification.
        /// </summary>
        public bool IsCloudFilesTreeExpanded
        {
            get
            {
                return this.m_isCloudFilesTreeExpanded;
            }
            set
            {
                if (m_isCloudFilesTreeExpanded != value)
                {
                    this.m_isCloudFilesTreeExpanded = value;
                    OnPropertyChanged("IsCloudFilesTreeExpanded");
                }
            }
        }

        public bool IsSharingCloudFilesTreeExpanded
        {
            get
            {
                return this.m_isSharingCloudFilesTreeExpanded;
            }
            set
            {
                if (m_isSharingCloudFilesTreeExpanded != value)
                {
                    this.m_isSharingCloudFilesTreeExpanded = value;
                    OnPropertyChanged("IsSharingCloudFilesTreeExpanded");
                }
            }
        }

        public bool IsSharingContentTreeExpanded
        {
            get
            {
                return this.m_isSharingContentTreeExpanded;
            }
            set
            {
                if (m_isSharingContentTreeExpanded != value)
                {
                    this.m_isSharingContentTreeExpanded = value;
                    OnPropertyChanged("IsSharingContentTreeExpanded");
                }
            }
        }

        public bool IsSharingCloudFilesExpanderVisible
        {
            get
            {
                return this.m_isSharingCloudFilesExpanderVisible;
            }
            set
            {
                if (m_isSharingCloudFilesExpanderVisible != value)
                {
                    this.m_isSharingCloudFilesExpanderVisible = value;
                    OnPropertyChanged("IsSharingCloudFilesExpanderVisible");
                }
            }
        }

        public bool IsSharingContentExpanderVisible
        {
            get
            {
                return this.m_isSharingContentExpanderVisible;
            }
            set
            {
                if (m_isSharingContentExpanderVisible != value)
                {
                    this.m_isSharingContentExpanderVisible = value;
                    OnPropertyChanged("IsSharingContentExpanderVisible");
                }
            }
        }

        public bool IsRecentFileTreeExpanded
        {
            get
            {
                return this.m_isRecentFileTreeExpanded;
            }
            set
            {
                if (m_isRecentFileTreeExpanded != value)
                {
                    this.m_isRecentFileTreeExpanded = value;
                    OnPropertyChanged("IsRecentFileTreeExpanded");
                }
            }
        }

        public bool IsCloudStorgaeTreeExpanded
        {
            get
            {
                return this.m_isCloudStorgaeTreeExpanded;
            }
            set
            {
                if (m_isCloudStorgaeTreeExpanded != value)
                {
                    this.m_isCloudStorgaeTreeExpanded = value;
                    OnPropertyChanged("IsCloudStorgaeTreeExpanded");
                }
            }
        }

        public bool IsPendingSharing
        {
            get
            {
                return this.m_isPendingSharing;
            }
            set
            {
                if (m_isPendingSharing != value)
                {
                    this.m_isPendingSharing = value;
                    OnPropertyChanged("IsPendingSharing");
                }
            }
        }

        /// <summary>
        /// Getter only: the instance is never replaced. It is cleared and refilled in place, so
        /// bindings keep pointing at the same collection.
        /// </summary>
        public ObservableCollection<CloudFileItem> RecentFiles
        {
            get
            {
                return this.m_recentFiles;
            }
        }

        public ObservableCollection<CloudStorageItem> CloudStorage
        {
            get
            {
                return this.m_cloudStorage;
            }
        }

        public bool IsAddCloudStorageBtnVisible
        {
            get
            {
                return this.m_isAddCloudStorageBtnVisible;
            }
            set
            {
                if (this.m_isAddCloudStorageBtnVisible != value)
                {
                    this.m_isAddCloudStorageBtnVisible = value;
                    OnPropertyChanged("IsAddCloudStorageBtnVisible");
                }
            }
        }

        /// <summary>
        /// ResetShareCloudDocumentView refills the current instance in place rather than using this
        /// setter.
        /// </summary>
        public ObservableCollection<CloudStorageItem> SupportedStorageList
        {
            get
            {
                return this.m_supportedStorageList;
            }
            set
            {
                if (this.m_supportedStorageList != value)
                {
                    this.m_supportedStorageList = value;
                    OnPropertyChanged("SupportedStorageList");
                }
            }
        }

        /// <summary>
        /// MoveCloudFilesBack replaces the instance with a snapshot collection, and the change
        /// notification makes bindings switch to it. SetStorageFileList then refills whichever
        /// instance is current.
        /// </summary>
        public ObservableCollection<CloudFileItem> StorageFileList
        {
            get
            {
                return this.m_storageFileList;
            }
            set
            {
                if (this.m_storageFileList != value)
                {
                    this.m_storageFileList = value;
                    OnPropertyChanged("StorageFileList");
                }
            }
        }

        public string CurrentFolderName
        {
            get
            {
                return this.m_currentFolderName;
            }
            set
            {
                if (this.m_currentFolderName != value)
                {
                    this.m_currentFolderName = value;
                    OnPropertyChanged("CurrentFolderName");
                }
            }
        }
        #endregion

        #region Binding Commands

        public void GoToCloudFiles(string storageName)
        {
            // Loads the top level of the named storage; the name also becomes the displayed folder
            // name.
            List<CloudFileObject> cloudFiles = ModuleContext.Instance.PholioManager.GetFilesFromStorage(storageName);
            SetStorageFileList(cloudFiles);
            CurrentFolderName = storageName;
        }

        public void GoToSubFolder(string storageName, string folderName, string folderId)
        {
            // The subfolder is fetched before the push. For example, at the root of storage S,
            // opening Docs pushes (S, the root files), shows the Docs files and sets the name to
            // Docs.
            List<CloudFileObject> subFolderFiles = ModuleContext.Instance.PholioManager.GetFilesFromStorage(storageName, folderId);
            m_storageFolderStack.Push(new CloudFolderInfo(CurrentFolderName, StorageFileList));
            SetStorageFileList(subFolderFiles);
            CurrentFolderName = folderName;
        }

        /// <summary>
        /// Returns false when the stack is empty, meaning there is no level above to restore. A
        /// true result means the name and list of the previous level are back in place.
        /// </summary>
        public bool MoveCloudFilesBack()
        {
            bool isBack = false;
            if (m_storageFolderStack.Count > 0)
            {
                CloudFolderInfo lastFolder = m_storageFolderStack.Pop() as CloudFolderInfo;
                if (lastFolder != null)
                {
                    CurrentFolderName = lastFolder.FolderName;
                    StorageFileList = lastFolder.Files;
                    isBack = true;
                }
            }
            return isBack;
        }

        /// <summary>
        /// A file that is already shared and has a viewer is not shared again; its window is
        /// brought to the front instead. A null FileObject or an unsupported type is ignored and
        /// IsPendingSharing is left unchanged.
        /// </summary>
        public void StartShare(CloudFileItem file)
        {
            if (file == null)
            {
                return;
            }
            if (file.IsSharing && CloudWebBrowserViewDic.ContainsKey(file.FileObject.id))
            {
                CloudWebBrowserViewDic[file.FileObject.id].Show();
                CloudWebBrowserViewDic[file.FileObject.id].Activate();
                return;
            }

            if (file.FileObject != null && file.FileType != CloudShareFileType.UNSUPPORTED)
            {
                // The start time is taken before the request so that the duration metric covers
                // the whole start.
                ModuleContext.Instance.DataCollectionInfoManager.shareStartTime = DateTime.Now;
                Share(file);
                IsPendingSharing = true;
            }
        }

        /// <summary>
        /// The web socket is opened only for the first shared item while the room device is
        /// connected; later shares reuse it. The count is checked before this file is appended,
        /// because the append also triggers the expander update.
        /// </summary>
        private void Share(CloudFileItem file)
        {
            if ((SmartPairingManager.SharedInstance().ConnectionStatus == RoomDeviceConnectionStatus.Connected) && (SharingManager.Instance.SharingItems.Count == 0))
            {
                ModuleContext.Instance.HendrixManager.OpenWebSocket();
            }
            ModuleContext.Instance.PholioManager.StartShare(file.FileObject.provider, file.FileObject.id);
            file.IsSharing = true;
            file.SecondSwitchBtnVisiblility = SharingMgr.LayoutControlVisible;
            SharingMgr.SharingItems.Add(file);
        }

        /// <summary>
        /// Undoes a share in three steps: list state and socket, the stop request, then the viewer.
        /// Calling it for a null file does nothing.
        /// </summary>
        public void StopShare(CloudFileItem file)
        {
            if (file != null)
            {
                RemoveSharingFileFromList(file);
                ModuleContext.Instance.PholioManager.StopShare(file.FileObject.id);
                try
                {
                    // Out of the dictionary first: the viewer may be closing already, and then Close throws.
                    CloudWebBrowserView webView = CloudWebBrowserViewDic[file.FileObject.id];
                    CloudWebBrowserViewDic.Remove(file.FileObject.id);
                    // Detaching Closed before Close keeps the viewer's own Closed handler from
                    // calling StopShare again for the same file. When no viewer exists for the id,
                    // the indexer throws KeyNotFoundException, which the empty catch absorbs, so
                    // files that never got a viewer still stop cleanly.
                    webView.Closed -= m_cloudWebBrowserView_Closed;
                    webView.Close();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Opens at most one viewer per file id; a repeat call for the same id does nothing, and
        /// the share count metric is recorded only when a new window is created.
        /// </summary>
        public void ShowCloudWebBrowserView(string url, CloudFileItem sharingFile)
        {
            if (!CloudWebBrowserViewDic.ContainsKey(sharingFile.FileObject.id))
            {
                CloudWebBrowserView webView = new CloudWebBrowserView();
                CloudWebBrowserViewDic.Add(sharingFile.FileObject.id, webView);
                webView.Closed += m_cloudWebBrowserView_Closed;
                webView.Initialize(url, sharingFile);
                webView.Show();
                ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(Model.DataCollection.DataCollectionType.COUNT, Model.DataCollection.DataCollectionAction.shareCloud);
            }

        }
        #endregion
       
        #region private method
        /// <summary>
        /// Copies the viewer's second switch checked state onto the shared item with the same file
        /// id.
        /// </summary>
        void CSCVM_SetCurrentSharingItemLayoutControlState(object sender, EventArgs e)
        {
            CloudWebBrowserView webView = (CloudWebBrowserView)sender;
            foreach (CloudFileItem item in SharingMgr.SharingItems)
            {
                if (item.FileObject.id.Equals(webView.ViewModel.SharingFileItem.FileObject.id))
                {
                    item.SecondSwitchBtnIsChecked = webView.ViewModel.SecondSwitchBtnIsChecked;
                }
            }
        }


        /// <summary>
        /// When the user closes a viewer, sharing of its file stops.
        /// </summary>
        void m_cloudWebBrowserView_Closed(object sender, EventArgs e)
        {
            CloudWebBrowserView webView = (CloudWebBrowserView)sender;
            StopShare(webView.ViewModel.SharingFileItem);
        }

        /// <summary>
        /// Rebuilds the items in place and marks each file whose id matches a shared cloud file, so
        /// a freshly opened folder shows current sharing state.
        /// </summary>
        private void SetStorageFileList(List<CloudFileObject> cloudFiles)
        {
            StorageFileList.Clear();
            foreach (CloudFileObject fileObj in cloudFiles)
            {
                CloudFileItem file = new CloudFileItem(fileObj);
                if (IsSharing(fileObj))
                {
                    file.IsSharing = true;
                }
                StorageFileList.Add(file);
            }
        }

        private bool IsSharing(CloudFileObject fileObj)
        {
            bool bSharing = false;
            // The lookup is skipped when nothing is shared.
            if (SharingMgr.SharingItems.Count > 0)
            {
                CloudFileItem sharingFile = SharingMgr.GetSharingCloudFile(fileObj.id);
                if (sharingFile != null)
                {
                    LogManager.Debug("CloudStorageFiles::IsSharing--Current sharing file name:{0}, id:{1}, list sharing file name: {2}, id : {3}", sharingFile.FileObject.name, sharingFile.FileObject.id, fileObj.name, fileObj.id);
                    bSharing = true;
                }
            }
            return bSharing;
        }

        /// <summary>
        /// SharingItems holds the instance passed to Share, while the other list may hold its own
        /// instance for the same file. For that reason the flags are reset by matching the id in
        /// both lists. The socket closes only when the count reaches zero, so it stays open while
        /// local content remains shared.
        /// </summary>
        private void RemoveSharingFileFromList(CloudFileItem file)
        {
            SharingMgr.SharingItems.Remove(file);
            if(SharingManager.Instance.SharingItems.Count == 0 )
            {
                ModuleContext.Instance.HendrixManager.CloseWebSocket();
            }
            CloudFileItem fileFromStorage = StorageFileList.FirstOrDefault(f => f.FileObject.id == file.FileObject.id);
            if (fileFromStorage != null)
            {
                fileFromStorage.IsSharing = false;
            }
            fileFromStorage = RecentFiles.FirstOrDefault(f => f.FileObject.id == file.FileObject.id);
            if (fileFromStorage != null)
            {
                fileFromStorage.IsSharing = false;
            }
        }

        /// <summary>
        /// Resets IsSharing on every item in both lists, whatever SharingItems holds.
        /// </summary>
        private void ClearSharingFlag()
        {
            foreach (CloudFileItem file in StorageFileList)
            {
                if (file.IsSharing)
                {
                    file.IsSharing = false;
                }
            }
            foreach (CloudFileItem file in RecentFiles)
            {
                if (file.IsSharing)
                {
                    file.IsSharing = false;
                }
            }
        }

        private void CloseAllCloudShareWebView()
        {
            if (CloudWebBrowserViewDic != null)
            {
                // Iterates a copy because closing a viewer runs its Closed handler, and StopShare
                // removes that entry from the dictionary during the loop. The final Clear drops
                // any entries that were not removed that way.
                List<CloudWebBrowserView> browserViews = new List<CloudWebBrowserView>(CloudWebBrowserViewDic.Values);
                foreach (CloudWebBrowserView browser in browserViews)
                {
                    browser.Close();
                }
                browserViews.Clear();
                CloudWebBrowserViewDic.Clear();
            }
        }

        /// <summary>
        /// Marks every item in both lists whose id matches, ignoring case; a null item or
        /// FileObject leaves both lists unchanged.
        /// </summary>
        private void SetSharingFlag(CloudFileItem fileItem)
        {
            if (fileItem != null && fileItem.FileObject != null)
            {
                foreach (CloudFileItem file in StorageFileList)
                {
                    if (file.FileObject.id.Equals(fileItem.FileObject.id, StringComparison.InvariantCultureIgnoreCase))
                    {
                        file.IsSharing = true;
                    }
                }
                foreach (CloudFileItem file in RecentFiles)
                {
                    if (file.FileObject.id.Equals(fileItem.FileObject.id, StringComparison.InvariantCultureIgnoreCase))
                    {
                        file.IsSharing = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first viewer the dictionary enumerates has its second switch button hidden;
        /// with no open viewers nothing changes.
        /// </summary>
        private void HendrixManager_OpenWebSocketForCloudErrorNotified(object sender, Model.Hendrix.OpenWebSocketForCloudEventArgs e)
        {
            var openedWeb = new List<CloudWebBrowserView>(CloudWebBrowserViewDic.Values);
            if (openedWeb.Count > 0)
            {
                openedWeb[0].ViewModel.SecondSwitchBtnVisiblility = false;
            }
        }

        private void HendrixManager_CloudFileStateChangeDetected(object sender, Model.Hendrix.CloudFileEventArgs e)
        {
            // Ids that match no shared cloud file are ignored. Otherwise the new state goes onto
            // the item and is then pushed to its viewer.
            var stateChangedFile = SharingManager.Instance.GetSharingCloudFile(e.StateChangedFileId);
            if (stateChangedFile == null)
            {
                return;
            }
            stateChangedFile.State = e.CurrentState;
            stateChangedFile.Restorable = e.CurrentRestorable;
            ChangeLayoutControlState(stateChangedFile);
        }

        private void HendrixManager_CloudFileSwitchBtnEnableStateChangeDetected(object sender, Model.Hendrix.CloudFileSwitchBtnEnableEventArgs e)
        {
            // The shared item and the viewer are updated separately: the item only if it is
            // shared, the viewer only if one exists. A missing viewer raises KeyNotFoundException,
            // which the catch absorbs.
            var switchedFile = SharingManager.Instance.GetSharingCloudFile(e.FileId);
            if (switchedFile != null)
            {
                switchedFile.SecondSwitchBtnIsEnable = e.EnableState;
            }
            try
            {
                var browser = CloudWebBrowserViewDic[e.FileId];
                // Invoke runs the update on the viewer's dispatcher thread and waits for it to
                // finish.
                browser.Dispatcher.Invoke(new Action(() =>
                {
                    browser.ViewModel.SecondSwitchBtnIsEnable = e.EnableState;
                }));
            }
            catch
            { }
        }

        /// <summary>
        /// Pushes State and then Restorable to the file's viewer in two blocking dispatcher calls.
        /// A null file does nothing, and a missing viewer's KeyNotFoundException is absorbed.
        /// </summary>
        public void ChangeLayoutControlState(CloudFileItem file)
        {
            if (file != null)
            {
                try
                {
                    var browser = CloudWebBrowserViewDic[file.FileObject.id];
                    browser.Dispatcher.Invoke(new Action(() =>
                    {
                        browser.ViewModel.State = file.State;
                    }));
                    browser.Dispatcher.Invoke(new Action(() =>
                    {
                        browser.ViewModel.Restorable = file.Restorable;
                    }));
                }
                catch
                { }
            }
        }
        #endregion

    }
}
