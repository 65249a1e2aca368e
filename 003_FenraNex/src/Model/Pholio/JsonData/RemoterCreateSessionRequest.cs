/*
 * Message asking the server to open a remoter session for a document from a given provider. The
 * constructor fills name, type and the nested data. It leaves destination null and ts 0, so a
 * sender that needs them must set them after construction.
 */
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class RemoterCreateSessionRequest
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string destination { get; set; }

        [DataMember(IsRequired = false)]
        public RemoterCreateSessionRequestData data { get; set; }

        [DataMember(IsRequired = false)]
        public long ts { get; set; }

        /// <summary>
        /// Arguments are copied without checks, so a null provider or documentId goes out as null.
        /// </summary>
        public RemoterCreateSessionRequest(string provider, string documentId)
        {
            name = "RemoterCreateSessionRequest";
            type = "server";
            data = new RemoterCreateSessionRequestData();
            data.provider = provider;
            data.documentId = documentId;
        }
    }

    [DataContract]
    public class RemoterCreateSessionRequestData
    {
        [DataMember(IsRequired = false)]
        public string documentId { get; set; }

        [DataMember(IsRequired = false)]
        public string provider { get; set; }
    }
}
