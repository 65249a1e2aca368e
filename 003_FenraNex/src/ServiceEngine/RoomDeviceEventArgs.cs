/*
 * Two read-only event payloads for room devices: the device array of an update, and a received
 * command as a type and value string pair, both set once in their constructors.
 */
using System;
using XMLAPI = RealPresenceDesktop.XMLAPI;

namespace RealPresenceContent.ServiceEngine
{
    public class RoomDeviceArrayUpdateEventArgs : EventArgs
    {
        public RoomDeviceArrayUpdateEventArgs(XMLAPI.schema.RoomDevice[] roomDevices)
        {
            RoomDevices = roomDevices;
        }
        /// <summary>
        /// The array reference is kept as passed, so later changes to that array show here.
        /// </summary>
        public XMLAPI.schema.RoomDevice[] RoomDevices { get; private set; }
    }

    public class RoomDeviceCommandReceivedEventArgs : EventArgs
    {
        public RoomDeviceCommandReceivedEventArgs(string type, string value)
        {
            Type = type;
            Value = value;
        }
        public string Type { get; private set; }
        public string Value { get; private set; }
    }
}
