/*
 * Represents one device entry as eight string values that XmlSerializer maps to unqualified child
 * elements of an LdapDevice root in the schema namespace. All members are strings, so nothing is
 * parsed or checked here. Any null member is omitted when the object is serialized, and an empty
 * string is written as an empty element.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class LdapDevice {
        
        private string resourceNameField;
        
        private string commonUniqueIdField;
        
        /// <summary>
        /// ipAddr is kept as text and no address format is enforced, so whatever string the XML
        /// holds is accepted.
        /// </summary>
        private string ipAddrField;
        
        private string e164ExtField;
        
        private string h323AliasField;
        
        private string h323URLField;
        
        private string sipURLField;
        
        private string deviceModelField;
        
        /// <summary>
        /// Each property maps to an element with its own name and no namespace prefix, because the
        /// form is Unqualified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string resourceName {
            get {
                return this.resourceNameField;
            }
            set {
                this.resourceNameField = value;
            }
        }
        
        /// <summary>
        /// commonUniqueId is only a string here, and nothing in this class checks that it is
        /// unique.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commonUniqueId {
            get {
                return this.commonUniqueIdField;
            }
            set {
                this.commonUniqueIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ipAddr {
            get {
                return this.ipAddrField;
            }
            set {
                this.ipAddrField = value;
            }
        }
        
        /// <summary>
        /// e164Ext is kept as a string, so leading zeros or symbols in the element text survive a
        /// round trip.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string e164Ext {
            get {
                return this.e164ExtField;
            }
            set {
                this.e164ExtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h323Alias {
            get {
                return this.h323AliasField;
            }
            set {
                this.h323AliasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h323URL {
            get {
                return this.h323URLField;
            }
            set {
                this.h323URLField = value;
            }
        }
        
        /// <summary>
        /// sipURL and h323URL are not parsed as URIs, so malformed values are stored and written as
        /// they are.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sipURL {
            get {
                return this.sipURLField;
            }
            set {
                this.sipURLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deviceModel {
            get {
                return this.deviceModelField;
            }
            set {
                this.deviceModelField = value;
            }
        }
    }
}
