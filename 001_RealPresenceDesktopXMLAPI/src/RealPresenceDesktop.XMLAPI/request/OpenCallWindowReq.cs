/*
 * Request root element carrying one CallWindowMode enum value, serialized unqualified.
 */
using System.Xml.Serialization;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class OpenCallWindowReq {

        private CallWindowMode callWindowModeField;

        /// <summary>
        /// Written under the name CallWindowMode. Always emitted, defaulting to the enum's zero
        /// value; text that matches no member throws during deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CallWindowMode", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CallWindowMode callWindowMode {
            get {
                return this.callWindowModeField;
            }
            set {
                this.callWindowModeField = value;
            }
        }
    }
}
