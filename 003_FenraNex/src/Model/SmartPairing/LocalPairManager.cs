using System;
using RealPresenceContent.Utilities;

using RealPresenceDesktop.XMLAPI.schema;
using RealPresenceContent.Model.SmartPairing.PPCIP;
using RealPresenceContent.Model.Startup;
using System.Threading;

namespace RealPresenceContent.Model.SmartPairing
{
    /// <summary>
    /// Local Pair Event Arguments
    /// </summary>
    public class PPCIPErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="result">Result</param>
        public PPCIPErrorEventArgs(PPCIPError result)
        {
            Result = result;
        }

        /// <summary>
        /// Get the Result of Pair
        /// </summary>
        public PPCIPError Result
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Local Pair Manager
    /// </summary>
    public class LocalPairManager : ILocalPairManager
    {
        private string m_errorMessage;                  // Last Error
        private PPCIPError m_pairResult;                // Pair Result
        /// <summary>
        /// Created by each blocking Pair call. StartPair never creates one, which is why every
        /// handler checks it for null before setting it.
        /// </summary>
        private AutoResetEvent m_resetEvent;            // Reset Event

        /// <summary>
        /// Pair Complete Event
        /// </summary>
        public event EventHandler<PPCIPErrorEventArgs> PairCompleted;

        /// <summary>
        /// Smart Pairing 
        /// </summary>
        private ISmartPairingManager m_smartPairingManager = SmartPairingManager.SharedInstance();

        /// <summary>
        /// Constructor
        /// </summary>
        public LocalPairManager()
        {
            m_errorMessage = string.Empty;
            // REQUESTED_DATA_UNAVAILABLE stands for "no outcome yet". Pair returns it if the wait
            // ends without a handler storing a result.
            m_pairResult = PPCIPError.REQUESTED_DATA_UNAVAILABLE;
        }

        /// <summary>
        /// Start Pair
        /// </summary>
        /// <param name="targetIp">target IP</param>
        /// <param name="userName">user name</param>
        /// <param name="password">password</param>
        /// <param name="deviceType">device type</param>
        public void StartPair(string targetIp, string userName, string password, RealPresenceContent.Model.GsHdxDevice.DEVICE_TYPE deviceType)
        {
            // Non-blocking. The outcome arrives only through PairCompleted. The result is cleared
            // so an earlier attempt's outcome is not reported.
            m_pairResult = PPCIPError.REQUESTED_DATA_UNAVAILABLE;

            // first connection status is must be disconnect or disconnected
            if (m_smartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnected &&
                m_smartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnecting)
            {
                // has pair, then execute unpair
                m_smartPairingManager.Disconnect();
            }
            
            // register event
            RegisterEvent();

            // pair 
            m_smartPairingManager.Connect(userName, password, targetIp, deviceType);
        }

        /// <summary>
        /// Pair ( Block )
        /// </summary>
        /// <param name="targetIp">target IP</param>
        /// <param name="userName">user name</param>
        /// <param name="password">password</param>
        /// <param name="deviceType">device type</param>
        public PPCIPError Pair(string targetIp, string userName, string password, RealPresenceContent.Model.GsHdxDevice.DEVICE_TYPE deviceType)
        {
            // The USB branch skips the disconnect-first step and passes only the user name. The
            // other branch first brings the manager to Disconnected or Disconnecting.
            if (deviceType == GsHdxDevice.DEVICE_TYPE.USB)
            {
                // Handlers are attached before connecting, so an outcome raised during the connect
                // call is not missed.
                RegisterEvent();
                // Created before connecting. An AutoResetEvent stays signaled, so a handler that
                // fires before WaitOne still releases it.
                m_resetEvent = new AutoResetEvent(false);
                m_smartPairingManager.ConnectUSB(userName);
                // Waits with no timeout. It returns only when a connected, error, timeout or
                // authentication handler, or CancelPairing, sets the event.
                m_resetEvent.WaitOne();
            }
            else
            {
                // first connection status is must be disconnect or disconnected
                if (m_smartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnected &&
                    m_smartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnecting)
                {
                    // has pair, then execute unpair
                    m_smartPairingManager.Disconnect();
                }

                // register event
                RegisterEvent();
                // Created after RegisterEvent but before Connect, for the same reason as in the
                // USB branch.
                m_resetEvent = new AutoResetEvent(false);

                // connect
                m_smartPairingManager.Connect(userName, password, targetIp, deviceType);

                // wait block
                m_resetEvent.WaitOne();
            }
            

            // return error code
            return m_pairResult;
        }

        /// <summary>
        /// cancel pairing
        /// </summary>
        public void CancelPairing()
        {
            // Cleared before releasing the waiter, so the released Pair call reports
            // REQUESTED_DATA_UNAVAILABLE unless a handler stores another result first.
            m_pairResult = PPCIPError.REQUESTED_DATA_UNAVAILABLE;
            if (m_resetEvent != null)
            {
                m_resetEvent.Set();
            }
            // Tears down a connection that is established or still being set up. It is skipped
            // when already disconnected or disconnecting.
            if (m_smartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnected &&
                    m_smartPairingManager.ConnectionStatus != RoomDeviceConnectionStatus.Disconnecting)
            {
                // not connect success, then break
                m_smartPairingManager.Disconnect();
            }
        }

