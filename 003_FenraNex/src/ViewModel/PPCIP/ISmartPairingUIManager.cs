/*
 * Internal UI-facing view of smart pairing. It repeats the connection, authentication,
 * device-info, call and playback events of ISmartPairingManager, adds RoomDeviceArrayUpdated, and
 * exposes the manager itself for direct calls.
 */
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Model.SmartPairing.PPCIP;
using RealPresenceContent.ServiceEngine;
using System;

namespace RealPresenceContent.ViewModel.PPCIP
{
    internal interface ISmartPairingUIManager
    {
        event EventHandler RoomDeviceConnectTimeout;
        event EventHandler RoomDeviceConnecting;
        event EventHandler RoomDeviceConnected;
        event EventHandler RoomDeviceDisconnected;
        event EventHandler<RoomDeviceConnectionAuthenticationEventArgs> RoomDeviceConnectionAuthenticationChanged;
        event EventHandler<RoomDeviceInfoChangedEventArgs> RoomDeviceInfoChanged;
        event EventHandler<RoomDeviceCallStatusChangedEventArgs> RoomDeviceCallStatusChanged;
        event EventHandler<RoomDeviceConnectionStatusChangedEventArgs> RoomDeviceConnectionStatusChanged;
        event EventHandler<PlayContentStatusChangedEventArgs> PlayContentStatusChanged;
        /// <summary>
        /// The only event not declared on ISmartPairingManager. Its args type matches the
        /// room-control dispatcher's RoomDeviceArrayUpdateReceived.
        /// </summary>
        event EventHandler<RoomDeviceArrayUpdateEventArgs> RoomDeviceArrayUpdated;

        ISmartPairingManager SmartPairingManager { get; }
    }
}
