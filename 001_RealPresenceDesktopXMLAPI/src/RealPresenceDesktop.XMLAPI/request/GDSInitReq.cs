/*
 * Wraps one GdsConfig element, qualified with the schema namespace, as the only content of a
 * request root element for XmlSerializer.
 */
using System.Xml.Serialization;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class GDSInitReq {

        private GdsConfig gdsConfigField;

        [System.Xml.Serialization.XmlElementAttribute("GdsConfig", Namespace = "http://www.dratavia.com/cmad/xml/schema")]
        public GdsConfig GdsConfig {
            get {
                // Creates an empty GdsConfig on first read, so callers never get null and
                // serialization always writes the element, even when nothing was set.
                if ((this.gdsConfigField == null)) {
                    this.gdsConfigField = new GdsConfig();
                }
                return this.gdsConfigField;
            }
            set {
                this.gdsConfigField = value;
            }
        }
    }
}
