// Stand-in for the room device (Pano, "Hendrix") that these machines lack. It keeps the device's real state (room name,
// location, PIN, session, panels on its screen, version) and serves what 003's HendrixEngine/HendrixManager call:
// HTTPS REST and the wss /ws/ layout socket on one listener with a self-signed certificate it makes itself, the PPCIP
// link of the media engine stand-in (plain TCP lines, see ServeLink), and the iBeacon payload that carries its address.
// Its "screen" is the console: the PIN it shows is printed there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp.Server;

namespace Stubs.RoomDevice
{
    public class RoomDeviceServer
    {
        // Same members in the same order as 003's PanelViewState/PanelActions: on the wire they are their numbers,
        // the way 003's DataContractJsonSerializer writes and reads enums.
        private enum PanelViewState { allState, onstage, minimized }
        private enum PanelActions { ADD_TO_STAGE, MAXIMIZE_TO_FULL_SCREEN, RESTORE_FROM_FULL_SCREEN }

        // The iBeacon UUID as HendrixManager's filter reads it (app setting BLE_SIGNAL_GUID_IP_ADDRESS).
        private static readonly Guid BeaconUuid = new Guid("{9347a518-755c-ae49-af6d-3edda84dffc3}");
        private const string LayoutSocketPath = "/ws";

        private class Panel
        {
            public string Id;
            public PanelViewState State;
            public bool Restorable;
        }

        private readonly object m_lock = new object();
        private readonly List<Panel> m_panels = new List<Panel>();
        private readonly List<TcpClient> m_links = new List<TcpClient>();
        private readonly HashSet<string> m_loggedInSockets = new HashSet<string>();
        private HttpServer m_httpServer;
        private TcpListener m_ppcipListener;
        private int m_linkCount;

        public RoomDeviceServer(IPAddress address, int port, int ppcipPort)
        {
            Address = address;
            Port = port;
            PpcipPort = ppcipPort;
        }

        public IPAddress Address { get; }
        public int Port { get; }
        private int PpcipPort { get; }
        public string RoomName { get; set; } = "Pano Room";
        public string LocationId { get; set; } = string.Empty;
        public int LocatorId { get; set; }
        public bool PinRequired { get; set; } = true;
        public string Password { get; set; } = "1234";
        public string Version { get; set; } = "2";
        public bool ContentSaveAvailable { get; set; } = true;

        // The PIN last shown on the console; null until one is asked for.
        public string CurrentPin { get; private set; }

        // A session runs while a PPCIP link is paired.
        private bool InSession
        {
            get { lock (m_lock) { return m_links.Count > 0; } }
        }

        public void Start()
        {
            m_httpServer = new HttpServer(Address, Port, true);
            m_httpServer.SslConfiguration.ServerCertificate = CreateCertificate(Address);
            m_httpServer.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12 | SslProtocols.Tls13;
            m_httpServer.OnGet += OnRequest;
            m_httpServer.OnPost += OnRequest;
            m_httpServer.OnDelete += OnRequest;
            m_httpServer.AddWebSocketService<LayoutSocket>(LayoutSocketPath, socket => socket.Device = this);
            m_httpServer.Start();

            m_ppcipListener = new TcpListener(Address, PpcipPort);
            m_ppcipListener.Start();
            new Thread(AcceptLinks) { IsBackground = true, Name = "PPCIP accept" }.Start();
        }

        public void Stop()
        {
            m_ppcipListener?.Stop();
            m_httpServer?.Stop();
            CloseLinks();
        }

        // The 23 bytes of Apple (company 76) manufacturer data the device advertises: iBeacon type 0x02, length 0x15,
        // the UUID, its IPv4 address obfuscated as the inverse of HendrixManager.DecryptIpAddress in major/minor,
        // then the measured power at 1 m. 192.168.1.10 gives 80 1A 28 22 in bytes 18..21.
        public static byte[] BeaconPayload(IPAddress address)
        {
            byte[] ip = address.GetAddressBytes();
            uint rotated = (uint)(RotateLeft(ip[0], 2) << 24 | RotateLeft(ip[1], 3) << 16 | RotateLeft(ip[2], 2) << 8 | RotateLeft(ip[3], 3));
            uint value = BitOperations.RotateRight(rotated, 5);
            byte[] payload = new byte[23];
            payload[0] = 0x02;
            payload[1] = 0x15;
            BeaconUuid.ToByteArray().CopyTo(payload, 2);
            payload[18] = (byte)(value >> 24);
            payload[19] = (byte)(value >> 16);
            payload[20] = (byte)(value >> 8);
            payload[21] = (byte)value;
            payload[22] = unchecked((byte)-59);
            return payload;
        }

        private static int RotateLeft(byte data, int bits)
        {
            return (byte)((data << bits) | (data >> (8 - bits)));
        }

        private static X509Certificate2 CreateCertificate(IPAddress address)
        {
            using (RSA rsa = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=" + address, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                using (X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
                {
                    return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
                }
            }
        }

