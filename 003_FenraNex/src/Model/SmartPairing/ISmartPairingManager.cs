/*
 * Declares the enums shared by the room-device pairing code and the internal smart pairing manager
 * contract. The manager connects over IP with credentials and a device type, or over USB by device
 * path, and authenticates with a password for a mode. It reports connection, authentication, call,
 * device-info and playback changes through events, while matching properties hold the latest
 * values.
 */
using RealPresenceContent.Model.SmartPairing.PPCIP;
using System;

namespace RealPresenceContent.Model.SmartPairing
{
    /// <summary>
    /// None is the zero value, so an unset mode reads None.
    /// </summary>
    public enum SmartPairingMode
    {
        None,
        PPCIP,
    }

    /// <summary>
    /// NONE is declared last, so an unset field of this type holds PPCIP_COMMUNICATION_IP, not
    /// NONE.
    /// </summary>
    public enum PPCIP_COMMUNICATION_MODE
    {
        PPCIP_COMMUNICATION_IP, 
        PPCIP_COMMUNICATION_USB,
        PPCIP_COMMUNICATION_NONE,
    }

    /// <summary>
    /// Internal. PholioManager keeps sleep prevention in place while the PPCIP manager reports
    /// Playing or ContentCovered.
    /// </summary>
    internal enum PlayContentStatus
    {
        Start,
        Playing,
        Stopped,
        ContentCovered,
    }

    public enum RoomDeviceAuthenticationStatus
    {
        Success,
        Needed,
        Failure,
    }

    public enum RoomDeviceCallStatus
    {
        Disconnected,
        Ringing,
        Incoming,
        Connecting,
        Connected,
        Disconnecting,
    }

    public enum RoomDeviceConnectionStatus
    {
        Disconnected,
        Connecting,
        Connected,
        Disconnecting,
    }

    public enum RoomDeviceContentRequestType
    {
        Connect,
        Play,
        StopPlay,
        Disconnect,
    }

    public enum RoomDeviceInfoType
    {
        Mute,
        Volume,
        DeviceName,
        AutoAnswer,
    }

    internal interface ISmartPairingManager
    {
        void Connect(string username, string password, string ip, GsHdxDevice.DEVICE_TYPE deviceType);
        void ConnectUSB(string devicePath);
        /// <summary>
        /// Takes the pairing mode along with the password, so authentication is tied to a mode.
        /// </summary>
        void Authenticate(string password, SmartPairingMode mode);
        void Disconnect();
        void CancelConnect();

        event EventHandler RoomDeviceConnectTimeout;

        event EventHandler RoomDeviceConnecting;
        event EventHandler RoomDeviceConnected;
        event EventHandler RoomDeviceDisconnected;
        event EventHandler<RoomDeviceConnectionAuthenticationEventArgs> RoomDeviceConnectionAuthenticationChanged;

        event EventHandler<RoomDeviceInfoChangedEventArgs> RoomDeviceInfoChanged;
        event EventHandler<RoomDeviceCallStatusChangedEventArgs> RoomDeviceCallStatusChanged;

        event EventHandler<RoomDeviceConnectionStatusChangedEventArgs> RoomDeviceConnectionStatusChanged;
        event EventHandler<PlayContentStatusChangedEventArgs> PlayContentStatusChanged;

        IPPCIPManager PPCIP { get; }

        bool IsDiscoveringDevices { get; }

        SmartPairingMode CurrentSmartPairingMode { get; set; }

        ConnectItem CurrentConnectItem { get; set; }

        RoomDeviceCallStatus CallStatus { get; }

        RoomDeviceConnectionStatus ConnectionStatus { get; }

        RoomDeviceConnectionStatus LastConnectionStatus { get; }

        PlayContentStatus PlayContentStatus { get; }

        bool IsAutoAnswerEnabled { get; }
    }
}
