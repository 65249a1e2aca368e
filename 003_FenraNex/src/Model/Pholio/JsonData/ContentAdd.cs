/*
 * Maps a nested JSON message: ContentAdd holds a single ContentAddData, which in turn holds an
 * owner and an attributes object. Every member is optional, so any missing level arrives as null,
 * and callers must check each level before reading the one below it.
 */
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class ContentAdd
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string channel { get; set; }

        [DataMember(IsRequired = false)]
        public ContentAddData data { get; set; }

        [DataMember(IsRequired = false)]
        public string source { get; set; }

        /// <summary>
        /// A missing ts reads as 0, the same value as an explicit 0.
        /// </summary>
        [DataMember(IsRequired = false)]
        public long ts { get; set; }
    }

    [DataContract]
    public class ContentAddData
    {
        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string id { get; set; }

        [DataMember(IsRequired = false)]
        public ContentAddDataOwner owner { get; set; }

        [DataMember(IsRequired = false)]
        public ContentAddDataAttributes attributes { get; set; }
    }

    [DataContract]
    public class ContentAddDataOwner
    {
        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string id { get; set; }
    }
    /// <summary>
    /// Has the same members as ContentStateDataAttributes but is a separate type, so a change to
    /// one does not carry over to the other.
    /// </summary>
    [DataContract]
    public class ContentAddDataAttributes
    {
        [DataMember(IsRequired = false)]
        public string rid { get; set; }

        [DataMember(IsRequired = false)]
        public string remoterUrl { get; set; }

        [DataMember(IsRequired = false)]
        public string viewerUrl { get; set; }
    }
}
