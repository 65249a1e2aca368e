using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using RealPresenceContent.Model;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Model.Update;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.USBDevice;
using RealPresenceContent.Utilities;
using RealPresenceContent.ViewModel.Update;
using Xunit;

namespace FenraNex.Tests
{
    // The main window (WPFWindow) and its views can't load here: these test what they rest on beneath WPF.
    // The launch mode lives in the app's SQLite database, static: this class joins the "Database" collection.
    [Collection("Database")]
    public class LaunchModeTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own database.
        /// </summary>
        private readonly TestDatabase database = new TestDatabase();

        public LaunchModeTests()
        {
            // The config table exists before Initialize runs, as it would on a database from an
            // earlier run.
            database.CreateConfigTable("/tmp");
            Assert.True(((SQLiteConfigTable)DBManager.Instance.ConfigTable).Initialize());
        }

        public void Dispose()
        {
            database.Dispose();
        }

        // WPFWindow opens on LAUNCH_MODE: "" or "0" the welcome screen, "1" the mail sign-in, "2" the room list.
        [Fact]
        public void SetLaunchMode_KeepsTheNumberOfTheScreenTheNextStartOpens()
        {
            // Before any SetLaunchMode the value is empty, which opens the welcome screen, as "0"
            // does.
            Assert.Equal(string.Empty, ConfigManager.Instance.GetConfig(ConfigType.LAUNCH_MODE));

            ViewUtils.SetLaunchMode(LaunchMode.StandAloneMode);
            Assert.Equal("2", ConfigManager.Instance.GetConfig(ConfigType.LAUNCH_MODE));
            ViewUtils.SetLaunchMode(LaunchMode.SignInMode);
            Assert.Equal("1", ConfigManager.Instance.GetConfig(ConfigType.LAUNCH_MODE));
            ViewUtils.SetLaunchMode(LaunchMode.FirstLaunch);
            Assert.Equal("0", ConfigManager.Instance.GetConfig(ConfigType.LAUNCH_MODE));
        }
    }

    // WPFWindow hands each WM_DEVICECHANGE to UsbNotification, which names the drive of a volume that arrives (USB pairing).
    public class UsbNotificationTests
    {
        [Fact]
        public void DeviceArrival_NamesTheDriveOfAVolume_AndNoneForADeviceInterface()
        {
            UsbNotification usb = new UsbNotification();
            List<int> drives = new List<int>();
            usb.StateChanged += (arrival, drive) => drives.Add(drive);

            // DEV_BROADCAST_VOLUME: size, device type 2, reserved, unit mask (E:), flags.
            Arrive(usb, 2, BitConverter.GetBytes(1 << 4));
            // DEV_BROADCAST_DEVICEINTERFACE: device type 5, the USB device class GUID where a volume has its unit mask.
            Arrive(usb, 5, new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED").ToByteArray());
            // The unit mask 1 << 4 is bit 4, so the drive index is 4 (A: is 0). The device
            // interface message names no drive.
            Assert.Equal(new[] { 4 }, drives);
        }

        // Once the tracked drive E: is removed no drive is tracked: a later removal of A: names none.
        [Fact]
        public void DeviceRemoval_OfTheTrackedDrive_LeavesNoDriveTracked()
        {
            UsbNotification usb = new UsbNotification();
            List<string> changes = new List<string>();
            usb.StateChanged += (arrival, drive) => changes.Add((arrival ? "+" : "-") + drive);

            Arrive(usb, 2, BitConverter.GetBytes(1 << 4));
            Send(usb, UsbNotification.DbtDeviceremovecomplete, 2, BitConverter.GetBytes(1 << 4));
            Send(usb, UsbNotification.DbtDeviceremovecomplete, 2, BitConverter.GetBytes(1 << 0));
            Assert.Equal(new[] { "+4", "-4" }, changes);
            // -1 is the index meaning that no drive is tracked.
            Assert.Equal(-1, usb.DriveIndex);
        }

        private static void Arrive(UsbNotification usb, int deviceType, byte[] body)
        {
            Send(usb, UsbNotification.DbtDevicearrival, deviceType, body);
        }

        private static void Send(UsbNotification usb, int deviceEvent, int deviceType, byte[] body)
        {
            // The buffer holds 12 header bytes (size, device type, reserved) plus at most 20 body
            // bytes. A 16-byte GUID or a 4-byte unit mask fits, but a body over 20 bytes does not.
            IntPtr message = Marshal.AllocHGlobal(12 + 20);
            try
            {
                // Clearing all 32 bytes leaves the reserved field and the volume flags at 0.
                Marshal.Copy(new byte[32], 0, message, 32);
                // The size field counts header plus body: 16 for a volume, 28 for a device
                // interface.
                Marshal.WriteInt32(message, 0, 12 + body.Length);
                Marshal.WriteInt32(message, 4, deviceType);
                Marshal.Copy(body, 0, message + 12, body.Length);
                // wParam carries the event (arrival or removal complete) and lParam the broadcast
                // structure.
                usb.ProcessWinMessage(UsbNotification.WmDevicechange, (IntPtr)deviceEvent, message);
            }
            finally
            {
                Marshal.FreeHGlobal(message);
            }
        }
    }

    // ModuleContext is a singleton: its update manager is swapped for a recording one, and put back after.
    public class UpdateProgressViewModelTests : IDisposable
    {
        /// <summary>
        /// This is captured in the field initializer, before the constructor swaps in the recorder,
        /// so Dispose can put it back.
        /// </summary>
        private readonly IUpdateManager previous = ModuleContext.Instance.UpdateManager;
        private readonly UpdateManagerRecorder recorder;

        public UpdateProgressViewModelTests()
        {
            // The proxy is an instance of a generated subclass of UpdateManagerRecorder, so the
            // cast through object reaches the recorder.
            IUpdateManager manager = DispatchProxy.Create<IUpdateManager, UpdateManagerRecorder>();
            recorder = (UpdateManagerRecorder)(object)manager;
            SetUpdateManager(manager);
        }

        public void Dispose()
        {
            SetUpdateManager(previous);
        }

        // UpdateProgressView's bar is bound to Percent while the update manager downloads the package.
        [Fact]
        public void Percent_FollowsTheDownloadOfTheUpdate_AndTellsTheBinding()
        {
            UpdateProgressViewModel viewModel = new UpdateProgressViewModel();
            List<string> changed = new List<string>();
            ((INotifyPropertyChanged)viewModel).PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            recorder.RaiseDownloadPercentChanged(40);
            recorder.RaiseDownloadPercentChanged(100);

            Assert.Equal(100, viewModel.Percent);
            // Each raised event yields exactly one change notification.
            Assert.Equal(new[] { "Percent", "Percent" }, changed);
        }

        // UpdateProgressView releases its view model when it closes: a later download no longer reaches it.
        [Fact]
        public void UnRegisterEvents_LetsTheClosedViewsModelGo()
        {
            UpdateProgressViewModel viewModel = new UpdateProgressViewModel();
            viewModel.UnRegisterEvents();

            recorder.RaiseDownloadPercentChanged(40);

            // With its handler removed, Percent stays at its default of 0.
            Assert.Equal(0, viewModel.Percent);
        }

        private static void SetUpdateManager(IUpdateManager manager)
        {
            // The property is looked up by name, so renaming UpdateManager breaks this at run
            // time, not at compile time.
            typeof(ModuleContext).GetProperty("UpdateManager").SetValue(ModuleContext.Instance, manager);
        }
    }

    // Keeps the DownloadPercentChanged handlers added to it so a test can raise the event; other members do nothing.
    public class UpdateManagerRecorder : DispatchProxy
    {
        private readonly List<EventHandler<DownloadPercentChangedEventArgs>> handlers = new List<EventHandler<DownloadPercentChangedEventArgs>>();

        public void RaiseDownloadPercentChanged(int percent)
        {
            foreach (EventHandler<DownloadPercentChangedEventArgs> handler in handlers)
            {
                handler(this, new DownloadPercentChangedEventArgs(percent));
            }
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            // Event accessors reach Invoke as add_ and remove_ methods. Every other member of
            // IUpdateManager does nothing.
            if (targetMethod.Name == "add_DownloadPercentChanged")
            {
                handlers.Add((EventHandler<DownloadPercentChangedEventArgs>)args[0]);
            }
            else if (targetMethod.Name == "remove_DownloadPercentChanged")
            {
                handlers.Remove((EventHandler<DownloadPercentChangedEventArgs>)args[0]);
            }
            // Value-type results get their default (0, false), since null can't be unboxed to
            // them. Void and reference types get null.
            return targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void) ? Activator.CreateInstance(targetMethod.ReturnType) : null;
        }
    }
}
