/*
 * Receives notifications pushed over TCP, raises each one as an event, and writes an
 * acknowledgement back. ConnectToServer opens the socket and starts a worker thread that reads
 * framed messages. Each frame is a 4-byte message id and a 4-byte length, both big-endian,
 * followed by a UTF-8 XML body of that length. A three-stage state machine reads each part in
 * turn. Subscribers are called synchronously on the worker thread, and only after they return is
 * the acknowledgement with the same id sent. A socket error or a peer close raises
 * NetworkErrorEventHandler and ends the worker.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RealPresenceContent.Utilities;
using System.Net;
using System.Reflection;
using System.Collections.Concurrent;
using RealPresenceDesktop.XMLAPI;

namespace RealPresenceContent.ServiceEngine
{
    //called by peer side
    internal class Skeleton
    {
        /// <summary>
        /// Raised on the worker thread before the acknowledgement is sent. A slow handler delays
        /// the reply to the peer.
        /// </summary>
        public event EventHandler<ServiceEngineNotificationEventArgs> NotificatonEventHandler;
        public event EventHandler<NetworkErrorEventArgs> NetworkErrorEventHandler;

        private Socket _socket;
        private Thread _workerThread;
        /// <summary>
        /// Read by the worker only when a poll finds no pending data, so Stop takes effect between
        /// messages.
        /// </summary>
        private bool _stopThread = false;
        private String _name;

        private Skeleton(String name)
        {
            _name = name;
        }

        /// <summary>
        /// The only way to build an instance. The name is used for the worker thread's name and in
        /// the connect error text.
        /// </summary>
        public static Skeleton CreateInstance(String name)
        {
            return new Skeleton(name);
        }

        private enum ReceiveStage
        {
            ReceiveMsgId,
            ReceiveMsgLen,
            ReceiveMsgBody
        }

        /// <summary>
        /// Throws ServiceEngineException when no socket is obtained. The worker receives its own
        /// socket reference. If this is called again, _socket is replaced, and the old worker
        /// notices _socket != mySocket on its next idle poll and closes its own link.
        /// </summary>
        public void ConnectToServer(String ip, int port)
        {
            Socket socket = NetworkUtil.ConnectToServer(ip, port);
            if (socket == null)
            {
                throw new ServiceEngineException(ServiceErrorCode.ConnectionFailed, "Connect to" + _name + "Failed");
            }
            _socket = socket;

            _workerThread = new Thread(SkeletonThreadMain);
            _workerThread.Name = _name;
            _stopThread = false;
            _workerThread.Start(_socket);
        }

        /// <summary>
        /// With a worker, this sets the flag and waits at most 50 × 20 ms = 1 s before returning,
        /// even if the thread is still running. The worker then closes the socket itself. The
        /// direct close here runs only when no worker was ever started.
        /// </summary>
        public void Stop()
        {
            if (_workerThread != null)
            {
                LogManager.Debug("Thread {0} exiting...", _workerThread.Name);
                _stopThread = true;
                int lifeTime = 50;
                while (this._workerThread.IsAlive && lifeTime-- > 0)
                {
                    Thread.Sleep(20);
                }
                LogManager.Debug("Thread {0} exited", _workerThread.Name);
            }
            else
            {
                if (_socket != null)
                {
                    _socket.Shutdown(SocketShutdown.Both);
                    _socket.Close();
                    _socket = null;
                }
            }
        }

        protected virtual void OnNotificationReceived(ServiceEngineNotificationEventArgs e)
        {
            if (NotificatonEventHandler != null)
            {
                NotificatonEventHandler(this, e);
            }
        }

        protected virtual void OnNetworkError(NetworkErrorEventArgs e)
        {
            EventHandler<NetworkErrorEventArgs> handler = NetworkErrorEventHandler;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// partSize is the size of the part being read, and leftBytes is how much of it is still
        /// missing, so each read lands at offset partSize - leftBytes. For example, if 3 of the 4
        /// length bytes have arrived, leftBytes is 1 and the next read goes to offset 3.
        /// </summary>
        private void SkeletonThreadMain(object data)
        {
            Socket mySocket = (Socket)data;
            Int32 partSize, leftBytes;            
            int msgId = 0, msgLen =0;
            string xmlMsg;
            byte[] buffer = new byte[1024];
            partSize = 4;             
            leftBytes = 4;

            ReceiveStage receiveStage = ReceiveStage.ReceiveMsgId;
            // The socket is non-blocking. Poll, with a 200-microsecond timeout, reports pending
            // data or a close, so Receive is only called when something is there. The 10 ms sleep
            // keeps the loop from spinning.
            mySocket.Blocking = false;
            while (true)
            {
                try
                {          
                    buffer.Initialize();                    
                    while (leftBytes > 0)
                    {
                        Thread.Sleep(10);
                        if (mySocket.Poll(200, SelectMode.SelectRead))
                        {
                            int received = mySocket.Receive(buffer, (partSize - leftBytes), leftBytes, SocketFlags.None);
                            // Turning a peer close into a SocketException sends it through the
                            // same cleanup path as a real socket error.
                            if (received == 0) throw new SocketException((int)SocketError.ConnectionReset); // the engine closed the link
                            leftBytes -= received;
                        }
                        else if (_stopThread || _socket != mySocket) // stopped, or a later connect replaced this link
                        {
                            mySocket.Shutdown(SocketShutdown.Both);
                            mySocket.Close();
                            // _socket is cleared only if it still points at this worker's socket,
                            // so a socket installed by a newer connect is left alone.
                            Interlocked.CompareExchange(ref _socket, null, mySocket);
                            return;
                        }
                    }
                    // Reached only once the current part is complete; the stage then decides how
                    // to read what came in.
                    switch (receiveStage)
                    {
                        case ReceiveStage.ReceiveMsgId:
                            msgId = BitConverter.ToInt32(buffer, 0);
                            // The id arrives big-endian; for example, bytes 00 00 00 07 give 7
                            // after conversion on a little-endian host.
                            msgId = IPAddress.NetworkToHostOrder(msgId);                            
                            leftBytes = partSize = 4;
                            receiveStage = ReceiveStage.ReceiveMsgLen;
                            break;
                        case ReceiveStage.ReceiveMsgLen:
                            msgLen = BitConverter.ToInt32(buffer, 0);
                            msgLen = IPAddress.NetworkToHostOrder(msgLen);                            
                            // A negative length is raised as a SocketException, so the worker
                            // closes the link instead of trying to allocate.
                            if (msgLen < 0)
                            {
                                throw new SocketException((int)SocketError.InvalidArgument);
                            }
                            // A zero length makes leftBytes 0. The read loop is then skipped, and
                            // the body stage runs at once with an empty string.
                            leftBytes = partSize = msgLen;
                            if (partSize > buffer.Length)
                            {
                                int size;
                                // The buffer grows by doubling from its current size until it
                                // covers partSize; for example, 1024 with msgLen 3000 becomes 2048
                                // and then 4096. The bound stops size from overflowing, and
                                // Math.Max covers lengths beyond the last doubling. The buffer
                                // never shrinks, so it is reused for later messages.
                                for (size = buffer.Length; partSize > size && size <= Int32.MaxValue / 2; size <<= 1) ;
                                buffer = new byte[Math.Max(size, partSize)];
                            }
                            receiveStage = ReceiveStage.ReceiveMsgBody;
                            break;
                        case ReceiveStage.ReceiveMsgBody:
                            // Only msgLen bytes are decoded, because a larger buffer can still
                            // hold bytes from earlier messages.
                            xmlMsg = System.Text.Encoding.UTF8.GetString(buffer, 0, msgLen);
                            Object xmlObj = XMLUtils.CreateRequestObject(msgId, msgLen, xmlMsg);
                            // A body that cannot be unmarshalled is logged and gets no
                            // acknowledgement, and reading moves on to the next frame.
                            if (xmlObj == null)
                            {
                                LogManager.Error("Unmarshal notification failed, xml: {0}", xmlMsg);
                            }
                            else
                            {
                                
                                // Types on the password list have their XML masked in the log and
                                // are left out of the property dump. The calendarList property is
                                // never dumped.
                                if (CheckIncludePasswordField(xmlObj))
                                    LogManager.Debug("<--++++++-- Receive Notification: {0} : xmlMsg = ******", xmlObj.GetType().Name);
                                else
                                    LogManager.Debug("<--++++++-- Receive Notification: {0} : xmlMsg = {1}", xmlObj.GetType().Name, xmlMsg);
                                if (!CheckIncludePasswordField(xmlObj))
                                {
                                    foreach (PropertyInfo info in xmlObj.GetType().GetProperties())
                                    {
                                        if (!info.Name.Equals("calendarList", StringComparison.InvariantCultureIgnoreCase))
                                            LogManager.Debug("      {0} : {1}", info.Name, info.GetValue(xmlObj, null));
                                    }
                                }

                                //Send Ack to server here
                                OnNotificationReceived(new ServiceEngineNotificationEventArgs(xmlObj));

                                // The acknowledgement is built from the request only after
                                // subscribers have run, and it goes out under the received id so
                                // the peer can pair the two.
                                Object ackMsg = XMLUtils.CreateResponseObjectFromRequest(xmlObj);
                                byte[] ackXml = XMLUtils.ObjToXml(ackMsg, "n4");

                                // msgId and msgLen are overwritten in network order here. That is
                                // harmless, because the next frame's id and length stages set them
                                // again.
                                msgId = IPAddress.HostToNetworkOrder(msgId);
                                mySocket.Send(BitConverter.GetBytes(msgId));

                                msgLen = IPAddress.HostToNetworkOrder(ackXml.Length);
                                mySocket.Send(BitConverter.GetBytes(msgLen));

                                int leftLen = ackXml.Length;
                                // Send may write fewer bytes than asked, so the loop carries on
                                // from the offset already written.
                                while (leftLen > 0)
                                {                                    
                                    leftLen -= mySocket.Send(ackXml, (ackXml.Length - leftLen), leftLen, SocketFlags.None);
                                }
                                if (CheckIncludePasswordField(ackMsg))
                                    LogManager.Debug("--++++++--> Send Notification Ack: {0} : xmlMsg = ******", ackMsg.GetType().Name);
                                else
                                    LogManager.Debug("--++++++--> Send Notification Ack: {0} : xmlMsg = {1}", ackMsg.GetType().Name, xmlMsg);
                            }
                            // Resets to a 4-byte read so the next frame starts with its id.
                            leftBytes = partSize = 4;
                            receiveStage = ReceiveStage.ReceiveMsgId;
                            break;
                        default:
                            break;
                    }
                }
                catch (SocketException e)
                {
                    // Any SocketException ends the worker. It raises the network error, closes
                    // this socket, clears _socket only if it is still ours, and leaves the loop.
                    LogManager.Debug("Socket Exception = {0}", e);
                    LogManager.Debug("Socket Exception Native code: " + e.NativeErrorCode);
                    OnNetworkError(new NetworkErrorEventArgs(e.Message));
                    mySocket.Shutdown(SocketShutdown.Both);
                    mySocket.Close();
                    Interlocked.CompareExchange(ref _socket, null, mySocket);
                    break;
                }
            }
        }

        /// <summary>
        /// Compares the type name, ignoring case, against a fixed list of sixteen names and returns
        /// true on any match. It is used only to decide whether XML is masked in logs.
        /// </summary>
        private Boolean CheckIncludePasswordField(Object obj)
        {
            bool isIncludePasswordField = false;

            string objName = obj.GetType().Name;

            if (objName.Equals("PPCIPConnectReq", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("PPCIPConnectResp", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("SendConfPasswordReq", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("SendConfPasswordResp", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("GDSInitReq", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("GDSInitResp", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("LDAPInitReq", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("LDAPInitResp", StringComparison.InvariantCultureIgnoreCase))
            {
                isIncludePasswordField = true;
            }
            else if (objName.Equals("LoginProvisionServerReq", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("LoginProvisionServerResp", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("ProvisionResultReq", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("ProvisionResultResp", StringComparison.InvariantCultureIgnoreCase))
            {
                isIncludePasswordField = true;
            }
            else if (objName.Equals("RetrieveCalendarReq", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("RetrieveCalendarResp", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("CalendarListReq", StringComparison.InvariantCultureIgnoreCase)
                || objName.Equals("CalendarListResp", StringComparison.InvariantCultureIgnoreCase))
            {
                isIncludePasswordField = true;
            }
            else
            {
                isIncludePasswordField = false;
            }

            return isIncludePasswordField;
        }
    }
}
