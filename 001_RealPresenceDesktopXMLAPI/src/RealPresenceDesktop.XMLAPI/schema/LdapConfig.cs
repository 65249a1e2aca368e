/*
 * Carries an LDAP directory configuration as ten values that XmlSerializer maps to unqualified
 * child elements of an LdapConfig root: server and authentication type enums, address and DN
 * strings, credentials, an SSL flag, an expiry time and a default group. The two enum values
 * travel under the element names LDAPServerType and LDAPAuthenticationType instead of their
 * property names. The class only stores values, and no field is validated or derived.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class LdapConfig {
        
        /// <summary>
        /// Enum fields default to the enum's zero value, which is also what deserialization leaves
        /// when the element is absent.
        /// </summary>
        private LDAPServerType serverTypeField;
        
        private string serverAddressDirectoryField;
        
        private string baseDNField;
        
        private string deviceDNField;
        
        private LDAPAuthenticationType ldapAuthenticationTypeField;
        
        private string userNameField;
        
        private string passwordField;
        
        private bool bUsingSSLField;
        
        private int expireTimeField;
        
        private string defaultGroupField;
        
        /// <summary>
        /// Overriding the element name to LDAPServerType ties the XML to that name. Element text
        /// that matches no enum member name makes deserialization throw.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LDAPServerType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LDAPServerType serverType {
            get {
                return this.serverTypeField;
            }
            set {
                this.serverTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serverAddressDirectory {
            get {
                return this.serverAddressDirectoryField;
            }
            set {
                this.serverAddressDirectoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string baseDN {
            get {
                return this.baseDNField;
            }
            set {
                this.baseDNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deviceDN {
            get {
                return this.deviceDNField;
            }
            set {
                this.deviceDNField = value;
            }
        }
        
        /// <summary>
        /// Same override as serverType: the element is named LDAPAuthenticationType and holds the
        /// enum member name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LDAPAuthenticationType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LDAPAuthenticationType ldapAuthenticationType {
            get {
                return this.ldapAuthenticationTypeField;
            }
            set {
                this.ldapAuthenticationTypeField = value;
            }
        }
        
        /// <summary>
        /// String properties that are null are omitted from the serialized output, so readers see a
        /// missing element rather than an empty one.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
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
        /// The bool is always written, as true or false, because no Specified companion property
        /// exists.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool bUsingSSL {
            get {
                return this.bUsingSSLField;
            }
            set {
                this.bUsingSSLField = value;
            }
        }
        
        /// <summary>
        /// expireTime is an unconstrained int, so zero or negative values are stored and written as
        /// given.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int expireTime {
            get {
                return this.expireTimeField;
            }
            set {
                this.expireTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string defaultGroup {
            get {
                return this.defaultGroupField;
            }
            set {
                this.defaultGroupField = value;
            }
        }
    }
}
