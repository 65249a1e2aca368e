/*
 * A message root carrying a video channel parameter object and a terminal identifier, both
 * qualified in the schema namespace and mapped by XmlSerializer.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class ChannelStatusChangedReq {
        
        private RealPresenceDesktop.XMLAPI.schema.SvcVideoChannelParam svcVideoChannelParamField;
        
        private string terminalIDField;
        
        [System.Xml.Serialization.XmlElementAttribute("SvcVideoChannelParam", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.SvcVideoChannelParam SvcVideoChannelParam {
            get {
                // On first read the getter creates an empty parameter object, so it never returns
                // null. XmlSerializer reads this getter while writing, so the SvcVideoChannelParam
                // element is always written, even for a freshly built message; a null assigned
                // through the setter lasts only until the next read.
                if ((this.svcVideoChannelParamField == null)) {
                    this.svcVideoChannelParamField = new RealPresenceDesktop.XMLAPI.schema.SvcVideoChannelParam();
                }
                return this.svcVideoChannelParamField;
            }
            set {
                this.svcVideoChannelParamField = value;
            }
        }
        
        /// <summary>
        /// The element name terminalID keeps its capital D, unlike terminalId in ChangeCallModeReq,
        /// so the two cannot share a reader expecting one spelling.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalID {
            get {
                return this.terminalIDField;
            }
            set {
                this.terminalIDField = value;
            }
        }
    }
}
