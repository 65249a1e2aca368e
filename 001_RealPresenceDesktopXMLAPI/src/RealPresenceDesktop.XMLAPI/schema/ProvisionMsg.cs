/*
 * Pairs an integer return code with a provisionData string, serialized as unqualified elements of
 * a ProvisionMsg root.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class ProvisionMsg {
        
        /// <summary>
        /// retCode is always written, and a reply lacking the element deserializes with 0, the same
        /// as an explicit 0. provisionData is kept as one opaque string and is omitted when null.
        /// </summary>
        private int retCodeField;
        
        private string provisionDataField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int retCode {
            get {
                return this.retCodeField;
            }
            set {
                this.retCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string provisionData {
            get {
                return this.provisionDataField;
            }
            set {
                this.provisionDataField = value;
            }
        }
    }
}
