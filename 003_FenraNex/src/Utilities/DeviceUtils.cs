using System;
using System.Drawing;
using System.Windows.Forms;

namespace RealPresenceContent.Utilities
{
    /// <summary>
    /// The monitors of this machine. A monitor's index is its place in Screen.AllScreens, as the monitor list and PPCIP's monitor share count them.
    /// </summary>
    public static class DeviceUtils
    {
        public static Screen[] GetScreens()
        {
            return Screen.AllScreens;
        }

        /// <summary>
        /// monitorIndex counts from 0 in Screen.AllScreens order. A value below 0, or not below the
        /// monitor count, throws IndexOutOfRangeException.
        /// </summary>
        public static Screen GetScreen(int monitorIndex)
        {
            return Screen.AllScreens[monitorIndex];
        }

        /// <summary>
        /// The monitor that holds the most of the window.
        /// </summary>
        public static Screen GetScreen(IntPtr hWnd)
        {
            return Screen.FromHandle(hWnd);
        }

        public static Rectangle GetScreenBounds(int monitorIndex)
        {
            return GetScreen(monitorIndex).Bounds;
        }

        public static Rectangle GetScreenBounds(IntPtr hWnd)
        {
            return GetScreen(hWnd).Bounds;
        }
    }
}
