/*
 * Holds call preferences that XmlSerializer maps to and from a CallSetting element: per-link call
 * rates, TCP and UDP port ranges, a fixed-ports flag, a content flag and a conference ID rule.
 * Properties pass values through untouched, so the class enforces no range: a start port above its
 * end port, ports outside 1 to 65535, or a negative rate are all kept as given. Missing int
 * elements read as 0, so a range with both ends absent comes back as 0 to 0.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("CallSetting", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class CallSetting {
        private bool enableContentField;
        private int wifiCallRateField;
        private int cellularCallRateField;
        private int tcpPortStartField;
        private int tcpPortEndField;
        /// <summary>
        /// The UDP range works the same way as the TCP range and is not compared with it.
        /// </summary>
        private int udpPortStartField;
        private int udpPortEndField;
        /// <summary>
        /// Independent of the four port values, so turning it off does not clear them.
        /// </summary>
        private bool useFixedPortsField;
        /// <summary>
        /// The rule text is stored as given, and nothing here parses or applies it.
        /// </summary>
        private string conferenceIDRuleField;
        /// <summary>
        /// The element name keeps the spelling preferedCallRate with one r, so preferredCallRate in
        /// incoming XML would not bind and the value would stay 0.
        /// </summary>
        private int preferedCallRateField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enableContent {
            get {
                return this.enableContentField;
            }
            set {
                this.enableContentField = value;
            }
        }

        /// <summary>
        /// wifiCallRate and cellularCallRate are separate ints, with no ordering between them or
        /// against preferedCallRate.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int wifiCallRate {
            get {
                return this.wifiCallRateField;
            }
            set {
                this.wifiCallRateField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int cellularCallRate {
            get {
                return this.cellularCallRateField;
            }
            set {
                this.cellularCallRateField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tcpPortStart {
            get {
                return this.tcpPortStartField;
            }
            set {
                this.tcpPortStartField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int tcpPortEnd {
            get {
                return this.tcpPortEndField;
            }
            set {
                this.tcpPortEndField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int udpPortStart {
            get {
                return this.udpPortStartField;
            }
            set {
                this.udpPortStartField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int udpPortEnd {
            get {
                return this.udpPortEndField;
            }
            set {
                this.udpPortEndField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool useFixedPorts {
            get {
                return this.useFixedPortsField;
            }
            set {
                this.useFixedPortsField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conferenceIDRule {
            get {
                return this.conferenceIDRuleField;
            }
            set {
                this.conferenceIDRuleField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int preferedCallRate {
            get {
                return this.preferedCallRateField;
            }
            set {
                this.preferedCallRateField = value;
            }
        }
    }
}
