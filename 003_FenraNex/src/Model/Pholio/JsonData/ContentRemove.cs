/*
 * Maps a removal message whose data object carries only an rid string. Every member is optional,
 * so an absent data key leaves data null rather than an empty ContentRemoveData.
 */
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class ContentRemove
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public ContentRemoveData data { get; set; }
    }

    [DataContract]
    public class ContentRemoveData
    {
        [DataMember(IsRequired = false)]
        public string rid { get; set; }
    }
}
