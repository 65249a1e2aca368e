/*
 * Holds a server address and port, a password, local host details, several identity strings and a
 * maxSpeed integer, mapped by XmlSerializer to and from a GdsConfig element. Each property only
 * stores what it is given, so the port is not limited to 1 to 65535, the addresses are not parsed,
 * and maxSpeed may be zero or negative. Missing int elements read as 0, so a config with no port
 * element has port 0.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("GdsConfig", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class GdsConfig {
        /// <summary>
        /// serverAddr and localAddr are free text, so a host name and an IP literal are stored
        /// alike.
        /// </summary>
        private string serverAddrField;
        /// <summary>
        /// port is an int in XML, so text such as 12ab or a value above 2147483647 makes
        /// deserialization throw rather than clamp.
        /// </summary>
        private int portField;
        /// <summary>
        /// Written as the password element's text exactly as set, and this class adds no encoding.
        /// </summary>
        private string passwordField;
        /// <summary>
        /// hostName is not compared with localAddr, so the two may disagree.
        /// </summary>
        private string hostNameField;
        private string localAddrField;
        /// <summary>
        /// sn is a string, so leading zeros and letters survive a round trip.
        /// </summary>
        private string snField;
        private string modelField;
        /// <summary>
        /// h323Alias and e164Ext are independent strings, and neither is derived from displayName
        /// or hostName.
        /// </summary>
        private string h323AliasField;
        private string displayNameField;
        private string e164ExtField;
        /// <summary>
        /// maxSpeed has no unit fixed here, and an absent element reads as 0.
        /// </summary>
        private int maxSpeedField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serverAddr {
            get {
                return this.serverAddrField;
            }
            set {
                this.serverAddrField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hostName {
            get {
                return this.hostNameField;
            }
            set {
                this.hostNameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string localAddr {
            get {
                return this.localAddrField;
            }
            set {
                this.localAddrField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sn {
            get {
                return this.snField;
            }
            set {
                this.snField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h323Alias {
            get {
                return this.h323AliasField;
            }
            set {
                this.h323AliasField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string e164Ext {
            get {
                return this.e164ExtField;
            }
            set {
                this.e164ExtField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int maxSpeed {
            get {
                return this.maxSpeedField;
            }
            set {
                this.maxSpeedField = value;
            }
        }
    }
}
