/*
 * Request root element naming a content file and its FileType, both as unqualified child elements.
 */
using System.Xml.Serialization;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class OpenContentFileReq {

        private string fileNameField;

        private FileType typeField;

        /// <summary>
        /// Plain string passed through without path checks; a null fileName omits the element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }

        /// <summary>
        /// Written under the element name FileType, not type. Being an enum it is always emitted,
        /// and an unrecognized value fails deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FileType", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FileType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}
