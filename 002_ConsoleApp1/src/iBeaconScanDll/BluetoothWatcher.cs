/*
 * Finds the system's Bluetooth radio after requesting radio access, then reports whether that
 * radio is on and forwards its state changes as events carrying an on/off flag. Initialize must
 * run first, because IsBluetoothOn throws and no state event can fire until a Bluetooth radio has
 * been stored.
 */
using System;
using System.Threading.Tasks;
using Windows.Devices.Radios;

namespace iBeaconScanDll
{
    public class BluetoothStateChangedEventArgs : EventArgs
    {
        public bool IsBluetoothOn { get; set; }

        public BluetoothStateChangedEventArgs(bool isOn)
        {
            IsBluetoothOn = isOn;
        }
    }

    public class BluetoothWatcher
    {
        public void Initialize()
        {
            // Waits for the radio, on a pool thread so that a UI caller's context is not needed to finish it.
            Task.Run(InitializeBluetoothRadio).Wait();
        }

        /// <summary>
        /// Only the first radio of Bluetooth kind is stored and subscribed to. If access is refused
        /// or no such radio exists, the field stays null.
        /// </summary>
        private async Task InitializeBluetoothRadio()
        {
            var access = await Radio.RequestAccessAsync();
            if (access == RadioAccessStatus.Allowed)
            {
                var radios = await Radio.GetRadiosAsync();

                foreach (var radio in radios)
                {
                    if (radio.Kind == RadioKind.Bluetooth)
                    {
                        m_bluetoothRadio = radio;
                        m_bluetoothRadio.StateChanged += M_bluetoothRadio_StateChanged;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The flag is read again from the stored radio rather than taken from args. On maps to
        /// true, and every other state maps to false.
        /// </summary>
        private void M_bluetoothRadio_StateChanged(Radio sender, object args)
        {
            if (BluetoothStateChanged != null)
            {
                BluetoothStateChanged(this, new BluetoothStateChangedEventArgs(m_bluetoothRadio.State == RadioState.On));
            }
        }

        /// <summary>
        /// If Initialize found no radio, this throws instead of returning false, so callers have to
        /// handle that case separately.
        /// </summary>
        public bool IsBluetoothOn()
        {
            bool isOn = false;

            if (m_bluetoothRadio != null)
            {
                if (m_bluetoothRadio.State == RadioState.On)
                {
                    isOn = true;
                }
            }
            else
            {
                throw new ArgumentNullException("The bluetooth object is null!");
            }
            return isOn;
        }

        private Radio m_bluetoothRadio;

        public event EventHandler<BluetoothStateChangedEventArgs> BluetoothStateChanged;
    }
}
