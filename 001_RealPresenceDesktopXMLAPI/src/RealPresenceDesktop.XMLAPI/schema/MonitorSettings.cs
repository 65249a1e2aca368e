/*
 * Carries display settings for one monitor as seven ints and a MonitorVideoFormat value,
 * serialized as unqualified child elements of a MonitorSettings root. Every member is a value type
 * without a Specified companion, so all eight elements are always written. Any element missing on
 * read leaves 0 or the enum's zero value.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class MonitorSettings {
        
        /// <summary>
        /// monitorId is a plain int, and nothing here checks it against a list of monitors.
        /// </summary>
        private int monitorIdField;
        
        /// <summary>
        /// monitorState, screensaverMode and interlaced are ints rather than bools or enums, so any
        /// integer, not only 0 or 1, is accepted and round-trips.
        /// </summary>
        private int monitorStateField;
        
        private int screensaverModeField;
        
        private MonitorVideoFormat monitorVideoFormatField;
        
        /// <summary>
        /// outputWidth and outputHeight are not validated, so zero or negative sizes are stored and
        /// written as given.
        /// </summary>
        private int outputWidthField;
        
        private int outputHeightField;
        
        /// <summary>
        /// refreshRate carries no unit in the type, and the int is written exactly as set.
        /// </summary>
        private int refreshRateField;
        
        private int interlacedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int monitorId {
            get {
                return this.monitorIdField;
            }
            set {
                this.monitorIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int monitorState {
            get {
                return this.monitorStateField;
            }
            set {
                this.monitorStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int screensaverMode {
            get {
                return this.screensaverModeField;
            }
            set {
                this.screensaverModeField = value;
            }
        }
        
        /// <summary>
        /// The element name MonitorVideoFormat overrides the property name, and the enum is written
        /// as its member name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MonitorVideoFormat", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MonitorVideoFormat monitorVideoFormat {
            get {
                return this.monitorVideoFormatField;
            }
            set {
                this.monitorVideoFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int outputWidth {
            get {
                return this.outputWidthField;
            }
            set {
                this.outputWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int outputHeight {
            get {
                return this.outputHeightField;
            }
            set {
                this.outputHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int refreshRate {
            get {
                return this.refreshRateField;
            }
            set {
                this.refreshRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int interlaced {
            get {
                return this.interlacedField;
            }
            set {
                this.interlacedField = value;
            }
        }
    }
}
