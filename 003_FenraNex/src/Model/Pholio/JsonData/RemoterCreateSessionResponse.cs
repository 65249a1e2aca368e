/*
 * Server reply to RemoterCreateSessionRequest; its nested data object holds an error text and the
 * rid of the session.
 */
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class RemoterCreateSessionResponse
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public RemoterCreateSessionResponseData data { get; set; }
    }

    [DataContract]
    public class RemoterCreateSessionResponseData
    {
        [DataMember(IsRequired = false)]
        public string error { get; set; }

        [DataMember(IsRequired = false)]
        public string rid { get; set; }
    }
}
