using System;
using RealPresenceContent.Model.Pholio.JsonData;

namespace RealPresenceContent.Model.Hendrix
{
    /// <summary>
    /// A room device to pair with, known by its address; the pairing views tell the kinds apart by their classes.
    /// </summary>
    public class BaseDeviceInfo
    {
        public BaseDeviceInfo(string ip)
        {
            IpAddress = ip;
        }

        public string IpAddress { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// A Hendrix (Pano) room device: what its REST API tells (Data) and/or its cloud location, the PIN typed for it,
    /// and, when found by its iBeacon, the signal strength and the times it was last heard and last queried.
    /// </summary>
    public class HendrixInfo : BaseDeviceInfo
    {
        public HendrixInfo(string ip, HendrixRestData data)
            : base(ip)
        {
            Data = data;
            // With no REST data, Data stays null and Name is empty.
            Name = data != null ? data.roomName : string.Empty;
            // Set when the object is made. LastDetectedTime stays at its default until something
            // sets it.
            LastUpdateTime = DateTime.Now;
        }

        public HendrixInfo(string ip, Location location)
            : base(ip)
        {
            CloudLocation = location;
            // With no location, CloudLocation stays null and Name is empty.
            Name = location != null ? location.locationName : string.Empty;
            LastUpdateTime = DateTime.Now;
        }

        public HendrixRestData Data { get; set; }

        public Location CloudLocation { get; set; }

        /// <summary>
        /// Null until a PIN is typed.
        /// </summary>
        public string PinCode { get; set; }

        public short Rssi { get; set; }

        public DateTime LastDetectedTime { get; set; }

        public DateTime LastUpdateTime { get; set; }

        /// <summary>
        /// The device asks for a PIN: as its REST data says, else as its cloud location does (a PIN length).
        /// </summary>
        public bool pinRequired
        {
            get
            {
                // The REST data decides even when it says no PIN, and a cloud pin length is then
                // ignored.
                if (Data != null)
                {
                    return Data.pinRequired;
                }
                // With neither source, no PIN is asked for.
                return CloudLocation != null && CloudLocation.pinLength > 0;
            }
        }
    }

    /// <summary>
    /// A legacy room device (Group Series, HDX), paired with a password.
    /// </summary>
    public class LegacyDeviceInfo : BaseDeviceInfo
    {
        public LegacyDeviceInfo(string ip)
            : base(ip)
        {
        }

        public string Password { get; set; }
    }

    /// <summary>
    /// The USB content dongle, reached through the drive it shows as.
    /// </summary>
    public class USBDeviceInfo : BaseDeviceInfo
    {
        public USBDeviceInfo(string ip, string devicePath)
            : base(ip)
        {
            DevicePath = devicePath;
        }

        public string DevicePath { get; set; }
    }
}
