/*
 * A message root naming a terminal and giving a boolean enable flag, mapped by XmlSerializer as
 * unqualified child elements.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class EnterVoiceModeReq {
        
        private string strTerminalIdField;
        
        private bool bEnableField;
        
        /// <summary>
        /// No explicit element name is given, so the XML names keep the str and b prefixes of the
        /// properties, and renaming a property changes the XML element too.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string strTerminalId {
            get {
                return this.strTerminalIdField;
            }
            set {
                this.strTerminalIdField = value;
            }
        }
        
        /// <summary>
        /// Always written; an unset or missing value is false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool bEnable {
            get {
                return this.bEnableField;
            }
            set {
                this.bEnableField = value;
            }
        }
    }
}
