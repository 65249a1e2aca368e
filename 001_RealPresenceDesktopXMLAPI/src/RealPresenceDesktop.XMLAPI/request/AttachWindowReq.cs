/*
 * A message root pairing a window identifier with a title string, both mapped by XmlSerializer as
 * unqualified child elements.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class AttachWindowReq {
        
        private RealPresenceDesktop.XMLAPI.schema.WindowId windowIdField;
        
        private string titleField;
        
        /// <summary>
        /// The element name is WindowId, capitalized, not the property name windowId.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("WindowId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.WindowId windowId {
            get {
                return this.windowIdField;
            }
            set {
                this.windowIdField = value;
            }
        }
        
        /// <summary>
        /// A null title is left out of the output rather than written as an empty element, because
        /// the attribute does not set IsNullable.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
    }
}
