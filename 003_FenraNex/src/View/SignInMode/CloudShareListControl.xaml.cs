/*
 * A WPF control for browsing cloud storage and recently used files, and for starting, stopping or
 * resizing shares of cloud files, applications and monitors. The constructor creates the view
 * model, and the ViewModel property reads it back from DataContext. Five grids take turns on
 * screen: ShowSubView collapses all of them and then reveals one. Visibility changes, pair-status
 * events, button clicks and browser navigation all end in a ShowSubView call. List clicks pass the
 * chosen item to the view model to share it or open its folder, and pendingSendCloudFile blocks a
 * repeat click on the same item until Stop clears it. Linking a storage account loads a page in an
 * embedded browser, and when that browser heads for the callback address the control returns to
 * the recent-share view.
 */
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Utilities;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Navigation;
using RealPresenceContent.ViewModel.SignInMode;
using RealPresenceContent.ViewModel;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.ViewModel.PPCIP;

namespace RealPresenceContent.View.SignInMode
{
    public partial class CloudShareListControl : UserControl
    {
        /// <summary>
        /// Last cloud item passed on by a mouse-up in the storage or recent list; a later click on
        /// that same item is logged as invalid and dropped. Only btnStop_Click sets it back to
        /// null.
        /// </summary>
        private CloudFileItem pendingSendCloudFile;
        /// <summary>
        /// Set to true by SignInButton_Click once the user agrees to disconnect; nothing in this
        /// control sets it back to false.
        /// </summary>
        public bool SignInAfterLocalPair;

        public CloudShareListControl()
        {
            InitializeComponent();
            // The ViewModel property casts DataContext back with as, so every ViewModel call here
            // depends on DataContext keeping this type.
            this.DataContext = new CloudShareListControlViewModel();
            this.IsVisibleChanged += CloudShareListControl_IsVisibleChanged;
            ModuleContext.Instance.PholioManager.PairStatusChanged += PholioManager_PairStatusChanged;
            // Both lists share one handler, which clears the selection after acting so that the
            // same entry can be picked again.
            sharingFileList.SelectionChanged += sharingFileList_SelectionChanged;
            sharingFileListInStorage.SelectionChanged += sharingFileList_SelectionChanged;
        }

        private void sharingFileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listControl = (ListBox)sender;
            // Setting SelectedIndex to -1 at the end raises SelectionChanged a second time; this
            // early return makes that second event do nothing.
            if(listControl.SelectedIndex == -1)
            {
            	return;
            }
            if (listControl.SelectedItem != null)
            {
                if (listControl.SelectedItem is CloudFileItem)
                {
                	ViewModel.StartShare((CloudFileItem)listControl.SelectedItem);
                }
                else if(listControl.SelectedItem is ApplicationInfo){
                    // Application entries are not shared again; their window is brought to the
                    // front by its handle instead.
                    LocalShareListControlViewModel.BringApplicationToFront((((RealPresenceContent.ViewModel.ApplicationInfo)listControl.SelectedItem).HWND));
                }
            }
            listControl.SelectedIndex = -1;
        }

        private void PholioManager_PairStatusChanged(object sender, ServiceEngine.CloudPairStatusChangedEventArgs e)
        {
            // Only a move to PAIRED matters here: coming from STOPSHARE it does nothing, while
            // coming from any other status it shows the recent-share view.
            if (e.OldPairStatus == CLOUD_PAIR_STATUS.STOPSHARE && e.NewPairStatus == CLOUD_PAIR_STATUS.PAIRED)
            {
                // received the invite
            }
            else if (e.NewPairStatus == CLOUD_PAIR_STATUS.PAIRED)
            {
                // accept the invite
                ShowSubView(CloudSubViewType.RECENT_SHARE_VIEW);
            }
        }

