/*
 * A message root that sets a speaker of a given type on or off, with a duration and an early-media
 * flag. XmlSerializer maps all of these as unqualified child elements.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class EnableSpeakerReq {
        
        private RealPresenceDesktop.XMLAPI.schema.SpeakerType speakerTypeField;
        
        private bool enableField;
        
        private int durationField;
        
        private bool isEarlyMediaField;
        
        /// <summary>
        /// The element name is SpeakerType, capitalized unlike the property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SpeakerType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.SpeakerType speakerType {
            get {
                return this.speakerTypeField;
            }
            set {
                this.speakerTypeField = value;
            }
        }
        
        /// <summary>
        /// Both bools and the int are value types with no Specified companion, so all three
        /// elements are always written. An unset message therefore sends enable false, duration 0
        /// and isEarlyMedia false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
        
        /// <summary>
        /// No units or range are given or checked here, and 0 is also what a missing element reads
        /// back as.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isEarlyMedia {
            get {
                return this.isEarlyMediaField;
            }
            set {
                this.isEarlyMediaField = value;
            }
        }
    }
}
