/*
 * Members bind to the answer's keys by their own spelling, since no DataMember sets a Name; none
 * is required, so a missing key leaves null, 0 or false.
 */
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Hendrix
{
    /// <summary>
    /// The room device's answer to GET /rest/[current/]system/room.
    /// </summary>
    [DataContract]
    public class HendrixRestData
    {
        [DataMember(IsRequired = false)]
        public string roomName { get; set; }

        [DataMember(IsRequired = false)]
        public string locationId { get; set; }

        [DataMember(IsRequired = false)]
        public int locatorId { get; set; }

        [DataMember(IsRequired = false)]
        public bool serviceEnabled { get; set; }

        /// <summary>
        /// HendrixInfo.pinRequired prefers this flag over the cloud location's PIN length.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool pinRequired { get; set; }

        [DataMember(IsRequired = false)]
        public bool inSession { get; set; }
    }
}
