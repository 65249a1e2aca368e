/*
 * Event data for a content request from a room device: the request type, the smart-pairing mode
 * and the ContentItem involved.
 */
using System;

namespace RealPresenceContent.Model.SmartPairing
{
    public class RoomDeviceContentRequestChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults to Disconnect, so args sent without setting RequestType read as a disconnect
        /// request.
        /// </summary>
        private RoomDeviceContentRequestType _requestType = RoomDeviceContentRequestType.Disconnect;
        public RoomDeviceContentRequestType RequestType
        {
            get { return _requestType; }
            set
            {
                if (_requestType != value)
                {
                    _requestType = value;
                }
            }
        }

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

        /// <summary>
        /// Null until set; the setter compares by reference because ContentItem defines no
        /// equality, so a different instance with the same values is still stored.
        /// </summary>
        private ContentItem _contentItem;
        public ContentItem ContentItem
        {
            get { return _contentItem; }
            set
            {
                if (_contentItem != value)
                {
                    _contentItem = value;
                }
            }
        }
    }
}
