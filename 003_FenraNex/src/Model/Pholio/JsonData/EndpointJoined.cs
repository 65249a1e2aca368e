/*
 * Message shapes for endpoints joining and leaving a session. EndpointJoined nests the joined
 * connection's id, type, device and context, and can tell whether that device matches a given id.
 * EndpointLeft carries only the departed connection id plus a timestamp.
 */
using System;
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class EndpointJoined
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string channel { get; set; }

        [DataMember(IsRequired = false)]
        public EndpointJoinedData data { get; set; }

        /// <summary>
        /// Returns true only when data and data.device are present and the device id equals
        /// masterDeviceId ignoring case, so "ABC" matches "abc". masterDeviceId must not be null,
        /// because Equals is called on it; a null device id in the payload simply gives false.
        /// </summary>
        public bool IsHendrixJoinedSession(string masterDeviceId)
        {
            bool isHendrixJoinedSession = false;

            if (data != null && data.device != null &&
                masterDeviceId.Equals(data.device.deviceId, StringComparison.InvariantCultureIgnoreCase))
            {
                isHendrixJoinedSession = true;
            }

            return isHendrixJoinedSession;
        }
    }

    [DataContract]
    public class EndpointJoinedData
    {
        [DataMember(IsRequired = false)]
        public string id { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public EndpointJoinedDataDevice device { get; set; }

        /// <summary>
        /// Context declares no members, so nothing sent inside it is kept on this object.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Context context { get; set; }
    }

    [DataContract]
    public class EndpointJoinedDataDevice
    {
        [DataMember(IsRequired = false)]
        public string deviceId { get; set; }
    }

    [DataContract]
    public class EndpointLeft
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string channel { get; set; }

        /// <summary>
        /// Raw long timestamp; no conversion is done here.
        /// </summary>
        [DataMember(IsRequired = false)]
        public long ts { get; set; }

        [DataMember(IsRequired = false)]
        public EndpointLeftData data { get; set; }
    }

    [DataContract]
    public class EndpointLeftData
    {
        [DataMember(IsRequired = false)]
        public string id { get; set; }
    }
}
