/*
 * Declares the XML message bodies for the request namespace. Each class is a plain property bag
 * that XmlSerializer writes as, or reads from, a root element named after the class. No class here
 * sends, validates or acts on anything: callers fill the properties before serializing or read
 * them after deserializing. Child elements fall into two groups, those qualified with the shared
 * schema namespace and those marked Unqualified, which carry no namespace, so moving a property
 * between the groups changes the XML a peer must accept. TerminalStatusChangedReq is the only
 * class with logic: it creates its nested objects lazily and carries its enum through a string
 * property.
 */
using System;
using System.Xml.Serialization;
namespace RealPresenceDesktop.XMLAPI.request  {
	
	/// <summary>
	/// The root element takes the class name in the request namespace, so renaming the class
	/// renames the message on the wire. XmlSerializer also needs the implicit parameterless
	/// constructor, so adding a constructor with parameters means declaring an empty one too.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class StopAudioStreamCallbackReq {
	
		private string terminalIDField;
	
		/// <summary>
		/// terminalID is qualified with the schema namespace. StopContentReq below spells the
		/// element terminalId with a lower-case d, and XML names are case-sensitive, so the two
		/// spellings are not interchangeable.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
		public string terminalID {
			get {
				return this.terminalIDField;
			}
			set {
				this.terminalIDField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class StopContentReq {
	
		private string terminalIdField;
	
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
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class SUTLiteMessageNotifyReq {
	
		private schema.SUTLiteMessageType typeField;
	
		private string sutLiteIdField;
	
		private string placeIdField;
	
		private string messageField;
	
		/// <summary>
		/// The property is named type, but the element is SUTLiteMessageType with no namespace. The
		/// enum is written as its member name, and an undefined enum value or an unknown name in
		/// incoming XML makes serialization fail.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("SUTLiteMessageType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public schema.SUTLiteMessageType type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
	
		/// <summary>
		/// The explicit element name SUTLiteId in the schema namespace keeps the PascalCase
		/// property name out of the XML, so this property can be renamed without changing the wire
		/// format.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("SUTLiteId", Namespace="http://www.dratavia.com/cmad/xml/schema")]
		public string SutLiteId {
			get {
				return this.sutLiteIdField;
			}
			set {
				this.sutLiteIdField = value;
			}
		}
		/// <summary>
		/// placeId and message are unqualified strings; when either is null its element is left out
		/// entirely rather than written empty.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string placeId {
			get {
				return this.placeIdField;
			}
			set {
				this.placeIdField = value;
			}
		}
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string message {
			get {
				return this.messageField;
			}
			set {
				this.messageField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class SUTLiteRejectCallReq {
	
		private string sutLiteIdField;
	
		private string destUriField;
	
		/// <summary>
		/// Uses the same SUTLiteId name and namespace as SUTLiteMessageNotifyReq, so both messages
		/// share one element definition for the id.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("SUTLiteId", Namespace="http://www.dratavia.com/cmad/xml/schema")]
		public string SutLiteId {
			get {
				return this.sutLiteIdField;
			}
			set {
				this.sutLiteIdField = value;
			}
		}
	
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string destUri {
			get {
				return this.destUriField;
			}
			set {
				this.destUriField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class SystemMuteStatusChangedReq {
	
		private schema.SystemMuteDevice systemMuteDeviceField;
	
		private bool mutedField;
	
		/// <summary>
		/// The element is named SystemMuteDevice, not after the property, and it carries no
		/// namespace.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("SystemMuteDevice", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public schema.SystemMuteDevice systemMuteDevice {
			get {
				return this.systemMuteDeviceField;
			}
			set {
				this.systemMuteDeviceField = value;
			}
		}
	
		/// <summary>
		/// A bool with no matching Specified member, so it is always written as true or false, even
		/// when the caller never set it.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public bool muted {
			get {
				return this.mutedField;
			}
			set {
				this.mutedField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class TalkingIndicateReq {
	
		private string terminalIDField;
	
		private int isTalkingField;
	
		private int ssrcField;
	
		[System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
		public string terminalID {
			get {
				return this.terminalIDField;
			}
			set {
				this.terminalIDField = value;
			}
		}
	
		/// <summary>
		/// isTalking is an int rather than a bool, so it travels as a number, and this class places
		/// no range on it.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int isTalking {
			get {
				return this.isTalkingField;
			}
			set {
				this.isTalkingField = value;
			}
		}
	
		/// <summary>
		/// Incoming text outside the Int32 range makes deserialization fail instead of wrapping.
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
	}
	
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class UI2CCReq {
	
		private string reqField;
	
		/// <summary>
		/// req is one opaque string, so any markup placed in it is escaped as text, not nested as
		/// XML elements.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string req {
			get {
				return this.reqField;
			}
			set {
				this.reqField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class UI2MPReq {
	
		private string reqField;
	
		/// <summary>
		/// Has the same shape as UI2CCReq; the two messages differ only in their root element name.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string req {
			get {
				return this.reqField;
			}
			set {
				this.reqField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class UpgradeCallModeReq {
	
		private string callIdField;
	
		private string terminalIdField;
	
		private schema.CallMode callModeField;
	
		/// <summary>
		/// This message mixes namespaces: callId and terminalId are qualified with the schema
		/// namespace, while CallMode below is unqualified, and a peer must match each one exactly.
		/// </summary>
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
	
		[System.Xml.Serialization.XmlElementAttribute("CallMode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public schema.CallMode callMode {
			get {
				return this.callModeField;
			}
			set {
				this.callModeField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class VideoRenderInfoChangedReq {
	
		private int pSurfaceField;
	
		private int frameReadyEventField;
	
		private int lockObjectField;
	
		private schema.WindowId windowIdField;
	
		private int ssrcField;
	
		private string terminalIdField;
	
		/// <summary>
		/// pSurface, frameReadyEvent and lockObject are plain 32-bit ints. This class gives them no
		/// meaning beyond the number, and each is always written, as 0 if never set.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int pSurface {
			get {
				return this.pSurfaceField;
			}
			set {
				this.pSurfaceField = value;
			}
		}
	
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int frameReadyEvent {
			get {
				return this.frameReadyEventField;
			}
			set {
				this.frameReadyEventField = value;
			}
		}
	
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int lockObject {
			get {
				return this.lockObjectField;
			}
			set {
				this.lockObjectField = value;
			}
		}
	
		/// <summary>
		/// The enum is written under the element name WindowId, not the property name.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("WindowId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public schema.WindowId windowId {
			get {
				return this.windowIdField;
			}
			set {
				this.windowIdField = value;
			}
		}
	
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int ssrc {
			get {
				return this.ssrcField;
			}
			set {
				this.ssrcField = value;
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
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class SVCRefreshActiveSpeakerReq {
	
		private int ssrcField;
	
		private bool isActiveField;
	
		private string terminalIDField;
	
		/// <summary>
		/// ssrc and isActive are value types, so both are always written; terminalID uses the
		/// capital-ID spelling in the schema namespace.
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
		public bool isActive {
			get {
				return this.isActiveField;
			}
			set {
				this.isActiveField = value;
			}
		}
	
		[System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
		public string terminalID {
			get {
				return this.terminalIDField;
			}
			set {
				this.terminalIDField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class SVCRefreshLayoutReq {
	
		private schema.SvcLayoutModeType layoutModeField;
	
		private int chanNumField;
	
		private int speakerSSRCField;
	
		private schema.SvcVideoChannelParam[] svcVideoChannelParamField;
	
		private string terminalIdField;
	
		[System.Xml.Serialization.XmlElementAttribute("SvcLayoutModeType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public schema.SvcLayoutModeType layoutMode {
			get {
				return this.layoutModeField;
			}
			set {
				this.layoutModeField = value;
			}
		}
	
		/// <summary>
		/// chanNum is set independently of the SvcVideoChannelParam array, and this class does not
		/// derive either value from the other, so callers set both.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int chanNum {
			get {
				return this.chanNumField;
			}
			set {
				this.chanNumField = value;
			}
		}
	
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int speakerSSRC {
			get {
				return this.speakerSSRCField;
			}
			set {
				this.speakerSSRCField = value;
			}
		}
	
		/// <summary>
		/// XmlElement on an array writes one SvcVideoChannelParam element per item directly under
		/// the root, with no wrapper element. For example, three items give three sibling elements,
		/// and a null array writes none.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("SvcVideoChannelParam", Namespace="http://www.dratavia.com/cmad/xml/schema")]
		public schema.SvcVideoChannelParam[] SvcVideoChannelParam {
			get {
				return this.svcVideoChannelParamField;
			}
			set {
				this.svcVideoChannelParamField = value;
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
	
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class SystemDisplaySettingChangedReq {
	
		private int widthField;
	
		private int heightField;
	
		/// <summary>
		/// width and height pass through unchecked, so zero or negative values are serialized as
		/// given.
		/// </summary>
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
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class TerminalStatusChangedReq {
	
		private schema.Call callField;
	
		private schema.TerminalInfo terminalInfoField;
	
		private schema.TerminalStatus terminalStatusField;
	
		private schema.DisconnectCause disconnectCauseField;
	
		[System.Xml.Serialization.XmlElementAttribute("Call", Namespace="http://www.dratavia.com/cmad/xml/schema")]
		public schema.Call Call {
			get {
				// The getter creates an empty Call on first read, so it never returns null.
				// Because XmlSerializer reads this property while writing, a Call element is
				// always emitted, empty if the caller set nothing, and an assigned null lasts only
				// until the next read.
				if ((this.callField == null)) {
					this.callField = new schema.Call();
				}
				return this.callField;
			}
			set {
				this.callField = value;
			}
		}
	
		[System.Xml.Serialization.XmlElementAttribute("TerminalInfo", Namespace="http://www.dratavia.com/cmad/xml/schema")]
		public schema.TerminalInfo TerminalInfo {
			get {
				// Follows the same lazy pattern as Call, so a TerminalInfo element is always
				// written.
				if ((this.terminalInfoField == null)) {
					this.terminalInfoField = new schema.TerminalInfo();
				}
				return this.terminalInfoField;
			}
			set {
				this.terminalInfoField = value;
			}
		}
	
		[System.Xml.Serialization.XmlElementAttribute("TerminalStatus", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public schema.TerminalStatus terminalStatus {
			get {
				return this.terminalStatusField;
			}
			set {
				this.terminalStatusField = value;
			}
		}
	
		/// <summary>
		/// The serializer skips this property; the wire value goes through disconnectCauseString,
		/// and both properties share disconnectCauseField.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public schema.DisconnectCause disconnectCause {
			get {
				return this.disconnectCauseField;
			}
			set {
				this.disconnectCauseField = value;
			}
		}
	
		[System.Xml.Serialization.XmlElementAttribute("DisconnectCause", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string disconnectCauseString {
			get {
				// ToString yields the member name, so ABORTED becomes "ABORTED"; an undefined
				// numeric value comes out as digits.
				return this.disconnectCauseField.ToString();
			}
			set {
				// Null or empty text maps to ABORTED instead of failing. If the element is absent,
				// this setter is never called and the field keeps the enum's default value.
				if (String.IsNullOrEmpty(value)) {
					disconnectCause = schema.DisconnectCause.ABORTED;
					return;
				}
				// Enum.Parse is case-sensitive and throws ArgumentException for an unknown name,
				// which surfaces as a deserialization failure. A numeric string is accepted even
				// when no member matches it.
				disconnectCause = ((schema.DisconnectCause)(Enum.Parse(typeof(schema.DisconnectCause), value)));
			}
		}
	}
	
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class TrialNotificationReq {
	
		private int daysField;
	
		/// <summary>
		/// days is always written, as 0 if never set, and this class places no range on it.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int days {
			get {
				return this.daysField;
			}
			set {
				this.daysField = value;
			}
		}
	}

    /// <summary>
    /// Has no members, so it serializes to an empty root element and only its name identifies the
    /// message.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class UninitializeReq {
	}
	
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class UninitStackReq {
	
		private schema.RegType regTypeField;
	
		/// <summary>
		/// The enum is written under the element name RegType with no namespace.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("RegType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public schema.RegType regType {
			get {
				return this.regTypeField;
			}
			set {
				this.regTypeField = value;
			}
		}
	}
	
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class VideoInputChangedReq {
	
		private schema.VideoInputDevice[] videoInputDeviceField;

		/// <summary>
		/// Uses the same flat layout as SvcVideoChannelParam: one VideoInputDevice element per
		/// array item and no wrapper.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("VideoInputDevice", Namespace="http://www.dratavia.com/cmad/xml/schema")]
		public schema.VideoInputDevice[] VideoInputDevice {
			get {
				return this.videoInputDeviceField;
			}
			set {
				this.videoInputDeviceField = value;
			}
		}
	}
	
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class VolumeChangeReq {
	
		private int volumeField;
	
		/// <summary>
		/// volume is written as given; no range is enforced here.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int volume {
			get {
				return this.volumeField;
			}
			set {
				this.volumeField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
	[Serializable()]
	public class XMPPStatusReq {
	
		private string serverField;
	
		private string statusField;
	
		/// <summary>
		/// server and status are free-text strings with no namespace, and a null value omits its
		/// element.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string server {
			get {
				return this.serverField;
			}
			set {
				this.serverField = value;
			}
		}
	
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string status {
			get {
				return this.statusField;
			}
			set {
				this.statusField = value;
			}
		}
	}
}
