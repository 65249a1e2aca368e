using System;

namespace RealPresenceContent.Utilities
{
    /// <summary>
    /// What the app asks of the Windows version it runs on.
    /// </summary>
    public static class WindowsUtil
    {
        /// <summary>
        /// Windows 10 or later: the Bluetooth LE watcher the iBeacon scan uses is there.
        /// </summary>
        public static bool IsWindows10OrGreater
        {
            // Windows 11 still reports major version 10, so it passes too.
            get { return OperatingSystem.IsWindowsVersionAtLeast(10); }
        }
    }
}
