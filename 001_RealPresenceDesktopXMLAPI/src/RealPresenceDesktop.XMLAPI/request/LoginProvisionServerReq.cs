/*
 * Request root element holding one LoginInfo object in the schema namespace, created on demand so
 * it is never null.
 */
using System.Xml.Serialization;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class LoginProvisionServerReq {

        private LoginInfo loginInfoField;

        [System.Xml.Serialization.XmlElementAttribute("LoginInfo", Namespace = "http://www.dratavia.com/cmad/xml/schema")]
        public LoginInfo LoginInfo {
            get {
                // An unset LoginInfo is replaced by an empty one on first read, so the serializer
                // always writes a LoginInfo element rather than omitting it.
                if ((this.loginInfoField == null)) {
                    this.loginInfoField = new LoginInfo();
                }
                return this.loginInfoField;
            }
            set {
                this.loginInfoField = value;
            }
        }
    }
}
