// Stand-in for Windows' Radio WinRT API (Windows.Devices.Radios), for the Bluetooth radio these machines lack.
// Holds only what 002's BluetoothWatcher touches. The machine has one Bluetooth radio, switched on;
// a test switches it with Radio.SwitchBluetooth. Its async calls are plain Tasks (no WinRT awaiter); the access
// request answers a moment later, as Windows' does.
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Foundation;

namespace Windows.Devices.Radios
{
    public enum RadioAccessStatus
    {
        Allowed,
    }

    public enum RadioKind
    {
        Bluetooth,
    }

    public enum RadioState
    {
        On,
        Off,
    }

    public sealed class Radio
    {
        private static readonly Radio s_bluetooth = new Radio(RadioKind.Bluetooth);

        private Radio(RadioKind kind)
        {
            Kind = kind;
        }

        public RadioKind Kind { get; }
        public RadioState State { get; private set; } = RadioState.On;

        public event TypedEventHandler<Radio, object> StateChanged;

        // No privacy settings here that could deny the access.
        public static async Task<RadioAccessStatus> RequestAccessAsync()
        {
            await Task.Delay(10);
            return RadioAccessStatus.Allowed;
        }

        /// <summary>
        /// Only the Bluetooth radio is listed; Windows also lists the machine's other radios, such
        /// as Wi-Fi.
        /// </summary>
        public static Task<IReadOnlyList<Radio>> GetRadiosAsync()
        {
            return Task.FromResult<IReadOnlyList<Radio>>(new[] { s_bluetooth });
        }

        internal static bool IsBluetoothOn
        {
            get { return s_bluetooth.State == RadioState.On; }
        }

        // Test entry: switches the Bluetooth radio on or off. Off aborts every started advertisement watcher
        // (RadioNotAvailable); a change raises StateChanged.
        public static void SwitchBluetooth(bool on)
        {
            var state = on ? RadioState.On : RadioState.Off;
            if (s_bluetooth.State == state)
                return;
            s_bluetooth.State = state;
            if (!on)
                BluetoothLEAdvertisementWatcher.AbortAll();
            s_bluetooth.StateChanged?.Invoke(s_bluetooth, null);
        }
    }
}
