using System;

namespace RealPresenceContent.ServiceEngine
{
    internal interface IRoomControlEventDispatcher
    {
        event EventHandler<RoomDeviceArrayUpdateEventArgs> RoomDeviceArrayUpdateReceived; // The XML message means that other personal hdmi touch or wifi additional discovery
        /// <summary>
        /// The same event type as IMediaEventDispatcher.RoomDeviceCommandReceived.
        /// </summary>
        event EventHandler<RoomDeviceCommandReceivedEventArgs> RoomDeviceCommandReceived;

    }
}
