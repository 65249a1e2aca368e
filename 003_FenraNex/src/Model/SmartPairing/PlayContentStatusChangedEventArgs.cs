/*
 * Event data reporting a play-content status together with the smart-pairing mode it belongs to;
 * both are settable after construction and raise nothing when changed.
 */
using System;

namespace RealPresenceContent.Model.SmartPairing
{
    class PlayContentStatusChangedEventArgs : EventArgs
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
        public PlayContentStatus PlayContentStatus
        {
            get { return _playContentStatus; }
            set
            {
                if (_playContentStatus != value)
                {
                    _playContentStatus = value;
                }
            }
        }
        /// <summary>
        /// Declared after the properties but still initialized before any constructor body runs, so
        /// a fresh instance reports Stopped until set.
        /// </summary>
        private PlayContentStatus _playContentStatus = PlayContentStatus.Stopped;

    }
}
