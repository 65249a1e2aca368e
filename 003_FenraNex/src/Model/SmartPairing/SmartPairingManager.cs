/*
 * Keeps one process-wide manager between callers and the PPCIP room-device link, tracking
 * connection, call and content state. On construction it creates a connect item and subscribes to
 * the PPCIP manager's timeout, content, authentication and connection-status events. Its handlers
 * update its own fields and then re-raise each event. Connect and Disconnect forward to PPCIP only
 * while the pairing mode is PPCIP, while ConnectUSB always forwards. The connection-status handler
 * drives the Connecting → Connected step: it picks IP or USB communication mode and fetches the
 * device version for IP links.
 */
using System;
using RealPresenceContent.Model;
using RealPresenceDesktop.XMLAPI.schema;
using System.Windows;
using System.Resources;
using RealPresenceDesktop.XMLAPI;
using Microsoft.Win32;
using System.Windows.Interop;
using RealPresenceContent.Model.SmartPairing.PPCIP;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.Model.SmartPairing
{
	class SmartPairingManager : ISmartPairingManager
	{

		private static SmartPairingManager _sharedInstance = null;
		private static object thisLock = new object();

		/// <summary>
		/// Double-checked lock. The outer null test skips locking once the instance exists. The
		/// inner test stops two threads that both saw null from each building a manager.
		/// </summary>
		public static SmartPairingManager SharedInstance()
		{
			if (_sharedInstance == null)
			{
				lock (thisLock)
				{
					if (_sharedInstance == null)
					{
						_sharedInstance = new SmartPairingManager();
					}
				}
			}
			return _sharedInstance;
		}

		#region Constructor and Registration

		private RoomDeviceCallStatus _callStatus = RoomDeviceCallStatus.Disconnected;
		private RoomDeviceConnectionStatus _connectionStatus = RoomDeviceConnectionStatus.Disconnected;
		private RoomDeviceConnectionStatus _lastConnectionStatus = RoomDeviceConnectionStatus.Disconnected;
		private IPPCIPManager _ppcip = null;
		private PlayContentStatus _playContentStatus = PlayContentStatus.Stopped;
		private bool _isDiscoveringDevices = false;
		private SmartPairingMode _smartPairingMode = SmartPairingMode.PPCIP;
		private bool _isAutoAnswerEnabled = false;

		/// <summary>
		/// CommunicationMode is the link in use and drops back to NONE on a timeout or an unmatched
		/// status event. Within this class, LastCommunicationMode is assigned only when IP or USB
		/// is chosen, so it keeps the last link type after CommunicationMode is cleared.
		/// </summary>
		public PPCIP_COMMUNICATION_MODE CommunicationMode = PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_NONE;
		public PPCIP_COMMUNICATION_MODE LastCommunicationMode = PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_NONE;

		private SmartPairingManager()
		{
			// This must come before registerEvents. That call reads PPCIP, whose first access
			// hands CurrentConnectItem to the PPCIP manager, so the item has to exist by then. It
			// also leaves _ppcip set, which CancelConnect relies on.
			CurrentConnectItem = new ConnectItem();
			registerEvents();
		}
		private void unregisterEvents()
		{
			this.PPCIP.RoomDeviceConnectTimeout -= new EventHandler(PPCIP_RoomDeviceConnectTimerout);
			this.PPCIP.PlayContentStatusChanged -= new EventHandler<PlayContentStatusChangedEventArgs>(PPCIP_PlayContentStatusChanged);

			this.PPCIP.RoomDeviceConnectionAuthenticationChanged -= new EventHandler<RoomDeviceConnectionAuthenticationEventArgs>(PPCIP_RoomDeviceConnectionAuthenticationChanged);
			this.PPCIP.RoomDeviceConnectionStatusChanged -= new EventHandler<RoomDeviceConnectionStatusChangedEventArgs>(PPCIP_RoomDeviceConnectionStatusChanged);

		}
		private void registerEvents()
		{
			// Removing the handlers first keeps each one subscribed only once, even if
			// registration runs again. Removing a delegate that was never added does nothing.
			unregisterEvents();
			this.PPCIP.RoomDeviceConnectTimeout += new EventHandler(PPCIP_RoomDeviceConnectTimerout);
			this.PPCIP.PlayContentStatusChanged += new EventHandler<PlayContentStatusChangedEventArgs>(PPCIP_PlayContentStatusChanged);

			this.PPCIP.RoomDeviceConnectionAuthenticationChanged += new EventHandler<RoomDeviceConnectionAuthenticationEventArgs>(PPCIP_RoomDeviceConnectionAuthenticationChanged);
			this.PPCIP.RoomDeviceConnectionStatusChanged += new EventHandler<RoomDeviceConnectionStatusChangedEventArgs>(PPCIP_RoomDeviceConnectionStatusChanged);

		}

		private void PPCIP_RoomDeviceConnectTimerout(object sender, EventArgs e)
		{
			// The mode is cleared in every pairing mode, but the status change and the forwarded
			// event happen only in PPCIP mode.
			this.CommunicationMode = PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_NONE;
			// Only PPCIP mode supports this timeout count.
			if (CurrentSmartPairingMode == SmartPairingMode.PPCIP)
			{
				_lastConnectionStatus = _connectionStatus;
				_connectionStatus = RoomDeviceConnectionStatus.Disconnected;

				if (RoomDeviceConnectTimeout != null)
				{
					// Unlike the other relays, this passes on the PPCIP manager's sender rather
					// than this manager.
					RoomDeviceConnectTimeout(sender, e);
				}
			}
		}

		// Set the call status and raise an event
		private void RoomControl_RoomDeviceCallStatusChanged(object sender, RoomDeviceCallStatusChangedEventArgs e)
		{
			_callStatus = e.Status;
			if (RoomDeviceCallStatusChanged != null)
			{
				RoomDeviceCallStatusChanged(this, e);
			}
		}

		// Set the Content status and raise an event
		private void PPCIP_PlayContentStatusChanged(object sender, PlayContentStatusChangedEventArgs e)
		{
			// The value is cached before the event is raised, so handlers that read
			// PlayContentStatus see the new value.
			_playContentStatus = e.PlayContentStatus;
			if (PlayContentStatusChanged != null)
			{
				PlayContentStatusChanged(this, e);
			}
		}


		private void RoomControl_RoomDeviceConnectionAuthenticationChanged(object sender, RoomDeviceConnectionAuthenticationEventArgs e)
		{
			// If manager's pairing mode is matched with current mode or none, then send the event out
			if (CurrentSmartPairingMode == e.SmartPairingMode || CurrentSmartPairingMode == SmartPairingMode.None)
			{
				_lastConnectionStatus = _connectionStatus;
				_connectionStatus = RoomDeviceConnectionStatus.Disconnected;

				if (RoomDeviceConnectionStatusChanged != null)
				{
					RoomDeviceConnectionStatusChangedEventArgs eargs = new RoomDeviceConnectionStatusChangedEventArgs();
					eargs.SmartPairingMode = e.SmartPairingMode;
					eargs.Status = _connectionStatus;
					RoomDeviceConnectionStatusChanged(this, eargs);
				}
			}

			if (RoomDeviceConnectionAuthenticationChanged != null)
			{
				RoomDeviceConnectionAuthenticationChanged(this, e);
			}
		}

		// Set the Device Info and raise an event
		private void PPCIP_RoomDeviceInfoChanged(object sender, RoomDeviceInfoChangedEventArgs e)
		{
			if (RoomDeviceInfoChanged != null)
			{
				RoomDeviceInfoChanged(this, e);
			}
		}

		// Set the connection status and raise the event
		private void PPCIP_RoomDeviceConnectionStatusChanged(object sender, RoomDeviceConnectionStatusChangedEventArgs e)
		{
			// If manager's pairing mode is matched with current mode or none, then send the event out
			if (CurrentSmartPairingMode == e.SmartPairingMode || CurrentSmartPairingMode == SmartPairingMode.None)
			{
				// Saving the old status lets the branches below tell a fresh Connecting →
				// Connected step apart from a repeated Connected report, which raises no Connected
				// event.
				_lastConnectionStatus = _connectionStatus;
				_connectionStatus = e.Status;

				if (RoomDeviceConnectionStatusChanged != null)
				{
					RoomDeviceConnectionStatusChanged(this, e);
				}

				// At most one follow-up event fires. Connecting fires on any Connecting report,
				// Connected only on the Connecting → Connected step, and Disconnected on any
				// Disconnected report. Other statuses, such as Disconnecting, raise none of them.
				if (_connectionStatus == RoomDeviceConnectionStatus.Connecting)
				{
					if (RoomDeviceConnecting != null)
					{
						RoomDeviceConnecting(this, null);
					}
				}
				else if (_lastConnectionStatus == RoomDeviceConnectionStatus.Connecting && _connectionStatus == RoomDeviceConnectionStatus.Connected)
				{
					// NONE here means no link type was picked yet, which is treated as the IP
					// path. ConnectUSB sets USB beforehand, so a USB connection takes the else
					// branch and skips the version lookup.
					if (CommunicationMode == PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_NONE)
					{
						this.CommunicationMode = PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_IP;
						this.LastCommunicationMode = PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_IP;

						// If the connect item has no IP, this falls back to the IPv4 address
						// stored for the paired master device.
						var ipAddr = CurrentConnectItem.IP;

						if (string.IsNullOrEmpty(ipAddr))
						{
							// Try to get the IP address via Pholio pair info
							var deviceCloudId = ModuleContext.Instance.PholioManager.GetTargetMasterId();
							ipAddr = ModuleContext.Instance.PholioManager.GetIpv4Address(deviceCloudId);
						}

						if (!string.IsNullOrEmpty(ipAddr))
						{
							var version = ModuleContext.Instance.HendrixManager.GetHendrixCurrentVersion(ipAddr);
							// An empty or null version reply is stored as "0". If no IP could be
							// found, DeviceVersion keeps whatever it held before.
							CurrentConnectItem.DeviceVersion = string.IsNullOrEmpty(version) ? "0" : version;
						}

						if (RoomDeviceConnected != null)
						{
							RoomDeviceConnected(this, null);
						}
					}
					else
					{
						if (RoomDeviceConnected != null)
						{
							RoomDeviceConnected(this, null);
						}
						else
						{
							LogManager.Debug("RoomDeviceConnected == NULL !!!!!!!!!!!!!!!!!!!!!=================================================");
						}
					}
				}
				else if (_connectionStatus == RoomDeviceConnectionStatus.Disconnected)
				{
					if (RoomDeviceDisconnected != null)
					{
						RoomDeviceDisconnected(this, null);
					}
				}
			}
			else
			{
				// an unexpected event, so we reset the commmode to none
				this.CommunicationMode = PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_NONE;
			}
		}

		private void PPCIP_RoomDeviceConnectionAuthenticationChanged(object sender, RoomDeviceConnectionAuthenticationEventArgs e)
		{
			// If manager's pairing mode is matched with current mode or none, then send the event out
			if (CurrentSmartPairingMode == e.SmartPairingMode || CurrentSmartPairingMode == SmartPairingMode.None)
			{
				// An authentication request ends the current attempt. The status is forced to
				// Disconnected, and a status-change event is built by hand carrying that status
				// and the request's pairing mode.
				_lastConnectionStatus = _connectionStatus;
				_connectionStatus = RoomDeviceConnectionStatus.Disconnected;

				if (RoomDeviceConnectionStatusChanged != null)
				{
					RoomDeviceConnectionStatusChangedEventArgs eargs = new RoomDeviceConnectionStatusChangedEventArgs();
					eargs.SmartPairingMode = e.SmartPairingMode;
					eargs.Status = _connectionStatus;
					RoomDeviceConnectionStatusChanged(this, eargs);
				}

			}

			// The authentication event itself is forwarded even when the pairing mode does not
			// match, so in this handler a password request is never dropped.
			if (RoomDeviceConnectionAuthenticationChanged != null)
			{
				RoomDeviceConnectionAuthenticationChanged(this, e);
			}
		}

		#endregion


		#region manager members interface implement

		/// <summary>
		/// Raised if the room device does not respond to a connection attempt.
		/// </summary>
		public event EventHandler RoomDeviceConnectTimeout;

		/// <summary>
		/// Raised when the device is attempting to connect.
		/// </summary>
		public event EventHandler RoomDeviceConnecting;

		/// <summary>
		/// Raised when the device is done connecting (only needed in the states where the connection is asynchronous)
		/// </summary>
		public event EventHandler RoomDeviceConnected;

		/// <summary>
		/// Raised when the device is disconnected.
		/// </summary>
		public event EventHandler RoomDeviceDisconnected;

		/// <summary>
		/// Raised when the connection to the room device requires authentication (password).
		/// Call Authenticate() on the Room Control Object to pass along the password.
		/// </summary>
		public event EventHandler<RoomDeviceConnectionAuthenticationEventArgs> RoomDeviceConnectionAuthenticationChanged;

		/// <summary>
		/// Raised when device information is changed (name, video status).
		/// </summary>
		public event EventHandler<RoomDeviceInfoChangedEventArgs> RoomDeviceInfoChanged;

		/// <summary>
		/// Raised when the connection status changes (Connecting, Connected, Disconnecting, Disconnected).
		/// </summary>
		public event EventHandler<RoomDeviceConnectionStatusChangedEventArgs> RoomDeviceConnectionStatusChanged;

		/// <summary>
		/// Raised when the content has changed (Start, Playing, Covered, Stop).
		/// </summary>
		public event EventHandler<PlayContentStatusChangedEventArgs> PlayContentStatusChanged;

		/// <summary>
		/// Raised when device call status changed.
		/// </summary>
		public event EventHandler<RoomDeviceCallStatusChangedEventArgs> RoomDeviceCallStatusChanged;

		/// <summary>
		/// The PPCIP manager is fetched lazily from its shared instance. The connect item is handed
		/// over only on that first access, so replacing CurrentConnectItem later does not reach the
		/// PPCIP manager.
		/// </summary>
		public IPPCIPManager PPCIP
		{
			get
			{
				if (_ppcip == null)
				{
					_ppcip = PPCIPManager.SharedInstance();
					_ppcip.CurrentConnectItem = this.CurrentConnectItem;
				}
				return _ppcip;
			}
		}

		public bool IsDiscoveringDevices
		{
			get
			{
				return _isDiscoveringDevices;
			}

			set
			{
				if (_isDiscoveringDevices != value)
				{
					_isDiscoveringDevices = value;
				}
			}
		}

		public SmartPairingMode CurrentSmartPairingMode
		{
			get
			{
				return _smartPairingMode;
			}

			set
			{
				// Changing the mode does not touch an existing connection. It only changes which
				// later status events and calls this manager acts on, and no event is raised.
				if (_smartPairingMode != value)
				{
					_smartPairingMode = value;
				}
			}
		}

		public bool IsAutoAnswerEnabled
		{
			get
			{
				return _isAutoAnswerEnabled;
			}

			set
			{
				if (_isAutoAnswerEnabled != value)
				{
					_isAutoAnswerEnabled = value;
				}
			}
		}

		private ConnectItem _connectItem = null;
		public ConnectItem CurrentConnectItem
		{
			set
			{
				if (_connectItem != value)
				{
					_connectItem = value;

					// A null item is accepted without a log entry; only a non-null item with no IP
					// is logged.
					if ((_connectItem != null) && String.IsNullOrEmpty(_connectItem.IP))
						LogManager.Debug("SmartPairingManager::Set current connected item IP to empty string.");
				}
			}
			get
			{
				return _connectItem;
			}
		}

		public RoomDeviceCallStatus CallStatus
		{
			get
			{
				return _callStatus;
			}
		}
		public RoomDeviceConnectionStatus ConnectionStatus
		{
			get
			{
				return _connectionStatus;
			}
		}
		public RoomDeviceConnectionStatus LastConnectionStatus
		{
			get
			{
				return _lastConnectionStatus;
			}
		}
		public PlayContentStatus PlayContentStatus
		{
			get
			{
				return _playContentStatus;
			}
		}

		public void Connect(string username, string password, string ip, GsHdxDevice.DEVICE_TYPE deviceType)
		{
			// The target is recorded even when the mode is not PPCIP. In that case nothing is sent
			// to the device.
			CurrentConnectItem.Username = username;
			CurrentConnectItem.PPCIPPassword = password;
			CurrentConnectItem.IP = ip;
			CurrentConnectItem.DeviceType = deviceType;
			if (CurrentSmartPairingMode == SmartPairingMode.PPCIP)
			{
				this.PPCIP.Connect(username, password, ip, deviceType);
			}
		}

		public void ConnectUSB(string devicePath)
		{
			CurrentConnectItem.Username = devicePath;
			// For USB, the device path is kept in Username, and the IP, password and version are
			// cleared so no details from an earlier IP link remain.
			CurrentConnectItem.PPCIPPassword = null;
			CurrentConnectItem.IP = null;
			CurrentConnectItem.DeviceType = GsHdxDevice.DEVICE_TYPE.USB;
            CurrentConnectItem.DeviceVersion = string.Empty;

			// Setting USB before connecting is what makes the connection-status handler skip the
			// IP version lookup once the device reports Connected.
			this.CommunicationMode = PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_USB;
			this.LastCommunicationMode = PPCIP_COMMUNICATION_MODE.PPCIP_COMMUNICATION_USB;

			this.PPCIP.ConnectUSB(devicePath);
		}

		public void Authenticate(string password, SmartPairingMode mode)
		{
			if (mode == SmartPairingMode.PPCIP)
			{
				// Any other mode is ignored: the password is neither stored nor sent.
				CurrentConnectItem.PPCIPPassword = password;
				// ppcip
				this.PPCIP.Authenticate(password);
			}
		}

		public void Disconnect()
		{
			LogManager.Debug("Disconnect::" + CurrentSmartPairingMode.ToString());
			if (CurrentSmartPairingMode == SmartPairingMode.PPCIP)
			{
				this.PPCIP.Disconnect();
			}

			// The connect item is cleared in every mode, even when no disconnect was sent.
			this.CurrentConnectItem.Clear();
		}

		public void CancelConnect()
		{
			LogManager.DebugMethodEnter();
			// This uses the field directly, because the constructor's registerEvents has already
			// filled it through PPCIP.
			_ppcip.CancelConnect();
			LogManager.Debug("CancelConnect::" + ConnectionStatus.ToString());
			// Disconnect runs only if a connection may still be up, so cancelling an idle or
			// already-closing link sends nothing further.
			if (ConnectionStatus != RoomDeviceConnectionStatus.Disconnected &&
				ConnectionStatus != RoomDeviceConnectionStatus.Disconnecting)
			{
				Disconnect();
			}
			LogManager.DebugMethodExit();
		}

		#endregion

	}
}
