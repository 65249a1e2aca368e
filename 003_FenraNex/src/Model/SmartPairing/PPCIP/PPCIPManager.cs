/*
 * Keeps the client-side state of a PPCIP pairing with a room device and turns the engine's status
 * reports into this manager's events. Connect, ConnectUSB and Authenticate start a 30-second
 * DispatcherTimer and call the engine. PPCIPManager_PPCIPStatusChanged, subscribed to the engine's
 * PPCIPStatusChanged, updates connection and play status and stops the timer on a connected or
 * disconnected report; if neither comes in time, the tick reports a timeout. Connection and play
 * status change through properties whose setters raise RoomDeviceConnectionStatusChanged and
 * PlayContentStatusChanged only on a real change. CurrentConnectItem, set by Connect or
 * ConnectUSB, must exist before Authenticate, Disconnect or StartPlayingContent run.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Windows.Interop;

using RealPresenceContent.Model;
using RealPresenceContent.Model.Pholio;
using RealPresenceContent.ServiceEngine;
using RealPresenceDesktop.XMLAPI.schema;
using System.Windows.Forms;
using System.Windows.Threading;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.Model.SmartPairing.PPCIP
{
	/// <summary>
	/// Carries the error for RoomDeviceConnectErrored, which the manager raises for every engine
	/// error other than PPCIP_ERROR_NONE and PPCIP_ERROR_BAD_CONNECTION.
	/// </summary>
	public class RoomDeviceConnectErrorEventArgs : EventArgs
	{
		private PPCIPError m_error;
		public RoomDeviceConnectErrorEventArgs(PPCIPError error)
		{
			Error = error;
		}
		public PPCIPError Error
		{
			get { return m_error; }
			set
			{
				if (m_error != value)
				{
					m_error = value;
				}
			}
		}
	}

	/// <summary>
	/// Event data for PlayContentErrored; the manager fills Error only with
	/// PPCIP_ERROR_BAD_CONNECTION.
	/// </summary>
	public class PlayContentErrored : EventArgs
	{
		private PPCIPError _error;
		public PPCIPError Error
		{
			get
			{
				return _error;
			}
			set
			{
				if (value != _error)
				{
					_error = value;
				}
			}
		}
	}

	/// <summary>
	/// The constructor is private, so SharedInstance is the only way to get one, and all callers
	/// share one engine subscription and one set of state.
	/// </summary>
	class PPCIPManager : IPPCIPManager
	{
		#region Member variables

		IPPCIPEngine _engine = null;

		private static PPCIPManager _sharedInstance = null;
		/// <summary>
		/// A DispatcherTimer ticks on the dispatcher of the thread that created it, so
		/// pairTimeoutTimer_Tick runs on that thread.
		/// </summary>
		private DispatcherTimer pairTimeoutTimer;

		ContentType _currentContentType = ContentType.CONTENT_TYPE_MONITOR;
		ConnectItem _currentConnectItem = null;
		string currentContentHWND = String.Empty;
		RoomDeviceConnectionStatus _connectionStatus = RoomDeviceConnectionStatus.Disconnected;
		PlayContentStatus _currentPlayContentStatus = PlayContentStatus.Stopped;
		PPCIPError _ppcipError = PPCIPError.PPCIP_ERROR_NONE;
		bool _connectionWillStop = false;
		bool _isRPTouchPlaying = false;
		/// <summary>
		/// Set true by each request sent to the engine and cleared by the next status report, so it
		/// marks a request still waiting for the engine's answer.
		/// </summary>
		bool _isSwitchingPPCIPStatus = false;


		#endregion

		#region PPCIPManager events interface

		/// <summary>
		/// Raised if the room device does not respond to a connection attempt.
		/// </summary>
		public event EventHandler RoomDeviceConnectTimeout;

		/// <summary>
		/// Raised if the connection attempt to the room device is unsuccessful
		/// (when something besides the authentication fails).
		/// </summary>
		public event EventHandler<RoomDeviceConnectErrorEventArgs> RoomDeviceConnectErrored;


		/// <summary>
		/// Raised when the connection status changes (Connecting, Connected, Disconnecting, Disconnected).
		/// </summary>
		public event EventHandler<RoomDeviceConnectionStatusChangedEventArgs> RoomDeviceConnectionStatusChanged;

		/// <summary>
		/// Raised when the connection to the room device requires authentication (password).
		/// Call Authenticate() on the Room Control Object to pass along the password.
		/// </summary>
		public event EventHandler<RoomDeviceConnectionAuthenticationEventArgs> RoomDeviceConnectionAuthenticationChanged;

		/// <summary>
		/// Raised when the content has changed (Start, Playing, Covered, Stop).
		/// </summary>
		public event EventHandler<PlayContentStatusChangedEventArgs> PlayContentStatusChanged;

		/// <summary>
		/// Raised when there is error occured during the Play Content.
		/// </summary>
		public event EventHandler<PlayContentErrored> PlayContentErrored;

		/// <summary>
		/// Raised when Play/Stop request is from RPTouch or PCT
		/// </summary>
		public event EventHandler<EventArgs> RPTouchPlayingRequested;

		#endregion

		#region Constructor and destructor

		/// <summary>
		/// The first call builds the timer, fetches the engine and subscribes to it.
		/// </summary>
		public static PPCIPManager SharedInstance()
		{
			if (_sharedInstance == null)
			{
				_sharedInstance = new PPCIPManager();
			}
			return _sharedInstance;
		}

		private PPCIPManager()
		{
			pairTimeoutTimer = new DispatcherTimer();
			// 30000 ms gives the engine 30 seconds to report connected or disconnected before
			// pairTimeoutTimer_Tick declares a timeout.
			pairTimeoutTimer.Interval = TimeSpan.FromMilliseconds(30000);
			pairTimeoutTimer.Tick += new EventHandler(pairTimeoutTimer_Tick);

			_engine = ServiceEngineFactory.Instance().GetPPCIPEngine();
			registerEvents();
		}
		
		private void unregisterEvents()
		{
			_engine.PPCIPStatusChanged -= new EventHandler<PPCIPStatusChangedEventArgs>(PPCIPManager_PPCIPStatusChanged);
			System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged -= NetworkChange_NetworkAvailabilityChanged;
		}

		void NetworkChange_NetworkAvailabilityChanged(object sender, System.Net.NetworkInformation.NetworkAvailabilityEventArgs e)
		{
			if (CurrentConnectionStatus != RoomDeviceConnectionStatus.Connected)
				return;
		}

		private void registerEvents()
		{
			// Removing before adding keeps a repeated registerEvents from subscribing the handlers
			// twice; removing a handler that was never added does nothing.
			unregisterEvents();

			_engine.PPCIPStatusChanged += new EventHandler<PPCIPStatusChangedEventArgs>(PPCIPManager_PPCIPStatusChanged);
			System.Net.NetworkInformation.NetworkChange.NetworkAvailabilityChanged += NetworkChange_NetworkAvailabilityChanged;
		}

		private void SystemEvents_PowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
		{
			System.Windows.Forms.PowerLineStatus power = SystemInformation.PowerStatus.PowerLineStatus;
		}

		/// <summary>
		/// Writes _connectionStatus directly, so RoomDeviceConnectionStatusChanged is not raised;
		/// listeners learn of the timeout only from RoomDeviceConnectTimeout, which is raised with
		/// null event data.
		/// </summary>
		private void pairTimeoutTimer_Tick(object sender, EventArgs e)
		{
			// Connect timeout
			_connectionStatus = RoomDeviceConnectionStatus.Disconnected;
			if (RoomDeviceConnectTimeout != null)
			{
				RoomDeviceConnectTimeout(this, null);
			}
			pairTimeoutTimer.Stop();
		}

		/// <summary>
		/// Runs for every engine report. The status and error checks below are separate ifs, not a
		/// chain, so one report can match several: PLAYING with PPCIP_ERROR_CONTENT_COVERED sets
		/// ContentCovered and then also raises RoomDeviceConnectErrored.
		/// </summary>
		private void PPCIPManager_PPCIPStatusChanged(object sender, PPCIPStatusChangedEventArgs e)
		{
			IsSwitchingPPCIPStatus = false;
			CurrentPPCIPError = e.Error;

			// Report this error to the play content listeners and stop handling the status.
			if (e.Error == PPCIPError.PPCIP_ERROR_BAD_CONNECTION)
			{
				if (null != PlayContentErrored)
				{
					PlayContentErrored(this, new PlayContentErrored() { Error = e.Error });
				}
				return;
			}

			if (e.Status == PPCIPStatus.PPCIP_STATUS_CONNECTED)
			{
				pairTimeoutTimer.Stop();
				// A CONNECTED report while content is Playing or ContentCovered returns play
				// status to Stopped, which raises PlayContentStatusChanged. Sleep prevention is
				// lifted unless the Pholio pairing is still sharing.
				if (CurrentPlayContentStatus == PlayContentStatus.Playing || CurrentPlayContentStatus == PlayContentStatus.ContentCovered)
				{
					CurrentContentHWND = String.Empty;
					CurrentPlayContentStatus = PlayContentStatus.Stopped;
					IsRPTouchPlaying = false;
					if (PholioManager.Instance.CurrentPairStatus != CLOUD_PAIR_STATUS.SHARING)
					{
						Util.PreventSleep(false);
					}
				}

				// Also reached right after the block above; setting Stopped again raises nothing,
				// because the setter ignores an unchanged value.
				if (CurrentPlayContentStatus == PlayContentStatus.Stopped)
				{
					CurrentContentHWND = String.Empty;
					CurrentPlayContentStatus = PlayContentStatus.Stopped;
					CurrentPPCIPError = e.Error;
				}
				CurrentConnectionStatus = RoomDeviceConnectionStatus.Connected;
			}

			if (e.Status == PPCIPStatus.PPCIP_STATUS_CONNECTING)
			{
				CurrentConnectionStatus = RoomDeviceConnectionStatus.Connecting;
			}

			if (e.Status == PPCIPStatus.PPCIP_STATUS_DISCONNECTED)
			{
				pairTimeoutTimer.Stop();
				// _connectionWillStop stays true while the resets below run, so handlers of the
				// PlayContentStatusChanged and RoomDeviceConnectionStatusChanged events raised
				// here read ConnectionWillStop as true.
				_connectionWillStop = true;

				CurrentPlayContentStatus = PlayContentStatus.Stopped;
				CurrentContentHWND = String.Empty;
				IsRPTouchPlaying = false;
				CurrentConnectionStatus = RoomDeviceConnectionStatus.Disconnected;

				_connectionWillStop = false;
				if (PholioManager.Instance.CurrentPairStatus != CLOUD_PAIR_STATUS.SHARING)
				{
					Util.PreventSleep(false);
				}
			}

			if (e.Status == PPCIPStatus.PPCIP_STATUS_START)
			{
				// START is ignored while IsRPTouchPlaying is set or content is already Playing, so
				// a late START cannot move Playing back to Start.
				if (!_isRPTouchPlaying&&CurrentPlayContentStatus != PlayContentStatus.Playing)
				{
					CurrentPlayContentStatus = PlayContentStatus.Start;
				}
			}

			if (e.Status == PPCIPStatus.PPCIP_STATUS_PLAYING)
			{
				// A PLAYING report that finds status still Stopped, with no START handled before
				// it, prevents sleep and sets IsRPTouchPlaying, which raises
				// RPTouchPlayingRequested.
				if (CurrentPlayContentStatus == PlayContentStatus.Stopped)
				{
					Util.PreventSleep(true);
					IsRPTouchPlaying = true;
				}

				if (e.Error == PPCIPError.PPCIP_ERROR_CONTENT_COVERED)
				{
					CurrentPlayContentStatus = PlayContentStatus.ContentCovered;
				}
				else
				{
					CurrentPlayContentStatus = PlayContentStatus.Playing;
				}
			}

			if (e.Error == PPCIPError.PPCIP_ERROR_AUTHENTICATION_NEEDED)
			{
				RoomDeviceConnectionAuthenticationEventArgs args = new RoomDeviceConnectionAuthenticationEventArgs();
				args.AuthenticationStatus = RoomDeviceAuthenticationStatus.Needed;
				args.SmartPairingMode = SmartPairingMode.PPCIP;

				// The auth-needed state is applied only when someone listens. With no subscriber,
				// connection status is left unchanged, and the HWND is cleared only by the general
				// error block below.
				if (RoomDeviceConnectionAuthenticationChanged != null)
				{
					CurrentConnectionStatus = RoomDeviceConnectionStatus.Disconnected;
					CurrentContentHWND = String.Empty;
					RoomDeviceConnectionAuthenticationChanged(this, args);
				}
			}

			// Every error other than none reaches RoomDeviceConnectErrored, AUTHENTICATION_NEEDED
			// and CONTENT_COVERED included. A covered window keeps its HWND, since play status
			// stays ContentCovered.
			if (e.Error != PPCIPError.PPCIP_ERROR_NONE)
			{
				if (e.Error != PPCIPError.PPCIP_ERROR_CONTENT_COVERED)
				{
					CurrentContentHWND = String.Empty;
				}

				if (RoomDeviceConnectErrored != null)
				{
					RoomDeviceConnectErrored(this, new RoomDeviceConnectErrorEventArgs(e.Error));
				}
			}
		}

		#endregion

		#region IPPCIPManager interface implement
		/// <summary>
		/// HENDRIX devices go through the engine's Hendrix call and every other type through
		/// ConnectPPCIPEndpoint. Both read the stored ConnectItem, which Authenticate later reuses
		/// with a new password.
		/// </summary>
		public void Connect(string username, string password, string ip, GsHdxDevice.DEVICE_TYPE deviceType)
		{
			pairTimeoutTimer.Start();
			IsSwitchingPPCIPStatus = true;
			CurrentConnectItem = new ConnectItem(username, password, ip, deviceType);
			if (deviceType == GsHdxDevice.DEVICE_TYPE.HENDRIX)
			{
				_engine.ConnectHendrixEngpoint(CurrentConnectItem.Username, CurrentConnectItem.PPCIPPassword, CurrentConnectItem.IP);
				return;
			}
			_engine.ConnectPPCIPEndpoint(CurrentConnectItem.Username, CurrentConnectItem.PPCIPPassword, CurrentConnectItem.IP);
		}

		public void ConnectUSB(string deviceName)
		{
			LogManager.DebugMethodEnter();

			pairTimeoutTimer.Start();
			IsSwitchingPPCIPStatus = true;
			// USB pairing puts the device name in the first ConnectItem slot, with no password or
			// IP.
			CurrentConnectItem = new ConnectItem(deviceName, null, null, GsHdxDevice.DEVICE_TYPE.USB);
			_engine.ConnectUSB(deviceName);
			LogManager.DebugMethodExit();
		}

		public int GetCommMode(out string currentDriver)
		{
			LogManager.DebugMethodEnter();
			return _engine.GetCommMode(out currentDriver);
		}

		public void CancelConnect()
		{
			_engine.CancelConnect();
		}

		/// <summary>
		/// Requires Connect or ConnectUSB to have run first, since CurrentConnectItem is
		/// dereferenced. Retries the same endpoint with the new password and restarts the timeout;
		/// unlike Connect, it leaves IsSwitchingPPCIPStatus as it is.
		/// </summary>
		public void Authenticate(string password)
		{
			pairTimeoutTimer.Start();
			CurrentConnectItem.PPCIPPassword = password;
			if (CurrentConnectItem.DeviceType == GsHdxDevice.DEVICE_TYPE.HENDRIX)
			{
				_engine.ConnectHendrixEngpoint(CurrentConnectItem.Username, CurrentConnectItem.PPCIPPassword, CurrentConnectItem.IP);
				return;
			}
			_engine.ConnectPPCIPEndpoint(CurrentConnectItem.Username, CurrentConnectItem.PPCIPPassword, CurrentConnectItem.IP);
		}

		public void Disconnect()
		{
			pairTimeoutTimer.Stop();
			IsSwitchingPPCIPStatus = true;

			// Disconnecting is published at once; Disconnected comes later, from the engine's
			// DISCONNECTED report. CurrentConnectItem must already be set.
			CurrentConnectionStatus = RoomDeviceConnectionStatus.Disconnecting;
			CurrentConnectItem.Clear();
			_engine.DisconnectPPCIPEndpoint();

		}

		/// <summary>
		/// Records the window handle and content type before asking the engine. Play status itself
		/// changes only when START or PLAYING reports arrive.
		/// </summary>
		public void StartPlayingContent(string contentHwnd, ContentType contentType, int isRemotePlay)
		{
			IsSwitchingPPCIPStatus = true;
			CurrentContentHWND = contentHwnd;
			CurrentContentType = contentType;

			int nRate = 30;

			// The last flag tells the engine whether the paired device is a HENDRIX, taken from
			// the stored connect item.
			_engine.ShareContentToEndpoint(contentHwnd, contentType, nRate, CurrentConnectItem.DeviceType == GsHdxDevice.DEVICE_TYPE.HENDRIX, isRemotePlay);
		}

		/// <summary>
		/// Clears the HWND at once; play status is left to the engine's later reports.
		/// </summary>
		public void StopPlayingContent()
		{
			IsSwitchingPPCIPStatus = true;
			CurrentContentHWND = String.Empty;
			_engine.StopShareContent();
		}

        public bool UpdateMediaStatistics(ref short nWidth, ref short nHeight, ref int nFrameRate)
        {
            return _engine.UpdateMediaStatistics(ref nWidth, ref nHeight, ref nFrameRate);
        }

		#endregion

		#region properties

		public ContentType CurrentContentType
		{
			set
			{
				if (_currentContentType != value)
				{
					_currentContentType = value;
				}
			}
			get
			{
				return _currentContentType;
			}
		}

		public ConnectItem CurrentConnectItem
		{
			set
			{
				if (_currentConnectItem != value)
				{
					_currentConnectItem = value;
				}
			}
			get
			{
				return _currentConnectItem;
			}
		}

		public String CurrentContentHWND
		{
			set
			{
				if (currentContentHWND != value)
				{
					currentContentHWND = value;
				}
			}
			get
			{
				return currentContentHWND;
			}
		}

		public RoomDeviceConnectionStatus CurrentConnectionStatus
		{
			set
			{
				// Only a real change raises RoomDeviceConnectionStatusChanged, tagged
				// SmartPairingMode.PPCIP.
				if (_connectionStatus != value)
				{
					_connectionStatus = value;

					RoomDeviceConnectionStatusChangedEventArgs args = new RoomDeviceConnectionStatusChangedEventArgs();
					args.SmartPairingMode = SmartPairingMode.PPCIP;
					args.Status = value;

					if (RoomDeviceConnectionStatusChanged != null)
					{
						RoomDeviceConnectionStatusChanged(this, args);
					}
				}
			}
			get
			{
				return _connectionStatus;
			}
		}

		public PlayContentStatus CurrentPlayContentStatus
		{
			set
			{
				// Only a real change raises PlayContentStatusChanged, so repeated reports of the
				// same state are silent.
				if (_currentPlayContentStatus != value)
				{
					_currentPlayContentStatus = value;

					
					PlayContentStatusChangedEventArgs args = new PlayContentStatusChangedEventArgs();
					args.PlayContentStatus = value;
					args.SmartPairingMode = SmartPairingMode.PPCIP;

					if (PlayContentStatusChanged != null)
					{
						PlayContentStatusChanged(this, args);
					}
				}
			}
			get
			{
				return _currentPlayContentStatus;
			}
		}

		public PPCIPError CurrentPPCIPError
		{
			set
			{
				if (_ppcipError != value)
				{
					_ppcipError = value;
				}
			}
			get
			{
				return _ppcipError;
			}
		}

		public bool ConnectionWillStop
		{
			set
			{
				_connectionWillStop = value;
			}
			get
			{
				return _connectionWillStop;
			}
		}
		public bool IsRPTouchPlaying
		{
			set
			{
				// There is no change check: every set to true logs and raises
				// RPTouchPlayingRequested, while setting false raises nothing.
				_isRPTouchPlaying = value;
				if (value)
				{
					LogManager.Debug("Receive play content message from RPTouch or GS");
					if (RPTouchPlayingRequested != null)
						RPTouchPlayingRequested(this, new EventArgs());
				}
					
			}
			get
			{
				return _isRPTouchPlaying;
			}
		}
		public bool IsSwitchingPPCIPStatus
		{
			set
			{
				_isSwitchingPPCIPStatus = value;
			}
			get
			{
				return _isSwitchingPPCIPStatus;
			}
		}

		#endregion

	}
}
