/*
 * Request root element for a login, bundling addressing strings, an integer port and three integer
 * call rates. Every child is unqualified. Strings left null are dropped from the XML, while the
 * four int fields are always written, falling back to 0 when unset or absent on input.
 */
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class LoginReq {

        private string gatekeeperIpField;

        private int gatekeeperPortField;

        private string e164NumberField;

        private string h323AliasField;

        private string displayNameField;

        private string srcIPAddressField;

        private int currentCallRateField;

        private int inboundCallRateField;

        private int outboundCallRateField;

        /// <summary>
        /// Kept as plain text with no address parsing; a null value omits the element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gatekeeperIp {
            get {
                return this.gatekeeperIpField;
            }
            set {
                this.gatekeeperIpField = value;
            }
        }

        /// <summary>
        /// An int, so it is always serialized; an unset port goes out as 0 and any int value is
        /// stored as given.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int gatekeeperPort {
            get {
                return this.gatekeeperPortField;
            }
            set {
                this.gatekeeperPortField = value;
            }
        }

        /// <summary>
        /// The element name stays exactly e164Number; like the other strings here, null means no
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string e164Number {
            get {
                return this.e164NumberField;
            }
            set {
                this.e164NumberField = value;
            }
        }

        /// <summary>
        /// Stored as an unparsed string; the element name h323Alias matches the property casing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string h323Alias {
            get {
                return this.h323AliasField;
            }
            set {
                this.h323AliasField = value;
            }
        }

        /// <summary>
        /// Free text written as given; a null displayName drops the element from the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }

        /// <summary>
        /// Plain string written as the unqualified element srcIPAddress, omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string srcIPAddress {
            get {
                return this.srcIPAddressField;
            }
            set {
                this.srcIPAddressField = value;
            }
        }

        /// <summary>
        /// The three call rate fields share one rule: each is an int that is always written, so a
        /// rate the caller never set is sent as 0, not left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int currentCallRate {
            get {
                return this.currentCallRateField;
            }
            set {
                this.currentCallRateField = value;
            }
        }

        /// <summary>
        /// Independent of currentCallRate; nothing here ties the three rates together or checks
        /// their values.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int inboundCallRate {
            get {
                return this.inboundCallRateField;
            }
            set {
                this.inboundCallRateField = value;
            }
        }

        /// <summary>
        /// Same always-written int behaviour as the other rates; a missing element deserializes as
        /// 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int outboundCallRate {
            get {
                return this.outboundCallRateField;
            }
            set {
                this.outboundCallRateField = value;
            }
        }
    }
}
