/*
 * Sends requests over TCP and waits for each reply on the caller's thread. ConnectToServer opens
 * the socket, resets the id counter and creates the send lock. sendReqSync serializes a request to
 * XML and writes the id, the length (both 4-byte big-endian) and the body. It then blocks reading
 * an 8-byte header and the reply body, and deserializes the reply into the type of the response
 * object passed in. The lock lets only one exchange run at a time, so replies cannot interleave.
 * After a socket error the socket is closed and IsConnected stays false until ConnectToServer runs
 * again.
 */
using System;
using System.Net.Sockets;
using RealPresenceContent.Utilities;
using System.Net;
using RealPresenceDesktop.XMLAPI;

namespace RealPresenceContent.ServiceEngine
{
    //called by client side
    internal class Stub
    {
        public event EventHandler<NetworkErrorEventArgs> NetworkErrorEventHandler;

        private Socket _socket;
        /// <summary>
        /// Reset to 1 on each connect and advanced once per request, under the lock.
        /// </summary>
        private int _nextMsgId;
        /// <summary>
        /// Created on connect. Before any connect, sendReqSync returns -1 ahead of the lock because
        /// _socket is null.
        /// </summary>
        private object _sendLock;
        private string _name;

        private Stub(string name)
        {
            _name = name;
        }

        public static Stub CreateInstance(string name)
        {
            return new Stub(name);
        }

        /// <summary>
        /// True from a successful connect until Stop or a socket error in sendReqSync clears
        /// _socket.
        /// </summary>
        public bool IsConnected { get {return (_socket != null);} }

        /// <summary>
        /// Throws ServiceEngineException on failure without touching the current socket, counter or
        /// lock.
        /// </summary>
        public void ConnectToServer(String ip, int port)
        {
            Socket socket = NetworkUtil.ConnectToServer(ip, port);
            if (socket == null)
            {
                throw new ServiceEngineException(ServiceErrorCode.ConnectionFailed, "connect to " + _name + "Failed");
            }
            _socket = socket;
            _nextMsgId = 1;
            _sendLock = new object();
        }

        public void Stop()
        {
            if (_socket != null)
            {
                _socket.Shutdown(SocketShutdown.Both);
                _socket.Close();
                _socket = null;
            }
        }

