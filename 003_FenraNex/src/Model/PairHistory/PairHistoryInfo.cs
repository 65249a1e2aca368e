/*
 * Holds one remembered pairing whose values are fixed at construction; the setters are private, so
 * nothing outside can change a record once it is made.
 */
using System;

namespace RealPresenceContent.Model.PairHistory
{
    /// <summary>
    /// A room device paired before: a row of the PairHistoryTable.
    /// </summary>
    public class PairHistoryInfo
    {
        public PairHistoryInfo(string roomName, string deviceName, string deviceIp, DateTime lastPairTime)
        {
            RoomName = roomName;
            DeviceName = deviceName;
            DeviceIp = deviceIp;
            LastPairTime = lastPairTime;
        }

        public string RoomName { get; private set; }

        public string DeviceName { get; private set; }

        public string DeviceIp { get; private set; }

        /// <summary>
        /// The time of the latest pairing with that device.
        /// </summary>
        public DateTime LastPairTime { get; private set; }
    }
}
