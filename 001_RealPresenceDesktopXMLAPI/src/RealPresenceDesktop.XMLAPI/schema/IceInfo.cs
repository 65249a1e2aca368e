/*
 * Holds a single reason string that XmlSerializer reads from and writes to an IceInfo root element
 * in the schema namespace.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class IceInfo {
        
        private string reasonField;
        
        /// <summary>
        /// Unqualified form puts the reason child element in no namespace, and a null reason is
        /// left out of the output entirely.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }
    }
}
