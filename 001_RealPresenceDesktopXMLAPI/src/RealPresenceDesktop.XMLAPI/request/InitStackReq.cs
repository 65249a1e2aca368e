/*
 * Request root element carrying a single RegType enum value, serialized as an unqualified child.
 */
using System.Xml.Serialization;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class InitStackReq {

        private RegType regTypeField;

        /// <summary>
        /// Written under the name RegType, not regType. Always emitted, defaulting to the enum's
        /// zero value; unknown text throws on read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RegType", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RegType regType {
            get {
                return this.regTypeField;
            }
            set {
                this.regTypeField = value;
            }
        }
    }
}
