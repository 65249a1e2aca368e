// Stand-in for the media engine's PPCIP side (the native engine can't be had): it connects to the room device over
// the PPCIP link, the private wire of the two stand-ins (the room device's is stubs/RoomDevice):
//   -> "PAIR <username>\t<password>"   <- "OK" (paired, the link stays open) or "AUTH" (wrong password, closed)
//   -> "PLAY <id>" / "STOP"            <- "OK"
//   -> "BYE" or closing the socket ends the link.
// Each change is reported to the app as a PPCIPStatusChangedReq notification. The work runs in request order on
// the link's own thread, so the requests are answered at once. The room's lines are read as they come, so the room
// closing the link (its session ended) is reported when it happens: DISCONNECTED with APP_ERR_CONNECTION_FAILED.
// A USB drive is a device these machines lack: a connect whose address is a drive's "data0" file is accepted
// (CONNECTING, CONNECTED) when that file exists, refused with the connection error when not; play and stop then move
// the status on as over IP, without a room link; disconnect ends it.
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
        private BlockingCollection<string> _answers;
        private StreamWriter _writer;
        private bool _usb;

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
            if (Path.GetFileName(ip) == "data0")
            {
                _usb = File.Exists(ip);
                Report(_usb ? PPCIPStatus.PPCIP_STATUS_CONNECTED : PPCIPStatus.PPCIP_STATUS_DISCONNECTED,
                    _usb ? PPCIPError.PPCIP_ERROR_NONE : PPCIPError.APP_ERR_CONNECTION_FAILED);
                return;
            }
            string answer = null;
            try
            {
                _device = new TcpClient();
                if (_device.ConnectAsync(ip, _port).Wait(CONNECT_TIMEOUT))
                {
                    NetworkStream stream = _device.GetStream();
                    _answers = new BlockingCollection<string>();
                    StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                    TcpClient device = _device;
                    BlockingCollection<string> answers = _answers;
                    new Thread(() => ReadDevice(device, reader, answers)) { IsBackground = true }.Start();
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
            if (_device != null || _usb)
            {
                Report(PPCIPStatus.PPCIP_STATUS_START, PPCIPError.PPCIP_ERROR_NONE);
            }
            if (_usb || Command("PLAY " + id) == "OK")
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
            if (_usb || Command("STOP") == "OK")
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
            string answer;
            if (_writer == null || !Send(line) || !_answers.TryTake(out answer, ANSWER_TIMEOUT))
            {
                return null;
            }
            return answer;
        }

        // On its own thread: the room's lines, as answers, until it closes the link. If that link is still the one in
        // use (the app did not close it), its loss is reported.
        private void ReadDevice(TcpClient device, StreamReader reader, BlockingCollection<string> answers)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    answers.Add(line);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
            }
            answers.CompleteAdding();
            try
            {
                _work.Add(() =>
                {
                    if (_device == device)
                    {
                        CloseDevice();
                        Report(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.APP_ERR_CONNECTION_FAILED);
                    }
                });
            }
            catch (InvalidOperationException)
            {
                // The app has closed its link: nothing to report to.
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
            _answers = null;
            _writer = null;
            _usb = false;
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
