/*
 * Empty acknowledgements for notification requests: XMLUtils.CreateResponseObjectFromRequest
 * strips Req from a request's class name, appends Resp, finds the class here by its full name and
 * creates it with Activator. ObjToXml then writes it as a root element with no content, binding
 * the caller's prefix to the namespace in its XmlRoot attribute.
 */
namespace RealPresenceDesktop.XMLAPI.response {
	using System;
	using System.Xml.Serialization;
	
	/// <summary>
	/// The name lookup is exact: a request class named PPCIPStatusChangedReq, or one named
	/// PPCIPStatusChanged, resolves to this class, and renaming it makes the lookup return null.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class PPCIPStatusChangedResp {
	}
	
	/// <summary>
	/// Activator and XmlSerializer both need the implicit parameterless constructor, so each class
	/// here must keep one.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class ResolutionChangedResp {
	}
	
	/// <summary>
	/// ObjToXml takes the namespace for the caller's prefix from the XmlRoot attribute alone, so a
	/// class without that attribute could not be written.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class RoomDeviceArrayUpdateResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class RoomDeviceNotifyResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class SetContentStatusResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class SetFeccFlag2UIResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class SVCRefreshActiveSpeakerResp {
	}
	
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
	[Serializable()]
	public class VideoRenderInfoChangedResp {
	}
}