        #region REST

        private void OnRequest(object sender, HttpRequestEventArgs e)
        {
            var request = e.Request;
            string pin = request.QueryString["pin"];
            string body = null;
            string contentType = "application/json";
            int status;
            switch (request.HttpMethod + " " + request.Url.AbsolutePath)
            {
                case "GET /rest/system/room":
                case "GET /rest/current/system/room":
                    status = 200;
                    body = RoomJson();
                    break;
                case "POST /rest/clustercontrol/pin":
                case "POST /rest/current/clustercontrol/pin":
                    status = TriggerPin(ReadBody(request));
                    break;
                case "GET /rest/current/uicontrol/panel":
                    status = PinAccepted(pin) ? GetPanels(request.QueryString["id"], request.QueryString["state"], out body) : 401;
                    break;
                case "POST /rest/current/uicontrol/panel":
                    status = PinAccepted(pin) ? SetPanels(ReadBody(request), out body) : 401;
                    break;
                case "DELETE /rest/current/collaboration/session":
                    status = PinAccepted(pin) ? EndSession() : 401;
                    break;
                case "GET /rest/current":
                    status = 200;
                    body = Version;
                    contentType = "text/plain";
                    break;
                case "GET /rest/collaboration/contentsavestatus":
                    status = PinAccepted(pin) ? 200 : 401;
                    body = status == 200 ? new JObject { ["status"] = ContentSaveAvailable ? "true" : "false" }.ToString(Formatting.None) : null;
                    break;
                default:
                    status = 404;
                    break;
            }

            var response = e.Response;
            response.StatusCode = status;
            if (body == null)
            {
                response.Close();
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private static string ReadBody(WebSocketSharp.Net.HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private string RoomJson()
        {
            return new JObject
            {
                ["roomName"] = RoomName,
                ["locationId"] = LocationId,
                ["locatorId"] = LocatorId,
                ["serviceEnabled"] = !string.IsNullOrEmpty(LocationId),
                ["pinRequired"] = PinRequired,
                ["inSession"] = InSession,
            }.ToString(Formatting.None);
        }

        private int TriggerPin(string body)
        {
            JObject request;
            try
            {
                request = JObject.Parse(body);
            }
            catch (JsonException)
            {
                return 400;
            }
            if (!string.Equals((string)request["pinState"], "true", StringComparison.OrdinalIgnoreCase))
            {
                return 400;
            }
            CurrentPin = RandomNumberGenerator.GetInt32(10000).ToString("D4");
            Console.WriteLine("[{0}] PIN: {1}", RoomName, CurrentPin);
            return 204;
        }

        private bool PinAccepted(string pin)
        {
            string shown = CurrentPin;
            return !PinRequired || (shown != null && pin == shown);
        }

        private int GetPanels(string id, string state, out string body)
        {
            body = null;
            PanelViewState wanted = PanelViewState.allState;
            if (!string.IsNullOrEmpty(state) && !Enum.TryParse(state, false, out wanted))
            {
                return 400;
            }
            lock (m_lock)
            {
                body = PanelsJson(m_panels.Where(p => (string.IsNullOrEmpty(id) || p.Id == id)
                    && (wanted == PanelViewState.allState || p.State == wanted)));
            }
            return 200;
        }

        private int SetPanels(string requestBody, out string body)
        {
            body = null;
            List<string> ids;
            PanelActions? action;
            try
            {
                JObject request = JObject.Parse(requestBody);
                ids = request["panelIds"]?.ToObject<List<string>>();
                action = request["Action"]?.ToObject<PanelActions?>();
            }
            catch (Exception ex) when (ex is JsonException || ex is ArgumentException)
            {
                return 400;
            }
            if (ids == null || action == null || !Enum.IsDefined(action.Value))
            {
                return 400;
            }

            lock (m_lock)
            {
                if (action.Value != PanelActions.ADD_TO_STAGE && ids.Any(id => FindPanel(id) == null))
                {
                    return 404;
                }
                foreach (string id in ids)
                {
                    Panel panel = FindPanel(id);
                    if (panel == null)
                    {
                        panel = new Panel { Id = id };
                        m_panels.Add(panel);
                    }
                    panel.State = PanelViewState.onstage;
                    if (action == PanelActions.MAXIMIZE_TO_FULL_SCREEN)
                    {
                        m_panels.ForEach(p => p.Restorable = false);
                        panel.Restorable = true;
                    }
                    else if (action == PanelActions.RESTORE_FROM_FULL_SCREEN)
                    {
                        panel.Restorable = false;
                    }
                }
                body = PanelsJson(m_panels);
            }
            NotifyLayout();
            return 200;
        }

        private int EndSession()
        {
            lock (m_lock)
            {
                m_panels.Clear();
            }
            CloseLinks();
            Console.WriteLine("[{0}] session ended", RoomName);
            NotifyLayout();
            return 204;
        }

        #endregion REST

        #region Layout

        private Panel FindPanel(string id)
        {
            return m_panels.FirstOrDefault(p => p.Id == id);
        }

        // The panel-state JSON HendrixManager parses: version 4 and later name panels "panelId" inside "panelViews",
        // earlier versions "sourceId" at the top. State is the PanelViewState number.
        private string PanelsJson(IEnumerable<Panel> panels)
        {
            bool v4 = int.TryParse(Version, out int version) && version >= 4;
            var objects = new JArray(panels.Select(p => new JObject
            {
                [v4 ? "panelId" : "sourceId"] = p.Id,
                ["State"] = (int)p.State,
                ["restorable"] = p.Restorable,
            }));
            var states = new JObject { ["stateChangedObjs"] = objects };
            return (v4 ? new JObject { ["panelViews"] = states } : states).ToString(Formatting.None);
        }

        internal bool Login(string socketId, string pin)
        {
            if (!PinAccepted(pin))
            {
                return false;
            }
            lock (m_lock)
            {
                m_loggedInSockets.Add(socketId);
            }
            return true;
        }

        internal void Logout(string socketId)
        {
            lock (m_lock)
            {
                m_loggedInSockets.Remove(socketId);
            }
        }

        private void NotifyLayout()
        {
            string json;
            string[] sockets;
            lock (m_lock)
            {
                json = PanelsJson(m_panels);
                sockets = m_loggedInSockets.ToArray();
            }
            WebSocketSessionManager sessions = m_httpServer.WebSocketServices[LayoutSocketPath].Sessions;
            foreach (string id in sockets)
            {
                try
                {
                    sessions.SendTo(json, id);
                }
                catch (InvalidOperationException)
                {
                    Logout(id);
                }
            }
        }

        private void SetPanel(string id, bool shown)
        {
            lock (m_lock)
            {
                Panel panel = FindPanel(id);
                if (shown == (panel != null))
                {
                    return;
                }
                if (shown)
                {
                    m_panels.Add(new Panel { Id = id, State = PanelViewState.onstage });
                }
                else
                {
                    m_panels.Remove(panel);
                }
            }
            NotifyLayout();
        }

        #endregion Layout

        #region PPCIP link

        private void AcceptLinks()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_ppcipListener.AcceptTcpClient();
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException || ex is InvalidOperationException)
                {
                    return;
                }
                new Thread(() => ServeLink(client)) { IsBackground = true, Name = "PPCIP link" }.Start();
            }
        }

