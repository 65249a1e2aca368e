/*
 * Defines the enumerations exchanged as XML. Each carries [Serializable] and an [XmlType] naming
 * one shared schema namespace, so XmlSerializer places every enum type in that namespace and
 * writes and reads values as member names. Many types hold a single member. PPCIPError and
 * PPCIPStatus give several names to one number. The rest count up from 0 in declaration order.
 * There are no methods or shared state; the types are plain values.
 */
using System;
using System.Xml.Serialization;

namespace RealPresenceDesktop.XMLAPI.schema
{
    /// <summary>
    /// Like each single-member enum that follows, AECStatus has only UNKNOWN, worth 0, so
    /// default(AECStatus) is UNKNOWN and so is every value that can be read from XML. Any other
    /// text for this type makes XmlSerializer fail while reading the document.
    /// </summary>
    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum AECStatus
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum AESEncryptionType
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum AddressType
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum CallMode
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum CallSettingsType
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum CallType
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum CallWindowMode
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum ComponentId
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum ComponentStatus
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum ContentStatus
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum DTMFKey
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum DirectoryServiceErrorCode
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum DirectoryServiceOperationType
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum DisconnectCause
    {
        /// <summary>
        /// ABORTED is the only member and equals 0, so an unset DisconnectCause reads as ABORTED
        /// rather than as some neutral state.
        /// </summary>
        ABORTED
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum FECCAction
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum FECCKey
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum FileType
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum IceStatus
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum LDAPAuthenticationType
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum LDAPServerType
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum LayoutStyle
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum LogLevel
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum MonitorVideoAdjustment
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum MonitorVideoFormat
    {
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum PPCIPError
    {
        /// <summary>
        /// Several names share one number here. Each member without an initializer is one more than
        /// the member before it, even when that one is an alias. So APP_ERR_OK and CONNECTED are 0,
        /// and PPCIP_ERROR_BAD_CONNECTION on the next numbered line becomes 1.
        /// </summary>
        PPCIP_ERROR_NONE,
        APP_ERR_OK = PPCIP_ERROR_NONE,
        CONNECTED = PPCIP_ERROR_NONE,
        PPCIP_ERROR_BAD_CONNECTION,
        INSUFFICIENT_MEMORY = PPCIP_ERROR_BAD_CONNECTION,
        /// <summary>
        /// Counting goes on after INSUFFICIENT_MEMORY (1): CONTENT_COVERED gets 2 and
        /// AUTHENTICATION_NEEDED gets 3, which the three following aliases reuse.
        /// </summary>
        PPCIP_ERROR_CONTENT_COVERED,
        PPCIP_ERROR_AUTHENTICATION_NEEDED,
        AUTHENTICATION_FAILURE = PPCIP_ERROR_AUTHENTICATION_NEEDED,
        APP_ERR_INVALID_PASSWORD = PPCIP_ERROR_AUTHENTICATION_NEEDED,
        tmodernerrInvalidPassword = PPCIP_ERROR_AUTHENTICATION_NEEDED,
        /// <summary>
        /// Counting resumes after the aliases at 3, giving 4 here, 5 for CONSUMER_BUSY, 6 for
        /// SW_INCOMPATIBLE and 7 for GENERIC. Converting one of these numbers to text may give any
        /// of its names, so compare by value rather than by string.
        /// </summary>
        APP_ERR_CONNECTION_FAILED,
        tmodernerrConnection = APP_ERR_CONNECTION_FAILED,
        CONNECTION_TIME_OUT = APP_ERR_CONNECTION_FAILED,
        APP_ERR_CONSUMER_BUSY,
        tmodernerrFarEndBusy = APP_ERR_CONSUMER_BUSY,
        APP_ERR_SW_INCOMPATIBLE,
        tmodernerrIncorrectVersion = APP_ERR_SW_INCOMPATIBLE,
        APP_ERR_GENERIC,
        tmodernerrUnknown = APP_ERR_GENERIC,
        /// <summary>
        /// Closes the sequence at 8 and has no alias.
        /// </summary>
        REQUESTED_DATA_UNAVAILABLE
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum PPCIPStatus
    {
        /// <summary>
        /// PPCIP_STAT_IDLE through PPCIP_STAT_PLAYING take 0 to 4 in order.
        /// </summary>
        PPCIP_STAT_IDLE,
        PPCIP_STAT_CONNECTING,
        PPCIP_STAT_CONNECTED,
        PPCIP_STAT_TRYPLAY,
        PPCIP_STAT_PLAYING,
        /// <summary>
        /// PPCIP_STATUS_DISCONNECTED restarts at 0, so the four implicit names after it take 1 to
        /// 4. Each one pairs with the PPCIP_STAT member at the same position; for example,
        /// PPCIP_STATUS_START equals PPCIP_STAT_TRYPLAY (3).
        /// </summary>
        PPCIP_STATUS_DISCONNECTED = PPCIP_STAT_IDLE, PPCIP_STATUS_CONNECTING, PPCIP_STATUS_CONNECTED, PPCIP_STATUS_START, PPCIP_STATUS_PLAYING
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum PositionType
    {
        /// <summary>
        /// From here on members carry no initializers and number from 0 in declaration order.
        /// Inserting or reordering a member therefore changes the number of every later member
        /// wherever numeric values are stored or exchanged.
        /// </summary>
        PositionType_Signal,
        PositionType_Left,
        PositionType_Right,
        PositionType_Top,
        PositionType_Bottom,
        PositionType_Duplicate
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum ProvisionEventType
    {
        TYPE_GK,
        TYPE_SIP,
        TYPE_LDAP,
        TYPE_XMPP
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum ProvisionStatus
    {
        /// <summary>
        /// LOGIN_SUCCESS is 0 and thus the default. The members after PROVISION_SUCCESS (3) run
        /// from INVALID_CREDENTIAL (4) to LICENSE_COUNT_EXHAUSTED (18).
        /// </summary>
        LOGIN_SUCCESS,
        LOGOUT_SUCCESS,
        PROVISION_START,
        PROVISION_SUCCESS,
        INVALID_CREDENTIAL,
        INVALID_SERVER,
        LICENSE_ERROR,
        NETWORK_ERROR,
        TIMEOUT,
        DATA_CORRUPTION,
        AUTOSEARCH_FAILURE,
        UNKNOWN_ERROR,
        SELF_CERT_ERROR,
        PEER_CERT_ERROR,
        EXCEED_DEVICE_COUNT_PER_USER,
        INACTIVE_USER,
        LICENSE_IS_INVALID,
        LICENSE_IS_EXPIRED,
        LICENSE_COUNT_EXHAUSTED
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum QoSServiceType
    {
        IP_PRECEDENCE,
        DIFFSERV
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum RecordPlaybackAction
    {
        START,
        STOP,
        PAUSE,
        RESUME,
        RELOCATE,
        REMOTE_SET_VIDEO,
        REMOTE_SET_AUDIO,
        REMOTE_CLEAR_AUDIO,
        REMOTE_CLEAR_VIDEO
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum RegFailReason
    {
        /// <summary>
        /// RegFail_DuplicateAlias is 0, so an unset reason reads as a duplicate alias.
        /// RegFail_UnKnown is 2 and is not the default.
        /// </summary>
        RegFail_DuplicateAlias,
        RegFail_Timeout,
        RegFail_UnKnown,
        RegFail_AuthFailed,
        RegFail_ServerError,
        RegFail_ServerReject,
        RegFail_LostConnection,
        RegFail_ConfigError,
        RegFail_FinalFailed,
        RegFail_TlsCertError,
        RegFail_ResourceUnavailable
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum RegState
    {
        /// <summary>
        /// State_Registering is 0 and the default, and State_UnRegisterFailed is 5.
        /// </summary>
        State_Registering,
        State_Registered,
        State_RegisterFailed,
        State_UnRegistering,
        State_UnRegistered,
        State_UnRegisterFailed
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum RegType
    {
        H323,
        SIP,
        /// <summary>
        /// ALL is its own member with value 2. It is not a combination of H323 (0) and SIP (1),
        /// since the enum has no Flags attribute and those values cannot be OR-ed into it.
        /// </summary>
        ALL
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum RequireConfPasswordCause
    {
        PASSWORD_NEEDED,
        PASSWORD_WRONG,
        PASSWORD_RIGHT
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum SIPProtocolType
    {
        /// <summary>
        /// TCP is 0, so an unset SIPProtocolType reads as TCP.
        /// </summary>
        TCP,
        UDP,
        TLS
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum SUTLiteMessageType
    {
        INCOMING_CALL,
        TERMINATE_CALL
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum ServerType
    {
        CMA,
        MOBILESERVER,
        /// <summary>
        /// UNKNOWN sits at 2 here, so default(ServerType) is CMA (0), not UNKNOWN. DMSSERVER
        /// follows at 3.
        /// </summary>
        UNKNOWN,
        DMSSERVER
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum ShareType
    {
        SHARING_MONITOR,
        SHARING_APP
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum SpeakerType
    {
        /// <summary>
        /// RING_BACK is 0 and EARLY_MEDIA is 7.
        /// </summary>
        RING_BACK,
        INCOMING_CALL,
        INCOMING_IM,
        CONTACT_OFFLINE,
        ADDED_ME,
        CONTACT_ONLINE,
        AUDIO_CALL_TEST,
        EARLY_MEDIA
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum StreamId
    {
        ARX,
        ATX,
        PVRX,
        PVTX,
        CRX,
        CTX,
        AVRX,
        AVTX,
        /// <summary>
        /// The combined names from ATRX onward are plain members numbered 8 through 13
        /// (ATRX_CTX_PVRX). They are not bitwise unions of the single-stream members before them.
        /// </summary>
        ATRX,
        ATRX_PVRX,
        ATRX_CRX,
        ATRX_CVRX,
        ATRX_CTX,
        ATRX_CTX_PVRX
    }
    
    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum SvcLayoutModeType
    {
        /// <summary>
        /// SVC_LAYOUT_MODE_UNKNOWN takes 0 and is therefore the default. The trailing comma after
        /// the last member is legal C# and adds no member.
        /// </summary>
        SVC_LAYOUT_MODE_UNKNOWN,
        SVC_LAYOUT_MODE_AVC,
        SVC_LAYOUT_MODE_1_X_1,
        SVC_LAYOUT_MODE_1_X_2,
        SVC_LAYOUT_MODE_1_P_2,
        SVC_LAYOUT_MODE_2_X_2,
        SVC_LAYOUT_MODE_1_P_3,
        SVC_LAYOUT_MODE_1_P_5,
        SVC_LAYOUT_MODE_3_X_3,
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum SystemMuteDevice
    {
        /// <summary>
        /// Mic is 0 and Speaker 1.
        /// </summary>
        Mic,
        Speaker
    }

    [Serializable]
    [XmlType(Namespace = "http://www.dratavia.com/cmad/xml/schema")]
    public enum TerminalStatus
    {
        /// <summary>
        /// IDLE is 0, and the numbers follow declaration order. For example, DISCONNECTED is 5,
        /// INIT 6, DIALTONE 7, and DOUBLEHOLD ends at 12.
        /// </summary>
        IDLE,
        OFFERING,
        PROCEEDING,
        RINGBACK,
        CONNECTED,
        DISCONNECTED,
        INIT,
        DIALTONE,
        TRANSFERING,
        WAITADDRESSACK,
        HELD,
        HOLD,
        DOUBLEHOLD
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum WindowId
    {
        /// <summary>
        /// LOCAL_VIDEO is 0 and the default; LOCAL_CONTENT is 4.
        /// </summary>
        LOCAL_VIDEO,
        REMOTE_VIDEO,
        PIP_VIDEO,
        CONTENT,
        LOCAL_CONTENT
    }

    [Serializable]
    [XmlType(Namespace= "http://www.dratavia.com/cmad/xml/schema")]
    public enum WindowState
    {
        /// <summary>
        /// TOP is 0 and the default. START_CAMERA (3) and STOP_CAMERA (4) share this enum with the
        /// visibility members, so one value cannot express both a camera action and a window state.
        /// </summary>
        TOP,
        NORMAL,
        INVISIBLE,
        START_CAMERA,
        STOP_CAMERA
    }
}
