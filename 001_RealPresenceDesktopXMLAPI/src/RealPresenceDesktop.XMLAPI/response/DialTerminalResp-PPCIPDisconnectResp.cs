/*
 * Maps the messages of an XML response protocol onto classes that
 * System.Xml.Serialization.XmlSerializer reads and writes, one class per response. Each class
 * becomes a root element named after itself in a shared response namespace. Most classes declare
 * no members and serialize to an empty root element, so the element name is the whole message. The
 * rest carry one property that becomes a single child element. That child sits either in a
 * separate schema namespace or in no namespace at all. The single-object properties create their
 * object on first read, while the arrays and plain values keep whatever was last assigned.
 */
namespace RealPresenceDesktop.XMLAPI.response {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class DialTerminalResp {
        
        /// <summary>
        /// Backing store for terminalId. It has no initializer, so it stays null until a caller or
        /// the deserializer assigns it. XmlSerializer omits a null string element when writing, so
        /// an unset id produces an empty DialTerminalResp root.
        /// </summary>
        private string terminalIdField;
        
        /// <summary>
        /// Unlike most scalar elements in this document, this child is bound to the schema
        /// namespace rather than to the response namespace of its root. An incoming terminalId
        /// element in any other namespace is skipped as unknown and leaves the property null.
        /// Example: with terminalId set to "7", the output is a DialTerminalResp root in the
        /// response namespace wrapping one terminalId element in the schema namespace.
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
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class DirectoryServiceNotifyResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class DoActivateResp {
        
        /// <summary>
        /// As an int this defaults to 0. A response whose valid element is missing therefore
        /// deserializes exactly like one that carries 0, and callers cannot tell the two apart.
        /// </summary>
        private int validField;
        
        /// <summary>
        /// Form Unqualified places the element in no namespace, even though its root is
        /// namespace-qualified. There is no validSpecified companion and no default-value
        /// attribute, so the element is always written. Example: a freshly constructed
        /// DoActivateResp serializes with a valid element containing 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int valid {
            get {
                return this.validField;
            }
            set {
                this.validField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class DoProvisioningResp {
        
        /// <summary>
        /// May hold null internally, but the getter below never lets that reach callers.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.ProvisionMsg provisionMsgField;
        
        /// <summary>
        /// The element name is spelled out as ProvisionMsg in the schema namespace. Renaming the
        /// property would leave the wire format unchanged, but editing this string would break
        /// matching with existing XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ProvisionMsg", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.ProvisionMsg ProvisionMsg {
            get {
                // Lazy creation: on the first read of a null field, a new empty ProvisionMsg is
                // stored and returned, so callers can chain into it without a null check. As a
                // side effect, serializing a response whose ProvisionMsg was never set still emits
                // an empty ProvisionMsg element, because XmlSerializer reads the property and
                // finds a non-null value.
                if ((this.provisionMsgField == null)) {
                    this.provisionMsgField = new RealPresenceDesktop.XMLAPI.schema.ProvisionMsg();
                }
                return this.provisionMsgField;
            }
            // Null is accepted here, but the next read replaces it with a fresh instance. So
            // assigning null cannot suppress the element on output, and null is never observable
            // through the property.
            set {
                this.provisionMsgField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class EnableMicTestResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class EnableSpeakerResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class EndCallResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class EnterActiveStatusResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class EnterVoiceModeResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class ExitControlResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class ExitMpResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class FarSiteMuteChangedResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class FarSiteMuteStatusChangedResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class ForceReConfigResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GDSInitResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetAudioInputsResp {
        
        /// <summary>
        /// Unlike the single-object properties, this array has no lazy creation. It is null until
        /// assigned, so callers must check for null before iterating or reading Length.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.AudioInputDevice[] audioInputDeviceField;
        
        /// <summary>
        /// XmlElement on an array, with no XmlArray wrapper, flattens the list: each device becomes
        /// its own AudioInputDevice element directly under GetAudioInputsResp. Example: two devices
        /// serialize as two sibling AudioInputDevice elements in the schema namespace, and reading
        /// that XML back yields an array of length 2.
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
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetAudioMeterLevelResp {
        
        /// <summary>
        /// Held as raw text. No parsing happens here, so any structure or number inside result is
        /// left for the caller to interpret.
        /// </summary>
        private string resultField;
        
        /// <summary>
        /// Because the element is unqualified, an incoming result element must carry no namespace
        /// to bind. One in the response or schema namespace is ignored, and the property stays
        /// null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetAudioOutputsResp {
        
        /// <summary>
        /// Same shape as the audio input list: null until assigned, with no lazy creation.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.AudioOutputDevice[] audioOutputDeviceField;
        
        /// <summary>
        /// Flattened the same way as AudioInputDevice: one AudioOutputDevice sibling per item and
        /// no wrapping element. An empty or null array writes no child elements at all.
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
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetCallInfoResp {
        
        /// <summary>
        /// Backing field for Call. The getter below keeps it non-null once read.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.Call callField;
        
        /// <summary>
        /// Bound to an element named Call in the schema namespace. The property name and element
        /// name match here, but only the string in this attribute governs the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Call", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.Call Call {
            get {
                // A null field is replaced on first read, so GetCallInfoResp.Call never returns
                // null. This getter cannot tell whether a response actually carried call data,
                // since an absent element also yields an empty Call.
                if ((this.callField == null)) {
                    this.callField = new RealPresenceDesktop.XMLAPI.schema.Call();
                }
                return this.callField;
            }
            // Assigning null is overwritten by the next read, just as with ProvisionMsg.
            set {
                this.callField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetCallStatisticsResp {
        
        /// <summary>
        /// Null until assigned. A response with no MediaStatistics elements leaves this without
        /// items.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.MediaStatistics[] mediaStatisticsField;
        
        /// <summary>
        /// GetSVCMediaStatisticsResp declares the same element name, namespace and item type. The
        /// two responses share an identical child layout and differ only in their root element
        /// name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MediaStatistics", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.MediaStatistics[] MediaStatistics {
            get {
                return this.mediaStatisticsField;
            }
            set {
                this.mediaStatisticsField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetCameraPropertiesResp {
        
        /// <summary>
        /// Raw string with no parsing or validation applied.
        /// </summary>
        private string propertiesField;
        
        /// <summary>
        /// Unqualified element, so it carries no namespace even though it sits under a root in the
        /// response namespace.
        /// </summary>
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
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetContactsResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetControlLogLevelResp {
        
        /// <summary>
        /// Its type comes from the schema namespace, but the element itself is unqualified, as the
        /// attribute below shows.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.LogLevel logLevelField;
        
        /// <summary>
        /// The element name LogLevel, with a capital L, differs from the property name logLevel.
        /// XML names are case-sensitive, so only an element spelled exactly LogLevel binds to this
        /// property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LogLevel", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.LogLevel logLevel {
            get {
                return this.logLevelField;
            }
            set {
                this.logLevelField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetCPUInfoResp {
        
        /// <summary>
        /// Free-form text, stored as received.
        /// </summary>
        private string cpuInfoField;
        
        /// <summary>
        /// Unqualified, like the other scalar elements in the later response classes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cpuInfo {
            get {
                return this.cpuInfoField;
            }
            set {
                this.cpuInfoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetCPULevelResp {
        
        /// <summary>
        /// Defaults to 0 when the element is absent. No range check is applied, so any int the XML
        /// holds is stored as is.
        /// </summary>
        private int cpuLevelField;
        
        /// <summary>
        /// Parsed as xs:int during deserialization. Text that is not a whole number makes
        /// XmlSerializer fail rather than fall back to 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int cpuLevel {
            get {
                return this.cpuLevelField;
            }
            set {
                this.cpuLevelField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetCurrentMicVolumeResp {
        
        /// <summary>
        /// Stored as the raw int from the XML, with no clamping. Negative values and very large
        /// values pass through unchanged.
        /// </summary>
        private int volumeField;
        
        /// <summary>
        /// Always written, because ints here have no Specified companion. A default instance
        /// serializes with a volume element containing 0.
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
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetFileDurationResp {
        
        /// <summary>
        /// Int storage caps the value at 2147483647. Example: "3000000000" exceeds Int32.MaxValue
        /// and makes deserialization throw instead of wrapping.
        /// </summary>
        private int secondField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int second {
            get {
                return this.secondField;
            }
            set {
                this.secondField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetGroupNamesResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetLocalIPResp {
        
        /// <summary>
        /// Kept as text. The string is not parsed or checked as an address.
        /// </summary>
        private string ipAddressField;
        
        /// <summary>
        /// Unqualified element, so it is matched only when it carries no namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ipAddress {
            get {
                return this.ipAddressField;
            }
            set {
                this.ipAddressField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetMonitorInputsResp {
        
        /// <summary>
        /// Null until assigned, with no lazy creation.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.Monitor[] monitorField;
        
        /// <summary>
        /// Flattened: one Monitor element in the schema namespace per array item, directly under
        /// GetMonitorInputsResp.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Monitor", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.Monitor[] Monitor {
            get {
                return this.monitorField;
            }
            set {
                this.monitorField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetMPLogLevelResp {
        
        /// <summary>
        /// Same mapping as GetControlLogLevelResp.logLevel: a schema type carried in an unqualified
        /// element.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.LogLevel logLevelField;
        
        /// <summary>
        /// As in the control variant, only an element named LogLevel with this exact capitalization
        /// binds.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LogLevel", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.LogLevel logLevel {
            get {
                return this.logLevelField;
            }
            set {
                this.logLevelField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetPlayPositionResp {
        
        /// <summary>
        /// No range check. Values below 0 or above 100 are stored unchanged, and an absent element
        /// reads as 0.
        /// </summary>
        private int percentField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int percent {
            get {
                return this.percentField;
            }
            set {
                this.percentField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetProvisioningServerAddressResp {
        
        /// <summary>
        /// Stored as the raw text of the element, with no validation.
        /// </summary>
        private string addressField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetSVCMediaStatisticsResp {
        
        /// <summary>
        /// Null until assigned. This is the same layout as GetCallStatisticsResp.MediaStatistics,
        /// under a different root.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.MediaStatistics[] mediaStatisticsField;
        
        /// <summary>
        /// Flattened MediaStatistics siblings in the schema namespace. Code that reads either
        /// statistics response can share item handling, since the item type is the same.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MediaStatistics", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.MediaStatistics[] MediaStatistics {
            get {
                return this.mediaStatisticsField;
            }
            set {
                this.mediaStatisticsField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetTerminalInfoResp {
        
        /// <summary>
        /// Backing field that the getter fills on first read.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.TerminalInfo terminalInfoField;
        
        /// <summary>
        /// Bound to TerminalInfo in the schema namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TerminalInfo", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.TerminalInfo TerminalInfo {
            get {
                // The third lazily created property, after ProvisionMsg and Call. Reading it
                // always yields an instance, and serializing a never-set response still writes an
                // empty TerminalInfo element.
                if ((this.terminalInfoField == null)) {
                    this.terminalInfoField = new RealPresenceDesktop.XMLAPI.schema.TerminalInfo();
                }
                return this.terminalInfoField;
            }
            set {
                this.terminalInfoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GetVideoInputsResp {
        
        /// <summary>
        /// Null until assigned. Check before iterating.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.VideoInputDevice[] videoInputDeviceField;
        
        /// <summary>
        /// One VideoInputDevice element per item, flattened under the root in the schema namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("VideoInputDevice", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.VideoInputDevice[] VideoInputDevice {
            get {
                return this.videoInputDeviceField;
            }
            set {
                this.videoInputDeviceField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class GroupsResultNotifyResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class HangUpTerminalResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class HoldCallResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class IceStatusReportResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class IncomingCallResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class InitStackResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class LDAPInitResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class LoginProvisionServerResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class LoginResp {
        
        /// <summary>
        /// Defaults to false, so a missing result element is indistinguishable from an explicit
        /// false.
        /// </summary>
        private bool resultField;
        
        /// <summary>
        /// Parsed with xs:boolean rules, which accept true, false, 1 and 0. Any other text, such as
        /// "yes", makes deserialization fail rather than default to false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class LogoutProvisionServerResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class LogoutResp {
        
        /// <summary>
        /// Same handling as LoginResp.result: absent reads as false, and non-boolean text causes
        /// deserialization to throw.
        /// </summary>
        private bool resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class MicMuteChangedResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class MP2UIResp {
        
        /// <summary>
        /// Stored as the raw text of the resp element. Any content inside it is left uninterpreted.
        /// </summary>
        private string respField;
        
        /// <summary>
        /// Unqualified element, unlike the schema-namespace children higher in the document.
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
    [System.SerializableAttribute()]
    public partial class MpResetResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class MuteCallResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class NicChangedResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class OnMonitorInputsChangedResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class OpenCallWindowResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class OpenContentFileResp {
        
        /// <summary>
        /// Defaults to 0 when absent. Because the element is always written, a default instance
        /// emits a ret element containing 0.
        /// </summary>
        private int retField;
        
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
    [System.SerializableAttribute()]
    public partial class PlaybackActionResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class PlayWavFileResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class PopupCameraPropertyAdvancedSettingsResp {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class PPCIPConnectResp {
        
        /// <summary>
        /// Defaults to 0. Text outside the int range, or text that is not a number, makes
        /// deserialization throw.
        /// </summary>
        private int resField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int res {
            get {
                return this.resField;
            }
            set {
                this.resField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/response")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/response", IsNullable=false)]
    [System.SerializableAttribute()]
    public partial class PPCIPDisconnectResp {
        
        /// <summary>
        /// Mirrors PPCIPConnectResp.res exactly: same element name, same form, same default of 0.
        /// Only the root element name separates the two responses.
        /// </summary>
        private int resField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int res {
            get {
                return this.resField;
            }
            set {
                this.resField = value;
            }
        }
    }
}