        // PAIR <user>\t<password> -> OK (the shown PIN or the legacy password) or AUTH; then PLAY <id> / STOP -> OK,
        // BYE or a closed socket ends the link. The content played shows as the local panel "vclan<n>".
        private void ServeLink(TcpClient client)
        {
            bool paired = false;
            string panelId = null;
            try
            {
                using (client)
                {
                    var encoding = new UTF8Encoding(false);
                    var reader = new StreamReader(client.GetStream(), encoding);
                    var writer = new StreamWriter(client.GetStream(), encoding) { NewLine = "\n", AutoFlush = true };
                    string line = reader.ReadLine();
                    if (line == null || !line.StartsWith("PAIR "))
                    {
                        return;
                    }
                    string[] credentials = line.Substring(5).Split('\t', 2);
                    string password = credentials.Length > 1 ? credentials[1] : string.Empty;
                    if (!PinAccepted(password) && password != Password)
                    {
                        Console.WriteLine("[{0}] PPCIP pairing of {1} refused", RoomName, credentials[0]);
                        writer.WriteLine("AUTH");
                        return;
                    }
                    int number;
                    lock (m_lock)
                    {
                        m_links.Add(client);
                        number = ++m_linkCount;
                    }
                    paired = true;
                    Console.WriteLine("[{0}] PPCIP paired with {1}", RoomName, credentials[0]);
                    writer.WriteLine("OK");

                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.StartsWith("PLAY"))
                        {
                            panelId = "vclan" + number;
                            SetPanel(panelId, true);
                        }
                        else if (line == "STOP")
                        {
                            if (panelId != null)
                            {
                                SetPanel(panelId, false);
                                panelId = null;
                            }
                        }
                        else
                        {
                            break;
                        }
                        writer.WriteLine("OK");
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is SocketException)
            {
            }
            finally
            {
                if (paired)
                {
                    lock (m_lock)
                    {
                        m_links.Remove(client);
                    }
                    if (panelId != null)
                    {
                        SetPanel(panelId, false);
                    }
                }
            }
        }

        private void CloseLinks()
        {
            TcpClient[] links;
            lock (m_lock)
            {
                links = m_links.ToArray();
                m_links.Clear();
            }
            foreach (TcpClient link in links)
            {
                try
                {
                    link.Client.Shutdown(SocketShutdown.Both);
                }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
                {
                }
                link.Close();
            }
        }

        #endregion PPCIP link
    }
}
