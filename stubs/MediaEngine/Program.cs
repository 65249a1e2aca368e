// Stand-in for the product's native media engine (the "MP" process), which can't be had. FenraNex's ServiceEngine
// launches it with the ports NetworkUtil picked and connects to both of them (the UI is the client on both links):
//   MediaEngine --UiToMp <port> --MpToUi <port> [--ppcip-port <port>]
// UiToMp carries the app's requests, each answered with its ...Resp under the same msgId; MpToUi carries the
// engine's notifications, each read back with its ack. Frames: int32 msgId, int32 length (both big-endian), UTF-8 XML
// of 001's classes. The PPCIP requests are done over the PPCIP link (PPCIPLink.cs). The engine ends when the app
// closes its request link.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using RealPresenceDesktop.XMLAPI;

namespace Stubs.MediaEngine
{
    internal static class Program
    {
        private const string RESPONSE_NAMESPACE = "http://www.dratavia.com/cmad/xml/response";

        private static int Main(string[] args)
        {
            int uiToMp = Option(args, "--UiToMp", 0);
            int mpToUi = Option(args, "--MpToUi", 0);
            int ppcipPort = Option(args, "--ppcip-port", 5001);
            if (uiToMp == 0 || mpToUi == 0)
            {
                Console.Error.WriteLine("usage: MediaEngine --UiToMp <port> --MpToUi <port> [--ppcip-port <port>]");
                return 2;
            }

            TcpListener requestListener = new TcpListener(IPAddress.Loopback, uiToMp);
            TcpListener notificationListener = new TcpListener(IPAddress.Loopback, mpToUi);
            requestListener.Start();
            notificationListener.Start();
            Console.WriteLine("MediaEngine stand-in: requests on port {0}, notifications on port {1}", uiToMp, mpToUi);

            using (Socket requests = requestListener.AcceptSocket())
            using (Socket notifications = notificationListener.AcceptSocket())
            {
                requestListener.Stop();
                notificationListener.Stop();
                PPCIPLink ppcip = new PPCIPLink(ppcipPort, new NotificationLink(notifications));

                try
                {
                    int msgId;
                    string xml;
                    while (Frame.Read(requests, out msgId, out xml))
                    {
                        object request = XMLUtils.CreateRequestObject(msgId, xml.Length, xml);
                        if (request == null)
                        {
                            Console.Error.WriteLine("MediaEngine: request #{0} not understood: {1}", msgId, xml);
                        }
                        else
                        {
                            ppcip.Take(request);
                        }
                        object response = request == null ? null : XMLUtils.CreateResponseObjectFromRequest(request);
                        Frame.Write(requests, msgId, response != null ? XMLUtils.ObjToXml(response, "n4") : EmptyResponse(xml));
                    }
                }
                catch (SocketException)
                {
                }
                ppcip.Close();
            }
            return 0;
        }

        private static int Option(string[] args, string name, int fallback)
        {
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : fallback;
        }

        // The ack of a request whose ...Resp 001 doesn't hold: the empty element of that name.
        private static byte[] EmptyResponse(string xml)
        {
            string name = "";
            try
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    reader.MoveToContent();
                    name = reader.LocalName;
                }
            }
            catch (XmlException)
            {
            }
            if (name.EndsWith("Req"))
            {
                name = name.Substring(0, name.Length - 3);
            }
            return Encoding.UTF8.GetBytes(string.Format("<n4:{0}Resp xmlns:n4=\"{1}\" />", name, RESPONSE_NAMESPACE));
        }
    }

    // The notification link (MpToUi): one notification in flight at a time, each waiting for its ack.
    internal class NotificationLink
    {
        private Socket _socket;
        private int _nextMsgId = 1;
        private readonly object _lock = new object();

        public NotificationLink(Socket socket)
        {
            _socket = socket;
        }

        // False when the link is gone or the ack is not the notification's ...Resp under its msgId (the link is then closed).
        public bool Send(object notification)
        {
            lock (_lock)
            {
                if (_socket == null)
                {
                    return false;
                }
                int msgId = _nextMsgId++;
                string ackXml = null;
                try
                {
                    Frame.Write(_socket, msgId, XMLUtils.ObjToXml(notification, "n3"));
                    int ackId;
                    object ack = XMLUtils.CreateResponseObjectFromRequest(notification);
                    if (Frame.Read(_socket, out ackId, out ackXml) && ackId == msgId && XMLUtils.XmlToObj(ackXml, ack.GetType()) != null)
                    {
                        return true;
                    }
                }
                catch (SocketException)
                {
                }
                Console.Error.WriteLine("MediaEngine: no ack for {0} #{1} ({2}); notification link closed", notification.GetType().Name, msgId, ackXml);
                _socket.Close();
                _socket = null;
                return false;
            }
        }
    }

    internal static class Frame
    {
        public static void Write(Socket socket, int msgId, byte[] body)
        {
            byte[] frame = new byte[8 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, msgId);
            BinaryPrimitives.WriteInt32BigEndian(frame.AsSpan(4), body.Length);
            body.CopyTo(frame, 8);
            socket.Send(frame);
        }

        // False when the peer has closed the link.
        public static bool Read(Socket socket, out int msgId, out string xml)
        {
            msgId = 0;
            xml = null;
            byte[] header = new byte[8];
            if (!ReadFull(socket, header))
            {
                return false;
            }
            msgId = BinaryPrimitives.ReadInt32BigEndian(header);
            byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(4))];
            if (!ReadFull(socket, body))
            {
                return false;
            }
            xml = Encoding.UTF8.GetString(body);
            return true;
        }

        private static bool ReadFull(Socket socket, byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                n = socket.Receive(buffer, read, buffer.Length - read, SocketFlags.None);
                if (n == 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
