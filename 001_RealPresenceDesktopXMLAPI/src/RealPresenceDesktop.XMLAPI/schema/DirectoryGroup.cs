/*
 * Pairs a group name and a group ID as unqualified children of a DirectoryGroup element for
 * XmlSerializer.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("DirectoryGroup", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class DirectoryGroup {
        /// <summary>
        /// An empty groupName element reads as an empty string, and an absent one reads as null.
        /// </summary>
        private string groupNameField;

        /// <summary>
        /// The ID is unchecked text, so two groups may share a name or an ID without any error
        /// here.
        /// </summary>
        private string groupIDField;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string groupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string groupID {
            get {
                return this.groupIDField;
            }
            set {
                this.groupIDField = value;
            }
        }
    }
}
