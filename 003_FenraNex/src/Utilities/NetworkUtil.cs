using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using RealPresenceContent.Utilities;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Linq;

namespace RealPresenceContent.Utilities
{
    /// <summary>
    /// Network relative utilities
    /// </summary>
    public static class NetworkUtil
    {
        // A dicionary of port name and its number
        private static Dictionary<string, int> portMap = new Dictionary<string, int>();
        /// <summary>
        /// Must equal the number of entries LoadPortMap adds (eight), because the loops there index
        /// the map up to this count.
        /// </summary>
        private static int PORTCONT = 8;
        /// <summary>
        /// Shared by all port names: each replacement port is one above the last one tried.
        /// </summary>
        private static int lastTriedPort = 50100;

        /// <summary>
        /// Build connection to IP:Port
        /// Tries up to 10 times.
        /// Returns null if it fails
        /// </summary>
        /// <param name="ip">IP Address</param>
        /// <param name="port">port</param>
        /// <returns></returns>
        public static Socket ConnectToServer(String ip, int port)
        {
            // Only IPv4 addresses are used. An ip that does not parse throws FormatException on
            // the first try, which is not caught; only SocketException is retried. On success the
            // caller gets a connected socket it must close. After ten failures the method returns
            // null, following about a second of sleeps plus the connect time.
            Socket socket = null;
            int  nRetry = 10;   // total number of tries
            for (int i = 0; i < nRetry; i++)
            {
                try
                {
                    IPEndPoint ipEndpoint = new IPEndPoint(IPAddress.Parse(ip), port);
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    socket.Connect(ipEndpoint);
                    LogManager.Debug("Successfully connected to {0}", socket.RemoteEndPoint);
                    break;  // Break out of the loop
                }
                catch (SocketException e)
                {
                    LogManager.Debug("exception = {0}", e);
                    LogManager.Debug("Native code: " + e.NativeErrorCode);
                    if (socket != null)
                    {
                        socket.Close();
                        socket = null;
                    }
                    Thread.Sleep(100);  //Sleep 100 ms before next retry
                }
            } // End of for loop

            return socket;
        }

        /// <summary>
        /// Get the port number of the port name stored in the local port map dictionary
        /// </summary>
        /// <param name="portName">The port name</param>
        /// <returns> the port number</returns>
        public static int GetPortNumber(String portName)
        {
            // The map is filled on first use. A name not in it throws KeyNotFoundException.
            if (portMap == null || portMap.Count == 0)
            {
                LoadPortMap();
            }

            return portMap[portName];
        }

        /// <summary>
        /// If the port is ready in the given timeout.
        /// We check the port every 100 ms till the number of tries equals (timemout/100 + 1);
        /// e.g. If the timeout is 2 seconds, we check 21 times
        /// </summary>
        /// <param name="port"></param>
        /// <param name="timeout"></param>
        /// <param name="isTCPServer"></param>
        /// <returns>True if the port is ready in a given timeout</returns>
        public static bool WaitServerPortReady(int port, int timeout, bool isTCPServer)
        {
            // This uses integer division: a timeout of 250 ms gives 3 checks, and anything under
            // 100 ms gives 1. Each check follows a 100 ms sleep, so even a timeout of 0 waits 100
            // ms.
            int numOfTries = (timeout / 100) + 1;

            // This closes LocalTXTLog when done, even if another caller had it open.
            LocalTXTLogUtil.OpenLogFile();
            for (int i = 0; i < numOfTries; i++)
            {
                Thread.Sleep(100);
                LocalTXTLogUtil.WriteLog(string.Format("**--wait for server port ready... Port {0} isTCPServer = {1}", port, isTCPServer));
                LogManager.Debug("**--wait for server port ready... Port {0} isTCPServer = {1}", port, isTCPServer);
                if (IsServerPortReady(port, isTCPServer))
                {
                    LocalTXTLogUtil.CloseLogFile();
                    return true;
                }
            }
            LocalTXTLogUtil.CloseLogFile();
            return false;
        }

