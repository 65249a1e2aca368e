/*
 * Empty XML response body: XmlSerializer writes it as a bare XMPPStatusResp root element, and
 * reading one ignores any child elements.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.response {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [XmlRootAttribute("XMPPStatusResp", Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    public class XMPPStatusResp {
    }
}
