/*
 * Declares the XML reply bodies for the response namespace, each mapped by XmlSerializer to a root
 * element named after its class. Most classes have no members, so their reply is an empty root
 * element whose name alone marks which message is being answered. Three classes carry a single
 * value: CC2UIResp a string, CloseContentFileResp an int and CreateCallResp a call identifier.
 * Nothing here computes or checks a value; callers fill or read the properties around a serializer
 * call.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.response  {
	
	/// <summary>
	/// On read, XmlSerializer matches only the root name and the response namespace, and any child
	/// elements in an empty reply class are treated as unknown content and dropped.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class ActiveMonitorControlResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class AECStatusChangedResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class AnswerTerminalResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class AppContentClosedResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class AppContentLayeredStatusChangedResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class AttachWindowResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class AudioInputChangedResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class AudioOutputChangedResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class BandwidthLimitationResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class ButtonClickResp {
	}
	
	/// <summary>
	/// Has no members, so any list content a sender includes in this reply is discarded on read.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class CalendarListResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class CallOverResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class CallWindowCloseResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class CallWindowMinimizeResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class CameraStatusNotificationResp {
	}
	
	/// <summary>
	/// An empty reply like the others; the class name alone decides which root element it accepts.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class CancelGetContactsResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class CC2UIResp {
	
		private string respField;
	
		/// <summary>
		/// resp is an opaque unqualified string: an absent element reads as null, an empty element
		/// as an empty string.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string resp {
			get {
				return this.respField;
			}
			set {
				this.respField = value;
			}
		}
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class ChangeCallModeResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class ChannelStatusChangedResp {
	}
	
	/// <summary>
	/// Its root name differs from CallWindowCloseResp above, so the two replies are distinct on the
	/// wire and cannot stand in for each other.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class CloseCallWindowResp {
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class CloseContentFileResp {
	
		private int retField;
	
		/// <summary>
		/// ret is an int with no Specified member, so it is always written, as 0 if unset. This
		/// class assigns no meaning to particular values.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public int ret {
			get {
				return this.retField;
			}
			set {
				this.retField = value;
			}
		}
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class ConfigChangedResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class ContactsResultNotifyResp {
	}

	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class CreateCallResp {
	
		private string callIdField;
	
		/// <summary>
		/// callId is qualified with the schema namespace, like callId in UpgradeCallModeReq; an
		/// unqualified callId element would not bind to this property.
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
	}
	
	/// <summary>
	/// An empty reply, identified solely by its DetachWindowResp root element name.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class DetachWindowResp {
	}
}
