/*
 * Carries four values that XmlSerializer maps to and from an AnswerParam element. Each property
 * only reads or writes its backing field, so no checking happens here. Child elements are
 * unqualified, which means they are written without the root's namespace.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("AnswerParam", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class AnswerParam {
        private string authTokenField;
        private string cryptoSuiteTypeField;
        private string srtpKeyField;
        private bool sutLiteEnableField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string authToken {
            get {
                return this.authTokenField;
            }
            set {
                this.authTokenField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cryptoSuiteType {
            get {
                return this.cryptoSuiteTypeField;
            }
            set {
                this.cryptoSuiteTypeField = value;
            }
        }

        /// <summary>
        /// The element name is sRTPKey with this exact case, so an incoming srtpKey element would
        /// not bind and the property would stay null.
        /// </summary>
        [XmlElement("sRTPKey", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SrtpKey {
            get {
                return this.srtpKeyField;
            }
            set {
                this.srtpKeyField = value;
            }
        }

        /// <summary>
        /// Renamed to SUTLiteEnable; if that element is absent, the property keeps false, the bool
        /// default.
        /// </summary>
        [XmlElement("SUTLiteEnable", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool SutLiteEnable {
            get {
                return this.sutLiteEnableField;
            }
            set {
                this.sutLiteEnableField = value;
            }
        }
    }
}
