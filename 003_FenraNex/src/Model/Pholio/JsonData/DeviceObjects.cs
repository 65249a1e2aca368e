/*
 * Data contract for a device record with nested hardware and network properties, plus a helper
 * that pulls out the IPv4 address.
 */
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class DeviceObject
    {
        /// <summary>
        /// Every member is optional. Absent members keep their defaults: null for strings and
        /// properties, and 0 for __v.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string _id { get; set; }

        [DataMember(IsRequired = false)]
        public string deviceId { get; set; }

        [DataMember(IsRequired = false)]
        public string deviceName { get; set; }

        [DataMember(IsRequired = false)]
        public string deviceType { get; set; }

        [DataMember(IsRequired = false)]
        public string tenantId { get; set; }

        /// <summary>
        /// Kept as text; no date parsing happens here.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string lastUpdate { get; set; }

        [DataMember(IsRequired = false)]
        public DeviceProperties properties { get; set; }

        [DataMember(IsRequired = false)]
        public int __v { get; set; }

        [DataMember(IsRequired = false)]
        public string deviceState { get; set; }


        /// <summary>
        /// Returns the empty string when properties is missing. When properties exists but has no
        /// ipv4, the result is null, so test it with string.IsNullOrEmpty rather than against the
        /// empty string.
        /// </summary>
        public string GetIpv4Address()
        {
            string ipv4Address = string.Empty;
            if (properties != null)
            {
                ipv4Address = properties.ipv4;
            }
            return ipv4Address;
        }
    }

    [DataContract]
    public class DeviceProperties
    {
        [DataMember(IsRequired = false)]
        public string hardwareVersion { get; set; }

        [DataMember(IsRequired = false)]
        public string ipv4 { get; set; }

        [DataMember(IsRequired = false)]
        public string ipv6 { get; set; }

        [DataMember(IsRequired = false)]
        public string softwareVersion { get; set; }

        [DataMember(IsRequired = false)]
        public string mac { get; set; }
    }
}
