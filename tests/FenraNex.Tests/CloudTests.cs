/*
 * Exercises the client's cloud and room-discovery code against a loopback HttpListener, the nested
 * Cloud, whose handlers are keyed by "METHOD /path" and which logs every request line with its
 * query. OrionEngineTests points the app setting GLOBLE_SERVICE_DIRECTORY at that listener,
 * registers the tenant and service-directory routes and signs in before each test. Each test then
 * adds the routes it needs. Where a manager cannot be built normally, the tests create it
 * uninitialized and set its private fields by reflection. xUnit makes a new class instance per
 * test, so each test gets its own Cloud on a fresh port, while the OrionEngine singleton is shared
 * by all of them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.Orion;
using RealPresenceContent.Model.Pholio;
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.Model.Update;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using Xunit;

namespace FenraNex.Tests
{
    public class EndpointStateTests
    {
        // The session's EndpointState message, parsed as PholioEngine parses it; the room pairs once its master device is in.
        [Fact]
        public void EndpointState_FindsTheMasterDeviceAmongTheConnections_OnlyAsADevice()
        {
            // Three connections: a "client" that carries device ROOM-2, a "device" whose device is
            // null, and a "device" that carries MASTER-1.
            string json = "{\"name\":\"EndpointState\",\"type\":\"server\",\"data\":["
                + "{\"id\":\"ep-1\",\"type\":\"client\",\"device\":{\"deviceId\":\"ROOM-2\"}},"
                + "{\"id\":\"ep-2\",\"type\":\"device\",\"device\":null},"
                + "{\"id\":\"ep-3\",\"type\":\"device\",\"device\":{\"deviceId\":\"MASTER-1\"}}]}";
            EndpointState state = (EndpointState)JsonHelper.ParseDetailResponse(json, typeof(EndpointState));

            string endpointId;
            // The lowercase "master-1" still matches MASTER-1 and yields ep-3, so the lookup
            // ignores case.
            Assert.True(state.IsHendrixJoinedSession("master-1", out endpointId));
            Assert.Equal("ep-3", endpointId);

            // ROOM-2 appears only on a "client" entry, so it is not accepted; a miss sets the out
            // id to string.Empty rather than null.
            Assert.False(state.IsHendrixJoinedSession("ROOM-2", out endpointId));
            Assert.Equal(string.Empty, endpointId);
            Assert.False(state.IsHendrixJoinedSession("MISSING", out endpointId));
            Assert.Equal(string.Empty, endpointId);
        }
    }

    // OrionEngine is a singleton: these tests share one class so they never run at once, and the
    // "App settings" collection with the other classes that write the test host's app settings. The cloud is a tiny loopback
    // HttpListener whose address the app setting GLOBLE_SERVICE_DIRECTORY names (written into the test host's config).
    [Collection("App settings")]
    public class OrionEngineTests : IDisposable
    {
        private const string MAIL = "user@example.com";
        private const string TID = "tenant-1";

        private readonly Cloud cloud = new Cloud();
        /// <summary>
        /// The factory returns the process-wide singleton, so the sign-in state from earlier tests
        /// carries over until the constructor below signs in again.
        /// </summary>
        private readonly IOrionEngine orion = ServiceEngineFactory.Instance().GetOrionEngine();

        public OrionEngineTests()
        {
            // OrionEngine reads the app setting GLOBLE_SERVICE_DIRECTORY each time.
            TestSetup.SetAppSetting("GLOBLE_SERVICE_DIRECTORY", cloud.BaseUrl + "/dir");
            // The tenant route answers only for MAIL and gives 404 for any other address; the
            // services route answers only for TID and gives 403 otherwise, so a wrong hand-off
            // between the two calls makes sign-in fail.
            cloud.Routes["GET /dir/tenant"] = r => r.QueryString["mail"] == MAIL ? Json("{\"tid\":\"" + TID + "\"}") : Answer(404, "");
            cloud.Routes["GET /dir/services"] = r => r.QueryString["tid"] == TID ? Json("{"
                + "\"auth-user\":\"" + cloud.BaseUrl + "/auth\","
                + "\"device-location\":\"" + cloud.BaseUrl + "/locations\","
                + "\"device-registry\":\"" + cloud.BaseUrl + "/devices\","
                + "\"software-update\":\"" + cloud.BaseUrl + "/update\","
                + "\"document\":\"" + cloud.BaseUrl + "/document\"}") : Answer(403, "");
            // A null result is success here, so every test starts with Tid and the service
            // directory already read from this instance's cloud.
            Assert.Null(orion.StoreTidByMail(MAIL));
        }

        public void Dispose()
        {
            cloud.Dispose();
        }

        [Fact]
        public void SignIn_FindsTheTenantByMail_AndReadsItsServiceDirectoryOnce()
        {
            Assert.Same(OrionEngine.Instance(), orion);
            Assert.Equal(TID, orion.Tid);
            Assert.Equal(MAIL, orion.accountMail);

            Assert.Equal(cloud.BaseUrl + "/document", orion.GetUrl("document"));
            // A service the directory does not list gives an empty string, not null or an
            // exception.
            Assert.Equal(string.Empty, orion.GetUrl("session-manager"));
            // Query values are URL-encoded: "@" becomes %40, and the callback's colon and slashes
            // become %3A and %2F.
            Assert.Equal(cloud.BaseUrl + "/auth/login?tid=tenant-1&mail=user%40example.com&callback=cydezo%3A%2F%2Fcompanionapp%2Flogin", orion.CreateLoginURI());
            // Requests holds the path plus its query, hence StartsWith. Exactly one directory
            // read, after the GetUrl and CreateLoginURI calls above, shows that the directory is
            // cached after sign-in.
            Assert.Single(cloud.Requests, r => r.StartsWith("GET /dir/services"));
        }

        [Fact]
        public void Locations_AreFoundByNameAndLocator_AndAMissingOneIsReported()
        {
            // One handler serves both searches, matching on either query value; any other query
            // falls to 404, which the engine maps to LOCATION_NOT_FOUND.
            cloud.Routes["GET /locations"] = r => r.QueryString["name"] == "Room A" || r.QueryString["locatorId"] == "0000ABCD"
                ? Json("{\"locations\":[{\"locationId\":\"loc-1\",\"locationName\":\"Room A\",\"masterDeviceId\":\"master-1\",\"pinLength\":4}]}")
                : Answer(404, "");

            string json;
            Assert.Equal(PholioError.OK, orion.SearchByLocationName("Room A", out json));
            Location location = Assert.Single(((LocationsObject)JsonHelper.ParseDetailResponse(json, typeof(LocationsObject))).locations);
            Assert.Equal("master-1", location.masterDeviceId);
            Assert.Equal(PholioError.OK, orion.SearchByLocatorId("0000ABCD", out json));

            Assert.Equal(PholioError.LOCATION_NOT_FOUND, orion.SearchByLocationName("Nowhere", out json));
        }

        // PholioManager.GetIpv4Address hands the out value on as the room's address: the plain IPv4, not the device JSON.
        [Fact]
        public void GetIpAddress_GivesTheMasterDevicesPlainAddress_OrDeviceNotFound()
        {
            cloud.Routes["GET /devices/master-1"] = r => Json("{\"deviceId\":\"master-1\",\"properties\":{\"ipv4\":\"127.0.0.5\"}}");

            string ip;
            Assert.Equal(PholioError.OK, orion.GetIpAddress("master-1", out ip));
            Assert.Equal("127.0.0.5", ip);

            // "gone" has no route, so the default handler answers 404; the result is
            // DEVICE_NOT_FOUND and the out value is string.Empty.
            Assert.Equal(PholioError.DEVICE_NOT_FOUND, orion.GetIpAddress("gone", out ip));
            Assert.Equal(string.Empty, ip);
        }

        // A room's iBeacon with the BLE_SIGNAL_GUID_LOCATOR UUID carries its cloud locator id (major and minor), which
        // HendrixManager looks up through PholioManager.Instance. Both make WPF's timers: they are taken uninitialized, with
        // the fields their constructors set (App.config's UUIDs, the Orion engine).
        [Fact]
        public void LocatorBeacon_FindsTheRoomsCloudLocation()
        {
            cloud.Routes["GET /locations"] = r => r.QueryString["locatorId"] == "0000ABCD"
                ? Json("{\"locations\":[{\"locationId\":\"loc-1\",\"locationName\":\"Room A\",\"masterDeviceId\":\"master-1\",\"pinLength\":4}]}")
                : Answer(404, "");
            // This UUID differs from the address-beacon UUID set on the next lines only in its
            // last byte, so the test also checks that the handler tells the two filters apart.
            Guid locatorUuid = new Guid("{9347a518-755c-ae49-af6d-3edda84dffc4}");
            HendrixManager hendrix = (HendrixManager)RuntimeHelpers.GetUninitializedObject(typeof(HendrixManager));
            SetField(hendrix, "m_dectedHendixInfoList", new List<HendrixInfo>());
            SetField(hendrix, "m_ipAddressGuidFilter", new Guid("{9347a518-755c-ae49-af6d-3edda84dffc3}"));
            SetField(hendrix, "m_locatorGuidFilter", locatorUuid);
            PholioManager pholio = (PholioManager)RuntimeHelpers.GetUninitializedObject(typeof(PholioManager));
            SetField(pholio, "m_orionEngine", orion);
            FieldInfo pholioInstance = typeof(PholioManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);
            pholioInstance.SetValue(null, pholio);
            try
            {
                // The payload is 0x02 0x15, the 16 UUID bytes, major 0x0000, minor 0xABCD and the
                // measured-power byte; major and minor written as hex give "0000ABCD", the
                // locatorId that the route above accepts.
                byte[] payload = new byte[] { 0x02, 0x15 }.Concat(locatorUuid.ToByteArray()).Concat(new byte[] { 0x00, 0x00, 0xAB, 0xCD, 0xC5 }).ToArray();
                // The private event handler is called directly with a null sender, the same way
                // the beacon engine's event would reach it.
                typeof(HendrixManager).GetMethod("_beaconEngine_BeaconDetected", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(hendrix, new object[] { null, new BeaconDetectedEventArgs("Pano Room", -60, payload) });

                HendrixInfo room = Assert.Single(hendrix.DectedHendixInfoList);
                Assert.Equal("loc-1", room.CloudLocation.locationId);
                Assert.Equal("Room A", room.Name);
                Assert.Equal(-60, room.Rssi);
            }
            finally
            {
                // Clearing the static instance keeps later tests from picking up this half-built
                // PholioManager.
                pholioInstance.SetValue(null, null);
            }
        }

        [Fact]
        public void CheckUpdate_ThroughTheLoginManager_ThenDownloadsThePackageToATempFile()
        {
            // 200000 bytes cycling through 0..255, so a reordered, truncated or duplicated chunk
            // makes the content comparison below fail.
            byte[] package = Enumerable.Range(0, 200000).Select(i => (byte)i).ToArray();
            // A unique file name keeps runs from colliding in the shared temp folder.
            string name = "FenraNexSetup-" + Guid.NewGuid().ToString("N") + ".exe";
            string requestBody = null;
            cloud.Routes["POST /update/check"] = r =>
            {
                // The request body is captured so the assertion can check the product name the
                // client sends.
                requestBody = new StreamReader(r.InputStream).ReadToEnd();
                return Json("{\"version\":\"9.9.9\",\"URL\":{\"https\":\"" + cloud.BaseUrl + "/pkg/" + name + "\"}}");
            };
            cloud.Routes["GET /pkg/" + name] = r => Answer(200, package);

            UpdateManager update = new UpdateManager(new OrionLoginManager());
            int needUpdated = 0;
            List<int> percents = new List<int>();
            update.NeedUpdated += (s, e) => needUpdated++;
            update.DownloadPercentChanged += (s, e) => percents.Add(e.Percent);

            Assert.True(update.CheckUpdate());
            Assert.Equal(1, needUpdated);
            Assert.Equal("9.9.9", update.NewerVersionNumber);
            Assert.Contains("\"product\":\"FenraNex for Win\"", requestBody);

            Assert.True(update.Download());
            try
            {
                // The package is saved in the temp folder under the file name taken from the URL.
                Assert.Equal(Path.Combine(Path.GetTempPath(), name), update.NewerVersionPath);
                Assert.Equal(package, File.ReadAllBytes(update.NewerVersionPath));
                Assert.Equal(100, percents.Last());
                // Progress never goes backwards: the reported percents already equal their sorted
                // order.
                Assert.Equal(percents.OrderBy(p => p), percents);
            }
            finally
            {
                File.Delete(update.NewerVersionPath);
            }
        }

        [Fact]
        public void Update_NoNewerVersion_AMissingPackage_AndACanceledDownload_LeaveNothing()
        {
            string name = "FenraNexSetup-" + Guid.NewGuid().ToString("N") + ".exe";
            bool newer = false;
            // The route reads the captured flag on each call, so one test can switch from "no
            // update" (204 with an empty body) to "update available".
            cloud.Routes["POST /update/check"] = r => newer
                ? Json("{\"version\":\"9.9.9\",\"URL\":{\"https\":\"" + cloud.BaseUrl + "/pkg/" + name + "\"}}")
                : Answer(204, "");
            UpdateManager update = new UpdateManager(new OrionLoginManager());
            int needUpdated = 0;
            update.NeedUpdated += (s, e) => needUpdated++;

            Assert.False(update.CheckUpdate());
            Assert.Equal(0, needUpdated);
            // No package to start: RunUpdate is told, not left to think the installer runs.
            Assert.False(update.ExecNewPackage());

            newer = true;
            Assert.True(update.CheckUpdate());
            string path = Path.Combine(Path.GetTempPath(), name);
            // No package route exists yet, so the download gets a 404 and must fail without
            // leaving a file behind.
            Assert.False(update.Download());
            Assert.False(File.Exists(path));

            cloud.Routes["GET /pkg/" + name] = r => Answer(200, new byte[1000000]);
            // Cancel is called from the first progress event, so the 1,000,000-byte download stops
            // partway; the partial file must then be removed.
            update.DownloadPercentChanged += (s, e) => update.Cancel();
            Assert.False(update.Download());
            Assert.False(File.Exists(path));
        }

        // The cloud files screen asks IsFileSupportedToShare on the UI thread while AsyncGetCloudDocs refreshes the supported
        // storage in the background. PholioManager and PholioEngine make WPF's timers: both are taken uninitialized, with
        // the fields these calls use (a MIME map of 30 types, PDF last).
        [Fact]
        public void SupportedFileTypes_StayKnownWhileTheCloudStorageIsRefreshed()
        {
            // Thirty placeholder types, with application/pdf added after them.
            Dictionary<string, List<string>> mimeMap = Enumerable.Range(0, 30).ToDictionary(i => "application/x-" + i, i => new List<string> { "x" + i });
            mimeMap["application/pdf"] = new List<string> { "pdf" };
            // One provider that lists every MIME key, which is why GetSupportedCloudStorage
            // returns a single entry.
            cloud.Routes["GET /document/supported"] = r => Json("[{\"provider\":\"OneDrive\",\"mimeTypes\":[\""
                + string.Join("\",\"", mimeMap.Keys) + "\"]}]");
            PholioEngine engine = (PholioEngine)RuntimeHelpers.GetUninitializedObject(typeof(PholioEngine));
            SetField(engine, "m_orionEngine", orion);
            PholioManager pholio = (PholioManager)RuntimeHelpers.GetUninitializedObject(typeof(PholioManager));
            SetField(pholio, "m_pholioEngine", engine);
            SetField(pholio, "m_mimeTypeDictionary", mimeMap);
            SetField(pholio, "m_supportedFileExtentionList", new List<string>());

            Assert.Single(pholio.GetSupportedCloudStorage());
            // "PDF" in upper case is accepted, so the extension check ignores case.
            Assert.True(pholio.IsFileSupportedToShare("PDF"));
            // A background task rebuilds the supported storage 100 times while the loop below
            // keeps asking about "pdf". Any false answer during a rebuild is counted, so a list
            // that is briefly empty or half filled makes the test fail.
            Task refresh = Task.Run(() =>
            {
                for (int i = 0; i < 100; i++)
                {
                    pholio.GetSupportedCloudStorage();
                }
            });
            int unsupported = 0;
            while (!refresh.IsCompleted)
            {
                unsupported += pholio.IsFileSupportedToShare("pdf") ? 0 : 1;
            }
            Assert.Equal(0, unsupported);
        }

        /// <summary>
        /// Only non-public instance fields are searched; a misspelled name gives a null FieldInfo
        /// and a NullReferenceException, which fails the test.
        /// </summary>
        private static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// The fallback for any "METHOD /path" that has no entry in Routes.
        /// </summary>
        private static Func<HttpListenerRequest, Tuple<int, byte[]>> None = r => Answer(404, "");

        private static Tuple<int, byte[]> Json(string body)
        {
            return Answer(200, body);
        }

        /// <summary>
        /// Bodies are encoded as UTF-8 without a content type.
        /// </summary>
        private static Tuple<int, byte[]> Answer(int status, string body)
        {
            return Answer(status, Encoding.UTF8.GetBytes(body));
        }

        private static Tuple<int, byte[]> Answer(int status, byte[] body)
        {
            return Tuple.Create(status, body);
        }

        // The cloud's end: answers "METHOD /path" from Routes, 404 for the rest, and keeps each request line.
        private sealed class Cloud : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();

            public Cloud()
            {
                // FreePort picks the port and the listener binds it on the next lines; BaseUrl has
                // no trailing slash, which is why the routes and prefix add "/".
                BaseUrl = "http://127.0.0.1:" + TestSetup.FreePort();
                listener.Prefixes.Add(BaseUrl + "/");
                listener.Start();
                // The serve loop runs on the thread pool, so the constructor returns once the
                // listener is started.
                Task.Run(Serve);
            }

            public string BaseUrl { get; private set; }

            public ConcurrentDictionary<string, Func<HttpListenerRequest, Tuple<int, byte[]>>> Routes { get; } = new ConcurrentDictionary<string, Func<HttpListenerRequest, Tuple<int, byte[]>>>();

            public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

            private async Task Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        // Dispose closes the listener, which makes this await throw; the loop then
                        // ends through the return below.
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    // The route key leaves out the query, so handlers match query values
                    // themselves, while Requests keeps the query for the assertions.
                    string route = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
                    Requests.Enqueue(route + context.Request.Url.Query);
                    Func<HttpListenerRequest, Tuple<int, byte[]>> handler;
                    // Requests are handled one at a time, in the order they arrive, on this single
                    // loop.
                    Tuple<int, byte[]> answer = (Routes.TryGetValue(route, out handler) ? handler : None)(context.Request);
                    try
                    {
                        context.Response.StatusCode = answer.Item1;
                        // The length is set before any byte is written, since HttpListener needs
                        // it before the body starts.
                        context.Response.ContentLength64 = answer.Item2.Length;
                        context.Response.OutputStream.Write(answer.Item2, 0, answer.Item2.Length);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        // the client went away (a canceled download)
                    }
                }
            }

            public void Dispose()
            {
                listener.Close();
            }
        }
    }
}
