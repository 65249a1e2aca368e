// Stand-in for the room device (Pano, "Hendrix") that these machines lack: its wss /ws/ layout socket.
// The client logs in with {"login":{"pin":"<PIN>"}}; after a good login it gets the panel states on each layout change
// (RoomDeviceServer.NotifyLayout), nothing at once: a message that reaches WebSocketSharp's client while its OnOpen
// runs (HendrixEngine sends the login, then pings) is dispatched with Action.BeginInvoke, which .NET 10 refuses.
// A wrong PIN closes the socket (1008, "invalid pin").
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Stubs.RoomDevice
{
    internal class LayoutSocket : WebSocketBehavior
    {
        // Set by RoomDeviceServer when the socket opens.
        internal RoomDeviceServer Device { get; set; }

        protected override void OnMessage(MessageEventArgs e)
        {
            string pin;
            try
            {
                pin = (string)JObject.Parse(e.Data)["login"]?["pin"];
            }
            catch (JsonException)
            {
                return;
            }
            if (!Device.Login(ID, pin))
            {
                Sessions.CloseSession(ID, CloseStatusCode.PolicyViolation, "invalid pin");
            }
        }

        protected override void OnClose(CloseEventArgs e)
        {
            Device.Logout(ID);
        }
    }
}
