/*
 * Data contracts for a list of locations. Each location names its master device, lists its member
 * devices with a master flag on each, and lists the locators attached to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class LocationsObject
    {
        /// <summary>
        /// Null rather than empty when the payload has no locations member, so check it before
        /// iterating.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<Location> locations { get; set; }
    }

    [DataContract]
    public class Location
    {
        [DataMember(IsRequired = false)]
        public string _id { get; set; }

        [DataMember(IsRequired = false)]
        public string locationName { get; set; }

        [DataMember(IsRequired = false)]
        public string locationId { get; set; }

        /// <summary>
        /// Stays 0 when the payload omits it.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int pinLength { get; set; }

        [DataMember(IsRequired = false)]
        public string masterDeviceId { get; set; }

        [DataMember(IsRequired = false)]
        public string lastUpdate { get; set; }

        /// <summary>
        /// masterDeviceId and the master flag on each DeviceInLocation both describe the master;
        /// nothing here keeps them consistent.
        /// </summary>
        [DataMember(IsRequired = false)]
        public List<DeviceInLocation> devices { get; set; }

        [DataMember(IsRequired = false)]
        public List<Locator> locators { get; set; }
    }

    [DataContract]
    public class DeviceInLocation
    {
        [DataMember(IsRequired = false)]
        public string deviceId { get; set; }

        [DataMember(IsRequired = false)]
        public bool master { get; set; }
    }

    [DataContract]
    public class Locator
    {
        [DataMember(IsRequired = false)]
        public string locatorType { get; set; }

        [DataMember(IsRequired = false)]
        public string locatorId { get; set; }
    }
}
