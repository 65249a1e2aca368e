/*
 * Watches Bluetooth LE advertisements and remembers the last local name seen for each device
 * address. For each manufacturer data section whose company id is 76, whose length is at least 23
 * and whose first byte is 0x02, it raises an event with the remembered name, the raw signal
 * strength and a copy of the bytes. Initialize creates the watcher and wires its handlers. It must
 * be called before IsRunning, StartScanAsync or StopScanAsync, because each of them reads the
 * watcher's status. A watcher stop caused by the radio becoming unavailable is reported through a
 * separate event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Devices.Bluetooth.Advertisement;

namespace iBeaconScanDll
{
    public class iBeaconDetectedEventArgs : EventArgs
    {
        public string Name { get; set; }
        public short Rssi { get; set; }
        public byte[] PayloadData { get; set; }

        /// <summary>
        /// Copies data element by element, so later changes to the caller's array do not reach
        /// these args. A null data argument throws here.
        /// </summary>
        public iBeaconDetectedEventArgs(string name, short rssi, byte[] data)
        {
            Name = name;
            Rssi = rssi;
            PayloadData = new byte[data.Length];
            for (int i = 0; i < PayloadData.Length; ++i)
            {
                PayloadData[i] = data[i];
            }
        }
    }

    public class iBeaconScanner
    {
        private BluetoothLEAdvertisementWatcher bleWatcher;

        /// <summary>
        /// Filled from any advertisement that has a local name, so a later packet carrying only
        /// manufacturer data can still be labelled. Entries are overwritten but never removed.
        /// </summary>
        Dictionary<ulong, string> bleAddressAndNameDict = new Dictionary<ulong, string>();

        public event EventHandler<iBeaconDetectedEventArgs> iBeaconDetected;
        public event EventHandler<EventArgs> BluetoothTurnedOff;

        public bool Initialize()
        {
            bleWatcher = new BluetoothLEAdvertisementWatcher();
            bleWatcher.Stopped += BleWatcher_Stopped;
            bleWatcher.Received += OnAdvertisementReceived;
            return true;
        }

        /// <summary>
        /// Only the RadioNotAvailable error raises BluetoothTurnedOff. Normal stops and other
        /// errors are ignored.
        /// </summary>
        private void BleWatcher_Stopped(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementWatcherStoppedEventArgs args)
        {
            if (args.Error == Windows.Devices.Bluetooth.BluetoothError.RadioNotAvailable)
            {
                if (BluetoothTurnedOff != null)
                {
                    BluetoothTurnedOff(this, new EventArgs());
                }
            }
        }

        public bool IsRunning()
        {
            bool isRunning = false;

            if (bleWatcher.Status == BluetoothLEAdvertisementWatcherStatus.Started)
            {
                isRunning = true;
            }
            return isRunning;
        }

        /// <summary>
        /// Starts only from Created, Stopped or Aborted, so a call made while the watcher is
        /// started or stopping does nothing. It runs synchronously and returns true in every case.
        /// </summary>
        public bool StartScanAsync()
        {
            if (bleWatcher.Status == BluetoothLEAdvertisementWatcherStatus.Created ||
                bleWatcher.Status == BluetoothLEAdvertisementWatcherStatus.Stopped ||
                bleWatcher.Status == BluetoothLEAdvertisementWatcherStatus.Aborted)
            {
                bleWatcher.Start();
            }

            return true;
        }

        public bool StopScanAsync()
        {
            if (bleWatcher.Status == BluetoothLEAdvertisementWatcherStatus.Started)
            {
                bleWatcher.Stop();
            }
            return true;
        }

        /// <summary>
        /// Every exception from parsing or from subscriber handlers is caught and written to the
        /// console, so none escapes the watcher's callback.
        /// </summary>
        private async void OnAdvertisementReceived(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
        {
            try
            {
                if (!String.IsNullOrEmpty(args.Advertisement.LocalName))
                {
                    if (bleAddressAndNameDict.ContainsKey(args.BluetoothAddress))
                        bleAddressAndNameDict[args.BluetoothAddress] = args.Advertisement.LocalName;
                    else
                        bleAddressAndNameDict.Add(args.BluetoothAddress, args.Advertisement.LocalName);
                }

                if (args.Advertisement.ManufacturerData.Any())
                {
                    foreach (var data in args.Advertisement.ManufacturerData)
                    {
                        var manufacturerDataArray = data.Data.ToArray();
                        // The length is checked before byte 0 is read. For example, a 25-byte
                        // section with company id 76 that starts with 0x02 passes, while one that
                        // starts with 0x01 or is 20 bytes long is skipped.
                        if (data.CompanyId == 76 && data.Data.Length >= 23 && manufacturerDataArray[0] == 0x02)
                        {
                            // Stays empty when no local name has yet been seen for this address.
                            String name = string.Empty;
                            if (bleAddressAndNameDict.ContainsKey(args.BluetoothAddress))
                            {
                                name = bleAddressAndNameDict[args.BluetoothAddress];
                            }
                            RaiseIBeaconDetectedEvent(name, args.RawSignalStrengthInDBm, manufacturerDataArray);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// With no subscribers the detection is dropped and no args object is built.
        /// </summary>
        private void RaiseIBeaconDetectedEvent(string name, short rssi, byte[] data)
        {
            if (iBeaconDetected != null)
            {
                iBeaconDetected(this, new iBeaconDetectedEventArgs(name, rssi, data));
            }
        }
    }
}
