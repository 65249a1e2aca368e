/*
 * A message root pairing a directory operation type with an error code, both unqualified child
 * elements handled by XmlSerializer.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class DirectoryServiceNotifyReq {
        
        private RealPresenceDesktop.XMLAPI.schema.DirectoryServiceOperationType directoryServiceOperationTypeField;
        
        private RealPresenceDesktop.XMLAPI.schema.DirectoryServiceErrorCode directoryServiceErrorCodeField;
        
        /// <summary>
        /// The element name is DirectoryServiceOperationType, which differs from the property only
        /// in the case of its first letter.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DirectoryServiceOperationType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.DirectoryServiceOperationType directoryServiceOperationType {
            get {
                return this.directoryServiceOperationTypeField;
            }
            set {
                this.directoryServiceOperationTypeField = value;
            }
        }
        
        /// <summary>
        /// Uses the same DirectoryServiceErrorCode element name as ContactsResultNotifyReq, where
        /// the property is called errCode instead, so both messages share the XML shape for the
        /// code.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DirectoryServiceErrorCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.DirectoryServiceErrorCode directoryServiceErrorCode {
            get {
                return this.directoryServiceErrorCodeField;
            }
            set {
                this.directoryServiceErrorCodeField = value;
            }
        }
    }
}
