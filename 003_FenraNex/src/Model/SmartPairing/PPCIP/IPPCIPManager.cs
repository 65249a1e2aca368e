/*
 * Declares the contract for a room-device pairing manager: callers connect by IP with credentials
 * or by USB, authenticate, then start and stop content playback. Implementations report timeouts,
 * errors and status changes through events and keep the current connection, content and error
 * state in read-write properties.
 */
using RealPresenceContent.ServiceEngine;
using RealPresenceDesktop.XMLAPI.schema;
using System;

namespace RealPresenceContent.Model.SmartPairing.PPCIP
{
    internal interface IPPCIPManager
    {
        void Connect(string username, string password, string ip, GsHdxDevice.DEVICE_TYPE deviceType);

        void Authenticate(string password);

        void Disconnect();

        void CancelConnect();

        /// <summary>
        /// Takes the content window handle as a string and the remote-play flag as an int rather
        /// than a bool.
        /// </summary>
        void StartPlayingContent(string contentHwnd, ContentType contentType, int isRemotePlay);

        void StopPlayingContent();

        event EventHandler RoomDeviceConnectTimeout;

        event EventHandler<RoomDeviceConnectErrorEventArgs> RoomDeviceConnectErrored;
        event EventHandler<RoomDeviceConnectionStatusChangedEventArgs> RoomDeviceConnectionStatusChanged;
        event EventHandler<RoomDeviceConnectionAuthenticationEventArgs> RoomDeviceConnectionAuthenticationChanged;

        event EventHandler<PlayContentStatusChangedEventArgs> PlayContentStatusChanged;
        event EventHandler<PlayContentErrored> PlayContentErrored;
        event EventHandler<EventArgs> RPTouchPlayingRequested;

        ContentType CurrentContentType { get; set; }
        ConnectItem CurrentConnectItem { get; set; }
        RoomDeviceConnectionStatus CurrentConnectionStatus { get; set; }
        PlayContentStatus CurrentPlayContentStatus { get; set; }
        PPCIPError CurrentPPCIPError { get; set; }

        string CurrentContentHWND { get; set; }

        bool ConnectionWillStop { get; set; }

        bool IsRPTouchPlaying { get; set; }

        bool IsSwitchingPPCIPStatus { get; set; }

        bool UpdateMediaStatistics(ref short nWidth, ref short nHeight, ref int nFrameRate);

        void ConnectUSB(string deviceName);

        /// <summary>
        /// Returns the mode as an int and hands back the current device name through the out
        /// parameter.
        /// </summary>
        int GetCommMode(out string currentDevice);
    }
}
