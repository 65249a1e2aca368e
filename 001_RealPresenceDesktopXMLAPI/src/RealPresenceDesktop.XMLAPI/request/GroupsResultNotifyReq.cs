/*
 * Carries the outcome of a directory group lookup as a request root element: an error code enum
 * plus a flat list of DirectoryGroup elements from the schema namespace.
 */
using System.Xml.Serialization;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceDesktop.XMLAPI.request
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.dratavia.com/cmad/xml/request", IsNullable = false)]
    public class GroupsResultNotifyReq {

        private DirectoryServiceErrorCode errCodeField;

        private RealPresenceDesktop.XMLAPI.schema.DirectoryGroup[] directoryGroupField;

        /// <summary>
        /// Written under the element name DirectoryServiceErrorCode rather than errCode. As an enum
        /// it is always emitted, defaulting to the enum's zero value, and text matching no member
        /// makes deserialization throw.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DirectoryServiceErrorCode", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DirectoryServiceErrorCode errCode {
            get {
                return this.errCodeField;
            }
            set {
                this.errCodeField = value;
            }
        }

        /// <summary>
        /// Flat array: each group becomes its own DirectoryGroup element directly under the root,
        /// with no wrapper element; a null array writes no groups.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DirectoryGroup", Namespace = "http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.DirectoryGroup[] DirectoryGroup {
            get {
                return this.directoryGroupField;
            }
            set {
                this.directoryGroupField = value;
            }
        }
    }
}
