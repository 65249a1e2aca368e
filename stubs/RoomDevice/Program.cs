// Stand-in for the room device (Pano, "Hendrix") that these machines lack: the console program. Its console is the
// device's screen: the PIN it shows, pairings and session ends are printed there, and at start its iBeacon payload.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace Stubs.RoomDevice
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            IPAddress address = IPAddress.Loopback;
            int port = 443;
            int ppcipPort = 5001;
            var settings = new List<Action<RoomDeviceServer>>();
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--address": address = IPAddress.Parse(value); i++; break;
                    case "--port": port = int.Parse(value); i++; break;
                    case "--ppcip-port": ppcipPort = int.Parse(value); i++; break;
                    case "--password": settings.Add(d => d.Password = value); i++; break;
                    case "--room": settings.Add(d => d.RoomName = value); i++; break;
                    case "--location": settings.Add(d => d.LocationId = value); i++; break;
                    case "--version": settings.Add(d => d.Version = value); i++; break;
                    case "--no-pin": settings.Add(d => d.PinRequired = false); break;
                    default:
                        Console.Error.WriteLine("usage: RoomDevice [--address 127.0.0.1] [--port 443] [--ppcip-port 5001] [--password 1234]"
                            + " [--room NAME] [--location ID] [--version 2] [--no-pin]");
                        return 2;
                }
            }

            var device = new RoomDeviceServer(address, port, ppcipPort);
            settings.ForEach(set => set(device));
            device.Start();
            Console.WriteLine("Room device stand-in \"{0}\": https://{1}:{2}/rest/..., wss://{1}:{2}/ws/, PPCIP link on {1}:{3}",
                device.RoomName, address, port, ppcipPort);
            Console.WriteLine("iBeacon payload (Apple company 76): {0}", Convert.ToHexString(RoomDeviceServer.BeaconPayload(address)));
            Console.WriteLine("Ctrl+C stops it.");

            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stopped.Set();
            };
            stopped.WaitOne();
            device.Stop();
            return 0;
        }
    }
}
