using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using RealPresenceContent.Model.GsHdxDevice;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using Stubs.RoomDevice;
using Xunit;

namespace FenraNex.Tests
{
    // HendrixEngine against the room device stand-in (stubs/RoomDevice), run in-process on loopback with a free HTTPS
    // port, so the address in the URLs is "127.0.0.1:port". The URLs are made the way HendrixManager makes them
    // (HendrixEngine only does the verbs); HendrixManager itself needs WPF's timers, which can't load here.
    public class RoomDeviceTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own started device. This
        /// initializer runs before the constructor body, which needs the device's address.
        /// </summary>
        private readonly RoomDeviceServer room = TestRoom.Start();
        /// <summary>
        /// The engine is one shared instance across all tests, so each test that adds an event
        /// handler or opens the websocket undoes it in a finally block.
        /// </summary>
        private readonly IHendrixEngine engine = HendrixEngine.Instance();
        private readonly string ip;

        public RoomDeviceTests()
        {
            ip = TestRoom.HttpsAddress(room);
        }

        public void Dispose()
        {
            room.Stop();
        }

        [Fact]
        public void RoomInfoAndVersion_AreRead()
        {
            room.RoomName = "Board Room";
            room.LocationId = "loc-1";
            // 0x1234 is 4660; the test checks that the value is read back unchanged.
            room.LocatorId = 0x1234;

            string json;
            HttpStatusCode code;
            Assert.True(engine.GetHendrixInfoEx(ip, string.Format("https://{0}/rest/current/system/room", ip), string.Empty, out json, out code));
            // As HendrixManager.GetHendrixInfo reads it.
            HendrixInfo info = new HendrixInfo(ip, (HendrixRestData)JsonHelper.ParseDetailResponse(json, typeof(HendrixRestData)));
            Assert.Equal("Board Room", info.Name);
            Assert.Equal("loc-1", info.Data.locationId);
            Assert.Equal(0x1234, info.Data.locatorId);
            Assert.True(info.Data.serviceEnabled);
            Assert.True(info.pinRequired);
            Assert.False(info.Data.inSession);

            string version;
            // The version is never set here, so "2" is what the device reports by default; the
            // websocket test sets "4" for the newer message format.
            engine.GetHendrixCurrentVersion(ip, string.Format("https://{0}/rest/current", ip), out version);
            Assert.Equal("2", version);
        }

        [Fact]
        public void RoomInfo_WhenTheDeviceAnswersAnError_FailsWithItsStatus()
        {
            // HendrixManager keeps it as LastHttpErrCode, which the pairing reads.
            string json;
            HttpStatusCode code;
            // The device serves nothing under "none", so the call fails and code carries the 404.
            Assert.False(engine.GetHendrixInfoEx(ip, string.Format("https://{0}/rest/none/system/room", ip), string.Empty, out json, out code));
            Assert.Equal(HttpStatusCode.NotFound, code);
        }

        [Fact]
        public void TriggerPin_ShowsAPin_WhichEndsTheSession_AnotherPinIsRefused()
        {
            string pin = TestRoom.TriggerPin(room);
            // A PIN is exactly four digits.
            Assert.Matches("^[0-9]{4}$", pin);

            string response;
            // The wrong PIN goes first. A refused request has to leave the session in place, or
            // the right PIN below would have no session to end.
            Assert.Equal(HttpStatusCode.Unauthorized, engine.EndSession(ip, TestRoom.EndSessionUrl(ip, TestRoom.OtherPin(pin)), out response));
            Assert.Equal(HttpStatusCode.NoContent, engine.EndSession(ip, TestRoom.EndSessionUrl(ip, pin), out response));
        }

