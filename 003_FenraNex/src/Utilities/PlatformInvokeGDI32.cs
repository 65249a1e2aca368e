/*
 * Declares raw gdi32 entry points for screen capture: create a memory DC and a compatible bitmap,
 * select the bitmap in, BitBlt pixels into it, then restore and delete the GDI objects.
 */
using System;
using System.Runtime.InteropServices;

namespace RealPresenceContent.Utilities
{
    public class PlatformInvokeGDI32
    {
        public const int SRCCOPY = 0x00CC0020; // raster op code
        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteDC(IntPtr hDc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest, IntPtr hdcSource, int xSrc, int ySrc, int RasterOp);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        /// <summary>
        /// Returns the object previously selected into the DC, so the caller can select it back
        /// before deleting the DC.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr bmp);
    }
}