        /// <summary>
        /// Initialize the port map dictionary
        /// </summary>
        public static void LoadPortMap()
        {
            Int32 mod;
            // mod moves every instance but the first into other port ranges. For InstanceID 2,
            // MpToUi is 50003 + 1000 + 2 = 51005 and MoveWindow is 50100 + 3000 + 2 = 53102.
            // InstanceID 0 keeps 50003 and 50100.
            if (ModuleContext.Instance.InstanceID == 0)
            {
                mod = 0;
            }
            else 
            {
               mod = 1;
            }
            
            //Add the predefined portmaps
            portMap.Add("LoggingServer", 44444 + ModuleContext.Instance.InstanceID);
            portMap.Add("UiToMp", 50001 + ModuleContext.Instance.InstanceID);
            portMap.Add("MpToUi", 50003 + 1000*mod + ModuleContext.Instance.InstanceID);
            portMap.Add("CallControlToMp", 50004 + 2000 * mod + ModuleContext.Instance.InstanceID);
            portMap.Add("MpToCallControl", 50005 + 6000 * mod + ModuleContext.Instance.InstanceID);
            portMap.Add("UiToCallControl", 50006 + 4000 * mod + ModuleContext.Instance.InstanceID);
            portMap.Add("CallControlToUi", 50008 + 5000 * mod + ModuleContext.Instance.InstanceID);
            portMap.Add("MoveWindow", 50100 + 3000 * mod + ModuleContext.Instance.InstanceID); 

            //Check the port in Used
            String myOutPut;
            using (Process p = new Process())
            {
                // netstat -aon lists every connection and listener with numeric addresses, so a
                // port in use appears as ":port".
                p.StartInfo = new ProcessStartInfo("netstat", @"-aon");
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden; //if netstat pops up in empty window, setting can be changed here.
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
                // The output is read to the end before WaitForExit so that netstat cannot block on
                // a full output pipe.
                myOutPut = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }

            for (int i = 0; i<PORTCONT; i++)
            {
                // get the default port number
                int searPort = portMap.ElementAt(i).Value;
                while (true)
                {
                    //If port was occupied, change default port number.
                    if (myOutPut.IndexOf(":" + searPort.ToString()) >= 0)
                    {
                        // The first replacement is 50101, the next 50102, and so on.
                        searPort = (lastTriedPort += 1) % 65535;
                    }
                    else
                    {
                        break;
                    }
                }

                // set the found available port number at the end of the loop
                portMap[portMap.ElementAt(i).Key] = searPort;
                Console.Out.WriteLine("port: {0}", searPort);

            }

            LocalTXTLogUtil.OpenLogFile();
            for (int i = 0; i < PORTCONT; i++)
            {
                LocalTXTLogUtil.WriteLog(string.Format("**--PortMap... Key: {0} --- Port: {1}", portMap.ElementAt(i).Key, portMap.ElementAt(i).Value));
                LogManager.Debug("**--PortMap... Key: {0} --- Port: {1}", portMap.ElementAt(i).Key, portMap.ElementAt(i).Value);
            }
            LocalTXTLogUtil.CloseLogFile();

        }

        /// <summary>
        /// Check if a server port (either TCP or UDP) is ready
        /// </summary>
        /// <param name="port">Server port</param>
        /// <param name="isTCPServer">True if the server the TCP server</param>
        /// <returns> True if the given TCP/UDP port is ready</returns>
        private static bool IsServerPortReady(int port, bool isTCPServer)
        {
            LogManager.Debug("Checking Server Port {0}", port);
            bool isPortReady = false;
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] activeEndpoints = null;
            if (isTCPServer)
            {
                // Ready means something on this machine listens on the port at any local address,
                // not that it is the expected server.
                activeEndpoints = properties.GetActiveTcpListeners();
            }
            else
            {
                activeEndpoints = properties.GetActiveUdpListeners();
            }
            foreach (var i in activeEndpoints)
            {
                if (i.Port == port)
                {
                    isPortReady = true;
                    break;
                }
            }
            LogManager.Debug("Server Port {0} is ready = {1}", port, isPortReady);
            return isPortReady;
        }
    }
}
