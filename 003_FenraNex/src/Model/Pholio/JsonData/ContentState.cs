/*
 * Maps a state message that, unlike ContentAdd, carries a destination and a list of
 * ContentStateData entries, each with its own owner and attributes. Every member is optional, so a
 * missing data key gives a null list, while an empty JSON array gives an empty list.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class ContentState
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string channel { get; set; }

        [DataMember(IsRequired = false)]
        public string destination { get; set; }

        [DataMember(IsRequired = false)]
        public List<ContentStateData> data { get; set; }

        /// <summary>
        /// A missing ts reads as 0, which cannot be told apart from an explicit 0.
        /// </summary>
        [DataMember(IsRequired = false)]
        public long ts { get; set; }
    }

    /// <summary>
    /// Matches ContentAddData field for field but is a distinct type, so one cannot be passed where
    /// the other is expected.
    /// </summary>
    [DataContract]
    public class ContentStateData
    {
        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string id { get; set; }

        [DataMember(IsRequired = false)]
        public ContentStateDataOwner owner { get; set; }

        [DataMember(IsRequired = false)]
        public ContentStateDataAttributes attributes { get; set; }
    }

    [DataContract]
    public class ContentStateDataOwner
    {
        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string id { get; set; }
    }
    [DataContract]
    public class ContentStateDataAttributes
    {
        [DataMember(IsRequired = false)]
        public string rid { get; set; }

        [DataMember(IsRequired = false)]
        public string remoterUrl { get; set; }

        [DataMember(IsRequired = false)]
        public string viewerUrl { get; set; }
    }
}
