/*
 * Generic event data for a room device info change: Type names which setting changed, and
 * BoolValue, IntValue and StringValue are slots the sender fills; this class links no slot to a
 * type, so readers pick the slot by Type.
 */
using System;

namespace RealPresenceContent.Model.SmartPairing
{
    public class RoomDeviceInfoChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Defaults are Type AutoAnswer, BoolValue false, IntValue 0 and StringValue empty rather
        /// than null, so an unset args object reads as an AutoAnswer change with false.
        /// </summary>
        private RoomDeviceInfoType _type = RoomDeviceInfoType.AutoAnswer;
        private SmartPairingMode _smartPairingMode;
        private bool _boolValue;
        private int _intValue;
        private string _stringValue = "";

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
        public RoomDeviceInfoType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                }
            }
        }
        public bool BoolValue
        {
            get { return _boolValue; }
            set
            {
                if (_boolValue != value)
                {
                    _boolValue = value;
                }
            }
        }
        public int IntValue
        {
            get { return _intValue; }
            set
            {
                if (_intValue != value)
                {
                    _intValue = value;
                }
            }
        }
        public string StringValue
        {
            get { return _stringValue; }
            set
            {
                if (_stringValue != value)
                {
                    _stringValue = value;
                }
            }
        }
    }
}
