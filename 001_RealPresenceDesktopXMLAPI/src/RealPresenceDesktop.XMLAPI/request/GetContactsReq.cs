/*
 * Request root element with four optional string criteria, group, type, pattern and id, each
 * mapped by XmlSerializer to an unqualified child element of the same name.
 */
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class GetContactsReq {

        private string groupField;

        private string typeField;

        private string patternField;

        private string idField;

        /// <summary>
        /// All four properties here follow the same rule: a null string is left out of the XML, and
        /// an element absent on input stays null, so a caller sets only the criteria it needs.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }

        /// <summary>
        /// Element name is the lowercase property name type, kept verbatim because XmlSerializer
        /// matches element names case-sensitively.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pattern {
            get {
                return this.patternField;
            }
            set {
                this.patternField = value;
            }
        }

        /// <summary>
        /// Unqualified like its siblings, so none of these four children carries the schema
        /// namespace that callId-style fields elsewhere use.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
