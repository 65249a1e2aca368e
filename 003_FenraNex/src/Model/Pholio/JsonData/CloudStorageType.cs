/*
 * Pairs a provider string with its list of MIME types; when the mimeTypes key is absent the list
 * stays null rather than empty.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;



namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class CloudStorageType
    {
        [DataMember(IsRequired = false)]
        public string provider { get; set; }

        [DataMember(IsRequired = false)]
        public List<string> mimeTypes { get; set; }
    }
}
