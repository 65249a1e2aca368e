/*
 * Has the same shape as the input device type but binds to an AudioOutputDevice root element: a
 * name and an id, each an unqualified child element.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("AudioOutputDevice", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class AudioOutputDevice {
        /// <summary>
        /// A null field is left out when writing, so a missing name element reads back as null
        /// rather than empty.
        /// </summary>
        private string nameField;
        private string idField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
