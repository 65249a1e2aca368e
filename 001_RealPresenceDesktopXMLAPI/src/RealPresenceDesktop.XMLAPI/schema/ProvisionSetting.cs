namespace RealPresenceDesktop.XMLAPI.schema
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.dratavia.com/cmad/xml/schema")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.dratavia.com/cmad/xml/schema", IsNullable=false)]
    public class ProvisionSetting {
        
        private ProvisionStatus statusCodeField;
        
        private ServerType serverTypeField;
        
        private string expireTimeField;
        
        private string softwareUpdateIntervalField;
        
        private string systemNameField;
        
        private AESEncryptionType aesEncryptionField;
        
        private CallSetting callSettingField;
        
        private H323Setting h323SettingField;
        
        private SIPSetting sIPSettingField;
        
        private LDAPSetting lDAPSettingField;
        
        private XMPPSetting xmppSettingField;
        
        private CDRSetting cdrSettingField;
        
        private QoSSetting qoSSettingField;
        
        private TunnelingSetting tunnelingSettingField;
        
        private CalendarSetting calendarSettingField;
        
        private CCESetting cceSettingField;
        
        private string licenseModeField;
        
        [System.Xml.Serialization.XmlElementAttribute("ProvisionStatus", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ProvisionStatus statusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ServerType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ServerType serverType {
            get {
                return this.serverTypeField;
            }
            set {
                this.serverTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string expireTime {
            get {
                return this.expireTimeField;
            }
            set {
                this.expireTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string softwareUpdateInterval {
            get {
                return this.softwareUpdateIntervalField;
            }
            set {
                this.softwareUpdateIntervalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string systemName {
            get {
                return this.systemNameField;
            }
            set {
                this.systemNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("AESEncryptionType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AESEncryptionType aesEncryption {
            get {
                return this.aesEncryptionField;
            }
            set {
                this.aesEncryptionField = value;
            }
        }
        
        public CallSetting CallSetting {
            get {
                return this.callSettingField;
            }
            set {
                this.callSettingField = value;
            }
        }
        
        public H323Setting H323Setting {
            get {
                return this.h323SettingField;
            }
            set {
                this.h323SettingField = value;
            }
        }
        
        public SIPSetting SIPSetting {
            get {
                return this.sIPSettingField;
            }
            set {
                this.sIPSettingField = value;
            }
        }
        
        public LDAPSetting LDAPSetting {
            get {
                return this.lDAPSettingField;
            }
            set {
                this.lDAPSettingField = value;
            }
        }
        
        public XMPPSetting XMPPSetting {
            get {
                return this.xmppSettingField;
            }
            set {
                this.xmppSettingField = value;
            }
        }
        
        public CDRSetting CDRSetting {
            get {
                if ((this.cdrSettingField == null)) {
                    this.cdrSettingField = new CDRSetting();
                }
                return this.cdrSettingField;
            }
            set {
                this.cdrSettingField = value;
            }
        }
        
        public QoSSetting QoSSetting {
            get {
                if ((this.qoSSettingField == null)) {
                    this.qoSSettingField = new QoSSetting();
                }
                return this.qoSSettingField;
            }
            set {
                this.qoSSettingField = value;
            }
        }
        
        public TunnelingSetting TunnelingSetting {
            get {
                if ((this.tunnelingSettingField == null)) {
                    this.tunnelingSettingField = new TunnelingSetting();
                }
                return this.tunnelingSettingField;
            }
            set {
                this.tunnelingSettingField = value;
            }
        }
        
        public CalendarSetting CalendarSetting {
            get {
                if ((this.calendarSettingField == null)) {
                    this.calendarSettingField = new CalendarSetting();
                }
                return this.calendarSettingField;
            }
            set {
                this.calendarSettingField = value;
            }
        }
        
        public CCESetting CCESetting {
            get {
                if ((this.cceSettingField == null)) {
                    this.cceSettingField = new CCESetting();
                }
                return this.cceSettingField;
            }
            set {
                this.cceSettingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string licenseMode {
            get {
                return this.licenseModeField;
            }
            set {
                this.licenseModeField = value;
            }
        }
    }
}
