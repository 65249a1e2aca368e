// Stand-in for the media engine's PPCIP side (the native engine can't be had): it connects to the room device over
// the PPCIP link, the private wire of the two stand-ins (the room device's is stubs/RoomDevice):
//   -> "PAIR <username>\t<password>"   <- "OK" (paired, the link stays open) or "AUTH" (wrong password, closed)
//   -> "PLAY <id>" / "STOP"            <- "OK"
//   -> "BYE" or closing the socket ends the link.
// Each change is reported to the app as a PPCIPStatusChangedReq notification. The work runs in request order on
// the link's own thread, so the requests are answered at once.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RealPresenceDesktop.XMLAPI.request;
using RealPresenceDesktop.XMLAPI.schema;

namespace Stubs.MediaEngine
{
    internal class PPCIPLink
    {
        private const int CONNECT_TIMEOUT = 5000;
        private const int ANSWER_TIMEOUT = 10000;

        private readonly int _port;
        private readonly NotificationLink _notifier;
        private readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        private PPCIPStatus _status = PPCIPStatus.PPCIP_STATUS_DISCONNECTED;
        private TcpClient _device;
        private StreamReader _reader;
        private StreamWriter _writer;

        public PPCIPLink(int port, NotificationLink notifier)
        {
            _port = port;
            _notifier = notifier;
            Thread worker = new Thread(() =>
            {
                foreach (Action action in _work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            worker.IsBackground = true;
            worker.Start();
        }

        // Queues the work of a PPCIP request; other requests need none.
        public void Take(object request)
        {
            PPCIPConnectReq connect = request as PPCIPConnectReq;
            PPCIPPlayReq play = request as PPCIPPlayReq;
            if (connect != null)
            {
                _work.Add(() => Connect(connect.ip, connect.username, connect.password));
            }
            else if (play != null)
            {
                _work.Add(() => Play(play.id));
            }
            else if (request is PPCIPStopReq)
            {
                _work.Add(Stop);
            }
            else if (request is PPCIPDisconnectReq)
            {
                _work.Add(Disconnect);
            }
        }

        public void Close()
        {
            _work.CompleteAdding();
            CloseDevice();
        }

        private void Connect(string ip, string username, string password)
        {
            CloseDevice();
            Report(PPCIPStatus.PPCIP_STATUS_CONNECTING, PPCIPError.PPCIP_ERROR_NONE);
            string answer = null;
            try
            {
                _device = new TcpClient();
                if (_device.ConnectAsync(ip, _port).Wait(CONNECT_TIMEOUT))
                {
                    _device.ReceiveTimeout = ANSWER_TIMEOUT;
                    NetworkStream stream = _device.GetStream();
                    _reader = new StreamReader(stream, new UTF8Encoding(false));
                    _writer = new StreamWriter(stream, new UTF8Encoding(false));
                    answer = Command("PAIR " + username + "\t" + password);
                }
            }
            catch (AggregateException)
            {
            }
            catch (SocketException)
            {
            }
            if (answer == "OK")
            {
                Report(PPCIPStatus.PPCIP_STATUS_CONNECTED, PPCIPError.PPCIP_ERROR_NONE);
                return;
            }
            CloseDevice();
            Report(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, answer == "AUTH" ? PPCIPError.PPCIP_ERROR_AUTHENTICATION_NEEDED : PPCIPError.APP_ERR_CONNECTION_FAILED);
        }

        private void Play(string id)
        {
            if (_device != null)
            {
                Report(PPCIPStatus.PPCIP_STATUS_START, PPCIPError.PPCIP_ERROR_NONE);
            }
            if (Command("PLAY " + id) == "OK")
            {
                Report(PPCIPStatus.PPCIP_STATUS_PLAYING, PPCIPError.PPCIP_ERROR_NONE);
            }
            else
            {
                LinkLost();
            }
        }

        private void Stop()
        {
            if (Command("STOP") == "OK")
            {
                Report(PPCIPStatus.PPCIP_STATUS_CONNECTED, PPCIPError.PPCIP_ERROR_NONE);
            }
            else
            {
                LinkLost();
            }
        }

        private void Disconnect()
        {
            if (_writer != null)
            {
                Send("BYE");
            }
            CloseDevice();
            Report(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.PPCIP_ERROR_NONE);
        }

        private void LinkLost()
        {
            CloseDevice();
            Report(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.PPCIP_ERROR_BAD_CONNECTION);
        }

        // The room device's one-line answer; null when there is no link or it is lost.
        private string Command(string line)
        {
            if (_writer == null || !Send(line))
            {
                return null;
            }
            try
            {
                return _reader.ReadLine();
            }
            catch (IOException)
            {
                return null;
            }
        }

        private bool Send(string line)
        {
            try
            {
                _writer.Write(line + "\n");
                _writer.Flush();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private void CloseDevice()
        {
            if (_device != null)
            {
                _device.Close();
            }
            _device = null;
            _reader = null;
            _writer = null;
        }

        private void Report(PPCIPStatus status, PPCIPError error)
        {
            PPCIPStatusChangedReq notification = new PPCIPStatusChangedReq();
            notification.oldStatus = _status;
            notification.newStatus = status;
            notification.errInfo = error;
            _status = status;
            _notifier.Send(notification);
        }
    }
}
