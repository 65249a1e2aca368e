/*
 * Relays smart pairing events from the shared pairing manager to UI code through one shared
 * object. SharedInstance creates that object on its first call; the private constructor fetches
 * the manager and attaches handlers, and each handler re-raises the matching event of this class.
 * Subscribers attach to this class rather than to the manager. Most handlers replace the sender
 * with this object and pass null in place of plain EventArgs, while the connect-timeout handler
 * passes the original sender and arguments through unchanged.
 */
using System;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.ServiceEngine;
using System.Windows;

namespace RealPresenceContent.ViewModel.PPCIP
{
    internal class SmartPairingUIManager : ISmartPairingUIManager
    {
        /// <summary>
        /// Set in the constructor. The SmartPairingManager getter fetches the shared instance again
        /// if this field is null, but the handlers stay attached to whichever instance
        /// registerEvents used.
        /// </summary>
        private ISmartPairingManager _smartPairingManager;
        private static SmartPairingUIManager _sharedInstance;
        /// <summary>
        /// Creates the instance on the first call, with no locking, and returns that same object on
        /// every later call.
        /// </summary>
        public static SmartPairingUIManager SharedInstance()
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = new SmartPairingUIManager();
            }

            return _sharedInstance;
        }

        private SmartPairingUIManager()
        {
            // The manager must be assigned before registerEvents, which reads this field to attach
            // the handlers.
            _smartPairingManager = RealPresenceContent.Model.SmartPairing.SmartPairingManager.SharedInstance();
            registerEvents();
        }

        public event EventHandler RoomDeviceConnectTimeout;
        public event EventHandler RoomDeviceConnecting;
        public event EventHandler RoomDeviceConnected;
        public event EventHandler RoomDeviceDisconnected;
        public event EventHandler<RoomDeviceArrayUpdateEventArgs> RoomDeviceArrayUpdated;
        public event EventHandler<RoomDeviceConnectionAuthenticationEventArgs> RoomDeviceConnectionAuthenticationChanged;
        public event EventHandler<RoomDeviceInfoChangedEventArgs> RoomDeviceInfoChanged;
        public event EventHandler<RoomDeviceCallStatusChangedEventArgs> RoomDeviceCallStatusChanged;
        public event EventHandler<RoomDeviceConnectionStatusChangedEventArgs> RoomDeviceConnectionStatusChanged;
        public event EventHandler<PlayContentStatusChangedEventArgs> PlayContentStatusChanged;

        public ISmartPairingManager SmartPairingManager
        {
            get
            {
                if (_smartPairingManager == null)
                {
                    _smartPairingManager = RealPresenceContent.Model.SmartPairing.SmartPairingManager.SharedInstance();
                }
                return _smartPairingManager;
            }
        }

        /// <summary>
        /// Removing a handler that was never added does nothing and does not throw for ordinary
        /// events, so this can run before any registration.
        /// </summary>
        private void unregisterEvents()
        {
            _smartPairingManager.RoomDeviceConnectTimeout -= _smartPairingManager_RoomDeviceConnectTimeout;
            _smartPairingManager.RoomDeviceConnecting -= SmartPairingManager_RoomDeviceConnecting;
            _smartPairingManager.RoomDeviceConnected -= SmartPairingManager_RoomDeviceConnected;
            _smartPairingManager.RoomDeviceDisconnected -= SmartPairingManager_RoomDeviceDisconnected;
            _smartPairingManager.RoomDeviceConnectionAuthenticationChanged -= SmartPairing_RoomDeviceConnectionAuthenticationChanged;
            _smartPairingManager.RoomDeviceConnectionStatusChanged -= SmartPairing_RoomDeviceConnectionStatusChanged;
            _smartPairingManager.RoomDeviceInfoChanged -= SmartPairing_RoomDeviceInfoChanged;
            _smartPairingManager.RoomDeviceCallStatusChanged -= SmartPairingManager_RoomDeviceCallStatusChanged;
            _smartPairingManager.PlayContentStatusChanged -= this.SmartPairingManager_PlayContentStatusChanged;
        }

        /// <summary>
        /// Detaching first keeps each handler attached only once, so calling this again does not
        /// make subscribers receive every event twice.
        /// </summary>
        private void registerEvents()
        {
            unregisterEvents();
            _smartPairingManager.RoomDeviceConnectTimeout += _smartPairingManager_RoomDeviceConnectTimeout;
            _smartPairingManager.RoomDeviceConnecting += SmartPairingManager_RoomDeviceConnecting;
            _smartPairingManager.RoomDeviceConnected += SmartPairingManager_RoomDeviceConnected;
            _smartPairingManager.RoomDeviceDisconnected += SmartPairingManager_RoomDeviceDisconnected;
            _smartPairingManager.RoomDeviceConnectionAuthenticationChanged += SmartPairing_RoomDeviceConnectionAuthenticationChanged;
            _smartPairingManager.RoomDeviceConnectionStatusChanged += SmartPairing_RoomDeviceConnectionStatusChanged;
            _smartPairingManager.RoomDeviceInfoChanged += SmartPairing_RoomDeviceInfoChanged;
            _smartPairingManager.RoomDeviceCallStatusChanged += SmartPairingManager_RoomDeviceCallStatusChanged;
            _smartPairingManager.PlayContentStatusChanged += SmartPairingManager_PlayContentStatusChanged;
        }


        /// <summary>
        /// Passes the manager's sender and arguments through unchanged, unlike the other forwarders
        /// in this class.
        /// </summary>
        private void _smartPairingManager_RoomDeviceConnectTimeout(object sender, EventArgs e)
        {
            // The null check skips raising the event when nothing has subscribed, because invoking
            // a null delegate would throw.
            if (RoomDeviceConnectTimeout != null)
            {
                RoomDeviceConnectTimeout(sender, e);
            }
        }

        /// <summary>
        /// Subscribers receive this object as the sender and null as the event arguments, so they
        /// must not read e.
        /// </summary>
        void SmartPairingManager_RoomDeviceDisconnected(object sender, EventArgs e)
        {
            if (RoomDeviceDisconnected != null)
            {
                RoomDeviceDisconnected(this, null);
            }
        }

        void SmartPairingManager_RoomDeviceConnected(object sender, EventArgs e)
        {
            if (RoomDeviceConnected != null)
            {
                RoomDeviceConnected(this, null);
            }
        }

        void SmartPairingManager_RoomDeviceConnecting(object sender, EventArgs e)
        {
            if (RoomDeviceConnecting != null)
            {
                RoomDeviceConnecting(this, null);
            }
        }
        /// <summary>
        /// Event arguments that carry data are passed on as received; only the sender is replaced
        /// with this object.
        /// </summary>
        void SmartPairingManager_PlayContentStatusChanged(object sender, PlayContentStatusChangedEventArgs e)
        {
            if (PlayContentStatusChanged != null)
            {
                PlayContentStatusChanged(this, e);
            }
        }

        void SmartPairing_RoomDeviceInfoChanged(object sender, RoomDeviceInfoChangedEventArgs e)
        {
            if (RoomDeviceInfoChanged != null)
            {
                RoomDeviceInfoChanged(this, e);
            }
        }

        void SmartPairing_RoomDeviceConnectionStatusChanged(object sender, RoomDeviceConnectionStatusChangedEventArgs e)
        {
            if (RoomDeviceConnectionStatusChanged != null)
            {
                RoomDeviceConnectionStatusChanged(this, e);
            }
        }

        void SmartPairing_RoomDeviceConnectionAuthenticationChanged(object sender, RoomDeviceConnectionAuthenticationEventArgs e)
        {
            if (RoomDeviceConnectionAuthenticationChanged != null)
            {
                RoomDeviceConnectionAuthenticationChanged(this, e);
            }
        }

        void SmartPairing_RoomDeviceArrayUpdated(object sender, RoomDeviceArrayUpdateEventArgs e)
        {
            if (RoomDeviceArrayUpdated != null)
            {
                RoomDeviceArrayUpdated(this, e);
            }
        }

        void SmartPairingManager_RoomDeviceCallStatusChanged(object sender, RoomDeviceCallStatusChangedEventArgs e)
        {
            if (RoomDeviceCallStatusChanged != null)
            {
                RoomDeviceCallStatusChanged(this, e);
            }
        }
    }
}
