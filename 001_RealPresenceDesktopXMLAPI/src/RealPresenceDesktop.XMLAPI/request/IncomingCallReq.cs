/*
 * Announces an incoming call as a request root element holding a Call and a TerminalInfo, both in
 * the schema namespace and both created on demand.
 */
using System.Xml.Serialization;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class IncomingCallReq {

        private Call callField;

        private TerminalInfo terminalInfoField;

        [System.Xml.Serialization.XmlElementAttribute("Call", Namespace = "http://www.dratavia.com/cmad/xml/schema")]
        public Call Call {
            get {
                // First read builds an empty Call, so this property never returns null and
                // serialization always writes a Call element.
                if ((this.callField == null)) {
                    this.callField = new Call();
                }
                return this.callField;
            }
            set {
                this.callField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TerminalInfo", Namespace = "http://www.dratavia.com/cmad/xml/schema")]
        public TerminalInfo TerminalInfo {
            get {
                // Same lazy creation as Call: an unset TerminalInfo still serializes as an empty
                // element rather than being omitted.
                if ((this.terminalInfoField == null)) {
                    this.terminalInfoField = new TerminalInfo();
                }
                return this.terminalInfoField;
            }
            set {
                this.terminalInfoField = value;
            }
        }
    }
}
