/*
 * Request root element carrying the current monitors as a flat list of Monitor elements in the
 * schema namespace.
 */
using System.Xml.Serialization;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class OnMonitorInputsChangedReq {

        private RealPresenceDesktop.XMLAPI.schema.Monitor[] monitorField;

        /// <summary>
        /// Each array item is written as its own Monitor element directly under the root, with no
        /// wrapper element; a null array writes no monitors.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Monitor", Namespace = "http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.Monitor[] Monitor {
            get {
                return this.monitorField;
            }
            set {
                this.monitorField = value;
            }
        }
    }
}
