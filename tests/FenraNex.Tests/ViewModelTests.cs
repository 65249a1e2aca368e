/*
 * Checks three view-model pieces against substitutes for their dependencies: the room list driven
 * by a recording IHendrixManager swapped into ModuleContext, the recent list read from the pair
 * history in a temporary SQLite file, and the SharingManager singleton's local-content lookups.
 * Every class changes process-wide state (the context's manager, the static database provider, the
 * singleton's items), so each restores or empties it in its constructor and Dispose. The recorder
 * answers the manager's calls with canned values and lets a test raise the detection event as the
 * real manager would.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RealPresenceContent.Model;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.PairHistory;
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.ViewModel;
using RealPresenceContent.ViewModel.SignInMode;
using Xunit;

namespace FenraNex.Tests
{
    // The view models of the room list and of the sharing list; the views, windows and WPF navigation can't load here.
    public class DeviceListViewModelTests : IDisposable
    {
        /// <summary>
        /// Read in a field initializer, before the constructor swaps in the recorder, so Dispose
        /// can put the shared context back for other classes.
        /// </summary>
        private readonly IHendrixManager previous = ModuleContext.Instance.HendrixManager;
        private readonly HendrixManagerRecorder recorder;

        public DeviceListViewModelTests()
        {
            // HendrixManager makes WPF timers: the room list is given a recording IHendrixManager in its place.
            IHendrixManager manager = DispatchProxy.Create<IHendrixManager, HendrixManagerRecorder>();
            // DispatchProxy.Create returns an instance of HendrixManagerRecorder that implements
            // IHendrixManager; the cast through object reaches the recorder's own members on that
            // same instance.
            recorder = (HendrixManagerRecorder)(object)manager;
            SetHendrixManager(manager);
        }

        public void Dispose()
        {
            SetHendrixManager(previous);
        }

        [Fact]
        public void NearbyList_FollowsTheRoomsTheBeaconDetectionReports_UntilDetectionStops()
        {
            HendrixInfo roomA = new HendrixInfo("127.0.0.21", new HendrixRestData { roomName = "Room A" });
            HendrixInfo roomB = new HendrixInfo("127.0.0.22", new HendrixRestData { roomName = "Room B" });
            // DectedHendixInfoList answers with this list, and the view model reads it when
            // detection starts, so roomA is listed before any event is raised.
            recorder.Detected = new List<HendrixInfo> { roomA };
            DeviceListViewModel viewModel = new DeviceListViewModel();

            viewModel.StartBeaconDetect();
            Assert.Contains("StartBeaconDetect", recorder.Calls);
            Assert.Equal(new[] { roomA }, viewModel.NearbyDevices);

            // The event's list replaces the nearby list instead of adding to it: roomA drops out
            // at the next raise, where only roomB is sent.
            recorder.RaiseHendrixDetected(new List<HendrixInfo> { roomA, roomB });
            Assert.Equal(new[] { roomA, roomB }, viewModel.NearbyDevices);
            recorder.RaiseHendrixDetected(new List<HendrixInfo> { roomB });
            Assert.Equal(new[] { roomB }, viewModel.NearbyDevices);

            viewModel.StopBeaconDetect();
            Assert.Contains("StopBeaconDetect", recorder.Calls);
            // Null means every handler the view model added was removed again, since the recorder
            // combines and removes delegates on this property.
            Assert.Null(recorder.HendrixDetected);
        }

        [Fact]
        public void ErrorNotice_ShowsTheMessage_AndAShownNoticeStartsOver()
        {
            DeviceListViewModel viewModel = new DeviceListViewModel();
            List<string> changes = new List<string>();
            // Each entry takes the property's value at the moment it is raised, so the order of
            // setter calls is recorded.
            viewModel.PropertyChanged += (s, e) => changes.Add(e.PropertyName + "=" + (e.PropertyName == "ErrorMessage" ? viewModel.ErrorMessage : viewModel.IsErrorNotificationVisible.ToString()));

            viewModel.DisplayErrorInFadeNotification("first");
            viewModel.DisplayErrorInFadeNotification("second");

            // Each call sets the message, hides the notice and shows it again, so a second notice
            // while the first is visible restarts it instead of leaving it shown.
            Assert.Equal(new[]
            {
                "ErrorMessage=first", "IsErrorNotificationVisible=False", "IsErrorNotificationVisible=True",
                "ErrorMessage=second", "IsErrorNotificationVisible=False", "IsErrorNotificationVisible=True",
            }, changes);
        }

        private static void SetHendrixManager(IHendrixManager manager)
        {
            // Replaces the manager that every caller of ModuleContext.Instance.HendrixManager
            // sees, for the whole process until it is set back.
            typeof(ModuleContext).GetProperty("HendrixManager").SetValue(ModuleContext.Instance, manager);
        }
    }

    // Records what is asked of it; DectedHendixInfoList answers Detected, and the HendrixDetected handler can be raised.
    public class HendrixManagerRecorder : DispatchProxy
    {
        public List<string> Calls { get; } = new List<string>();
        public List<HendrixInfo> Detected { get; set; } = new List<HendrixInfo>();
        public EventHandler<HendrixListEventArgs> HendrixDetected { get; private set; }

        public void RaiseHendrixDetected(List<HendrixInfo> rooms)
        {
            HendrixDetected?.Invoke(this, new HendrixListEventArgs(rooms));
        }

        /// <summary>
        /// Records each call's method name, keeps subscriptions to the HendrixDetected event so a
        /// test can raise it, and answers the list getter with Detected; any other call returns a
        /// default.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Calls.Add(targetMethod.Name);
            switch (targetMethod.Name)
            {
                case "add_HendrixDetected":
                    // The event's add and remove accessors arrive here as methods named add_ and
                    // remove_ with the handler as the only argument.
                    HendrixDetected += (EventHandler<HendrixListEventArgs>)args[0];
                    return null;
                case "remove_HendrixDetected":
                    HendrixDetected -= (EventHandler<HendrixListEventArgs>)args[0];
                    return null;
                case "get_DectedHendixInfoList":
                    return Detected;
            }
            // void counts as a value type and Activator can't create it, so it is excluded; other
            // value types come back zeroed (false, 0) and reference types as null.
            return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }
    }

    // The pair history is the app's SQLite database, static: this class joins the "Database" collection so it never runs beside the other database tests.
    [Collection("Database")]
    public class RecentDeviceListTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the static provider points at the
        /// temporary file before Initialize touches the database.
        /// </summary>
        private readonly TestDatabase database = new TestDatabase();

        public RecentDeviceListTests()
        {
            ((SQLitePairHistoryTable)DBManager.Instance.PairHistoryTable).Initialize();
        }

        public void Dispose()
        {
            database.Dispose();
        }

        [Fact]
        public void RecentList_ComesFromThePairHistoryNewestFirst_AndADeletedRoomLeavesBoth()
        {
            IPairHistoryTable history = ModuleContext.Instance.HistoryPairManager;
            // Room A is paired at 9:00 and Room B at 10:00 on the same day, so Room B is the newer
            // and is expected first.
            history.UpdatePairInfo(new PairHistoryInfo("Room A", "Room A", "127.0.0.31", new DateTime(2024, 5, 1, 9, 0, 0)));
            history.UpdatePairInfo(new PairHistoryInfo("Room B", "Room B", "127.0.0.32", new DateTime(2024, 5, 1, 10, 0, 0)));
            DeviceListViewModel viewModel = new DeviceListViewModel();

            viewModel.InitializeDeviceList();
            Assert.Equal(new[] { "Room B", "Room A" }, viewModel.RecentDevices.Select(d => d.RoomName));
            Assert.Equal(new[] { "127.0.0.32", "127.0.0.31" }, viewModel.RecentDevices.Select(d => d.IpAddress));

            viewModel.DeleteRecentDevice(viewModel.RecentDevices[0]);
            Assert.Equal(new[] { "127.0.0.31" }, viewModel.RecentDevices.Select(d => d.IpAddress));
            Assert.Equal(new[] { "127.0.0.31" }, history.GetRecentPairList().Select(p => p.DeviceIp));
        }
    }

    // SharingManager is a singleton: one test class, emptied before and after.
    public class SharingManagerTests : IDisposable
    {
        /// <summary>
        /// The same instance for every test in the process, which is why its items and id are
        /// emptied on both sides of each test.
        /// </summary>
        private readonly SharingManager sharing = SharingManager.Instance;

        public SharingManagerTests()
        {
            Clear();
        }

        public void Dispose()
        {
            Clear();
        }

        [Fact]
        public void LocalContent_IsTheMonitorOrApplicationAmongTheCloudFiles_AndRemovingItForgetsItsPanel()
        {
            CloudFileItem file = new CloudFileItem(new CloudFileObject { id = "file-1" });
            MonitorInfo monitor = new MonitorInfo(2);
            sharing.SharingItems.Add(file);
            Assert.False(sharing.IsLocalContentSharing());
            // With only a cloud file listed there is no local content, so removal finds nothing
            // and returns null.
            Assert.Null(sharing.RemoveLocalContent());

            sharing.SharingItems.Add(monitor);
            sharing.LocalContentSharingId = "vclan1";
            Assert.True(sharing.IsLocalContentSharing());
            Assert.Same(monitor, sharing.GetLocalContentSharing());
            Assert.Same(file, sharing.GetSharingCloudFile("file-1"));
            Assert.Null(sharing.GetSharingCloudFile("file-2"));

            // Removing returns the monitor, clears the id, and leaves the cloud file in the list.
            Assert.Same(monitor, sharing.RemoveLocalContent());
            Assert.Null(sharing.LocalContentSharingId);
            Assert.Equal(new object[] { file }, sharing.SharingItems);
            Assert.False(sharing.IsLocalContentSharing());

            // An application counts as local content just as a monitor does.
            ApplicationInfo application = new ApplicationInfo(0x1234, "Editor");
            sharing.SharingItems.Add(application);
            Assert.Same(application, sharing.GetLocalContentSharing());
        }

        private void Clear()
        {
            sharing.SharingItems.Clear();
            sharing.LocalContentSharingId = null;
        }
    }
}
