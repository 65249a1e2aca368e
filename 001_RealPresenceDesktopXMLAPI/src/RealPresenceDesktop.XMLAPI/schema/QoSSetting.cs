/*
 * Holds four strings, a service type plus audio, video and fecc values, that XmlSerializer maps to
 * unqualified child elements of a QoSSetting root. All four are text, so any numeric marking they
 * carry is neither parsed nor range-checked here, and a null member is omitted when writing.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class QoSSetting {
        
        /// <summary>
        /// serviceType is free text, and this class enforces no list of allowed values.
        /// </summary>
        private string serviceTypeField;
        
        /// <summary>
        /// audio, video and fecc are independent strings. Setting one never changes another, and an
        /// empty string is written as an empty element.
        /// </summary>
        private string audioField;
        
        private string videoField;
        
        private string feccField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serviceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string audio {
            get {
                return this.audioField;
            }
            set {
                this.audioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string video {
            get {
                return this.videoField;
            }
            set {
                this.videoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fecc {
            get {
                return this.feccField;
            }
            set {
                this.feccField = value;
            }
        }
    }
}
