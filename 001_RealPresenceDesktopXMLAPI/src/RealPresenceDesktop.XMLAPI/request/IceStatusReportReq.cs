/*
 * Reports interactive connectivity status as a request root element: a registration id, a terminal
 * id, an IceStatus enum and an IceInfo object. Elements are mixed between unqualified children and
 * schema-namespace children, and IceInfo is created on demand so it is never null when read or
 * serialized.
 */
using System.Xml.Serialization;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class IceStatusReportReq {

        private string regIDField;

        private string terminalIDField;

        private IceStatus iceStatusField;

        private IceInfo iceInfoField;

        /// <summary>
        /// Unqualified string; a null regID is omitted, unlike IceInfo below which always appears.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string regID {
            get {
                return this.regIDField;
            }
            set {
                this.regIDField = value;
            }
        }

        /// <summary>
        /// Qualified with the schema namespace, though regID above is unqualified; the element name
        /// keeps the capital ID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.dratavia.com/cmad/xml/schema")]
        public string terminalID {
            get {
                return this.terminalIDField;
            }
            set {
                this.terminalIDField = value;
            }
        }

        /// <summary>
        /// Written as the element IceStatus, not iceStatus. Being an enum it is always emitted, and
        /// unrecognized text throws during deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IceStatus", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IceStatus iceStatus {
            get {
                return this.iceStatusField;
            }
            set {
                this.iceStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("IceInfo", Namespace = "http://www.dratavia.com/cmad/xml/schema")]
        public IceInfo IceInfo {
            get {
                // Lazily creates an empty IceInfo, so getters never return null and the serializer
                // always writes an IceInfo element, even if no status detail was set.
                if ((this.iceInfoField == null)) {
                    this.iceInfoField = new IceInfo();
                }
                return this.iceInfoField;
            }
            set {
                this.iceInfoField = value;
            }
        }
    }
}
