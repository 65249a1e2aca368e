/*
 * Holds an on/off flag, a service URL and a beacon proximity ID, which XmlSerializer maps to and
 * from a CCESetting element. The properties pass values straight through, so the flag neither
 * clears nor checks the two strings, and a false enableCCE can still travel with a filled URL.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("CCESetting", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class CCESetting {
        private bool enableCCEField;
        private string cceServiceUrlField;
        private string beaconProximityIDField;

        /// <summary>
        /// Written as true or false; on reading, XmlSerializer also accepts 1 or 0, and any other
        /// text makes deserialization throw.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enableCCE {
            get {
                return this.enableCCEField;
            }
            set {
                this.enableCCEField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cceServiceUrl {
            get {
                return this.cceServiceUrlField;
            }
            set {
                this.cceServiceUrlField = value;
            }
        }
        
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string beaconProximityID {
            get {
                return this.beaconProximityIDField;
            }
            set {
                this.beaconProximityIDField = value;
            }
        }
    }
}
