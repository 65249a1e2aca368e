/*
 * Request and response shapes for an update check. CheckUpdateRequest carries the product name and
 * current version, and the response gives the newer version plus its download link nested under
 * URL.https.
 */
namespace RealPresenceContent.Model.Orion.JsonData
{
    #region Request Object

    [System.Runtime.Serialization.DataContract]
    class CheckUpdateRequest
    {
        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string product { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = false)]
        public string version { get; set; }

        public CheckUpdateRequest(string productName, string versionNumber)
        {
            product = productName;
            version = versionNumber;
        }
    }

    #endregion

    #region Response Object

    /// <summary>
    /// OrionLoginManager.CheckUpdate reads this after parsing. Members missing from the payload
    /// stay null.
    /// </summary>
    public class CheckUpdateResponse
    {
        public string version { get; set; }

        public URL URL { get; set; }
    }

    public class URL
    {
        public string https { get; set; }
    }

    #endregion

}