        [Fact]
        public void Layout_IsSetAndReadBack()
        {
            string pin = TestRoom.TriggerPin(room);
            // Both panels go on stage, then doc2 is maximized. The read below expects restorable
            // to be false for doc1 and true for doc2, in that id order.
            SetLayout(pin, PanelActions.ADD_TO_STAGE, "doc1", "doc2");
            SetLayout(pin, PanelActions.MAXIMIZE_TO_FULL_SCREEN, "doc2");

            // As HendrixManager.GetContentLayoutState asks for the panels on stage.
            string json;
            // Enum.GetName turns PanelViewState.onstage into the text "onstage" for the query.
            string url = string.Format("https://{0}/rest/current/uicontrol/panel?id={1}&state={2}&pin={3}",
                ip, string.Empty, Enum.GetName(typeof(PanelViewState), PanelViewState.onstage), pin);
            engine.GetContentLayoutStates(ip, url, string.Empty, out json);
            NotifiedPanelViewsState layout = (NotifiedPanelViewsState)JsonHelper.ParseDetailResponse(json, typeof(NotifiedPanelViewsState));
            Assert.Equal(new[] { "doc1", "doc2" }, layout.stateChangedObjs.Select(p => p.sourceId));
            Assert.All(layout.stateChangedObjs, p => Assert.Equal(PanelViewState.onstage, p.State));
            Assert.Equal(new[] { false, true }, layout.stateChangedObjs.Select(p => p.restorable));
        }

        [Fact]
        public void LayoutWebSocket_LogsInWithThePairingPin_AndGetsThePanelStates()
        {
            // From version 4, the device sends panel states in the panelId form that is asserted
            // below.
            room.Version = "4";
            string pin = TestRoom.TriggerPin(room);
            // The socket logs in with the PIN from the pairing's connect item, so the pairing has
            // to be in place before OpenWebSocket.
            TestRoom.SetPairedRoom(ip, pin);
            BlockingCollection<string> messages = new BlockingCollection<string>();
            EventHandler<LayoutInfoEventArgs> onLayout = (sender, e) => messages.Add(e.LayoutInfo);
            engine.LayoutInfoNotified += onLayout;
            try
            {
                engine.OpenWebSocket();

                // The device sends the panel states to a logged-in socket on each layout change; the login may still be on its way.
                string message = null;
                // The device only sends on a layout change, and a change made before the login
                // completes is lost. The layout is therefore changed again on each round: at most
                // 20 rounds of 500 ms, about 10 s in all.
                for (int i = 0; i < 20 && message == null; i++)
                {
                    SetLayout(pin, PanelActions.ADD_TO_STAGE, "vclan1");
                    messages.TryTake(out message, 500);
                }
                Assert.NotNull(message);

                // As HendrixManager.HendrixManager_LayoutInfoNotified reads it: from version 4 on, panels are named panelId.
                Assert.Contains("panelId", message);
                NotifiedPanelViewsState_NewVersion layout = (NotifiedPanelViewsState_NewVersion)JsonHelper.ParseDetailResponse(message, typeof(NotifiedPanelViewsState_NewVersion));
                StateChangedPanelView_NewVersion panel = Assert.Single(layout.panelViews.stateChangedObjs);
                Assert.Equal("vclan1", panel.panelId);
                Assert.Equal(PanelViewState.onstage, panel.State);
                Assert.False(panel.restorable);
            }
            finally
            {
                engine.LayoutInfoNotified -= onLayout;
                engine.CloseWebSocket();
            }
        }

        [Fact]
        public void LayoutWebSocket_ClosedByTheDeviceForAWrongPin_OpensAgainWithTheRightOne()
        {
            string pin = TestRoom.TriggerPin(room);
            // The socket logs in with a PIN the device did not show. The device closes it, so 1 s
            // passes with no layout message.
            TestRoom.SetPairedRoom(ip, TestRoom.OtherPin(pin));
            BlockingCollection<string> messages = new BlockingCollection<string>();
            EventHandler<LayoutInfoEventArgs> onLayout = (sender, e) => messages.Add(e.LayoutInfo);
            engine.LayoutInfoNotified += onLayout;
            try
            {
                engine.OpenWebSocket();
                SetLayout(pin, PanelActions.ADD_TO_STAGE, "vclan1");
                string message;
                Assert.False(messages.TryTake(out message, 1000));

                // Once the device has closed that socket, opening the websocket again makes a new one.
                TestRoom.SetPairedRoom(ip, pin);
                message = null;
                for (int i = 0; i < 20 && message == null; i++)
                {
                    // Opening only makes a new socket once the device has closed the old one, so
                    // the open is repeated on every round until a message arrives.
                    engine.OpenWebSocket();
                    SetLayout(pin, PanelActions.ADD_TO_STAGE, "vclan1");
                    messages.TryTake(out message, 500);
                }
                Assert.NotNull(message);
            }
            finally
            {
                engine.LayoutInfoNotified -= onLayout;
                engine.CloseWebSocket();
            }
        }

