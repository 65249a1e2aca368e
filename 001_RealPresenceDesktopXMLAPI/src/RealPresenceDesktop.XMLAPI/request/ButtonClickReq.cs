/*
 * A message root naming one UI component by identifier, serialized with XmlSerializer.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class ButtonClickReq {
        
        private RealPresenceDesktop.XMLAPI.schema.ComponentId componentIdField;
        
        /// <summary>
        /// Written as an unqualified ComponentId element. If the identifier is a reference type
        /// left null, the element is left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ComponentId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.ComponentId componentId {
            get {
                return this.componentIdField;
            }
            set {
                this.componentIdField = value;
            }
        }
    }
}
