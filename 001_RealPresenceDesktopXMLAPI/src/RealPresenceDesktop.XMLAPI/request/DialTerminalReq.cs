/*
 * A message root describing a dial: a call identifier, a target address with its address type, a
 * rate, a call type and a call mode. XmlSerializer maps each property to a child element. Only
 * callId is qualified in the schema namespace; the other five elements are unqualified.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class DialTerminalReq {
        
        private string callIdField;
        
        private string addressField;
        
        private RealPresenceDesktop.XMLAPI.schema.AddressType addressTypeField;
        
        private int rateField;
        
        private RealPresenceDesktop.XMLAPI.schema.CallType callTypeField;
        
        private RealPresenceDesktop.XMLAPI.schema.CallMode callModeField;
        
        /// <summary>
        /// A null call identifier is omitted from the output rather than written as an empty
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string callId {
            get {
                return this.callIdField;
            }
            set {
                this.callIdField = value;
            }
        }
        
        /// <summary>
        /// The address is sent as free text, and nothing in this type checks that it agrees with
        /// addressType.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        /// <summary>
        /// The XML names AddressType, CallType and CallMode are capitalized while the properties
        /// are not, so a property rename here leaves the XML names unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AddressType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.AddressType addressType {
            get {
                return this.addressTypeField;
            }
            set {
                this.addressTypeField = value;
            }
        }
        
        /// <summary>
        /// An int with no Specified companion, so rate is always written and an unset value goes
        /// out as 0; this type checks no range.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int rate {
            get {
                return this.rateField;
            }
            set {
                this.rateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CallType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.CallType callType {
            get {
                return this.callTypeField;
            }
            set {
                this.callTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CallMode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.CallMode callMode {
            get {
                return this.callModeField;
            }
            set {
                this.callModeField = value;
            }
        }
    }
}
