/*
 * Maps calendar options, made up of five booleans, two integers and two strings, to and from a
 * CalendarSetting element via XmlSerializer. Every property is a plain pass-through to its backing
 * field, so no range, unit or cross-field rule is enforced, and an enableCalendar of false does
 * not clear the server or address. Each child element is unqualified and is bound by the exact
 * name of its property.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [XmlRootAttribute("CalendarSetting", Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class CalendarSetting {
        private bool enableCalendarField;

        private string exchangeServerField;

        private bool restfullInterfaceField;

        private bool alertToneField;

        private bool displayPrivateMeetingField;

        /// <summary>
        /// An integer with no stated unit: a missing element reads as 0, and text that is not a
        /// valid 32-bit integer, such as 2147483648, makes deserialization throw.
        /// </summary>
        private int meetingReminderTimeField;

        /// <summary>
        /// Uses the same int parsing as meetingReminderTime, and the setter accepts zero or
        /// negative values unchanged.
        /// </summary>
        private int checkMsgIntervalField;

        /// <summary>
        /// Independent of emailAddress in this class, so both may be set together.
        /// </summary>
        private bool useADLoginCredentialsField;

        private string emailAddressField;
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enableCalendar {
            get {
                return this.enableCalendarField;
            }
            set {
                this.enableCalendarField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exchangeServer {
            get {
                return this.exchangeServerField;
            }
            set {
                this.exchangeServerField = value;
            }
        }

        /// <summary>
        /// The element name keeps the double-l spelling restfullInterface, so a document using
        /// restfulInterface would not bind and the flag would stay false.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool restfullInterface {
            get {
                return this.restfullInterfaceField;
            }
            set {
                this.restfullInterfaceField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool alertTone {
            get {
                return this.alertToneField;
            }
            set {
                this.alertToneField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool displayPrivateMeeting {
            get {
                return this.displayPrivateMeetingField;
            }
            set {
                this.displayPrivateMeetingField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int meetingReminderTime {
            get {
                return this.meetingReminderTimeField;
            }
            set {
                this.meetingReminderTimeField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int checkMsgInterval {
            get {
                return this.checkMsgIntervalField;
            }
            set {
                this.checkMsgIntervalField = value;
            }
        }

        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool useADLoginCredentials {
            get {
                return this.useADLoginCredentialsField;
            }
            set {
                this.useADLoginCredentialsField = value;
            }
        }

        /// <summary>
        /// Stored as raw text, with no address format checked.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string emailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
    }
}