        // As HendrixManager.SetContentLayoutState sends it.
        private void SetLayout(string pin, PanelActions action, params string[] ids)
        {
            string body = JsonHelper.ConvertToJson(new SetPanelStateBody { panelIds = ids.ToList(), Action = action });
            string response;
            engine.SetContentLayoutState(ip, string.Format("https://{0}/rest/current/uicontrol/panel?pin={1}", ip, pin), body, out response);
        }
    }

    // HendrixManager's beacon list: the beacon callback adds a room it found under lock (this) on its own thread while the
    // expiry timer drops the rooms not heard for 30 s on the UI thread. The constructor makes WPF's timers, which can't
    // load here: the test takes the manager uninitialized, with its list, and runs the timer's tick.
    public class HendrixManagerTests
    {
        [Fact]
        public void BeaconExpiry_KeepsARoomFoundWhileItRuns()
        {
            // GetUninitializedObject skips the constructor and its WPF timers. Every field is left
            // at its default, so the list has to be set through reflection.
            HendrixManager manager = (HendrixManager)RuntimeHelpers.GetUninitializedObject(typeof(HendrixManager));
            // gone was last heard a minute ago, past the 30 s expiry. found is fresh, so the tick
            // has to keep it.
            HendrixInfo gone = new HendrixInfo("10.0.0.1", (HendrixRestData)null) { LastDetectedTime = DateTime.Now.AddMinutes(-1) };
            HendrixInfo found = new HendrixInfo("10.0.0.2", (HendrixRestData)null) { LastDetectedTime = DateTime.Now };
            typeof(HendrixManager).GetField("m_dectedHendixInfoList", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, new List<HendrixInfo> { gone });
            MethodInfo tick = typeof(HendrixManager).GetMethod("m_iBeaconDectedTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance);

            Task expiry;
            // The add is made while holding lock (manager), as the beacon callback does. The tick
            // is started inside the lock and given 500 ms to get under way, so found is added
            // while the expiry is running.
            lock (manager)
            {
                expiry = Task.Run(() => tick.Invoke(manager, new object[] { null, EventArgs.Empty }));
                Thread.Sleep(500);
                // As ProcessDetectedIpAddressSignal adds a room it has just found.
                manager.DectedHendixInfoList.Add(found);
            }
            // The tick can only finish after the lock is released. It gets 10 s to do so.
            Assert.True(expiry.Wait(10000));
            Assert.Equal(new[] { found }, manager.DectedHendixInfoList);
        }
    }

    // BeaconEngine loads "iBeaconScanDll.dll" from the current directory: here 002 built against the Bluetooth stand-in
    // (stubs/Bluetooth), which the test project copies into BeaconStandIn/. BeaconEngine sets the scanner up only on
    // Windows 10 or later; on Linux the test runs that same step (its private Initialize) from that folder.
    public class BeaconEngineTests
    {
        private const int WAIT = 10000;
        private const ushort APPLE = 76;

        [Fact]
        public void BeaconEngine_LoadsTheScanner_AndRaisesBeaconDetectedForTheRoomsAdvertisement()
        {
            BeaconEngine engine = BeaconEngine.Instance();
            string folder = Path.Combine(AppContext.BaseDirectory, "BeaconStandIn");
            string previous = Environment.CurrentDirectory;
            // The scanner file is looked up in the current directory. The current directory
            // belongs to the whole process, so it is put back in the finally block.
            Environment.CurrentDirectory = folder;
            try
            {
                Assert.True((bool)typeof(BeaconEngine).GetMethod("Initialize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(engine, null));
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
            MethodInfo receiveAdvertisement = Assembly.LoadFrom(Path.Combine(folder, "iBeaconScanDll.dll"))
                .GetType("Windows.Devices.Bluetooth.Advertisement.BluetoothLEAdvertisementWatcher").GetMethod("ReceiveAdvertisement");
            byte[] payload = RoomDeviceServer.BeaconPayload(IPAddress.Loopback);

            BlockingCollection<BeaconDetectedEventArgs> beacons = new BlockingCollection<BeaconDetectedEventArgs>();
            EventHandler<BeaconDetectedEventArgs> onBeacon = (sender, e) => beacons.Add(e);
            engine.BeaconDetected += onBeacon;
            try
            {
                Assert.True(engine.StartBeaconScan());
                // MethodInfo.Invoke does not narrow an int to a short, so the RSSI is passed as a
                // short and the first value as a ulong.
                receiveAdvertisement.Invoke(null, new object[] { 0xA1B2C3D4E5F6UL, (short)-58, "Pano Room", APPLE, payload });
                BeaconDetectedEventArgs beacon;
                Assert.True(beacons.TryTake(out beacon, WAIT), "no beacon");
                Assert.Equal("Pano Room", beacon.Name);
                Assert.Equal(-58, beacon.Rssi);
                Assert.Equal(payload, beacon.PayloadData);

                // Stopped (HendrixManager does so on suspend), the scan hears nothing.
                Assert.True(engine.StopBeaconScan());
                receiveAdvertisement.Invoke(null, new object[] { 0xA1B2C3D4E5F6UL, (short)-58, "Pano Room", APPLE, payload });
                // After a stop, 500 ms with no beacon is taken as hearing nothing.
                Assert.False(beacons.TryTake(out beacon, 500));
            }
            finally
            {
                engine.BeaconDetected -= onBeacon;
                // This stops the scan again in case an assertion failed before StopBeaconScan,
                // because the engine is shared.
                engine.StopBeaconScan();
            }
        }
    }

    internal static class TestRoom
    {
        private const int WAIT = 10000;

        // A room device stand-in on 127.0.0.1 (websocket-sharp's HttpServer takes no other loopback address), HTTPS on a free
        // port; its PPCIP link on a free port too, or on 5001 where the media engine links to it.
        public static RoomDeviceServer Start(bool ppcipOn5001 = false)
        {
            // Port 5001 is fixed, so only one device started with ppcipOn5001 can run at a time.
            // The tests that use it are all in one class, which runs them one after another.
            RoomDeviceServer room = new RoomDeviceServer(IPAddress.Loopback, TestSetup.FreePort(), ppcipOn5001 ? 5001 : TestSetup.FreePort());
            room.Start();
            return room;
        }

        public static string HttpsAddress(RoomDeviceServer room)
        {
            return room.Address + ":" + room.Port;
        }

        // What HendrixManager.TriggerPin asks; the device shows the new PIN once it has taken the request.
        public static string TriggerPin(RoomDeviceServer room)
        {
            // The PIN shown before the request is kept so the wait below can tell when the new PIN
            // has replaced it.
            string shown = room.CurrentPin;
            HendrixEngine.Instance().TriggerPin(string.Format("https://{0}/rest/current/clustercontrol/pin", HttpsAddress(room)), "{\"pinState\": \"true\"}");
            // The device may answer the request before it shows the new PIN, so this waits up to
            // 10 s for the PIN to change.
            SpinWait.SpinUntil(() => room.CurrentPin != shown, WAIT);
            return room.CurrentPin;
        }

        // As HendrixManager.EndSession asks the room to end its session.
        public static string EndSessionUrl(string ip, string pin)
        {
            return string.Format("https://{0}/rest/current/collaboration/session?pin={1}", ip, pin);
        }

        public static string OtherPin(string pin)
        {
            // This always returns a four-digit PIN that differs from pin: "0000" gives "0001", and
            // every other PIN gives "0000".
            return pin == "0000" ? "0001" : "0000";
        }

        // SmartPairingManager's constructor makes PPCIPManager's DispatcherTimer (WPF, which can't load here): the test
        // puts in its instance as a pairing leaves it, with the room's address and PIN in the connect item.
        public static void SetPairedRoom(string ip, string pin)
        {
            SmartPairingManager pairing = (SmartPairingManager)RuntimeHelpers.GetUninitializedObject(typeof(SmartPairingManager));
            pairing.CurrentConnectItem = new ConnectItem(Environment.UserName, pin, ip, DEVICE_TYPE.HENDRIX);
            // This overwrites the static _sharedInstance, so each call replaces whatever pairing a
            // previous test left there.
            typeof(SmartPairingManager).GetField("_sharedInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, pairing);
        }
    }
}
