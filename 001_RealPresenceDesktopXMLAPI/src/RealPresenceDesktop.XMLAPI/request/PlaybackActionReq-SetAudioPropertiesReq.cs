/*
 * Defines the XML bodies of a set of requests that XmlSerializer writes to and reads from
 * documents in the request namespace, with one class for each root element. Each class only holds
 * data: private backing fields exposed through public read/write properties. The only logic is
 * four getters that create a default child object the first time they are read. The attributes set
 * the XML shape: the root element takes the class name, most children are unqualified elements,
 * and some have an explicit element name. terminalId, callId and the nested setting, device and
 * room-device elements are qualified in the schema namespace instead. XmlSerializer writes members
 * in declaration order and matches names exactly, so reordering properties or editing an attribute
 * string changes the XML that peers see.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Serializes to a root element named PlaybackActionReq in the request namespace. AnonymousType
    /// keeps the class out of the schema as a named type, and IsNullable=false means the root is
    /// never written as an xsi:nil element. The Serializable attribute affects runtime field
    /// serialization only, not the XML shape. The children are written as the action element first,
    /// then filePath.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class PlaybackActionReq {
        
        /// <summary>
        /// Backing store only; XmlSerializer ignores private fields and reads and writes through
        /// the public property below.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.RecordPlaybackAction actionField;
        
        private string filePathField;
        
        /// <summary>
        /// Written as the element RecordPlaybackAction, with no namespace, instead of using the
        /// property name. Renaming the property leaves the XML unchanged, but editing this string
        /// changes the element name that peers must match.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RecordPlaybackAction", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.RecordPlaybackAction action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        /// <summary>
        /// No explicit name is given, so the element is called filePath. A null value is left out
        /// of the output, and a missing element reads back as null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string filePath {
            get {
                return this.filePathField;
            }
            set {
                this.filePathField = value;
            }
        }
    }
    
    /// <summary>
    /// A request with one child. path is unqualified, so it carries no namespace even though its
    /// parent is in the request namespace. A null path produces an empty PlayWavFileReq element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class PlayWavFileReq {
        
        private string pathField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
    }
    
    /// <summary>
    /// Carries the handle as a signed 32-bit int. As a value type it is always serialized, so a
    /// request that never sets it sends 0. A document without the element also reads back as 0, so
    /// the two cases look the same after deserialization.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class PopupCameraPropertyAdvancedSettingsReq {
        
        private int windowHandleField;
        
        /// <summary>
        /// Written as decimal text. Incoming text outside the Int32 range, such as 4294967295,
        /// fails to deserialize instead of wrapping to a negative number.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int windowHandle {
            get {
                return this.windowHandleField;
            }
            set {
                this.windowHandleField = value;
            }
        }
    }
    
    /// <summary>
    /// Three unqualified string children, written in the order ip, username, password. Each one is
    /// left out when null, so a request built with only ip set produces a single child element, and
    /// the receiver sees the other two as null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class PPCIPConnectReq {
        
        private string ipField;
        
        private string usernameField;
        
        private string passwordField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ip {
            get {
                return this.ipField;
            }
            set {
                this.ipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        /// <summary>
        /// Sent as plain element text. An empty string produces an empty password element, while
        /// null produces no element at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
    
    /// <summary>
    /// Has no members, so it serializes to an empty PPCIPDisconnectReq root element, and the root
    /// name alone identifies the message.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class PPCIPDisconnectReq {
    }
    
    /// <summary>
    /// id is written under its own name. sharingtype is written as ShareType, so the property name
    /// never appears in the XML.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class PPCIPPlayReq {
        
        private string idField;
        
        private RealPresenceDesktop.XMLAPI.schema.ShareType sharingtypeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <summary>
        /// Readers of the raw XML must look for ShareType, not sharingtype. The explicit name here
        /// is the one that counts.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ShareType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.ShareType sharingtype {
            get {
                return this.sharingtypeField;
            }
            set {
                this.sharingtypeField = value;
            }
        }
    }
    
    /// <summary>
    /// Also has no members. Both this class and PPCIPDisconnectReq serialize to an empty element,
    /// so only the root name tells them apart.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class PPCIPStopReq {
    }
    
    /// <summary>
    /// Reports a status transition as oldStatus, then newStatus, then errInfo. The first two use
    /// their property names as element names, while errInfo is written as PPCIPError. The class
    /// does not check that the old and new values differ or that an error accompanies a given
    /// status.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class PPCIPStatusChangedReq {
        
        private RealPresenceDesktop.XMLAPI.schema.PPCIPStatus oldStatusField;
        
        private RealPresenceDesktop.XMLAPI.schema.PPCIPStatus newStatusField;
        
        private RealPresenceDesktop.XMLAPI.schema.PPCIPError errInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.PPCIPStatus oldStatus {
            get {
                return this.oldStatusField;
            }
            set {
                this.oldStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.PPCIPStatus newStatus {
            get {
                return this.newStatusField;
            }
            set {
                this.newStatusField = value;
            }
        }
        
        /// <summary>
        /// The element name PPCIPError differs from the property name, so code that reads the raw
        /// XML must look for PPCIPError, not errInfo.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PPCIPError", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.PPCIPError errInfo {
            get {
                return this.errInfoField;
            }
            set {
                this.errInfoField = value;
            }
        }
    }
    
    /// <summary>
    /// Three children in order: provisionEventType under the capitalized element name
    /// ProvisionEventType, then eventInfo and configuredServer as unqualified strings. Each string
    /// is dropped from the output when null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class ProvisionDeviceEventReq {
        
        private RealPresenceDesktop.XMLAPI.schema.ProvisionEventType provisionEventTypeField;
        
        private string eventInfoField;
        
        private string configuredServerField;
        
        [System.Xml.Serialization.XmlElementAttribute("ProvisionEventType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.ProvisionEventType provisionEventType {
            get {
                return this.provisionEventTypeField;
            }
            set {
                this.provisionEventTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventInfo {
            get {
                return this.eventInfoField;
            }
            set {
                this.eventInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string configuredServer {
            get {
                return this.configuredServerField;
            }
            set {
                this.configuredServerField = value;
            }
        }
    }
    
    /// <summary>
    /// Wraps one ProvisionSetting element. It is qualified in the schema namespace rather than left
    /// unqualified, matching the RealPresenceDesktop.XMLAPI.schema namespace of its type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class ProvisionResultReq {
        
        private RealPresenceDesktop.XMLAPI.schema.ProvisionSetting provisionSettingField;
        
        /// <summary>
        /// The element and property share the name ProvisionSetting, but the explicit name in the
        /// attribute is what the serializer uses.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ProvisionSetting", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.ProvisionSetting ProvisionSetting {
            get {
                // Creates an empty ProvisionSetting on the first read when none was set, so the
                // getter never returns null. XmlSerializer calls this getter while writing, so the
                // element is always emitted, as a default setting if the caller never assigned
                // one. Assigning null only lasts until the next read.
                if ((this.provisionSettingField == null)) {
                    this.provisionSettingField = new RealPresenceDesktop.XMLAPI.schema.ProvisionSetting();
                }
                return this.provisionSettingField;
            }
            set {
                this.provisionSettingField = value;
            }
        }
    }
    
    /// <summary>
    /// Elements are written in the order terminalId, RecordPlaybackAction, StreamId, filePath.
    /// terminalId is the only child qualified in the schema namespace; the other three are
    /// unqualified. A peer must therefore match each element's namespace separately.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class RecordActionReq {
        
        private string terminalIdField;
        
        private RealPresenceDesktop.XMLAPI.schema.RecordPlaybackAction actionField;
        
        private RealPresenceDesktop.XMLAPI.schema.StreamId streamIdField;
        
        private string filePathField;
        
        /// <summary>
        /// Qualified in the schema namespace and named after the property. Every terminalId in
        /// these requests uses this same pairing, so changing it here alone would make this message
        /// differ from the others.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
        
        /// <summary>
        /// Same element name and form as the action in PlaybackActionReq, so both messages carry
        /// the action in the same child shape.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RecordPlaybackAction", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.RecordPlaybackAction action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        /// <summary>
        /// The element is StreamId, capitalized, with no namespace. The property name streamId
        /// never appears in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("StreamId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.StreamId streamId {
            get {
                return this.streamIdField;
            }
            set {
                this.streamIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string filePath {
            get {
                return this.filePathField;
            }
            set {
                this.filePathField = value;
            }
        }
    }
    
    /// <summary>
    /// Reports a registration change. callType, regState and regFailReason are written under
    /// capitalized element names that differ from their property names, followed by regId under its
    /// own name. Nothing in the class ties regFailReason to regState, so any combination can be
    /// built and serialized.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class RegStateChangedReq {
        
        private RealPresenceDesktop.XMLAPI.schema.CallType callTypeField;
        
        private RealPresenceDesktop.XMLAPI.schema.RegState regStateField;
        
        private RealPresenceDesktop.XMLAPI.schema.RegFailReason regFailReasonField;
        
        private string regIdField;
        
        [System.Xml.Serialization.XmlElementAttribute("CallType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.CallType callType {
            get {
                return this.callTypeField;
            }
            set {
                this.callTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RegState", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.RegState regState {
            get {
                return this.regStateField;
            }
            set {
                this.regStateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RegFailReason", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.RegFailReason regFailReason {
            get {
                return this.regFailReasonField;
            }
            set {
                this.regFailReasonField = value;
            }
        }
        
        /// <summary>
        /// An unqualified string, left out when null. It is the last element, after RegFailReason.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string regId {
            get {
                return this.regIdField;
            }
            set {
                this.regIdField = value;
            }
        }
    }
    
    /// <summary>
    /// Pairs a schema-qualified terminalId with the cause, which is written as the element
    /// RequireConfPasswordCause. This class has no password field; SendConfPasswordReq is the
    /// request here that has one.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class RequireConfPasswordReq {
        
        private string terminalIdField;
        
        private RealPresenceDesktop.XMLAPI.schema.RequireConfPasswordCause causeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
        
        /// <summary>
        /// The explicit name RequireConfPasswordCause replaces the short property name cause in the
        /// XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RequireConfPasswordCause", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.RequireConfPasswordCause cause {
            get {
                return this.causeField;
            }
            set {
                this.causeField = value;
            }
        }
    }
    
    /// <summary>
    /// Five children in order: terminalId in the schema namespace, WindowId for the windowId
    /// property, then ssrc, width and height as unqualified ints. The three ints are always
    /// written. A request built without them reports 0 for each, for example width 0 and height 0,
    /// and a document that lacks them reads back the same way.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class ResolutionChangedReq {
        
        private string terminalIdField;
        
        private RealPresenceDesktop.XMLAPI.schema.WindowId windowIdField;
        
        private int ssrcField;
        
        private int widthField;
        
        private int heightField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
        
        /// <summary>
        /// Written as WindowId with no namespace, even though terminalId just before it is
        /// schema-qualified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("WindowId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.WindowId windowId {
            get {
                return this.windowIdField;
            }
            set {
                this.windowIdField = value;
            }
        }
        
        /// <summary>
        /// Held as a signed 32-bit int. It is written as decimal text, and incoming text above
        /// 2147483647 fails to parse instead of wrapping.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ssrc {
            get {
                return this.ssrcField;
            }
            set {
                this.ssrcField = value;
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
    }
    
    /// <summary>
    /// Both callId and terminalId are qualified in the schema namespace, unlike the unqualified
    /// children in most other requests here. callId is written first.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class ResumeCallReq {
        
        private string callIdField;
        
        private string terminalIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string callId {
            get {
                return this.callIdField;
            }
            set {
                this.callIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
    }
    
    /// <summary>
    /// Five unqualified children in the order command, username, password, calanderServerUri,
    /// checkMsgInterval. The four strings are left out when null. checkMsgInterval is an int, so it
    /// is always written and is 0 when unset.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class RetrieveCalendarReq {
        
        private string commandField;
        
        private string usernameField;
        
        private string passwordField;
        
        private string calanderServerUriField;
        
        private int checkMsgIntervalField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string command {
            get {
                return this.commandField;
            }
            set {
                this.commandField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        /// <summary>
        /// The element name is exactly calanderServerUri as spelled here. XmlSerializer matches
        /// names by exact spelling and case, so both sides must keep the same form.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string calanderServerUri {
            get {
                return this.calanderServerUriField;
            }
            set {
                this.calanderServerUriField = value;
            }
        }
        
        /// <summary>
        /// No unit is stated or enforced by the class. Any int, including 0 or a negative value,
        /// serializes as is.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int checkMsgInterval {
            get {
                return this.checkMsgIntervalField;
            }
            set {
                this.checkMsgIntervalField = value;
            }
        }
    }
    
    /// <summary>
    /// XmlElement on an array flattens it: each item becomes a sibling RoomDevice element in the
    /// schema namespace directly under the root, with no wrapping list element. A null array writes
    /// no RoomDevice elements, and item order follows the array index.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class RoomDeviceArrayUpdateReq {
        
        private RealPresenceDesktop.XMLAPI.schema.RoomDevice[] roomDeviceField;
        
        /// <summary>
        /// Using XmlElement instead of XmlArray is what removes the wrapper. Switching attributes
        /// would add an outer element and change the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RoomDevice", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.RoomDevice[] RoomDevice {
            get {
                return this.roomDeviceField;
            }
            set {
                this.roomDeviceField = value;
            }
        }
    }
    
    /// <summary>
    /// Carries a command as two unqualified strings, type then value. The class does not validate
    /// their content or restrict it to a set of values.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class RoomDeviceCommandReq {
        
        private string typeField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string value {
            get {
                return this.valueField;
            }
            set {
                // Inside the setter, the bare word value is the setter's implicit parameter, not
                // this property. Assigning through the this-qualified field stores the incoming
                // value without recursing into the property.
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// A single unqualified value string. When it is null, the root element is written empty.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class RoomDeviceDiscoverReq {
        
        private string valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// Has the same type and value shape as RoomDeviceCommandReq, but a different root element
    /// name, and that name is all that tells the two messages apart.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class RoomDeviceNotifyReq {
        
        private string typeField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <summary>
    /// Elements are written in the order terminalId (schema namespace), CallType for the callType
    /// property, then password. A null password drops the element entirely, while an empty string
    /// sends an empty password element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SendConfPasswordReq {
        
        private string terminalIdField;
        
        private RealPresenceDesktop.XMLAPI.schema.CallType callTypeField;
        
        private string passwordField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CallType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.CallType callType {
            get {
                return this.callTypeField;
            }
            set {
                this.callTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
    
    /// <summary>
    /// Elements are written in the order terminalId, isZoomContent, monitorName, windowIDs.
    /// isZoomContent is a bool, so it is always written as true or false and is false when unset.
    /// The two strings are left out when null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SendContentReq {
        
        private string terminalIdField;
        
        private bool isZoomContentField;
        
        private string monitorNameField;
        
        private string windowIDsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool isZoomContent {
            get {
                return this.isZoomContentField;
            }
            set {
                this.isZoomContentField = value;
            }
        }
        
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
        /// A single string; this class neither splits it nor checks its format.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string windowIDs {
            get {
                return this.windowIDsField;
            }
            set {
                this.windowIDsField = value;
            }
        }
    }
    
    /// <summary>
    /// Here the key is declared before terminalId, the reverse of most requests in this set.
    /// XmlSerializer follows declaration order, so DTMFKey is written first, and swapping the two
    /// properties would change the element order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SendDTMFKeyReq {
        
        private RealPresenceDesktop.XMLAPI.schema.DTMFKey dtmfKeyField;
        
        private string terminalIdField;
        
        [System.Xml.Serialization.XmlElementAttribute("DTMFKey", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.DTMFKey dtmfKey {
            get {
                return this.dtmfKeyField;
            }
            set {
                this.dtmfKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
    }
    
    /// <summary>
    /// Elements are written in the order terminalId, FECCKey, FECCAction. The two FECC properties
    /// use upper-case element names that differ from their property names.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SendFECCKeyReq {
        
        private string terminalIdField;
        
        private RealPresenceDesktop.XMLAPI.schema.FECCKey feccKeyField;
        
        private RealPresenceDesktop.XMLAPI.schema.FECCAction feccActionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FECCKey", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.FECCKey feccKey {
            get {
                return this.feccKeyField;
            }
            set {
                this.feccKeyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("FECCAction", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.FECCAction feccAction {
            get {
                return this.feccActionField;
            }
            set {
                this.feccActionField = value;
            }
        }
    }
    
    /// <summary>
    /// resolution is a single string, unlike the separate width and height ints in
    /// ResolutionChangedReq. This class does not check its format.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SendTXResolutionToUIReq {
        
        private string terminalIdField;
        
        private string resolutionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string resolution {
            get {
                return this.resolutionField;
            }
            set {
                this.resolutionField = value;
            }
        }
    }
    
    /// <summary>
    /// Holds one AudioOutputDevice element in the schema namespace. The shape is the same as
    /// SetAudioOutputReq, so only the root name separates the two messages.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetAlertAudioOutputReq {
        
        private RealPresenceDesktop.XMLAPI.schema.AudioOutputDevice audioOutputDeviceField;
        
        [System.Xml.Serialization.XmlElementAttribute("AudioOutputDevice", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.AudioOutputDevice AudioOutputDevice {
            get {
                // Creates a default AudioOutputDevice on the first read, so this getter never
                // returns null. Serializing therefore always emits the element, even when the
                // device was never set.
                if ((this.audioOutputDeviceField == null)) {
                    this.audioOutputDeviceField = new RealPresenceDesktop.XMLAPI.schema.AudioOutputDevice();
                }
                return this.audioOutputDeviceField;
            }
            set {
                this.audioOutputDeviceField = value;
            }
        }
    }
    
    /// <summary>
    /// Holds one schema-qualified AudioInputDevice element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetAudioInputReq {
        
        private RealPresenceDesktop.XMLAPI.schema.AudioInputDevice audioInputDeviceField;
        
        [System.Xml.Serialization.XmlElementAttribute("AudioInputDevice", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.AudioInputDevice AudioInputDevice {
            get {
                // Same lazy creation as the output-device getters: reading never returns null, so
                // the AudioInputDevice element is always written, as a default instance if none
                // was assigned.
                if ((this.audioInputDeviceField == null)) {
                    this.audioInputDeviceField = new RealPresenceDesktop.XMLAPI.schema.AudioInputDevice();
                }
                return this.audioInputDeviceField;
            }
            set {
                this.audioInputDeviceField = value;
            }
        }
    }
    
    /// <summary>
    /// terminalId in the schema namespace, then flag as an unqualified bool. The flag is always
    /// written, so an unset flag goes out as false.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetAudioOnlyFlagReq {
        
        private string terminalIdField;
        
        private bool flagField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool flag {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
            }
        }
    }
    
    /// <summary>
    /// Has the same member, namespace and lazy getter as SetAlertAudioOutputReq; the root element
    /// name is the only difference in the XML.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetAudioOutputReq {
        
        private RealPresenceDesktop.XMLAPI.schema.AudioOutputDevice audioOutputDeviceField;
        
        [System.Xml.Serialization.XmlElementAttribute("AudioOutputDevice", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.AudioOutputDevice AudioOutputDevice {
            get {
                // Never returns null. A request whose device was never set still serializes a
                // default AudioOutputDevice element.
                if ((this.audioOutputDeviceField == null)) {
                    this.audioOutputDeviceField = new RealPresenceDesktop.XMLAPI.schema.AudioOutputDevice();
                }
                return this.audioOutputDeviceField;
            }
            set {
                this.audioOutputDeviceField = value;
            }
        }
    }
    
    /// <summary>
    /// A single unqualified properties string. Its content is opaque to this class and is sent as
    /// text, and the serializer escapes XML special characters such as &lt; and &amp; when writing.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetAudioPropertiesReq {
        
        private string propertiesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
}
