/*
 * Keeps two observable lists for the room list view: nearby rooms kept in step with
 * HendrixManager's beacon detection, and recent rooms rebuilt from the pair history. Detection
 * results arrive as events and are applied on the UI thread captured when the view model is built,
 * because bound ObservableCollections expect changes from that thread. StartBeaconDetect and
 * StopBeaconDetect bracket the event subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using RealPresenceContent.Model.GsHdxDevice;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.PairHistory;

namespace RealPresenceContent.ViewModel
{
    /// <summary>
    /// The room list: the rooms nearby, as HendrixManager's beacon detection finds them, and the rooms paired
    /// recently, from the pair history.
    /// </summary>
    public class DeviceListViewModel : ViewModelBase
    {
        // The UI thread's context: the beacon detection reports from its own thread.
        private readonly SynchronizationContext m_uiContext = SynchronizationContext.Current;
        private bool m_isNearbyListExpanded = true;
        private bool m_isRecentListExpanded = true;
        private string m_errorMessage = string.Empty;
        private bool m_isErrorNotificationVisible;

        public DeviceListViewModel()
        {
            // Created once and not replaced in this class, so the view can bind to them for the
            // object's life; changes go through Add, Remove and Clear.
            NearbyDevices = new ObservableCollection<HendrixInfo>();
            RecentDevices = new ObservableCollection<DeviceInfo>();
        }

        public ObservableCollection<HendrixInfo> NearbyDevices { get; private set; }

        public ObservableCollection<DeviceInfo> RecentDevices { get; private set; }

        public bool IsNearbyListExpanded
        {
            get { return m_isNearbyListExpanded; }
            set
            {
                m_isNearbyListExpanded = value;
                OnPropertyChanged("IsNearbyListExpanded");
            }
        }

        public bool IsRecentListExpanded
        {
            get { return m_isRecentListExpanded; }
            set
            {
                m_isRecentListExpanded = value;
                OnPropertyChanged("IsRecentListExpanded");
            }
        }

        /// <summary>The error the fade notification shows.</summary>
        public string ErrorMessage
        {
            get { return m_errorMessage; }
            set
            {
                m_errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>The fade notification shows while true; it hides itself when it has faded out.</summary>
        public bool IsErrorNotificationVisible
        {
            get { return m_isErrorNotificationVisible; }
            set
            {
                m_isErrorNotificationVisible = value;
                OnPropertyChanged("IsErrorNotificationVisible");
            }
        }

        public void StartBeaconDetect()
        {
            IHendrixManager hendrixManager = ModuleContext.Instance.HendrixManager;
            // Removing before adding keeps a repeated StartBeaconDetect from subscribing twice and
            // applying each detection twice.
            hendrixManager.HendrixDetected -= HendrixManager_HendrixDetected;
            hendrixManager.HendrixDetected += HendrixManager_HendrixDetected;
            hendrixManager.StartBeaconDetect();
            // Seeds the list with the rooms the manager already holds, so they show without
            // waiting for the next event.
            UpdateNearbyDevices(new List<HendrixInfo>(hendrixManager.DectedHendixInfoList));
        }

        public void StopBeaconDetect()
        {
            IHendrixManager hendrixManager = ModuleContext.Instance.HendrixManager;
            // Detections raised after this no longer reach the list, though an update already
            // posted to the UI thread still runs; the list keeps its contents.
            hendrixManager.HendrixDetected -= HendrixManager_HendrixDetected;
            hendrixManager.StopBeaconDetect();
        }

        /// <summary>
        /// Fills the recent list from the pair history, newest first.
        /// </summary>
        public void InitializeDeviceList()
        {
            RecentDevices.Clear();
            foreach (PairHistoryInfo history in ModuleContext.Instance.HistoryPairManager.GetRecentPairList())
            {
                // History entries carry no device type, so UNKONWN is passed; the DeviceInfo
                // constructor does not keep it anyway.
                RecentDevices.Add(new DeviceInfo(history.RoomName, history.DeviceIp, DEVICE_TYPE.UNKONWN));
            }
        }

        public void DeleteRecentDevice(DeviceInfo device)
        {
            if (device == null)
            {
                return;
            }
            // The history entry is built from the item's room name (given as both name arguments),
            // its address and the current time; the item leaves the view whatever the deletion
            // found.
            ModuleContext.Instance.HistoryPairManager.DeletePairInfo(new PairHistoryInfo(device.RoomName, device.RoomName, device.IpAddress, DateTime.Now));
            RecentDevices.Remove(device);
        }

        public void DisplayErrorInFadeNotification(string errorMessage)
        {
            ErrorMessage = errorMessage;
            // Hidden first, so that a notice shown again starts its fade over.
            IsErrorNotificationVisible = false;
            IsErrorNotificationVisible = true;
        }

        private void HendrixManager_HendrixDetected(object sender, HendrixListEventArgs e)
        {
            List<HendrixInfo> detected = new List<HendrixInfo>(e.HendrixList);
            // With no captured context, or already on that thread, the list is updated directly.
            if (m_uiContext != null && m_uiContext != SynchronizationContext.Current)
            {
                m_uiContext.Post(state => UpdateNearbyDevices(detected), null);
            }
            else
            {
                UpdateNearbyDevices(detected);
            }
        }

        // The list keeps the rooms still detected, in the order they were found, and adds the new ones.
        private void UpdateNearbyDevices(List<HendrixInfo> detected)
        {
            // Contains uses HendrixInfo's equality, so a room stays only if it compares equal to a
            // detected one; ToList snapshots the matches before the collection changes.
            foreach (HendrixInfo gone in NearbyDevices.Where(d => !detected.Contains(d)).ToList())
            {
                NearbyDevices.Remove(gone);
            }
            // For example, shown A, B, C and detected C, D: A and B go, D is added, leaving C, D.
            foreach (HendrixInfo found in detected.Where(d => !NearbyDevices.Contains(d)))
            {
                NearbyDevices.Add(found);
            }
        }
    }
}
