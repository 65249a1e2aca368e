/*
 * Drives ServiceEngine, its PPCIP engine, and the Stub and Skeleton links against an engine
 * program named by the MEDIA_ENGINE_PATH app setting, a small line-based TCP room device, and bare
 * TcpListener peers that speak the link framing by hand. The constructor points the setting at the
 * engine and subscribes to the engine's notification and status events and the PPCIP status event,
 * queueing each one; Dispose stops the engine and unsubscribes. Tests wait on those queues through
 * Take, so every expected event must come within ten seconds and in the asserted order. On the
 * wire each frame is an 8-byte header, an id and then a body length, both in network byte order,
 * followed by an XML body.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using RealPresenceDesktop.XMLAPI.request;
using RealPresenceDesktop.XMLAPI.response;
using RealPresenceDesktop.XMLAPI.schema;
using Stubs.RoomDevice;
using Xunit;

namespace FenraNex.Tests
{
    // ServiceEngine is a singleton over one engine process: these tests share one class so they never run at once, and the
    // "App settings" collection with the other classes that write the test host's app settings.
    // The engine is the media engine stand-in (stubs/MediaEngine), built beside the tests; the app setting that names it
    // is written into the test host's config.
    [Collection("App settings")]
    public class ServiceEngineTests : IDisposable
    {
        /// <summary>
        /// Milliseconds; 10000 gives ten seconds for each Take and task wait.
        /// </summary>
        private const int WAIT = 10000;

        /// <summary>
        /// The event handlers below fill these queues from whatever thread raises the events, and
        /// the test thread waits on them with a timeout.
        /// </summary>
        private readonly BlockingCollection<object> notifications = new BlockingCollection<object>();
        private readonly BlockingCollection<ServiceEngineStatus> engineStatuses = new BlockingCollection<ServiceEngineStatus>();
        private readonly BlockingCollection<PPCIPStatusChangedEventArgs> ppcipStatuses = new BlockingCollection<PPCIPStatusChangedEventArgs>();
        /// <summary>
        /// Taken once per test instance, so the same engine object gets the subscription and the
        /// calls.
        /// </summary>
        private readonly IPPCIPEngine ppcip = ServiceEngineFactory.Instance().GetPPCIPEngine();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with empty queues and
        /// its own subscriptions.
        /// </summary>
        public ServiceEngineTests()
        {
            // ServiceEngine launches the program the app setting MEDIA_ENGINE_PATH names, relative to the app folder (the tests' folder).
            TestSetup.SetAppSetting("MEDIA_ENGINE_PATH", "MediaEngine");
            // Subscribed before any test calls Start, so the statuses Start reports are already
            // queued when it returns.
            ServiceEngine.Instance.NotificationReceived += OnNotificationReceived;
            ServiceEngine.Instance.StatusChanged += OnStatusChanged;
            ppcip.PPCIPStatusChanged += OnPPCIPStatusChanged;
        }

        public void Dispose()
        {
            // The singleton outlives this instance, so the engine is stopped before the handlers
            // are removed, letting the next test start from a stopped engine.
            ServiceEngine.Instance.Stop();
            ServiceEngine.Instance.NotificationReceived -= OnNotificationReceived;
            ServiceEngine.Instance.StatusChanged -= OnStatusChanged;
            ppcip.PPCIPStatusChanged -= OnPPCIPStatusChanged;
        }

        [Fact]
        public void Start_LinksTheEngine_RequestsAreAnsweredAndNotificationsAcked()
        {
            Assert.True(ServiceEngine.Instance.Start());
            // Contains reads the queue without taking from it or waiting, so Ready must have been
            // raised by the time Start returned.
            Assert.Contains(ServiceEngineStatus.Ready, engineStatuses);

            // A second round shows the engine still answers and notifies after the first exchange.
            for (int i = 0; i < 2; i++)
            {
                object response = new PPCIPDisconnectResp();
                object sent = response;
                // 0 means answered; the object passed in is replaced by a newly read answer of the
                // same type.
                Assert.Equal(0, ServiceEngine.Instance.SendRequest(new PPCIPDisconnectReq(), ref response));
                Assert.IsType<PPCIPDisconnectResp>(response);
                Assert.NotSame(sent, response);

                // The engine reports each disconnect, and sends its next notification only once it has read this one's ack.
                PPCIPStatusChangedReq notification = Assert.IsType<PPCIPStatusChangedReq>(Take(notifications));
                Assert.Equal(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, notification.newStatus);
            }
        }

        [Fact]
        public void PPCIPEngine_ConnectsToTheRoomDevice_AndPlayStopDisconnectMoveTheStatusOn()
        {
            Assert.True(ServiceEngine.Instance.Start());
            using (RoomDevice room = new RoomDevice())
            {
                ppcip.ConnectPPCIPEndpoint("user", "1234", room.Address);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTING, PPCIPError.PPCIP_ERROR_NONE);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTED, PPCIPError.PPCIP_ERROR_NONE);
                // The room device logs the user name and PIN, separated by a tab, as the engine's
                // first line.
                Assert.Equal("PAIR user\t1234", Take(room.Lines));
                short width = 0, height = 0;
                int frameRate = 0;
                // Connected but not sharing, there are no media statistics to read.
                Assert.False(ppcip.UpdateMediaStatistics(ref width, ref height, ref frameRate));

                ppcip.ShareContentToEndpoint("1", ContentType.CONTENT_TYPE_MONITOR, 30, true, 0);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_START, PPCIPError.PPCIP_ERROR_NONE);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_PLAYING, PPCIPError.PPCIP_ERROR_NONE);
                // The first argument to ShareContentToEndpoint comes through as the PLAY line's
                // argument.
                Assert.Equal("PLAY 1", Take(room.Lines));

                ppcip.StopShareContent();
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTED, PPCIPError.PPCIP_ERROR_NONE);
                Assert.Equal("STOP", Take(room.Lines));
                // After the stop, statistics are unavailable again.
                Assert.False(ppcip.UpdateMediaStatistics(ref width, ref height, ref frameRate));

                ppcip.DisconnectPPCIPEndpoint();
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.PPCIP_ERROR_NONE);
                // BYE ends the device's read loop and is queued as its last line.
                Assert.Equal("BYE", Take(room.Lines));
            }
        }

        [Fact]
        public void PPCIPEngine_ConnectWhereNothingAnswers_ReportsTheConnectionError()
        {
            Assert.True(ServiceEngine.Instance.Start());

            // A random 127.x.y.z address where nothing is expected to listen, so the connection
            // attempt fails.
            ppcip.ConnectPPCIPEndpoint("user", "1234", RoomDevice.FreeLoopbackAddress());
            AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTING, PPCIPError.PPCIP_ERROR_NONE);
            AssertNextStatus(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.APP_ERR_CONNECTION_FAILED);
        }

        // A Hendrix room pairs with the PIN it shows: the room device stand-in (stubs/RoomDevice), its PPCIP link on 5001.
        [Fact]
        public void HendrixPairing_WithTheShownPin_IsAccepted_WithAnotherIsRefused()
        {
            Assert.True(ServiceEngine.Instance.Start());
            // Passing true puts the room's PPCIP link on port 5001, the port the engine dials for
            // the bare address given below.
            RoomDeviceServer room = TestRoom.Start(true);
            try
            {
                // The client never sends this password, so the accepted connection below rests on
                // the PIN alone.
                room.Password = "legacy-password";
                string pin = TestRoom.TriggerPin(room);
                string address = room.Address.ToString();

                ppcip.ConnectHendrixEngpoint(Environment.UserName, TestRoom.OtherPin(pin), address);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTING, PPCIPError.PPCIP_ERROR_NONE);
                // A wrong PIN ends with an authentication error rather than a plain connection
                // failure.
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.PPCIP_ERROR_AUTHENTICATION_NEEDED);

                ppcip.ConnectHendrixEngpoint(Environment.UserName, pin, address);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTING, PPCIPError.PPCIP_ERROR_NONE);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTED, PPCIPError.PPCIP_ERROR_NONE);

                // The room now tells it is in a session (the device list shows it so).
                string ip = TestRoom.HttpsAddress(room);
                string json;
                HttpStatusCode code;
                Assert.True(HendrixEngine.Instance().GetHendrixInfoEx(ip, string.Format("https://{0}/rest/current/system/room", ip), string.Empty, out json, out code));
                // The room's own info now reports a session in progress.
                Assert.True(((HendrixRestData)JsonHelper.ParseDetailResponse(json, typeof(HendrixRestData))).inSession);

                ppcip.DisconnectPPCIPEndpoint();
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.PPCIP_ERROR_NONE);
            }
            finally
            {
                // Stopped in finally so its ports close even when an assertion fails.
                room.Stop();
            }
        }

        // J20: the room's session is ended (DELETE .../collaboration/session); the engine reports its lost link as the
        // disconnection that takes the paired screen back to the room list.
        [Fact]
        public void RoomEndingTheSession_ReachesTheAppAsADisconnection()
        {
            Assert.True(ServiceEngine.Instance.Start());
            RoomDeviceServer room = TestRoom.Start(true);
            try
            {
                string pin = TestRoom.TriggerPin(room);
                ppcip.ConnectHendrixEngpoint(Environment.UserName, pin, room.Address.ToString());
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTING, PPCIPError.PPCIP_ERROR_NONE);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTED, PPCIPError.PPCIP_ERROR_NONE);

                string ip = TestRoom.HttpsAddress(room);
                string response;
                Assert.Equal(HttpStatusCode.NoContent, HendrixEngine.Instance().EndSession(ip, TestRoom.EndSessionUrl(ip, pin), out response));
                // Unlike the client's own disconnect, which carries PPCIP_ERROR_NONE, a session
                // ended by the room arrives as APP_ERR_CONNECTION_FAILED.
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.APP_ERR_CONNECTION_FAILED);
            }
            finally
            {
                room.Stop();
            }
        }

        // J18: the media engine reaches the room through a USB drive that holds its data0 file (a folder here).
        [Fact]
        public void PPCIPEngine_ConnectUSB_ConnectsWhereData0Is_AndGetCommModeNamesItMeanwhile()
        {
            Assert.True(ServiceEngine.Instance.Start());
            // A fresh temporary folder for each run; data0 is only a path inside it until the file
            // is written.
            string drive = Path.Combine(Path.GetTempPath(), "FenraNexUsb_" + Guid.NewGuid().ToString("N"));
            string data0 = Path.Combine(drive, "data0");
            Directory.CreateDirectory(drive);
            try
            {
                string driver;
                ppcip.ConnectUSB(data0);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTING, PPCIPError.PPCIP_ERROR_NONE);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.APP_ERR_CONNECTION_FAILED);
                // Without a file at that path the connection fails, and GetCommMode reports 0
                // while nothing is connected.
                Assert.Equal(0, ppcip.GetCommMode(out driver));

                // An empty file is enough for the next connect to succeed.
                File.WriteAllText(data0, string.Empty);
                ppcip.ConnectUSB(data0);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTING, PPCIPError.PPCIP_ERROR_NONE);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_CONNECTED, PPCIPError.PPCIP_ERROR_NONE);
                Assert.True(ppcip.GetCommMode(out driver) > 0);
                // A positive comm mode comes with the data0 path as its driver name.
                Assert.Equal(data0, driver);

                ppcip.ShareContentToEndpoint("0", ContentType.CONTENT_TYPE_MONITOR, 30, false, 0);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_START, PPCIPError.PPCIP_ERROR_NONE);
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_PLAYING, PPCIPError.PPCIP_ERROR_NONE);

                ppcip.DisconnectPPCIPEndpoint();
                AssertNextStatus(PPCIPStatus.PPCIP_STATUS_DISCONNECTED, PPCIPError.PPCIP_ERROR_NONE);
                // After the disconnect, GetCommMode is back to 0.
                Assert.Equal(0, ppcip.GetCommMode(out driver));
            }
            finally
            {
                // Recursive, so data0 goes with the folder.
                Directory.Delete(drive, true);
            }
        }

        [Fact]
        public void Start_WhenNoEngineComesUp_ReturnsFalseAndReportsTheError()
        {
            // Overrides what the constructor wrote for this test only; the next test's constructor
            // writes the working name back.
            TestSetup.SetAppSetting("MEDIA_ENGINE_PATH", "NoMediaEngineHere");

            Assert.False(ServiceEngine.Instance.Start());
            Assert.Contains(ServiceEngineStatus.Error, engineStatuses);
            object response = new PPCIPDisconnectResp();
            // With no engine linked, a request returns -1 at once.
            Assert.Equal(-1, ServiceEngine.Instance.SendRequest(new PPCIPDisconnectReq(), ref response));
        }

        [Fact]
        public void EngineLinks_WhenTheEngineClosesOrResetsThem_ReportANetworkError()
        {
            // Port 0 lets the system pick a free port; this listener plays the engine's side of
            // each link.
            TcpListener engine = new TcpListener(IPAddress.Loopback, 0);
            engine.Start();
            int port = ((IPEndPoint)engine.LocalEndpoint).Port;
            BlockingCollection<string> networkErrors = new BlockingCollection<string>();

            // The notification link, closed, then reset by the engine.
            foreach (bool reset in new[] { false, true })
            {
                Skeleton skeleton = Skeleton.CreateInstance("MpToUi");
                skeleton.NetworkErrorEventHandler += (sender, e) => networkErrors.Add(e.Message);
                skeleton.ConnectToServer(IPAddress.Loopback.ToString(), port);
                Socket link = engine.AcceptSocket();
                link.LingerState = new LingerOption(reset, 0);
                link.Close();
                // Each case must produce one network error before the skeleton is stopped and a
                // new one connects.
                Take(networkErrors);
                skeleton.Stop();
            }

            // The request link, closed by the engine halfway through its answer.
            Stub stub = Stub.CreateInstance("UiToMp");
            stub.NetworkErrorEventHandler += (sender, e) => networkErrors.Add(e.Message);
            stub.ConnectToServer(IPAddress.Loopback.ToString(), port);
            // sendReqSync blocks until an answer or an error, so it runs on its own task while
            // this thread answers as the engine.
            Task<int> sent = Task.Run(() =>
            {
                object response = new PPCIPDisconnectResp();
                return stub.sendReqSync(new PPCIPDisconnectReq(), ref response);
            });
            using (NetworkStream link = new NetworkStream(engine.AcceptSocket(), true))
            {
                byte[] header = new byte[8];
                link.ReadExactly(header, 0, 8);
                // The request body's length is the network-order int at header offset 4; reading
                // it fully empties the request off the link.
                link.ReadExactly(new byte[IPAddress.NetworkToHostOrder(BitConverter.ToInt32(header, 4))]);
                // The answer echoes the request id, announces 100 body bytes but sends only 10,
                // and the link then closes.
                link.Write(header, 0, 4);
                link.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(100)));
                link.Write(new byte[10]);
            }
            Assert.True(sent.Wait(WAIT));
            // The cut-short answer fails the request with -1 and raises a network error.
            Assert.Equal(-1, sent.Result);
            Take(networkErrors);
            engine.Stop();
        }

        [Fact]
        public void Stub_ReadsAnAnswerWhoseHeaderArrivesInPieces()
        {
            TcpListener engine = new TcpListener(IPAddress.Loopback, 0);
            engine.Start();
            Stub stub = Stub.CreateInstance("UiToMp");
            stub.ConnectToServer(IPAddress.Loopback.ToString(), ((IPEndPoint)engine.LocalEndpoint).Port);
            object response = new PPCIPDisconnectResp();
            // The request runs on a task because it blocks until the test has written the answer.
            Task<int> sent = Task.Run(() => stub.sendReqSync(new PPCIPDisconnectReq(), ref response));
            using (NetworkStream link = new NetworkStream(engine.AcceptSocket(), true))
            {
                byte[] header = new byte[8];
                link.ReadExactly(header, 0, 8);
                link.ReadExactly(new byte[IPAddress.NetworkToHostOrder(BitConverter.ToInt32(header, 4))]);
                // The answer body is the expected response type written as XML.
                byte[] answer = RealPresenceDesktop.XMLAPI.XMLUtils.ObjToXml(new PPCIPDisconnectResp(), "n4");
                // The answer's message id comes in two pieces.
                link.Write(header, 0, 2);
                // The pause makes the first two bytes of the header likely to arrive on their own,
                // so the stub has to keep reading until it has all four.
                Thread.Sleep(200);
                link.Write(header, 2, 2);
                // Network byte order, like every length on this link.
                link.Write(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(answer.Length)));
                link.Write(answer);
                Assert.True(sent.Wait(WAIT));
            }
            Assert.Equal(0, sent.Result);
            // The split header still yields 0 and an answer of the right type.
            Assert.IsType<PPCIPDisconnectResp>(response);
            stub.Stop();
            engine.Stop();
        }

        // Stop gives up after a second while a notification's handler still runs; the link is then connected again.
        [Fact]
        public void Skeleton_ConnectedAgainAfterAStopThatGaveUp_EndsTheOldLinkAndKeepsTheNewOne()
        {
            TcpListener engine = new TcpListener(IPAddress.Loopback, 0);
            engine.Start();
            int port = ((IPEndPoint)engine.LocalEndpoint).Port;
            // Kept unset so the handler stays blocked, making Stop give up while the handler still
            // runs.
            ManualResetEventSlim handled = new ManualResetEventSlim();
            Skeleton skeleton = Skeleton.CreateInstance("MpToUi");
            skeleton.NotificatonEventHandler += (sender, e) =>
            {
                notifications.Add(e.xmlEvent);
                // Blocks the link's thread inside the handler until the test calls Set.
                handled.Wait();
            };
            byte[] notification = RealPresenceDesktop.XMLAPI.XMLUtils.ObjToXml(new PPCIPStatusChangedReq(), "n3");
            byte[] frame = new byte[8 + notification.Length];
            // Frame layout: id 1 at offset 0, body length at offset 4, XML body from offset 8.
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(1)).CopyTo(frame, 0);
            BitConverter.GetBytes(IPAddress.HostToNetworkOrder(notification.Length)).CopyTo(frame, 4);
            notification.CopyTo(frame, 8);

            skeleton.ConnectToServer(IPAddress.Loopback.ToString(), port);
            using (NetworkStream oldLink = new NetworkStream(engine.AcceptSocket(), true))
            {
                oldLink.Write(frame);
                // Returns once the handler has queued the notification; the handler is now waiting
                // on handled.
                Take(notifications);
                skeleton.Stop();
                // Connecting again while the old handler is still blocked opens a second link,
                // accepted just below.
                skeleton.ConnectToServer(IPAddress.Loopback.ToString(), port);
                using (NetworkStream newLink = new NetworkStream(engine.AcceptSocket(), true))
                {
                    // Releasing the handler lets the old link's thread finish and send its ack.
                    handled.Set();
                    // Read timeouts make a missing ack fail the test instead of hanging it.
                    oldLink.ReadTimeout = newLink.ReadTimeout = WAIT;
                    byte[] ack = new byte[8];
                    oldLink.ReadExactly(ack, 0, 8);
                    // The ack's body length is read from its header so the whole ack is taken off
                    // the old link.
                    oldLink.ReadExactly(new byte[IPAddress.NetworkToHostOrder(BitConverter.ToInt32(ack, 4))]);
                    // The old link's thread ends and closes its link.
                    Assert.Equal(0, oldLink.Read(new byte[1]));

                    // The new link still carries notifications after the old one has ended.
                    newLink.Write(frame);
                    Assert.IsType<PPCIPStatusChangedReq>(Take(notifications));
                    newLink.ReadExactly(ack, 0, 8);
                    // The ack carries the id of the notification it answers, here 1.
                    Assert.Equal(1, IPAddress.NetworkToHostOrder(BitConverter.ToInt32(ack, 0)));
                }
            }
            skeleton.Stop();
            engine.Stop();
        }

        /// <summary>
        /// Raised on the engine's thread; the queue hands the XML object to the waiting test.
        /// </summary>
        private void OnNotificationReceived(object sender, ServiceEngineNotificationEventArgs e)
        {
            notifications.Add(e.xmlEvent);
        }

        /// <summary>
        /// Every status is queued, so tests can check whether Ready or Error was reported.
        /// </summary>
        private void OnStatusChanged(object sender, ServiceEngineStatusEventArgs e)
        {
            engineStatuses.Add(e.Status);
        }

        /// <summary>
        /// Each PPCIP status change is queued for AssertNextStatus to take in order.
        /// </summary>
        private void OnPPCIPStatusChanged(object sender, PPCIPStatusChangedEventArgs e)
        {
            ppcipStatuses.Add(e);
        }

        /// <summary>
        /// Takes the next status event only, so a missing, extra or reordered event fails the
        /// assertion.
        /// </summary>
        private void AssertNextStatus(PPCIPStatus status, PPCIPError error)
        {
            PPCIPStatusChangedEventArgs e = Take(ppcipStatuses);
            Assert.Equal(status, e.Status);
            Assert.Equal(error, e.Error);
        }

        /// <summary>
        /// Waits up to WAIT for one item and fails with "nothing came" when it times out.
        /// </summary>
        private static T Take<T>(BlockingCollection<T> collection)
        {
            T item;
            Assert.True(collection.TryTake(out item, WAIT), "nothing came");
            return item;
        }

        // The room device's end of the PPCIP link (/work/notes/ppcip-link.md): port 5001 on a loopback address of its own,
        // answering OK to each line until BYE.
        private sealed class RoomDevice : IDisposable
        {
            /// <summary>
            /// Bound to port 5001 on the device's own loopback address.
            /// </summary>
            private readonly TcpListener listener;

            public RoomDevice()
            {
                // A random 127.x.y.z address lets port 5001 be bound here alongside other
                // listeners on other loopback addresses.
                Address = FreeLoopbackAddress();
                listener = new TcpListener(IPAddress.Parse(Address), 5001);
                listener.Start();
                // Serves one connection on a pool thread while the test goes on.
                Task.Run(Serve);
            }

            public string Address { get; private set; }

            public BlockingCollection<string> Lines { get; } = new BlockingCollection<string>();

            public static string FreeLoopbackAddress()
            {
                Random random = new Random();
                return string.Format("127.{0}.{1}.{2}", random.Next(1, 255), random.Next(0, 256), random.Next(1, 255));
            }

            public void Dispose()
            {
                // Closes the listener on port 5001 for the next test.
                listener.Stop();
            }

            private void Serve()
            {
                // Only one client is accepted; after it ends, Serve returns.
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()))
                {
                    string line;
                    // ReadLine returns null at end of stream, so the loop stops at BYE or when the
                    // link closes.
                    while ((line = reader.ReadLine()) != null && line != "BYE")
                    {
                        Lines.Add(line);
                        // Flushed after each line so the engine gets each OK at once.
                        writer.Write("OK\n");
                        writer.Flush();
                    }
                    // Queues the last line read: BYE, or null if the link closed first.
                    Lines.Add(line);
                }
            }
        }
    }
}
