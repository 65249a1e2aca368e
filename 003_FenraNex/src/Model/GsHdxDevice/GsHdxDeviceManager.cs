using System;
using System.Net;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.Model.GsHdxDevice
{
    /// <summary>
    /// The legacy room devices (Group Series, HDX), paired over PPCIP with a password.
    /// </summary>
    public class GsHdxDeviceManager
    {
        /// <summary>
        /// The name the network knows the device at ip by; empty when it has none, so the callers show the address.
        /// </summary>
        public string GetSystemName(string ip)
        {
            try
            {
                string hostName = Dns.GetHostEntry(IPAddress.Parse(ip)).HostName;
                if (!string.Equals(hostName, ip, StringComparison.OrdinalIgnoreCase))
                {
                    return hostName;
                }
            }
            catch (Exception ex)
            {
                LogManager.Warn("No system name for {0}: {1}", ip, ex.Message);
            }
            return string.Empty;
        }
    }
}
