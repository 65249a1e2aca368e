/*
 * Maps H.323 options, three booleans, four integers and three strings, to and from an H323Setting
 * element via XmlSerializer. Properties are plain pass-throughs, so enableRegistration can be true
 * while gkAddress is null and enableCall is false, since no member checks another. Port and rate
 * ints take any value, and each reads as 0 when its element is missing.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("H323Setting", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class H323Setting {
        private bool enableCallField;

        private bool enableRegistrationField;

        /// <summary>
        /// Address text only: there is no parsing, and null leaves the gkAddress element out when
        /// written.
        /// </summary>
        private string gkAddressField;

        /// <summary>
        /// The UDP and TCP listening ports are separate ints, and nothing keeps them in 1 to 65535
        /// or stops them being equal.
        /// </summary>
        private int h323ClientListeningUDPPortField;

        private int h323ClientListeningTCPPortField;

        private string h323NameField;

        /// <summary>
        /// h323Extension is a string, so leading zeros survive, which an int field would drop.
        /// </summary>
        private string h323ExtensionField;

        /// <summary>
        /// The element name is h460FireWallTraversal with a capital W in Wall, so
        /// h460FirewallTraversal would not bind and the flag would read false.
        /// </summary>
        private bool h460FireWallTraversalField;

        /// <summary>
        /// Rates are ints with no unit fixed here, so text like 512k would make deserialization
        /// throw.
        /// </summary>
        private int inboundCallRateField;

        /// <summary>
        /// The element name outBoundCallRate capitalizes B while inboundCallRate does not, and
        /// since XML matching is case-sensitive, each spelling must be used exactly.
        /// </summary>
        private int outBoundCallRateField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enableCall {
            get {
                return this.enableCallField;
            }
            set {
                this.enableCallField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enableRegistration {
            get {
                return this.enableRegistrationField;
            }
            set {
                this.enableRegistrationField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gkAddress {
            get {
                return this.gkAddressField;
            }
            set {
                this.gkAddressField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int h323ClientListeningUDPPort {
            get {
                return this.h323ClientListeningUDPPortField;
            }
            set {
                this.h323ClientListeningUDPPortField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int h323ClientListeningTCPPort {
            get {
                return this.h323ClientListeningTCPPortField;
            }
            set {
                this.h323ClientListeningTCPPortField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h323Name {
            get {
                return this.h323NameField;
            }
            set {
                this.h323NameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h323Extension {
            get {
                return this.h323ExtensionField;
            }
            set {
                this.h323ExtensionField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool h460FireWallTraversal {
            get {
                return this.h460FireWallTraversalField;
            }
            set {
                this.h460FireWallTraversalField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int inboundCallRate {
            get {
                return this.inboundCallRateField;
            }
            set {
                this.inboundCallRateField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int outBoundCallRate {
            get {
                return this.outBoundCallRateField;
            }
            set {
                this.outBoundCallRateField = value;
            }
        }
    }
}
