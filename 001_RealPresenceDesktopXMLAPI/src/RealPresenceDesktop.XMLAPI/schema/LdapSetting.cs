/*
 * Carries LDAP settings as eleven values that XmlSerializer maps to unqualified child elements of
 * an LDAPSetting root element, which is named after the class rather than the file. Compared with
 * LdapConfig in the same namespace, it adds enableRegistration and bVerifyCert flags, drops
 * expireTime, and names the address element serverAddress. Two enum values use the overriding
 * element names LDAPServerType and LDAPAuthenticationType. The three bools are always written
 * because none has a Specified companion.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class LDAPSetting {
        
        /// <summary>
        /// false is both the default and the value left after deserialization when the element is
        /// missing, so an absent element and an explicit false look the same.
        /// </summary>
        private bool enableRegistrationField;
        
        private LDAPServerType ldapServerTypeField;
        
        private string serverAddressField;
        
        private LDAPAuthenticationType authenticationTypeField;
        
        private string baseDNField;
        
        private string deviceDNField;
        
        private string userNameField;
        
        private string passwordField;
        
        private bool bUsingSSLField;
        
        private bool bVerifyCertField;
        
        private string defaultGroupField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enableRegistration {
            get {
                return this.enableRegistrationField;
            }
            set {
                this.enableRegistrationField = value;
            }
        }
        
        /// <summary>
        /// The ldapServerType property is written as the LDAPServerType element, with the enum
        /// member name as the element text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LDAPServerType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LDAPServerType ldapServerType {
            get {
                return this.ldapServerTypeField;
            }
            set {
                this.ldapServerTypeField = value;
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
        
        /// <summary>
        /// The property is authenticationType but the element is LDAPAuthenticationType, which
        /// matches LdapConfig so both classes use the same XML name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LDAPAuthenticationType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LDAPAuthenticationType authenticationType {
            get {
                return this.authenticationTypeField;
            }
            set {
                this.authenticationTypeField = value;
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
        /// A null password is omitted from the output, while an empty string is written as an empty
        /// element.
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
        /// bVerifyCert is independent of bUsingSSL here, and no code ties the two flags together.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool bVerifyCert {
            get {
                return this.bVerifyCertField;
            }
            set {
                this.bVerifyCertField = value;
            }
        }
        
        /// <summary>
        /// defaultGroup is a free-form string with no check against any group list.
        /// </summary>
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