        private void OnNetworkError(NetworkErrorEventArgs e)
        {
            EventHandler<NetworkErrorEventArgs> handler = NetworkErrorEventHandler;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Returns 0 when the exchange finishes and -1 when it is not connected or a socket error
        /// occurs. response must be non-null on entry, because its runtime type selects the type to
        /// deserialize. On return it holds the parsed reply, which the code allows to be null, and
        /// in that case the return value is still 0.
        /// </summary>
        public int sendReqSync(Object request, ref object response)
        {
            if(_socket == null)
            {
                return -1;
            }
            
            lock(_sendLock)
            {
                try
                {
                    byte[] reqXML = XMLUtils.ObjToXml(request, "n3");
                    // Elapsed time comes from subtracting two int tick counts. Unchecked int
                    // arithmetic keeps the difference right across the counter's wraparound.
                    int tick = System.Environment.TickCount;
                    // Post-increment, so the first request after a connect is sent with id 1.
                    int MsgId = _nextMsgId++;
                    int nMsgId;

                    nMsgId = IPAddress.HostToNetworkOrder(MsgId);
                    this._socket.Send(BitConverter.GetBytes(nMsgId));

                    int nMsgLen = IPAddress.HostToNetworkOrder(reqXML.Length);
                    this._socket.Send(BitConverter.GetBytes(nMsgLen));

                    // Send may write only part of the body, so the loop resumes at the offset
                    // reached so far.
                    int leftLen = reqXML.Length;
                    while (leftLen > 0)
                    {
                        leftLen -= this._socket.Send(reqXML, (reqXML.Length - leftLen), leftLen, SocketFlags.None);
                    }
                    String reqXmlString = System.Text.Encoding.UTF8.GetString(reqXML);
                    // Statistics requests use a different log marker and are always logged with
                    // their full body.
                    if (request.GetType().Name == "GetSVCMediaStatisticsReq")
                    {
                        LogManager.Debug("--++++--> Send request: {0} : reqXml = {1}", request.GetType().Name, reqXmlString);
                    }
                    else if (CheckIncludePasswordField(request))
                        LogManager.Debug("--++++++--> Send request: {0} : reqXml = ******", request.GetType().Name);
                    else
                        LogManager.Debug("--++++++--> Send request: {0} : reqXml = {1}", request.GetType().Name, reqXmlString);
                    byte[] buf = new byte[8]; // the message id, then the length
                    leftLen = buf.Length;
                    while (leftLen > 0)
                    {
                        int received = this._socket.Receive(buf, (buf.Length - leftLen), leftLen, SocketFlags.None);
                        if (received == 0) throw new SocketException((int)SocketError.ConnectionReset); // the engine closed the link
                        leftLen -= received;
                    }
                    // The reply id is decoded but not compared with the sent id. Only the lock and
                    // the order of the link tie this reply to this request.
                    nMsgId = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buf, 0));
                    // The length is the second 4-byte field, at offset 4. A negative value is
                    // turned into a SocketException, and zero yields an empty buffer and an empty
                    // string.
                    int messageLength = BitConverter.ToInt32(buf, 4);
                    messageLength = IPAddress.NetworkToHostOrder(messageLength);
                    if (messageLength < 0)
                    {
                        throw new SocketException((int)SocketError.InvalidArgument);
                    }
                    byte[] buffer = new byte[messageLength];

                    leftLen = messageLength;
                    while (leftLen > 0)
                    {
                        int received = this._socket.Receive(buffer, (messageLength - leftLen), leftLen, SocketFlags.None);
                        if (received == 0) throw new SocketException((int)SocketError.ConnectionReset); // the engine closed the link
                        leftLen -= received;
                    }
                    int elapseTime = System.Environment.TickCount - tick;
                    LogManager.Debug("Send {0} returned in {1}ms", request.GetType().ToString(), elapseTime);
                    String respFromEngine = System.Text.Encoding.UTF8.GetString(buffer);
                    // The target type is taken from the object the caller passed in, and the
                    // variable is then replaced by the parsed result.
                    response = XMLUtils.XmlToObj(respFromEngine, response.GetType());

                    if (response != null)
                    {
                        if (response.GetType().Name == "GetSVCMediaStatisticsResp")
                        {
                            LogManager.Debug("<--++++-- Received response: {0} : resqXml = {1}", response.GetType().Name, respFromEngine);
                        }
                        else if (CheckIncludePasswordField(response))
                            LogManager.Debug("<--++++++-- Received response: {0} : resqXml = ******", response.GetType().Name);
                        else
                            LogManager.Debug("<--++++++-- Received response: {0} : resqXml = {1}", response.GetType().Name, respFromEngine);
                    }
                }
                catch (SocketException e)
                {
                    // Every socket failure ends the connection: the error is reported, the socket
                    // is closed and cleared, and the caller gets -1.
                    LogManager.Debug("Socket Exception = {0}", e);
                    LogManager.Debug("Socket Exception Native code: " + e.NativeErrorCode);
                    OnNetworkError(new NetworkErrorEventArgs(e.Message));
                    if (this._socket != null)
                    {
                        this._socket.Shutdown(SocketShutdown.Both);
                        this._socket.Close();
                        this._socket = null;
                    }
                    return -1;
                }
            }
            // Reached after a completed exchange, whether or not the reply parsed.
            return 0;
        }

        /// <summary>
        /// Compares the type name, ignoring case, against a fixed list of sixteen names. A match
        /// only means the XML is masked in logs.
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
