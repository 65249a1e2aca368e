/*
 * A message root with a numeric status, a calendar list carried as one string and a reason string,
 * all unqualified child elements read and written by XmlSerializer.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class CalendarListReq {
        
        private int statusCodeField;
        
        private string calendarListField;
        
        private string reasonField;
        
        /// <summary>
        /// The int status is always written and reads as 0 when it was never set or is absent from
        /// incoming XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int statusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
        
        /// <summary>
        /// The list is a single text value, so any structure inside it is for the caller to parse;
        /// XML-special characters in it are escaped on write and restored on read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string calendarList {
            get {
                return this.calendarListField;
            }
            set {
                this.calendarListField = value;
            }
        }
        
        /// <summary>
        /// A null reason is omitted from the output rather than sent as an empty element.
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
