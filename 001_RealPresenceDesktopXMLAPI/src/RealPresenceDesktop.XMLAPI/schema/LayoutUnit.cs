/*
 * Describes one window placement as seven values that XmlSerializer maps to child elements of a
 * LayoutUnit root in the schema namespace: a nested WindowId object, a monitor number and source
 * order, and a width, height and x/y offset. The object has no behaviour of its own. Callers fill
 * it and serialize it, or deserialize it and read the properties.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    /// <summary>
    /// AnonymousType keeps the type from appearing as a named schema type, and IsNullable=false
    /// means the root is never written with xsi:nil.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class LayoutUnit {
        
        /// <summary>
        /// Holds the nested WindowId object. It stays null until set or read from XML, and a null
        /// value is left out when serialized.
        /// </summary>
        private WindowId layoutIdField;
        
        private int monitorNumField;
        
        private int srcOrderField;
        
        private int widthField;
        
        private int heightField;
        
        private int xOffsetField;
        
        private int yOffsetField;
        
        /// <summary>
        /// The element name is WindowId, not layoutId, so renaming the property leaves the XML
        /// unchanged but editing this string does not.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("WindowId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public WindowId layoutId {
            get {
                return this.layoutIdField;
            }
            set {
                this.layoutIdField = value;
            }
        }
        
        /// <summary>
        /// Int properties have no matching Specified flag, so they are always written, and an
        /// element missing on read leaves the default 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int monitorNum {
            get {
                return this.monitorNumField;
            }
            set {
                this.monitorNumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int srcOrder {
            get {
                return this.srcOrderField;
            }
            set {
                this.srcOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        /// <summary>
        /// Offsets and sizes are plain ints with no range check here, so negative values pass
        /// through unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int xOffset {
            get {
                return this.xOffsetField;
            }
            set {
                this.xOffsetField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int yOffset {
            get {
                return this.yOffsetField;
            }
            set {
                this.yOffsetField = value;
            }
        }
    }
}
