/*
 * Request root element for leaving the provisioning server, carrying a single flag.
 */
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class LogoutProvisionServerReq {

        private bool isKickedOffField;

        /// <summary>
        /// A bool, so it is always written; unset means false, and a missing element also reads
        /// back as false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isKickedOff {
            get {
                return this.isKickedOffField;
            }
            set {
                this.isKickedOffField = value;
            }
        }
    }
}
