/*
 * Names a monitor and its position, which map to the unqualified monitorName and PositionType
 * elements of a Monitor root.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class Monitor {
        
        private string monitorNameField;
        
        private PositionType positionTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string monitorName {
            get {
                return this.monitorNameField;
            }
            set {
                this.monitorNameField = value;
            }
        }
        
        /// <summary>
        /// The position enum is written under the element name PositionType as its member name. An
        /// unrecognised name makes deserialization throw, and an absent element leaves the enum's
        /// zero value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PositionType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PositionType positionType {
            get {
                return this.positionTypeField;
            }
            set {
                this.positionTypeField = value;
            }
        }
    }
}
