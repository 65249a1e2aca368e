/*
 * Describes a call as a Call element read and written by XmlSerializer, including two terminal
 * counts and an array of terminal ids. The class does not tie numTerms to the array length or cap
 * it by maxTerms, so those counts can disagree with terminalId.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("Call", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class Call {
        private string callIdField;
        /// <summary>
        /// rate is an int with no unit fixed here, and an absent element means 0.
        /// </summary>
        private int rateField;
        private bool encryptedField;
        private int maxTermsField;
        private int numTermsField;
        /// <summary>
        /// The order of the ids is kept as the sibling elements appear.
        /// </summary>
        private string[] terminalIdField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string callId {
            get {
                return this.callIdField;
            }
            set {
                this.callIdField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int rate {
            get {
                return this.rateField;
            }
            set {
                this.rateField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool encrypted {
            get {
                return this.encryptedField;
            }
            set {
                this.encryptedField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int maxTerms {
            get {
                return this.maxTermsField;
            }
            set {
                this.maxTermsField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int numTerms {
            get {
                return this.numTermsField;
            }
            set {
                this.numTermsField = value;
            }
        }

        /// <summary>
        /// With XmlElement on an array, each entry becomes its own terminalId element with no
        /// wrapping parent, so three ids give three sibling terminalId elements; a null array
        /// writes none.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
    }
}
