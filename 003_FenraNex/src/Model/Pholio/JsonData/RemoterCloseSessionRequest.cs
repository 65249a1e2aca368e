/*
 * Message asking the server to close a remoter session. The constructor fixes name to
 * "RemoterCloseSessionRequest" and type to "server", and wraps the given rid in the nested data
 * object.
 */
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class RemoterCloseSessionRequest
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public RemoterCloseSessionRequestData data { get; set; }


        /// <summary>
        /// rid is stored as given, including null.
        /// </summary>
        public RemoterCloseSessionRequest(string rid)
        {
            name = "RemoterCloseSessionRequest";
            type = "server";
            data = new RemoterCloseSessionRequestData();
            data.rid = rid;
        }
    }

    [DataContract]
    public class RemoterCloseSessionRequestData
    {
        [DataMember(IsRequired = false)]
        public string rid { get; set; }
    }
}
