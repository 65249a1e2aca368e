/*
 * Holds one set of media statistics as thirty string values that XmlSerializer maps to child
 * elements of a MediaStatistics root. Unlike the other schema classes here, its properties carry
 * no XmlElement attribute. Each element therefore takes the property name and is qualified with
 * the schema namespace rather than left unqualified, so renaming a property renames the element.
 * Every counter, rate and timing is kept as text. Nothing here parses numbers, checks units or
 * sums totals, and any null value is omitted on write.
 */
namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class MediaStatistics {
        
        /// <summary>
        /// Like every field in this class, this stays null until set, and a null field produces no
        /// element in the output.
        /// </summary>
        private string channelNameField;
        
        private string strParticipantNameField;
        
        /// <summary>
        /// strSSRC and strCSRC are held as strings, so any identifier keeps whatever textual form
        /// the sender used and is not converted.
        /// </summary>
        private string strSSRCField;
        
        private string strCSRCField;
        
        private string remoteSystemIdField;
        
        /// <summary>
        /// callRate and the other rate fields are strings. Arithmetic on them requires parsing
        /// first, and an unparsable or empty value is accepted here.
        /// </summary>
        private string callRateField;
        
        /// <summary>
        /// packetsLost and packetLoss are separate elements, and nothing in this class derives one
        /// from the other or from packetsCount.
        /// </summary>
        private string packetsLostField;
        
        private string packetLossField;
        
        private string videoProtocolField;
        
        private string videoRateField;
        
        /// <summary>
        /// videoRate and videoRateUsed are stored independently, and no relation between them is
        /// enforced.
        /// </summary>
        private string videoRateUsedField;
        
        private string videoFrameRateField;
        
        private string videoPacketsLostField;
        
        /// <summary>
        /// Jitter values for video and audio are separate strings with no unit attached in the
        /// type.
        /// </summary>
        private string videoJitterField;
        
        private string videoFormatField;
        
        private string errorConcealmentField;
        
        private string audioProtocolField;
        
        private string audioRateField;
        
        private string audioPacketsLostField;
        
        private string audioJitterField;
        
        /// <summary>
        /// options is an opaque string, and its content is not split or interpreted here.
        /// </summary>
        private string optionsField;
        
        /// <summary>
        /// The three encryption fields are strings rather than bools, so any text, not just true or
        /// false, round-trips unchanged.
        /// </summary>
        private string audioEncryptField;
        
        private string videoEncryptField;
        
        private string feccEncryptField;
        
        private string audioReceivedPacketField;
        
        /// <summary>
        /// roundTripTime is text like the rest, so a caller comparing times must parse it and
        /// handle failure itself.
        /// </summary>
        private string roundTripTimeField;
        
        /// <summary>
        /// fullIntraFrameRequest and intraFrameSent are independent values, and neither is updated
        /// from the other.
        /// </summary>
        private string fullIntraFrameRequestField;
        
        private string intraFrameSentField;
        
        /// <summary>
        /// packetsCount is not used to compute packetLoss, and each element is written exactly as
        /// assigned.
        /// </summary>
        private string packetsCountField;
        
        /// <summary>
        /// overallCPULoad is stored like the channel values, as a single string with no percentage
        /// range enforced.
        /// </summary>
        private string overallCPULoadField;
        
        /// <summary>
        /// With no XmlElement attribute, this property maps to a channelName element in the schema
        /// namespace, and the same default applies to every property below.
        /// </summary>
        public string channelName {
            get {
                return this.channelNameField;
            }
            set {
                this.channelNameField = value;
            }
        }
        
        public string strParticipantName {
            get {
                return this.strParticipantNameField;
            }
            set {
                this.strParticipantNameField = value;
            }
        }
        
        public string strSSRC {
            get {
                return this.strSSRCField;
            }
            set {
                this.strSSRCField = value;
            }
        }
        
        public string strCSRC {
            get {
                return this.strCSRCField;
            }
            set {
                this.strCSRCField = value;
            }
        }
        
        public string remoteSystemId {
            get {
                return this.remoteSystemIdField;
            }
            set {
                this.remoteSystemIdField = value;
            }
        }
        
        public string callRate {
            get {
                return this.callRateField;
            }
            set {
                this.callRateField = value;
            }
        }
        
        public string packetsLost {
            get {
                return this.packetsLostField;
            }
            set {
                this.packetsLostField = value;
            }
        }
        
        public string packetLoss {
            get {
                return this.packetLossField;
            }
            set {
                this.packetLossField = value;
            }
        }
        
        public string videoProtocol {
            get {
                return this.videoProtocolField;
            }
            set {
                this.videoProtocolField = value;
            }
        }
        
        public string videoRate {
            get {
                return this.videoRateField;
            }
            set {
                this.videoRateField = value;
            }
        }
        
        public string videoRateUsed {
            get {
                return this.videoRateUsedField;
            }
            set {
                this.videoRateUsedField = value;
            }
        }
        
        public string videoFrameRate {
            get {
                return this.videoFrameRateField;
            }
            set {
                this.videoFrameRateField = value;
            }
        }
        
        public string videoPacketsLost {
            get {
                return this.videoPacketsLostField;
            }
            set {
                this.videoPacketsLostField = value;
            }
        }
        
        public string videoJitter {
            get {
                return this.videoJitterField;
            }
            set {
                this.videoJitterField = value;
            }
        }
        
        public string videoFormat {
            get {
                return this.videoFormatField;
            }
            set {
                this.videoFormatField = value;
            }
        }
        
        public string errorConcealment {
            get {
                return this.errorConcealmentField;
            }
            set {
                this.errorConcealmentField = value;
            }
        }
        
        public string audioProtocol {
            get {
                return this.audioProtocolField;
            }
            set {
                this.audioProtocolField = value;
            }
        }
        
        public string audioRate {
            get {
                return this.audioRateField;
            }
            set {
                this.audioRateField = value;
            }
        }
        
        public string audioPacketsLost {
            get {
                return this.audioPacketsLostField;
            }
            set {
                this.audioPacketsLostField = value;
            }
        }
        
        public string audioJitter {
            get {
                return this.audioJitterField;
            }
            set {
                this.audioJitterField = value;
            }
        }
        
        public string options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        public string audioEncrypt {
            get {
                return this.audioEncryptField;
            }
            set {
                this.audioEncryptField = value;
            }
        }
        
        public string videoEncrypt {
            get {
                return this.videoEncryptField;
            }
            set {
                this.videoEncryptField = value;
            }
        }
        
        public string feccEncrypt {
            get {
                return this.feccEncryptField;
            }
            set {
                this.feccEncryptField = value;
            }
        }
        
        public string audioReceivedPacket {
            get {
                return this.audioReceivedPacketField;
            }
            set {
                this.audioReceivedPacketField = value;
            }
        }
        
        public string roundTripTime {
            get {
                return this.roundTripTimeField;
            }
            set {
                this.roundTripTimeField = value;
            }
        }
        
        public string fullIntraFrameRequest {
            get {
                return this.fullIntraFrameRequestField;
            }
            set {
                this.fullIntraFrameRequestField = value;
            }
        }
        
        public string intraFrameSent {
            get {
                return this.intraFrameSentField;
            }
            set {
                this.intraFrameSentField = value;
            }
        }
        
        public string packetsCount {
            get {
                return this.packetsCountField;
            }
            set {
                this.packetsCountField = value;
            }
        }
        
        /// <summary>
        /// Like the other twenty-nine properties, this element is written only when the value is
        /// non-null.
        /// </summary>
        public string overallCPULoad {
            get {
                return this.overallCPULoadField;
            }
            set {
                this.overallCPULoadField = value;
            }
        }
    }
}
