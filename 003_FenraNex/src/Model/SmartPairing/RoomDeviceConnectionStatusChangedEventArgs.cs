/*
 * Event data carrying a new RoomDeviceConnectionStatus and the smart-pairing mode it applies to,
 * as mutable properties that start at their enum defaults.
 */
using System;

namespace RealPresenceContent.Model.SmartPairing
{
    public class RoomDeviceConnectionStatusChangedEventArgs : EventArgs
    {
        private RoomDeviceConnectionStatus m_status;
        public RoomDeviceConnectionStatus Status
        {
            get { return m_status; }
            set
            {
                // Same-value assignments are skipped, with no notification either way.
                if (m_status != value)
                {
                    m_status = value;
                }
            }
        }

        private SmartPairingMode m_smartPairingMode;
        public SmartPairingMode SmartPairingMode
        {
            get { return m_smartPairingMode; }
            set
            {
                if (m_smartPairingMode != value)
                {
                    m_smartPairingMode = value;
                }
            }
        }
    }
}
