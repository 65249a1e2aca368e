/*
 * A message root carrying a list of audio output device entries for XmlSerializer.
 */
namespace RealPresenceDesktop.XMLAPI.request {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class AudioOutputChangedReq {
        
        private RealPresenceDesktop.XMLAPI.schema.AudioOutputDevice[] audioOutputDeviceField;
        
        /// <summary>
        /// Each array item becomes its own AudioOutputDevice element directly under the root, with
        /// no wrapper. These elements are qualified in the schema namespace, not the request
        /// namespace, and a null array writes no device elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AudioOutputDevice", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.AudioOutputDevice[] AudioOutputDevice {
            get {
                return this.audioOutputDeviceField;
            }
            set {
                this.audioOutputDeviceField = value;
            }
        }
    }
}
