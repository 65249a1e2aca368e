/*
 * Defines request message classes that XmlSerializer turns into XML and back, one class per
 * message, each holding only that message's data. Every class is written as a root element named
 * after the class itself, in the request namespace. Its children are either unqualified elements
 * or elements in a separate schema namespace, and that split must match what the reader of the XML
 * expects. The classes share no state and need no call order: a caller sets properties and
 * serializes, or deserializes and reads them. Several nested-object properties create an empty
 * object on first read, so reading them never yields null.
 */
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.request {

    /// <summary>
    /// AnonymousType=true maps the class to an unnamed type local to its root element. XmlRoot
    /// gives no ElementName, so the root element takes the class name: renaming the class renames
    /// the XML element. IsNullable=false means a null instance is not written as an xsi:nil
    /// element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetCallParametersReq {
        
        /// <summary>
        /// Starts null. The getter below swaps null for a new CallParameters, so callers reading
        /// the property never see null.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.CallParameters callParametersField;
        
        /// <summary>
        /// This child is qualified with the schema namespace, not the root's request namespace.
        /// Changing Namespace here changes which element a reader matches, even though the local
        /// name stays CallParameters.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CallParameters", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.CallParameters CallParameters {
            get {
                // Because of this lazy creation, serializing a new request still writes an empty
                // CallParameters element: XmlSerializer reads the getter and gets a non-null
                // object. Assigning null and reading again gives a fresh empty object, not null.
                if ((this.callParametersField == null)) {
                    this.callParametersField = new RealPresenceDesktop.XMLAPI.schema.CallParameters();
                }
                return this.callParametersField;
            }
            set {
                this.callParametersField = value;
            }
        }
    }

    /// <summary>
    /// XmlSerializer needs a public parameterless constructor. Every class in this file relies on
    /// the implicit one, so adding a constructor with parameters requires keeping a parameterless
    /// one as well. This request pairs a settings selector with its value as a string. Nothing here
    /// parses or checks value against the selector.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetCallSettingsReq {
        
        /// <summary>
        /// There is no lazy default, so the getter returns whatever is stored. An unset field keeps
        /// the default of its type.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.CallSettingsType callSettingsTypeField;
        
        private string valueField;
        
        /// <summary>
        /// The element is named "CallSettingsType" although the property starts lowercase.
        /// Unqualified form writes it with no namespace, unlike the schema-namespace elements
        /// elsewhere in this file.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CallSettingsType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.CallSettingsType callSettingsType {
            get {
                return this.callSettingsTypeField;
            }
            set {
                this.callSettingsTypeField = value;
            }
        }
        
        /// <summary>
        /// Also unqualified. A null string is left out of the output entirely, while an empty
        /// string writes an empty element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string value {
            get {
                return this.valueField;
            }
            set {
                // Here value is the setter's implicit parameter, which hides the property of the
                // same name. The line stores the incoming string and does not call the setter
                // again.
                this.valueField = value;
            }
        }
    }

    /// <summary>
    /// The whole payload is one string. Any structure inside it is opaque to the serializer and
    /// passes through as plain text.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetCameraPropertiesReq {
        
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

    /// <summary>
    /// Carries a block of text meant to hold configuration content as a single element value.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetConfigContentReq {
        
        private string xmlField;
        
        /// <summary>
        /// If xml contains markup, XmlSerializer escapes characters such as &lt; and &amp; when
        /// writing. The content travels as the text of one element and comes back as the same
        /// string, not as nested elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string xml {
            get {
                return this.xmlField;
            }
            set {
                this.xmlField = value;
            }
        }
    }

    /// <summary>
    /// path is written exactly as set. The class does not check that it exists, trim it or
    /// normalize separators.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetConfigFilePathReq {
        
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
    /// Two value-type fields sit alongside a lazily created ContentRect. int and float are always
    /// written, so a request built without setting them sends 0 for pageNumber and 0 for zoom.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetContentPageReq {
        
        /// <summary>
        /// This field has no companion Specified member, so the serializer cannot omit pageNumber;
        /// 0 is indistinguishable from unset.
        /// </summary>
        private int pageNumberField;
        
        /// <summary>
        /// XmlSerializer writes float in XML Schema form, independent of the current culture. For
        /// example 1.5 is written as "1.5" even where the local decimal separator is a comma.
        /// </summary>
        private float zoomField;
        
        private RealPresenceDesktop.XMLAPI.schema.ContentRect contentRectField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int pageNumber {
            get {
                return this.pageNumberField;
            }
            set {
                this.pageNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public float zoom {
            get {
                return this.zoomField;
            }
            set {
                this.zoomField = value;
            }
        }
        
        /// <summary>
        /// Like CallParameters, this element is qualified with the schema namespace. It is always
        /// present in output because the getter never returns null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ContentRect", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.ContentRect ContentRect {
            get {
                // Lazy creation means a ContentRect set by the caller is kept as is; only a
                // missing one is replaced by a default instance.
                if ((this.contentRectField == null)) {
                    this.contentRectField = new RealPresenceDesktop.XMLAPI.schema.ContentRect();
                }
                return this.contentRectField;
            }
            set {
                this.contentRectField = value;
            }
        }
    }

    /// <summary>
    /// Elements are written in declaration order: terminalId, ContentStatus, width, height.
    /// Reordering the properties changes the order in the XML.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetContentStatusReq {
        
        private string terminalIdField;
        
        private RealPresenceDesktop.XMLAPI.schema.ContentStatus contentStatusField;
        
        private int widthField;
        
        private int heightField;
        
        /// <summary>
        /// terminalId is the only element in this class placed in the schema namespace. If the
        /// string is null the element is omitted; if it is empty, an empty element is written.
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
        /// The element name is "ContentStatus", capitalized unlike the property. The getter returns
        /// the stored value unchanged; there is no lazy creation here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ContentStatus", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.ContentStatus contentStatus {
            get {
                return this.contentStatusField;
            }
            set {
                this.contentStatusField = value;
            }
        }
        
        /// <summary>
        /// width and height are always written and default to 0. Nothing in this class checks that
        /// they are positive.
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

    /// <summary>
    /// view is a bare int with no range check, so any value, negative included, is serialized as
    /// given.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetContentViewReq {
        
        private int viewField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int view {
            get {
                return this.viewField;
            }
            set {
                this.viewField = value;
            }
        }
    }

    /// <summary>
    /// Same shape as SetMPLogLevelReq. Only the root element name, taken from the class name, tells
    /// the two requests apart.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetControlLogLevelReq {
        
        private RealPresenceDesktop.XMLAPI.schema.LogLevel logLevelField;
        
        /// <summary>
        /// Written as an unqualified "LogLevel" element whose content is whatever the getter
        /// returns.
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

    /// <summary>
    /// The bool is written as "true" or "false" and is always present, so a new instance sends
    /// false. Its shape matches SetQosEnableReq; only the root name differs.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetDBAEnableReq {
        
        private bool enableField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
    }

    /// <summary>
    /// Pairs a terminalId in the schema namespace with an unqualified bFlag.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetFeccFlag2UIReq {
        
        private string terminalIdField;
        
        private bool bFlagField;
        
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
        /// Always written, so a new instance sends bFlag as false.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool bFlag {
            get {
                return this.bFlagField;
            }
            set {
                this.bFlagField = value;
            }
        }
    }

    /// <summary>
    /// The window selector comes first, then the flag. A new instance carries fullScreen as false.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetFullScreenReq {
        
        private RealPresenceDesktop.XMLAPI.schema.WindowId windowIdField;
        
        private bool fullScreenField;
        
        /// <summary>
        /// Written as an unqualified "WindowId" element. The same mapping appears in
        /// SetWindowHandleReq and SetWindowStateReq.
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
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool fullScreen {
            get {
                return this.fullScreenField;
            }
            set {
                this.fullScreenField = value;
            }
        }
    }

    /// <summary>
    /// Its shape matches SetVolumeReq; only the root element name, spelled exactly as the class
    /// name, separates them. The class name's spelling is part of the XML, since element names are
    /// case-sensitive and must match exactly.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetMicphoneVolumeReq {
        
        private int volumeField;
        
        /// <summary>
        /// No clamping here: any int, including values outside whatever range the receiver accepts,
        /// is written unchanged.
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

    /// <summary>
    /// Only MonitorSettings is created lazily. peopleVideo and contentVideo return their stored
    /// value and keep the default of their type until set.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetMonitorSettingsReq {
        
        private RealPresenceDesktop.XMLAPI.schema.MonitorSettings monitorSettingsField;
        
        private RealPresenceDesktop.XMLAPI.schema.MonitorVideoAdjustment peopleVideoField;
        
        private RealPresenceDesktop.XMLAPI.schema.MonitorVideoAdjustment contentVideoField;
        
        /// <summary>
        /// This is the one schema-namespace child in this class. The other two children are
        /// unqualified, so a single request mixes both namespace forms.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MonitorSettings", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.MonitorSettings MonitorSettings {
            get {
                if ((this.monitorSettingsField == null)) {
                    this.monitorSettingsField = new RealPresenceDesktop.XMLAPI.schema.MonitorSettings();
                }
                return this.monitorSettingsField;
            }
            set {
                this.monitorSettingsField = value;
            }
        }
        
        /// <summary>
        /// peopleVideo and contentVideo share a type but are separate elements. They are written
        /// after MonitorSettings, in declaration order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.MonitorVideoAdjustment peopleVideo {
            get {
                return this.peopleVideoField;
            }
            set {
                this.peopleVideoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.MonitorVideoAdjustment contentVideo {
            get {
                return this.contentVideoField;
            }
            set {
                this.contentVideoField = value;
            }
        }
    }

    /// <summary>
    /// Same shape as SetControlLogLevelReq, with the same unqualified LogLevel child.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetMPLogLevelReq {
        
        private RealPresenceDesktop.XMLAPI.schema.LogLevel logLevelField;
        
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

    /// <summary>
    /// pipMode is always written; a new instance sends false.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetPIPModeReq {
        
        private bool pipModeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool pipMode {
            get {
                return this.pipModeField;
            }
            set {
                this.pipModeField = value;
            }
        }
    }

    /// <summary>
    /// The root name is "SetQosEnableReq", while the next class uses "QoS". Both spellings are part
    /// of the XML and must stay exactly as they are.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetQosEnableReq {
        
        private bool enableField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetQoSValueReq {
        
        /// <summary>
        /// Starts null and is filled on first read by the getter below.
        /// </summary>
        private RealPresenceDesktop.XMLAPI.schema.QoSStruct qoSStructField;
        
        /// <summary>
        /// Qualified with the schema namespace. The element is always written, since the getter
        /// never returns null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("QoSStruct", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.QoSStruct QoSStruct {
            get {
                if ((this.qoSStructField == null)) {
                    this.qoSStructField = new RealPresenceDesktop.XMLAPI.schema.QoSStruct();
                }
                return this.qoSStructField;
            }
            set {
                this.qoSStructField = value;
            }
        }
    }

    /// <summary>
    /// bEnable is always written, false by default.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetScreenSaverReq {
        
        private bool bEnableField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool bEnable {
            get {
                return this.bEnableField;
            }
            set {
                this.bEnableField = value;
            }
        }
    }

    /// <summary>
    /// Both children are unqualified elements with capitalized names. The same "ComponentId"
    /// element also opens SetTextReq and SetValueReq, which pair it with a string and an int
    /// instead of a status.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetStatusReq {
        
        private RealPresenceDesktop.XMLAPI.schema.ComponentId componentIdField;
        
        private RealPresenceDesktop.XMLAPI.schema.ComponentStatus componentStatusField;
        
        [System.Xml.Serialization.XmlElementAttribute("ComponentId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.ComponentId componentId {
            get {
                return this.componentIdField;
            }
            set {
                this.componentIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ComponentStatus", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.ComponentStatus componentStatus {
            get {
                return this.componentStatusField;
            }
            set {
                this.componentStatusField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetSvcRemoteChannelReq {
        
        /// <summary>
        /// The only string child in this class. It sits in the schema namespace, like the
        /// terminalId elements elsewhere.
        /// </summary>
        private string terminalIdField;
        
        private RealPresenceDesktop.XMLAPI.schema.LayoutStyle layoutStyleField;
        
        private int channelNumberField;
        
        /// <summary>
        /// Null by default, in which case no forcedSsrcs elements are written.
        /// </summary>
        private string[] forcedSsrcsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public string terminalId {
            get {
                return this.terminalIdField;
            }
            set {
                this.terminalIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LayoutStyle", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.LayoutStyle layoutStyle {
            get {
                return this.layoutStyleField;
            }
            set {
                this.layoutStyleField = value;
            }
        }
        
        /// <summary>
        /// Always written; a new instance sends channelNumber as 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int channelNumber {
            get {
                return this.channelNumberField;
            }
            set {
                this.channelNumberField = value;
            }
        }
        
        /// <summary>
        /// XmlElement on an array writes one forcedSsrcs element per item, directly under the root
        /// with no wrapper. For example {"a","b"} becomes two sibling forcedSsrcs elements. When
        /// reading, the repeated elements are gathered back into an array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] forcedSsrcs {
            get {
                return this.forcedSsrcsField;
            }
            set {
                this.forcedSsrcsField = value;
            }
        }
    }

    /// <summary>
    /// Carries free text for the component named by componentId; the class puts no limit on its
    /// length or content.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetTextReq {
        
        private RealPresenceDesktop.XMLAPI.schema.ComponentId componentIdField;
        
        private string textField;
        
        [System.Xml.Serialization.XmlElementAttribute("ComponentId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.ComponentId componentId {
            get {
                return this.componentIdField;
            }
            set {
                this.componentIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }

    /// <summary>
    /// Same layout as SetTextReq, but the second child is an int that is always written, so an
    /// unset value goes out as 0.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetValueReq {
        
        private RealPresenceDesktop.XMLAPI.schema.ComponentId componentIdField;
        
        private int valueField;
        
        [System.Xml.Serialization.XmlElementAttribute("ComponentId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.ComponentId componentId {
            get {
                return this.componentIdField;
            }
            set {
                this.componentIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int value {
            get {
                return this.valueField;
            }
            set {
                // value here is the setter parameter, not the property named value, so the int is
                // stored without recursion.
                this.valueField = value;
            }
        }
    }

    /// <summary>
    /// The single child is created lazily and qualified with the schema namespace, so even an empty
    /// request writes a VideoInputDevice element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetVideoInputReq {
        
        private RealPresenceDesktop.XMLAPI.schema.VideoInputDevice videoInputDeviceField;
        
        [System.Xml.Serialization.XmlElementAttribute("VideoInputDevice", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.VideoInputDevice VideoInputDevice {
            get {
                if ((this.videoInputDeviceField == null)) {
                    this.videoInputDeviceField = new RealPresenceDesktop.XMLAPI.schema.VideoInputDevice();
                }
                return this.videoInputDeviceField;
            }
            set {
                this.videoInputDeviceField = value;
            }
        }
    }

    /// <summary>
    /// Like SetVideoInputReq, the getter never returns null, so a LayoutUnit element is always
    /// present in the output.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetVideoLayoutReq {
        
        private RealPresenceDesktop.XMLAPI.schema.LayoutUnit layoutUnitField;
        
        [System.Xml.Serialization.XmlElementAttribute("LayoutUnit", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.LayoutUnit LayoutUnit {
            get {
                if ((this.layoutUnitField == null)) {
                    this.layoutUnitField = new RealPresenceDesktop.XMLAPI.schema.LayoutUnit();
                }
                return this.layoutUnitField;
            }
            set {
                this.layoutUnitField = value;
            }
        }
    }

    /// <summary>
    /// volume is always written, 0 by default, with no range check.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetVolumeReq {
        
        private int volumeField;
        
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

    /// <summary>
    /// Elements are written in the order windowId, terminalId, base64Handle; only terminalId is in
    /// the schema namespace.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetWindowHandleReq {
        
        private RealPresenceDesktop.XMLAPI.schema.WindowId windowIdField;
        
        private string terminalIdField;
        
        private string base64HandleField;
        
        [System.Xml.Serialization.XmlElementAttribute("WindowId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.WindowId windowId {
            get {
                return this.windowIdField;
            }
            set {
                this.windowIdField = value;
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
        
        /// <summary>
        /// Carried as an ordinary string. This class neither encodes nor decodes it, so whatever
        /// text is set becomes the element's content unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string base64Handle {
            get {
                return this.base64HandleField;
            }
            set {
                this.base64HandleField = value;
            }
        }
    }

    /// <summary>
    /// Pairs the same unqualified WindowId element used by SetFullScreenReq with a WindowState
    /// element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SetWindowStateReq {
        
        private RealPresenceDesktop.XMLAPI.schema.WindowId windowIdField;
        
        private RealPresenceDesktop.XMLAPI.schema.WindowState windowStateField;
        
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
        /// The element is named "WindowState". The getter returns the stored value with no default
        /// object.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("WindowState", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RealPresenceDesktop.XMLAPI.schema.WindowState windowState {
            get {
                return this.windowStateField;
            }
            set {
                this.windowStateField = value;
            }
        }
    }

    /// <summary>
    /// Has no members, so it serializes to an empty root element; the element name alone identifies
    /// the request.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class ShowCameraConfigurationReq {
    }

    /// <summary>
    /// Its only content is terminalId in the schema namespace. If terminalId is null, the output is
    /// an empty root element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class ShowNoVideoPictureReq {
        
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

    /// <summary>
    /// An empty request, like ShowCameraConfigurationReq; only the root element name carries
    /// meaning.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SoftwareUpdateCheckReq {
    }

    /// <summary>
    /// The single child is created on first read and qualified with the schema namespace, so it is
    /// always present in output.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SoftwareUpdateNotifyReq {
        
        private RealPresenceDesktop.XMLAPI.schema.SoftwareUpdateMessage softwareUpdateMessageField;
        
        [System.Xml.Serialization.XmlElementAttribute("SoftwareUpdateMessage", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.SoftwareUpdateMessage SoftwareUpdateMessage {
            get {
                if ((this.softwareUpdateMessageField == null)) {
                    this.softwareUpdateMessageField = new RealPresenceDesktop.XMLAPI.schema.SoftwareUpdateMessage();
                }
                return this.softwareUpdateMessageField;
            }
            set {
                this.softwareUpdateMessageField = value;
            }
        }
    }

    /// <summary>
    /// Both strings are unqualified and optional in output: a null status or err is left out, while
    /// an empty string writes an empty element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class SoftwareUpdateStatusReq {
        
        private string statusField;
        
        private string errField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string err {
            get {
                return this.errField;
            }
            set {
                this.errField = value;
            }
        }
    }

    /// <summary>
    /// The property is spelled terminalID, and the element takes that name exactly. Other classes
    /// in this file use terminalId, and because XML names are case-sensitive, a reader expecting
    /// one spelling will not match the other.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class StartAudioStreamCallbackReq {
        
        private string terminalIDField;
        
        private RealPresenceDesktop.XMLAPI.schema.RecordAudioStreamCtrl recordAudioStreamCtrlField;
        
        private int formatField;
        
        private int intervalField;
        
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
        /// Created lazily and qualified with the schema namespace. The RecordAudioStreamCtrl
        /// element is always written, between terminalID and format.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RecordAudioStreamCtrl", Namespace="http://www.dratavia.com/cmad/xml/schema")]
        public RealPresenceDesktop.XMLAPI.schema.RecordAudioStreamCtrl RecordAudioStreamCtrl {
            get {
                if ((this.recordAudioStreamCtrlField == null)) {
                    this.recordAudioStreamCtrlField = new RealPresenceDesktop.XMLAPI.schema.RecordAudioStreamCtrl();
                }
                return this.recordAudioStreamCtrlField;
            }
            set {
                this.recordAudioStreamCtrlField = value;
            }
        }
        
        /// <summary>
        /// format and interval are always written and default to 0. Nothing here restricts their
        /// values.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int interval {
            get {
                return this.intervalField;
            }
            set {
                this.intervalField = value;
            }
        }
    }

    /// <summary>
    /// An empty request whose only content is its root element name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/request")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/request", IsNullable=false)]
    public class StartLicenseModuleReq {
    }
}
