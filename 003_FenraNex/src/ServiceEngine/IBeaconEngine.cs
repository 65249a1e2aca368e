using System;

namespace RealPresenceContent.ServiceEngine
{
    /// <summary>
    /// The scan is controlled by the Start/Stop pair. Detections and Bluetooth state arrive only
    /// through the events.
    /// </summary>
    public interface IBeaconEngine
    {
        /// <summary>
        /// Start beacon engine manager
        /// </summary>
        /// <returns>It will be return false if bluetooth is turn off.</returns>
        bool StartBeaconScan();

        /// <summary>
        /// Stop beacon engine manager
        /// </summary>
        bool StopBeaconScan();

        /// <summary>
        /// The event will be triggered when scan to beacon device.
        /// </summary>
        event EventHandler<BeaconDetectedEventArgs> BeaconDetected;

        /// <summary>
        /// The event will be triggered when scan bluetooth is turn off when scaning.
        /// </summary>
        event EventHandler<EventArgs> BluetoothTurnedOff;

        event EventHandler<EventArgs> BluetoothIsRunning;
    }
}
