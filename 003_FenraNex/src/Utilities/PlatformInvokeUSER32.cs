/*
 * Declares raw user32 entry points that look up window handles, window rectangles and device
 * contexts. Every DC from GetDC or GetWindowDC must be handed back through ReleaseDC.
 */
using System;
using System.Runtime.InteropServices;


namespace RealPresenceContent.Utilities
{
    public class PlatformInvokeUSER32
    {
        /// <summary>
        /// These are index values passed to GetSystemMetrics to read the primary screen's width and
        /// height.
        /// </summary>
        public const int SM_CXSCREEN = 0;
        public const int SM_CYSCREEN = 1;
        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowRect(IntPtr hWnd, ref CaptureRect rect);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int nIndex);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDc);
    }
}
