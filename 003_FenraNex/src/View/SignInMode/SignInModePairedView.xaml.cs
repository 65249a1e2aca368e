/*
 * Once a device is paired, this control shows one of three panels: the local share list, the cloud
 * share list, or the unpaired panel, chosen from the pairing flags on its view model. Each time
 * the control becomes visible it calls DoWork, decides whether the snapshot grid shows, records
 * how long pairing took and picks a panel. When it is hidden it calls UnWork and collapses every
 * panel. Later pairing-flag notifications pick the panel again, or go back to the device list once
 * both flags are false, and a cloud pairing error shows on the cloud tab's tooltip for two
 * seconds. The snapshot button opens a message box whose download result and folder path are
 * stored on the view model for the open-folder button.
 */
using RealPresenceContent.Model;
using RealPresenceContent.Model.GsHdxDevice;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel.SignInMode;
using System;
using System.Diagnostics;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace RealPresenceContent.View.SignInMode
{
    /// <summary>
    /// SignInModePairedView.xaml 的交互逻辑
    /// </summary>
    public partial class SignInModePairedView : UserControl
    {
        /// <summary>
        /// Created once in the constructor and also set as the DataContext, so bindings and
        /// code-behind share the same instance.
        /// </summary>
        public SignInModePairedViewModel ViewModel;
        /// <summary>
        /// Set only from the moment a snapshot box opens until its download result arrives, so the
        /// handler can be detached from that same instance.
        /// </summary>
        private SnapShotMessageBox snapshot = null;

        /// <summary>
        /// Chooses which panel ShowView makes visible; UNKNOWN falls to the default branch, which
        /// shows the local list.
        /// </summary>
        private enum SubViewType
        {
            UNKNOWN = 0,
            LOCAL_VIEW,
            CLOUD_VIEW,
            UNPAIRED_VIEW
        }

        public SignInModePairedView()
        {
            InitializeComponent();

            ViewModel = new SignInModePairedViewModel();
            // Starts false, and only a successful snapshot download result sets it to true.
            ViewModel.IsDownloadSuccess = false;
            DataContext = ViewModel;

            // Visibility drives DoWork and UnWork, so the view model does its work only while this
            // control is shown.
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(SignInModePairedView_IsVisibleChanged);
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

        }

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsLocalPaired":
                case "IsCloudPaired":
                    {
                        // With neither pairing left and no sign-in after local pairing pending,
                        // the control returns to the device list; SessionEnded is raised only when
                        // ViewUtils.IsUserUnpair is false.
                        if (this.ViewModel.IsCloudPaired == false
                            && this.ViewModel.IsLocalPaired == false
                            && cloudShareList.SignInAfterLocalPair == false)
                        {
                            ViewUtils.NavigateToTargetView(CentralViewType.DeviceListView);
                            if (!ViewUtils.IsUserUnpair)
                            {
                                ViewUtils.RaiseSessionEnded(this, new EventArgs());
                            }
                        }
                        else if (this.ViewModel.IsLocalPaired)
                        {
                            ShowView(SubViewType.LOCAL_VIEW);
                        }
                        else if (this.ViewModel.IsCloudPaired && this.ViewModel.IsLocalPaired == false)
                        {
                            ShowView(SubViewType.CLOUD_VIEW);
                        }
                        //from local auto sign in to cloud then refresh view
                        if (cloudShareList.SignInAfterLocalPair)
                        {
                            // Clearing the flag after the first pairing notification means it
                            // holds back the return to the device list for that one change only.
                            cloudShareList.SignInAfterLocalPair = false;
                        }
                        break;
                    }
                case "CloudPairError":
                    {
                        //Work around for bubble pop up for rbCloud.
                        if (!string.IsNullOrWhiteSpace(this.ViewModel.CloudPairError))
                        {
                            // The tooltip's target, placement and text are set again on every
                            // error, so the latest message is the one shown.
                            ToolTip cloudTip = rbCloudShare.ToolTip as ToolTip;
                            cloudTip.PlacementTarget = rbCloudShare;
                            cloudTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                            cloudTip.Content = this.ViewModel.CloudPairError;

                            cloudTip.IsOpen = true;

                            // The timer runs on the application dispatcher, so the tick runs on
                            // the UI thread. It stops itself on its first tick, so the tooltip
                            // closes once, two seconds after it opens; each new error creates a
                            // separate timer.
                            DispatcherTimer tipsDispatcher = new DispatcherTimer(TimeSpan.FromSeconds(2), DispatcherPriority.Normal, (s, ev) =>
                            {
                                ((DispatcherTimer)s).Stop();
                                cloudTip.IsOpen = false;
                            }, Application.Current.Dispatcher);
                            //Normal priority
                            tipsDispatcher.Start();

                        }
                        break;
                    }
                default:
                    { break; }
            }
        }

        private void SignInModePairedView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {            
            //For current page on display.
            if ((bool)e.OldValue == false && (bool)e.NewValue)
            {
                // DoWork runs before the pairing flags are read below.
                this.ViewModel.DoWork();

                // The snapshot grid shows when cloud pairing is active or the current connection's
                // device type is HENDRIX, even without cloud pairing.
                if (this.ViewModel.IsCloudPaired || Model.SmartPairing.SmartPairingManager.SharedInstance().CurrentConnectItem.DeviceType == DEVICE_TYPE.HENDRIX)
                {
                    this.SnapShotGrid.Visibility = Visibility.Visible;
                }
                else
                {
                    this.SnapShotGrid.Visibility = Visibility.Collapsed;
                }

                // The duration is recorded from the matching start time, and only for whichever
                // pairing wins: local first, then cloud.
                if (this.ViewModel.IsLocalPaired)
                {
                    //data collection
                    ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(Model.DataCollection.DataCollectionType.PERFORMANCE, Model.DataCollection.DataCollectionAction.localPairSuccessDuration, ModuleContext.Instance.DataCollectionInfoManager.localPairStartTime);
                    ShowView(SubViewType.LOCAL_VIEW);
                }
                else if (this.ViewModel.IsCloudPaired)
                {
                    //data collection
                    ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(Model.DataCollection.DataCollectionType.PERFORMANCE, Model.DataCollection.DataCollectionAction.cloudPairSuccessDuration, ModuleContext.Instance.DataCollectionInfoManager.cloudPairStartTime);
                    ShowView(SubViewType.CLOUD_VIEW);
                }
                else
                {
                    ShowView(SubViewType.UNPAIRED_VIEW);
                }
                // Registered on every show, after the panel has been chosen.
                cloudShareList.ViewModel.RegisterEvents();
            }
            //For current page goes into background.
            else if ((bool)e.OldValue && (bool)e.NewValue == false)
            {
                this.ViewModel.UnWork();
                // Leaving every panel collapsed means the next show always starts from a clean
                // state before ShowView picks one.
                HideAllView();
            }
        }

        /// <summary>
        /// Collapses all panels first so exactly one is visible afterwards. The radio buttons are
        /// set here because ShowView is also called from code, not just from clicks; the unpaired
        /// panel keeps the local tab checked.
        /// </summary>
        private void ShowView(SubViewType viewType)
        {
            HideAllView();

            switch (viewType)
            {
                case SubViewType.CLOUD_VIEW:
                    { 
                        rbLocalShare.IsChecked = false; 
                        rbCloudShare.IsChecked = true;                    
                        cloudShareList.Visibility = Visibility.Visible;                        
                        break;
                    }
                case SubViewType.UNPAIRED_VIEW:
                    {
                        rbLocalShare.IsChecked = true;
                        rbCloudShare.IsChecked = false;
                        this.unpairedView.Visibility = Visibility.Visible;
                        break;
                    }
                case SubViewType.LOCAL_VIEW:
                    {
                        rbLocalShare.IsChecked = true;
                        rbCloudShare.IsChecked = false;
                        localShareList.Visibility = Visibility.Visible;
                        break;
                    }

                default:
                    {
                        rbLocalShare.IsChecked = true;
                        rbCloudShare.IsChecked = false;
                        localShareList.Visibility = Visibility.Visible;
                        break;
                    }
            }
        }

        private void HideAllView()
        {
            localShareList.Visibility = Visibility.Collapsed;
            cloudShareList.Visibility = Visibility.Collapsed;
            this.unpairedView.Visibility = Visibility.Collapsed;

        }

        /// <summary>
        /// The local tab falls back to the unpaired panel when there is no local pairing, while the
        /// cloud tab below always shows the cloud list, whatever IsCloudPaired is.
        /// </summary>
        private void rbLocalShare_Click(object sender, RoutedEventArgs e)
        {
            if (ViewModel.IsLocalPaired)
            {
                ShowView(SubViewType.LOCAL_VIEW);
            }
            else
            {
                ShowView(SubViewType.UNPAIRED_VIEW);
            }
        }

        private void rbCloudShare_Click(object sender, RoutedEventArgs e)
        {
            ShowView(SubViewType.CLOUD_VIEW);            
        }

        private void snapShot_Click(object sender, RoutedEventArgs e)
        {
            // A new message box is made on each click and replaces whatever the field held.
            snapshot = new SnapShotMessageBox();
            snapshot.DownloadResultDetected += Snapshot_DownloadResultDetected;
            snapshot.ShowMessageBox();
        }

        private void Snapshot_DownloadResultDetected(object sender, DownloadResultEventArgs e)
        {
            // On failure the path is cleared to null, so the open-folder button has no stale
            // folder to open.
            if (e.DownloadResult == true)
            {
                this.ViewModel.IsDownloadSuccess = true;
                this.ViewModel.DesFolderPath = e.DesFolderPath;
            }
            else
            {
                this.ViewModel.IsDownloadSuccess = false;
                this.ViewModel.DesFolderPath = null;
            }
            // Detaching the handler and clearing the field after one result stops a finished box
            // from updating the view model again.
            snapshot.DownloadResultDetected -= Snapshot_DownloadResultDetected;
            snapshot = null;
        }

        private void openFolderButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process exploreProcess = new Process();
                exploreProcess.StartInfo.FileName = ViewModel.DesFolderPath;
                // Shell execution opens the folder path with its default handler. Any exception
                // from starting it, such as an empty or missing path, is logged instead of thrown.
                exploreProcess.StartInfo.UseShellExecute = true;
                exploreProcess.Start();
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        private void tipBubblePopup_Opened(object sender, EventArgs e)
        {
            // The offset is chosen each time the popup opens, so a change to the handedness
            // setting takes effect at the next opening.
            if (ViewUtils.IsRightHanded)
            {
                tipBubblePopup.HorizontalOffset = -5.0;
            }
            else
            {
                tipBubblePopup.HorizontalOffset = -119.0;
            }
        }
    }
}
