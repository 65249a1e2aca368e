/*
 * Holds ten values for a login: device type, serial number and model strings, a ServerType enum, a
 * server address and int port, a user name and password, and version and enterprise strings.
 * XmlSerializer maps them to unqualified child elements of a LoginInfo root. The enum travels
 * under the element name ServerType, and port is the only int, so it is always written. The class
 * performs no validation, so callers supply consistent values before serializing.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class LoginInfo {
        
        private string deviceTypeField;
        
        private string serialNumberField;
        
        private string modelField;
        
        /// <summary>
        /// Defaults to the enum's zero value until it is set or read from XML.
        /// </summary>
        private ServerType serverTypeField;
        
        private string serverAddressField;
        
        /// <summary>
        /// port is an unconstrained int. Values outside 0 to 65535 are stored and serialized
        /// without complaint, and an absent element reads back as 0.
        /// </summary>
        private int portField;
        
        private string userNameField;
        
        private string passwordField;
        
        private string versionField;
        
        private string enterpriseField;
        
        /// <summary>
        /// deviceType, serialNumber and model are opaque strings, and null ones are omitted when
        /// writing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deviceType {
            get {
                return this.deviceTypeField;
            }
            set {
                this.deviceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }
        
        /// <summary>
        /// The element name ServerType replaces the property name. Deserialization fails if the
        /// text names no member of the enum.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ServerType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ServerType serverType {
            get {
                return this.serverTypeField;
            }
            set {
                this.serverTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serverAddress {
            get {
                return this.serverAddressField;
            }
            set {
                this.serverAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        /// <summary>
        /// password is written as element text in the same way as the other strings, and a null
        /// value removes the element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <summary>
        /// version is a plain string, so no version-number format is parsed or compared here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string enterprise {
            get {
                return this.enterpriseField;
            }
            set {
                this.enterpriseField = value;
            }
        }
    }
}
