/*
 * Describes a rectangle as x, y, width and height integers, mapped by XmlSerializer to and from a
 * ContentRect element. No check keeps width or height positive, and missing elements read as 0, so
 * an empty ContentRect yields a zero-size rectangle at 0,0.
 */
using System;
using System.Xml.Serialization;
namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("ContentRect", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class ContentRect {
        /// <summary>
        /// Coordinates are ints with no unit or origin fixed here.
        /// </summary>
        private int xField;
        private int yField;
        private int widthField;
        private int heightField;

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }

        /// <summary>
        /// A negative width or height is accepted and written back as given.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
    }
}
