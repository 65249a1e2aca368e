/*
 * A message root reporting an error code, a pattern string and zero or more directory contact
 * entries, serialized by XmlSerializer.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class ContactsResultNotifyReq {
        
        private RealPresenceDesktop.XMLAPI.schema.DirectoryServiceErrorCode errCodeField;
        
        private string patternField;
        
        private RealPresenceDesktop.XMLAPI.schema.DirectoryContact[] directoryContactField;
        
        /// <summary>
        /// The property errCode maps to the DirectoryServiceErrorCode element, so the names in code
        /// and in XML differ.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DirectoryServiceErrorCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.DirectoryServiceErrorCode errCode {
            get {
                return this.errCodeField;
            }
            set {
                this.errCodeField = value;
            }
        }
        
        /// <summary>
        /// Unqualified, unlike the contact entries that follow, which sit in the schema namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pattern {
            get {
                return this.patternField;
            }
            set {
                this.patternField = value;
            }
        }
        
        /// <summary>
        /// Each contact becomes its own DirectoryContact element directly under the root, with no
        /// wrapper. A null array writes none, so code reading this property should not assume it is
        /// non-null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DirectoryContact", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.DirectoryContact[] DirectoryContact {
            get {
                return this.directoryContactField;
            }
            set {
                this.directoryContactField = value;
            }
        }
    }
}
