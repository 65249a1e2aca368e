/*
 * Event data for a room device call status change, flagging whether the call is outgoing; fields
 * start at the enum default and false.
 */
using System;

namespace RealPresenceContent.Model.SmartPairing
{
    public class RoomDeviceCallStatusChangedEventArgs : EventArgs
    {
        private RoomDeviceCallStatus m_status;
        public RoomDeviceCallStatus Status
        {
            get { return m_status; }
            set
            {
                // Assigns only on change and raises nothing, so it acts as a plain setter.
                if (m_status != value)
                {
                    m_status = value;
                }
            }
        }

        private bool m_isOutgoingCall;
        public bool IsOutgoingCall
        {
            get { return m_isOutgoingCall; }
            set
            {
                if (m_isOutgoingCall != value)
                {
                    m_isOutgoingCall = value;
                }
            }
        }
    }
}
