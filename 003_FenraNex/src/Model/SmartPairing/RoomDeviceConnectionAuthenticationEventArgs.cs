/*
 * Event data pairing a RoomDeviceAuthenticationStatus with the smart-pairing mode it came from;
 * both properties are plain settable values with enum defaults.
 */
using System;

namespace RealPresenceContent.Model.SmartPairing
{
    public class RoomDeviceConnectionAuthenticationEventArgs : EventArgs
    {
        private SmartPairingMode _smartPairingMode;
        public SmartPairingMode SmartPairingMode
        {
            get { return _smartPairingMode; }
            set
            {
                if (_smartPairingMode != value)
                {
                    _smartPairingMode = value;
                }
            }
        }
        private RoomDeviceAuthenticationStatus _authenticationStatus;
        public RoomDeviceAuthenticationStatus AuthenticationStatus
        {
            get { return _authenticationStatus; }
            set
            {
                // The comparison only avoids rewriting an equal value; subscribers just read the
                // final value, since setting it raises nothing.
                if (_authenticationStatus != value)
                {
                    _authenticationStatus = value;
                }
            }
        }
    }
}