        /// <summary>
        /// get last error message
        /// </summary>
        /// <returns>error message</returns>
        public string GetLastError()
        {
            return m_errorMessage;
        }

        /// <summary>
        /// unpair / disconnect
        /// </summary>
        public void Unpair()
        {
            // Only a Connected state is torn down. Unlike CancelPairing, a connection still being
            // set up is left alone.
            if (m_smartPairingManager.ConnectionStatus == RoomDeviceConnectionStatus.Connected)
            {
                m_smartPairingManager.Disconnect();
            }
        }

        /// <summary>
        /// Register Event
        /// </summary>
        private void RegisterEvent()
        {
            // remove first
            m_smartPairingManager.RoomDeviceConnectTimeout -= m_smartPairingManager_RoomDeviceConnectTimeout;
            // Removing before adding keeps one subscription per handler across repeated StartPair
            // and Pair calls. Without it, one outcome would raise PairCompleted once per earlier
            // attempt.
            m_smartPairingManager.RoomDeviceConnecting -= m_smartPairingManager_RoomDeviceConnecting;
            m_smartPairingManager.RoomDeviceConnected -= m_smartPairingManager_RoomDeviceConnected;
            m_smartPairingManager.RoomDeviceConnectionAuthenticationChanged -= m_smartPairingManager_RoomDeviceConnectionAuthenticationChanged;
            // Connect errors are subscribed on the manager's PPCIP member, not on the manager
            // itself.
            m_smartPairingManager.PPCIP.RoomDeviceConnectErrored -= PPCIP_RoomDeviceConnectErrored;

            // then, new 
            m_smartPairingManager.RoomDeviceConnectTimeout += m_smartPairingManager_RoomDeviceConnectTimeout;
            m_smartPairingManager.RoomDeviceConnecting += m_smartPairingManager_RoomDeviceConnecting;
            m_smartPairingManager.RoomDeviceConnected += m_smartPairingManager_RoomDeviceConnected;
            m_smartPairingManager.RoomDeviceConnectionAuthenticationChanged += m_smartPairingManager_RoomDeviceConnectionAuthenticationChanged;
            m_smartPairingManager.PPCIP.RoomDeviceConnectErrored += PPCIP_RoomDeviceConnectErrored;
        }

        /// <summary>
        /// Connection Error Event Handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void PPCIP_RoomDeviceConnectErrored(object sender, RoomDeviceConnectErrorEventArgs e)
        {
            // Passes the device-side error code through unchanged as the pair result.
            m_pairResult = e.Error;

            // set block to finished;
            if (m_resetEvent != null)
            {
                // Set only after the result is stored, so the released Pair call reads the new
                // value.
                m_resetEvent.Set();
            }

            // fire event
            RaisePairCompletedEvent(m_pairResult);
        }

        /// <summary>
        /// Room Device Connection Authentication Event Handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void m_smartPairingManager_RoomDeviceConnectionAuthenticationChanged(object sender, RoomDeviceConnectionAuthenticationEventArgs e)
        {
            // Any authentication change counts as failure, whatever status the arguments carry.
            // This handler releases a blocked Pair but raises no PairCompleted.
            m_pairResult = PPCIPError.AUTHENTICATION_FAILURE;

            if (m_resetEvent != null)
            {
                m_resetEvent.Set();
            }
        }

        /// <summary>
        /// Room Device Connecting Event Handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void m_smartPairingManager_RoomDeviceConnecting(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Room Device Connected Event Handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void m_smartPairingManager_RoomDeviceConnected(object sender, EventArgs e)
        {
            // Stored before the wait handle is set, so a blocked Pair returns CONNECTED.
            m_pairResult = PPCIPError.CONNECTED;

            if (m_resetEvent != null)
            {
                m_resetEvent.Set();
            }

            // fire event
            RaisePairCompletedEvent(m_pairResult);
        }


        /// <summary>
        /// Room Device Connection Timeout Event Handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">arguments</param>
        private void m_smartPairingManager_RoomDeviceConnectTimeout(object sender, EventArgs e)
        {
            // Reported as CONNECTION_TIME_OUT both to a blocked Pair and to PairCompleted
            // subscribers.
            m_pairResult = PPCIPError.CONNECTION_TIME_OUT;

            if (m_resetEvent != null)
            {
                m_resetEvent.Set();
            }

            // fire event
            RaisePairCompletedEvent(m_pairResult);
        }

        /// <summary>
        /// Called after the wait handle is set, so a blocked Pair may already have returned when
        /// subscribers run.
        /// </summary>
        private void RaisePairCompletedEvent(PPCIPError error)
        {
            if (PairCompleted != null)
            {
                PairCompleted(this, new PPCIPErrorEventArgs(error));
            }
        }
    }
}
