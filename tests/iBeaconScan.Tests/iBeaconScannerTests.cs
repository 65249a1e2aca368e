/*
 * Drives iBeaconScanner and BluetoothWatcher by feeding advertisements to the Bluetooth watcher
 * and switching the process-wide radio. The scanner reports an advertisement only when its company
 * id, payload length and first payload byte match an iBeacon, and attaches the name last
 * advertised by the same sender, or an empty string. It raises BluetoothTurnedOff and stops when
 * the radio goes off, but not when it is stopped by a call. Every test turns the radio back on and
 * stops its scan in a finally block so the next test starts with both in their usual state.
 */
using System;
using System.Collections.Generic;
using iBeaconScanDll;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Radios;
using Xunit;

namespace iBeaconScan.Tests
{
    // One class: the stand-in's radio is one per process, so these run one after another.
    public class iBeaconScannerTests
    {
        /// <summary>
        /// The Bluetooth company identifier assigned to Apple, which iBeacon advertisements carry.
        /// </summary>
        private const ushort Apple = 76;

        // 0x02 0x15, UUID (16), major, minor, TX power: 23 bytes.
        private static byte[] Payload(int length = 23, byte type = 0x02)
        {
            var data = new byte[length];
            // Byte i holds i + 1, so two payloads of the same length and type are equal, which the
            // PayloadData assertion relies on.
            for (int i = 0; i < length; ++i)
                data[i] = (byte)(i + 1);
            data[0] = type;
            return data;
        }

        /// <summary>
        /// Subscribes before Initialize and the start, so no detection raised while starting is
        /// missed.
        /// </summary>
        private static (iBeaconScanner, List<iBeaconDetectedEventArgs>) StartedScanner()
        {
            var scanner = new iBeaconScanner();
            var detected = new List<iBeaconDetectedEventArgs>();
            scanner.iBeaconDetected += (s, e) => detected.Add(e);
            scanner.Initialize();
            scanner.StartScanAsync();
            return (scanner, detected);
        }

        [Fact]
        public void IBeacon_RaisesDetected_WithLastSeenName_Rssi_AndPayload()
        {
            var (scanner, detected) = StartedScanner();
            try
            {
                Assert.True(scanner.IsRunning());
                BluetoothLEAdvertisementWatcher.ReceiveAdvertisement(0xA1, -70, "Old room", 0, null);
                BluetoothLEAdvertisementWatcher.ReceiveAdvertisement(0xA1, -70, "Room 12", 0, null);
                // No name is sent with this one; the reported name is the last one seen from
                // sender 0xA1, "Room 12", not "Old room".
                BluetoothLEAdvertisementWatcher.ReceiveAdvertisement(0xA1, -59, null, Apple, Payload());
                // A second sender that never advertised a name, so its detection carries an empty
                // string.
                BluetoothLEAdvertisementWatcher.ReceiveAdvertisement(0xB2, -80, null, Apple, Payload());

                Assert.Equal(2, detected.Count);
                Assert.Equal("Room 12", detected[0].Name);
                Assert.Equal(-59, detected[0].Rssi);
                Assert.Equal(Payload(), detected[0].PayloadData);
                Assert.Equal(string.Empty, detected[1].Name);
            }
            finally
            {
                scanner.StopScanAsync();
            }
        }

        [Theory]
        [InlineData(6, 23, 0x02)]
        [InlineData(Apple, 22, 0x02)]
        [InlineData(Apple, 23, 0x01)]
        public void NotAnIBeacon_RaisesNothing(ushort companyId, int length, byte type)
        {
            var (scanner, detected) = StartedScanner();
            try
            {
                // Each case breaks one rule: another company id, a payload one byte short, or a
                // first byte of 1 instead of 2.
                BluetoothLEAdvertisementWatcher.ReceiveAdvertisement(0xC3, -60, "Other", companyId, Payload(length, type));
                Assert.Empty(detected);
            }
            finally
            {
                scanner.StopScanAsync();
            }
        }

        [Fact]
        public void RadioGone_RaisesBluetoothTurnedOff_AndScanRestartsWhenBack()
        {
            var (scanner, _) = StartedScanner();
            int turnedOff = 0;
            scanner.BluetoothTurnedOff += (s, e) => turnedOff++;
            try
            {
                // Stopping by a call ends the scan without raising BluetoothTurnedOff.
                scanner.StopScanAsync();
                Assert.False(scanner.IsRunning());
                Assert.Equal(0, turnedOff);

                scanner.StartScanAsync();
                // Losing the radio while scanning raises the event once and stops the scan.
                Radio.SwitchBluetooth(false);
                Assert.Equal(1, turnedOff);
                Assert.False(scanner.IsRunning());
            }
            finally
            {
                Radio.SwitchBluetooth(true);
            }
            // The scan runs again once started after the radio is back; the start comes from this
            // call.
            scanner.StartScanAsync();
            Assert.True(scanner.IsRunning());
            scanner.StopScanAsync();
        }

        [Fact]
        public void BluetoothWatcher_ReportsRadioState_AndItsChange()
        {
            // Before Initialize the watcher holds no radio, so the query throws.
            Assert.Throws<ArgumentNullException>(() => new BluetoothWatcher().IsBluetoothOn());

            var watcher = new BluetoothWatcher();
            var changes = new List<bool>();
            watcher.BluetoothStateChanged += (s, e) => changes.Add(e.IsBluetoothOn);
            watcher.Initialize(); // the radio is found once it returns, though the access request answers later
            Assert.True(watcher.IsBluetoothOn());
            try
            {
                Radio.SwitchBluetooth(false);
                Assert.False(watcher.IsBluetoothOn());
            }
            finally
            {
                Radio.SwitchBluetooth(true);
            }
            Assert.True(watcher.IsBluetoothOn());
            // One change event per switch, in order: off, then on.
            Assert.Equal(new[] { false, true }, changes);
        }
    }
}
