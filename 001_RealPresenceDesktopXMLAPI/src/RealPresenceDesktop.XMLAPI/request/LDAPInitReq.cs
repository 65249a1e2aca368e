/*
 * Wraps one LdapConfig element, qualified with the schema namespace, as the sole content of a
 * request root element.
 */
using System.Xml.Serialization;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class LDAPInitReq {

        private LdapConfig ldapConfigField;

        [System.Xml.Serialization.XmlElementAttribute("LdapConfig", Namespace = "http://www.dratavia.com/cmad/xml/schema")]
        public LdapConfig LdapConfig {
            get {
                // Creates an empty LdapConfig on first access, so reads never see null and
                // serialization always emits the element, even with nothing configured.
                if ((this.ldapConfigField == null)) {
                    this.ldapConfigField = new LdapConfig();
                }
                return this.ldapConfigField;
            }
            set {
                this.ldapConfigField = value;
            }
        }
    }
}
