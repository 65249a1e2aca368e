/*
 * Holds one file or folder entry read through a data contract, with the lowercase property names
 * used as the JSON keys. Every member is optional, so absent keys leave strings null, isfolder
 * false and size 0.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;



namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class CloudFileObject
    {
        [DataMember(IsRequired = false)]
        public string id { get; set; }

        [DataMember(IsRequired = false)]
        public string name{ get; set; }

        /// <summary>
        /// The timestamps stay as raw strings and are not parsed into dates here.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string ctime{ get; set; }

        [DataMember(IsRequired = false)]
        public string utime{ get; set; }

        [DataMember(IsRequired = false)]
        public string provider{ get; set; }

        [DataMember(IsRequired = false)]
        public bool isfolder{ get; set; }

        [DataMember(IsRequired = false)]
        public long size{ get; set; }
    }
}
