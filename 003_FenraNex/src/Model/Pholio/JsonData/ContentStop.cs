/*
 * Maps a stop message with destination and source strings plus a data object that holds an id.
 * Every member is optional, and a missing data object stays null.
 */
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class ContentStop
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string destination { get; set; }

        [DataMember(IsRequired = false)]
        public string source { get; set; }

        [DataMember(IsRequired = false)]
        public ContentStopData data { get; set; }
    }

    [DataContract]
    public class ContentStopData
    {
        [DataMember(IsRequired = false)]
        public string id { get; set; }
    }
}
