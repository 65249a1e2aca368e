/*
 * A message root carrying a list of audio input device entries for XmlSerializer.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class AudioInputChangedReq {
        
        private RealPresenceDesktop.XMLAPI.schema.AudioInputDevice[] audioInputDeviceField;
        
        /// <summary>
        /// XmlElement on an array turns each item into its own AudioInputDevice element directly
        /// under the root, with no wrapper. These elements are qualified in the schema namespace
        /// rather than the request namespace, and a null array writes no device elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AudioInputDevice", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.AudioInputDevice[] AudioInputDevice {
            get {
                return this.audioInputDeviceField;
            }
            set {
                this.audioInputDeviceField = value;
            }
        }
    }
}
