/*
 * Describes CDR settings as an XmlSerializer-mapped CDRSetting element: an enable flag, server
 * name and address, a transport string, a flag for AD login credentials, and a user name with
 * password. No member depends on another in code, so the credentials and the useADLoginCredentials
 * flag can both be set at once, and nothing here reconciles them. Several properties use C# casing
 * but keep lower-case element names.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("CDRSetting", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class CDRSetting {
        
        /// <summary>
        /// Defaults to false when the enableCDR element is absent.
        /// </summary>
        private bool enableCDRField;

        private string cdrServerField;

        private string cdrServerAddressField;

        private string transportField;

        private bool useADLoginCredentialsField;

        private string cdrUserNameField;

        private string cdrPasswordField;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enableCDR {
            get {
                return this.enableCDRField;
            }
            set {
                this.enableCDRField = value;
            }
        }

        /// <summary>
        /// Property CdrServer maps to element cdrServer, and the XML name, not the C# name, is what
        /// a document must match.
        /// </summary>
        [XmlElement("cdrServer", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CdrServer {
            get {
                return this.cdrServerField;
            }
            set {
                this.cdrServerField = value;
            }
        }

        [XmlElement("cdrServerAddress", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CdrServerAddress {
            get {
                return this.cdrServerAddressField;
            }
            set {
                this.cdrServerAddressField = value;
            }
        }

        /// <summary>
        /// Transport is free text, and no enumeration limits which values are accepted.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string transport {
            get {
                return this.transportField;
            }
            set {
                this.transportField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool useADLoginCredentials {
            get {
                return this.useADLoginCredentialsField;
            }
            set {
                this.useADLoginCredentialsField = value;
            }
        }

        [XmlElement("cdrUserName", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CdrUserName {
            get {
                return this.cdrUserNameField;
            }
            set {
                this.cdrUserNameField = value;
            }
        }

        /// <summary>
        /// The password is stored and written exactly as set, as the text of a cdrPassword element.
        /// </summary>
        [XmlElement("cdrPassword", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CdrPassword {
            get {
                return this.cdrPasswordField;
            }
            set {
                this.cdrPasswordField = value;
            }
        }
    }
}
