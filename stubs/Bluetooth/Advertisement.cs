// Stand-in for Windows' Bluetooth LE advertisement WinRT API (Windows.Devices.Bluetooth.Advertisement), for the
// Bluetooth radio these machines lack. Holds only what 002's iBeaconScanner touches. What the radio would hear comes
// from a test's call to BluetoothLEAdvertisementWatcher.ReceiveAdvertisement; Radio.SwitchBluetooth(false) aborts the watchers.
using System.Collections.Generic;
using Windows.Devices.Radios;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth
{
    /// <summary>
    /// Holds only Success and RadioNotAvailable, where Windows' BluetoothError has more values,
    /// such as ResourceInUse and NotSupported.
    /// </summary>
    public enum BluetoothError
    {
        Success,
        RadioNotAvailable,
    }
}

namespace Windows.Devices.Bluetooth.Advertisement
{
    /// <summary>
    /// Lacks the Stopping state of Windows' enum: a stopped watcher here goes straight from Started
    /// to Stopped.
    /// </summary>
    public enum BluetoothLEAdvertisementWatcherStatus
    {
        Created,
        Started,
        Stopped,
        Aborted,
    }

    public sealed class BluetoothLEManufacturerData
    {
        internal BluetoothLEManufacturerData(ushort companyId, byte[] data)
        {
            CompanyId = companyId;
            Data = new ArrayBuffer(data);
        }

        public ushort CompanyId { get; }
        public IBuffer Data { get; }
    }

    public sealed class BluetoothLEAdvertisement
    {
        public string LocalName { get; internal set; }
        public IList<BluetoothLEManufacturerData> ManufacturerData { get; } = new List<BluetoothLEManufacturerData>();
    }

    public sealed class BluetoothLEAdvertisementReceivedEventArgs
    {
        public ulong BluetoothAddress { get; internal set; }
        public short RawSignalStrengthInDBm { get; internal set; }
        public BluetoothLEAdvertisement Advertisement { get; internal set; }
    }

    public sealed class BluetoothLEAdvertisementWatcherStoppedEventArgs
    {
        public BluetoothError Error { get; internal set; }
    }

    public sealed class BluetoothLEAdvertisementWatcher
    {
        private static readonly List<BluetoothLEAdvertisementWatcher> s_started = new List<BluetoothLEAdvertisementWatcher>();

        public BluetoothLEAdvertisementWatcherStatus Status { get; private set; } = BluetoothLEAdvertisementWatcherStatus.Created;

        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;
        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementWatcherStoppedEventArgs> Stopped;

        public void Start()
        {
            if (!Radio.IsBluetoothOn)
            {
                Halt(BluetoothLEAdvertisementWatcherStatus.Aborted, BluetoothError.RadioNotAvailable);
                return;
            }
            lock (s_started)
            {
                if (!s_started.Contains(this))
                    s_started.Add(this);
            }
            Status = BluetoothLEAdvertisementWatcherStatus.Started;
        }

        public void Stop()
        {
            if (Status == BluetoothLEAdvertisementWatcherStatus.Started)
                Halt(BluetoothLEAdvertisementWatcherStatus.Stopped, BluetoothError.Success);
        }

        // Test entry: the radio hears one advertisement; every started watcher receives it.
        // data null: the advertisement carries no manufacturer data section (e.g. a scan response with the name only).
        public static void ReceiveAdvertisement(ulong bluetoothAddress, short rawSignalStrengthInDBm, string localName, ushort companyId, byte[] data)
        {
            var advertisement = new BluetoothLEAdvertisement { LocalName = localName ?? string.Empty };
            if (data != null)
                advertisement.ManufacturerData.Add(new BluetoothLEManufacturerData(companyId, data));
            var args = new BluetoothLEAdvertisementReceivedEventArgs { BluetoothAddress = bluetoothAddress, RawSignalStrengthInDBm = rawSignalStrengthInDBm, Advertisement = advertisement };
            // Received handlers run on the caller's thread before ReceiveAdvertisement returns,
            // whereas Windows raises the watcher's events on its own worker threads.
            foreach (var watcher in StartedWatchers())
                watcher.Received?.Invoke(watcher, args);
        }

        // The Bluetooth radio went off: every started watcher aborts with RadioNotAvailable.
        internal static void AbortAll()
        {
            foreach (var watcher in StartedWatchers())
                watcher.Halt(BluetoothLEAdvertisementWatcherStatus.Aborted, BluetoothError.RadioNotAvailable);
        }

        private static BluetoothLEAdvertisementWatcher[] StartedWatchers()
        {
            lock (s_started)
                return s_started.ToArray();
        }

        private void Halt(BluetoothLEAdvertisementWatcherStatus status, BluetoothError error)
        {
            lock (s_started)
                s_started.Remove(this);
            Status = status;
            Stopped?.Invoke(this, new BluetoothLEAdvertisementWatcherStoppedEventArgs { Error = error });
        }
    }
}
