/*
 * Carries seven strings describing a call's network context, including gk and sip status and IP
 * pairs, mapped by XmlSerializer to and from a CallParameters element. All values are plain text:
 * nothing parses the IP fields as addresses or limits status to a fixed set. Each property just
 * stores what it is given, so a null leaves its element out of the written XML.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("CallParameters", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class CallParameters {
        private string networkField;
        /// <summary>
        /// vpn is a string, not a flag.
        /// </summary>
        private string vpnField;
        private string dialStringField;
        private string gkStatusField;
        /// <summary>
        /// Kept as a string, so an IPv6 form, a host name or an empty value all pass through
        /// unchanged.
        /// </summary>
        private string gkIPField;
        private string sipStatusField;
        private string sipIPField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string network {
            get {
                return this.networkField;
            }
            set {
                this.networkField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vpn {
            get {
                return this.vpnField;
            }
            set {
                this.vpnField = value;
            }
        }

        /// <summary>
        /// The dial string is carried verbatim, and any dialing syntax is left to whoever builds or
        /// reads it.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dialString {
            get {
                return this.dialStringField;
            }
            set {
                this.dialStringField = value;
            }
        }

        /// <summary>
        /// Status values are free text and are compared only as strings.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gkStatus {
            get {
                return this.gkStatusField;
            }
            set {
                this.gkStatusField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gkIP {
            get {
                return this.gkIPField;
            }
            set {
                this.gkIPField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sipStatus {
            get {
                return this.sipStatusField;
            }
            set {
                this.sipStatusField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sipIP {
            get {
                return this.sipIPField;
            }
            set {
                this.sipIPField = value;
            }
        }
    }
}