        private void CloudShareListControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when the control becomes visible; hiding it changes no sub-view.
            if ((bool)e.NewValue)
            {
                if (!OrionEngine.Instance().IsOrionLoginSuccess)
                {
                    // show need signin text
                    ShowSubView(CloudSubViewType.CLOUD_NEED_SIGNIN_VIEW);
                }
                else
                {
                    // show share apps
                    ShowSubView(CloudSubViewType.RECENT_SHARE_VIEW);
                }
            }
        }

        /// <summary>
        /// This handler and the four below each flip one expand flag on the view model, so every
        /// click toggles that section's state.
        /// </summary>
        private void SharingContentTreeExpand_Change(object sender, RoutedEventArgs e)
        {
            this.ViewModel.IsSharingContentTreeExpanded = !this.ViewModel.IsSharingContentTreeExpanded;
        }

        private void RecentFileTreeExpand_Change(object sender, RoutedEventArgs e)
        {
            this.ViewModel.IsRecentFileTreeExpanded = !this.ViewModel.IsRecentFileTreeExpanded;
        }

        private void CloudStorageTreeExpand_Change(object sender, RoutedEventArgs e)
        {
            this.ViewModel.IsCloudStorgaeTreeExpanded = !this.ViewModel.IsCloudStorgaeTreeExpanded;
        }

        private void SharingContentInCloudFilesTreeExpand_Change(object sender, RoutedEventArgs e)
        {
            this.ViewModel.IsSharingCloudFilesTreeExpanded = !this.ViewModel.IsSharingCloudFilesTreeExpanded;
        }

        private void CloudFilesTreeExpand_Change(object sender, RoutedEventArgs e)
        {
            this.ViewModel.IsCloudFilesTreeExpanded = !this.ViewModel.IsCloudFilesTreeExpanded;
        }

        public CloudShareListControlViewModel ViewModel
        {
            get
            {
                // Yields null, not an exception, if DataContext holds another type.
                return this.DataContext as CloudShareListControlViewModel;
            }
        }

        private void addCloudStorageButton_Click(object sender, RoutedEventArgs e)
        {
            ShowSubView(CloudSubViewType.CLOUD_DISK_MANAGE_VIEW);
        }

        private void backBtn_Click(object sender, RoutedEventArgs e)
        {
            ShowSubView(CloudSubViewType.RECENT_SHARE_VIEW);
        }

        private void filesBackBtn_Click(object sender, RoutedEventArgs e)
        {
            // While MoveCloudFilesBack returns true the files view stays; once it returns false
            // the control leaves for the recent-share view.
            if (!ViewModel.MoveCloudFilesBack())
            {
                ShowSubView(CloudSubViewType.RECENT_SHARE_VIEW);
            }
        }

        private void cloudStorageList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var listControl = sender as ListView;
            var storage = listControl.SelectedItem as CloudStorageItem;
            if (storage != null)
            {
                // A linked storage opens its file list by name; an unlinked one opens the logon
                // view with the add-resource page in the browser.
                if (storage.IsLinked)
                {
                    // show cloudfile list
                    ShowSubView(CloudSubViewType.CLOUD_FILES_VIEW);
                    ViewModel.GoToCloudFiles(storage.Name);
                }
                else
                {
                    // popup account binding LogonView
                    ShowSubView(CloudSubViewType.CLOUD_DISK_LOGON_VIEW);
                    string url = ServiceEngineFactory.Instance().GetOrionEngine().getAddResourceUrl();
                    // With an empty URL the logon view is still shown, but no handler is attached,
                    // no page loads and the storage lists stay as they were.
                    if (!String.IsNullOrEmpty(url))
                    {
                        // Attached on each visit to the logon page and detached in
                        // WebView_IsVisibleChanged, so one visit leaves one subscription.
                        addDetailedStoreageBrowser.Navigating += webBrowser_Navigating;
                        addDetailedStoreageBrowser.Navigate(url);
                        ViewModel.SupportedStorageList.Clear();
                        ViewModel.CloudStorage.Clear();
                    }

                }
            }
        }

        private void storageFileList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var listControl = sender as ListBox;
            // Clicking file A twice in a row shares A on the first click; on the second,
            // pendingSendCloudFile already equals A, so the click is logged and ignored.
            if (listControl == null || listControl.SelectedIndex == -1 || listControl.SelectedItem == null ||
                    pendingSendCloudFile == listControl.SelectedItem)
            {
                LogManager.Debug("storageFileList_MouseLeftButtonUp:: invalid selection");
                return;
            }
            pendingSendCloudFile = listControl.SelectedItem as CloudFileItem;
            if (pendingSendCloudFile != null && pendingSendCloudFile.FileObject != null)
            {
                // Folders open a sub-folder view, but they also become pendingSendCloudFile, so a
                // second click on the same folder is ignored as well.
                if (pendingSendCloudFile.FileObject.isfolder)
                {
                    ViewModel.GoToSubFolder(pendingSendCloudFile.FileObject.provider, pendingSendCloudFile.FileObject.name,
                        pendingSendCloudFile.FileObject.id);
                }
                else
                {
                    ViewModel.StartShare(pendingSendCloudFile);
                }
            }
        }

        private void recentFileList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var listControl = sender as ListBox;
            if (listControl == null || listControl.SelectedIndex == -1 || listControl.SelectedItem == null ||
                    pendingSendCloudFile == listControl.SelectedItem)
            {
                LogManager.Debug("recentFileList_MouseLeftButtonUp:: invalid selection");
                return;
            }
            pendingSendCloudFile = listControl.SelectedItem as CloudFileItem;
            // Items in the recent list are always shared directly; this path has no folder check.
            if (pendingSendCloudFile != null)
            {
                ViewModel.StartShare(pendingSendCloudFile);
            }
        }
         
        private void FirstSwitchBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Picks a content identifier and the panel state from the toggle's DataContext, then sends
        /// layout actions for that content to the paired room's IP and password.
        /// </summary>
        private void SecondSwitchBtn_Click(object sender, RoutedEventArgs e)
        {
            PanelViewState state = PanelViewState.allState;
            bool isRestorable = false;
            object data = ((ToggleButton)sender).DataContext;
            string ip = SmartPairingManager.SharedInstance().CurrentConnectItem.IP;
            string pwd = SmartPairingManager.SharedInstance().CurrentConnectItem.PPCIPPassword;
            string contentId = null;
            string contentSessionId = null;
            // The layout call takes an array of content identifiers; here it always holds exactly
            // one.
            string[] contents = new string[1];
            if (data is CloudFileItem)
            {
                contentId = ((CloudFileItem)data).FileObject.id;
                // Cloud files are addressed by the session id that PholioManager returns for the
                // file id, not by the file id itself.
                contentSessionId = ModuleContext.Instance.PholioManager.GetContentSessionID(contentId);
                contents[0] = contentSessionId;
                state = ((CloudFileItem)data).State;
                isRestorable = ((CloudFileItem)data).Restorable;
            }
            else
            {
                // Applications and monitors both use the single local sharing id; any DataContext
                // that is neither a CloudFileItem nor an ApplicationInfo is cast to MonitorInfo.
                contentId = SharingManager.Instance.LocalContentSharingId;
                if (data is ApplicationInfo)
                {
                    state = ((ApplicationInfo)data).State;
                    isRestorable = ((ApplicationInfo)data).Restorable;
                }
                else
                {
                    state = ((MonitorInfo)data).State;
                    isRestorable = ((MonitorInfo)data).Restorable;
                }
                contents[0] = contentId;
            }
        
            // On stage and restorable sends a restore; on stage and not restorable sends a
            // maximize; any other state adds the content to the stage and then maximizes it.
            if (state == PanelViewState.onstage && isRestorable)
            {
        	    ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, contents, PanelActions.RESTORE_FROM_FULL_SCREEN, pwd);
            }
            else if (state == PanelViewState.onstage && !isRestorable)
            {
        	    ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, contents, PanelActions.MAXIMIZE_TO_FULL_SCREEN, pwd);
            }
            else
            {
                // Sent in this order so that the content is on the stage before the maximize
                // request follows.
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, contents, PanelActions.ADD_TO_STAGE, pwd);
                ModuleContext.Instance.HendrixManager.SetContentLayoutState(ip, contents, PanelActions.MAXIMIZE_TO_FULL_SCREEN, pwd);
            }
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            // Clearing this lets the user share the same file again with a single click after
            // stopping it.
            pendingSendCloudFile = null;
            object data = ((Button)sender).DataContext;
            if (data is CloudFileItem)
            {
                ViewModel.StopShare((CloudFileItem)data);
            }
            else
            {
                // Set before StopSharing runs, so the flag is already true while the local stop
                // takes place.
                ViewUtils.IsLocalContentStoppedByUser = true;
                ViewUtils.WPFWindow().SignInModePairedView.localShareList.StopSharing();
            }
        }

        private void addDetailedCloudStorageButton_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag must hold a CloudStorageItem; the unlinked path matches the storage
            // list's, and a linked storage just returns to the recent-share view.
            if (!((sender as Button).Tag as CloudStorageItem).IsLinked)
            {
                // popup account binding LogonView
                ShowSubView(CloudSubViewType.CLOUD_DISK_LOGON_VIEW);
                string url = ServiceEngineFactory.Instance().GetOrionEngine().getAddResourceUrl();
                if (!String.IsNullOrEmpty(url))
                {
                    addDetailedStoreageBrowser.Navigating += webBrowser_Navigating;
                    addDetailedStoreageBrowser.Navigate(url);
                    ViewModel.SupportedStorageList.Clear();
                    ViewModel.CloudStorage.Clear();
                }
            }
            else
            {
                ShowSubView(CloudSubViewType.RECENT_SHARE_VIEW);
            }
        }

        private void webBrowser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Null targets and blank page loads, including the one WebView_IsVisibleChanged
            // starts, are skipped.
            if (e.Uri == null || e.Uri.Equals("about:blank"))
                return;

            LogManager.Debug("[Orion] Navigating to {0}", e.Uri);

            // A target containing the callback string means the account flow has finished;
            // cancelling keeps the browser from loading that page, and the view model is reset
            // before the view switches back.
            if (e.Uri.AbsoluteUri.Contains(ServiceEngine.ServiceEngineFactory.Instance().GetOrionEngine().O365CallBack))
            {
                e.Cancel = true;
                ViewModel.ResetShareCloudDocumentView();
                
                // show share apps
                ShowSubView(CloudSubViewType.RECENT_SHARE_VIEW);
            }
        }

        private void addDetailedStoreageBackBtn_Click(object sender, RoutedEventArgs e)
        {
            ShowSubView(CloudSubViewType.RECENT_SHARE_VIEW);
        }

        private void WebView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Since the flag has just changed, the test holds only when the view becomes hidden;
            // detaching and blanking the page means the next visit starts with one handler and an
            // empty page.
            if ((bool)e.OldValue == true || (bool)e.NewValue == false)
            {
                addDetailedStoreageBrowser.Navigating -= webBrowser_Navigating;
                addDetailedStoreageBrowser.Navigate("about:blank");
            }
        }

        /// <summary>
        /// Each value except UNKNOWN picks one grid in ShowSubView.
        /// </summary>
        private enum CloudSubViewType
        {
            UNKNOWN = 0,
            RECENT_SHARE_VIEW,
            CLOUD_DISK_MANAGE_VIEW,
            CLOUD_FILES_VIEW,
            CLOUD_DISK_LOGON_VIEW,
            CLOUD_NEED_SIGNIN_VIEW,
        }

        private void ShowSubView(CloudSubViewType viewType)
        {
            // All five grids are collapsed first, so exactly one is visible after any call.
            shareAppsGrid.Visibility = Visibility.Collapsed;
            addStoreageGrid.Visibility = Visibility.Collapsed;
            cloudFilesGrid.Visibility = Visibility.Collapsed;
            addDetailedStoreageGrid.Visibility = Visibility.Collapsed;
            signInGrid.Visibility = Visibility.Collapsed;
            switch (viewType)
            {
            case CloudSubViewType.CLOUD_DISK_MANAGE_VIEW:
                addStoreageGrid.Visibility = Visibility.Visible;
                break;

            case CloudSubViewType.CLOUD_FILES_VIEW:
                cloudFilesGrid.Visibility = Visibility.Visible;
                break;

            case CloudSubViewType.CLOUD_DISK_LOGON_VIEW:
                addDetailedStoreageGrid.Visibility = Visibility.Visible;
                break;

            case CloudSubViewType.CLOUD_NEED_SIGNIN_VIEW:
                signInGrid.Visibility = Visibility.Visible;
                break;

            case CloudSubViewType.RECENT_SHARE_VIEW:
            // UNKNOWN and any unlisted value fall through to the share-apps grid.
            default:
                shareAppsGrid.Visibility = Visibility.Visible;
                break;
            }
        }

        private void SignInButton_Click(object sender, RoutedEventArgs e)
        {
            // The warning names the first recent pair's room; First throws if the recent-pair list
            // is empty.
            if (MessageBoxResult.Yes == CustomMessageBox.Show(String.Format(StringUtils.GetString("PPA_ORION_SIGNIN_AFTER_PAIRED_WARN"),
                ModuleContext.Instance.HistoryPairManager.GetRecentPairList().First().RoomName),
                MessageBoxButton.YesNo))
            {
                // Only on Yes: the flag is set first, then the smart-pairing connection is
                // dropped, and then the central view resets to the sign-in mail view.
                SignInAfterLocalPair = true;
                SmartPairingUIManager.SharedInstance().SmartPairingManager.Disconnect();
                ViewUtils.ResetView(CentralViewType.SignInMailView);
            }
        }
    }
}
