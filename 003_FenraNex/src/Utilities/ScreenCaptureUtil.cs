/*
 * Grabs pixels from the desktop, a given window or the foreground window into a managed Bitmap
 * through GDI. It also returns the captured area's rectangle. It copies through a memory DC into a
 * compatible bitmap, wraps that as a Bitmap, and releases every DC and GDI handle on both the
 * success and failure paths.
 */
using System;
using System.Drawing;

namespace RealPresenceContent.Utilities
{
    public class ScreenCaptureUtil
    {
        /// <summary>
        /// Holds the GDI bitmap only between CreateCompatibleBitmap and DeleteObject within one
        /// Capture call, but it is static and therefore shared by all instances.
        /// </summary>
        protected static IntPtr m_HBitmap = IntPtr.Zero;

        public Bitmap Capture(enmScreenCaptureMode screenCaptureMode, IntPtr hWnd, out Rectangle wndRect)
        {
            IntPtr handle = hWnd;

            // In Screen mode hWnd is not captured as a window: it goes to
            // DeviceUtils.GetScreenBounds as an int, and the whole desktop DC is the source.
            if (screenCaptureMode == enmScreenCaptureMode.Screen)
            {
                handle = PlatformInvokeUSER32.GetDesktopWindow();
                Rectangle screenBounds = DeviceUtils.GetScreenBounds((int)hWnd);
                // The bounds are converted to width and height. For example, Left 1920, Top 0,
                // Right 3840, Bottom 1080 gives (1920, 0, 1920, 1080), and BitBlt reads from
                // source offset (1920, 0).
                wndRect = new Rectangle(screenBounds.Left, screenBounds.Top, screenBounds.Right - screenBounds.Left,
                    screenBounds.Bottom - screenBounds.Top);

                IntPtr hDesktopDC = PlatformInvokeUSER32.GetWindowDC(handle);
                IntPtr hMemoryDC = PlatformInvokeGDI32.CreateCompatibleDC(hDesktopDC);
                m_HBitmap = PlatformInvokeGDI32.CreateCompatibleBitmap(hDesktopDC, screenBounds.Right - screenBounds.Left, screenBounds.Bottom - screenBounds.Top);

                if (m_HBitmap != IntPtr.Zero)
                {
                    IntPtr hOld = PlatformInvokeGDI32.SelectObject(hMemoryDC, m_HBitmap);
                    PlatformInvokeGDI32.BitBlt(hMemoryDC, 0, 0, screenBounds.Right - screenBounds.Left, screenBounds.Bottom - screenBounds.Top, 
                        hDesktopDC, screenBounds.Left, screenBounds.Top, PlatformInvokeGDI32.SRCCOPY);
                    // The original bitmap is selected back before DeleteDC, so the captured bitmap
                    // is not left selected into a DC when the DC is destroyed.
                    PlatformInvokeGDI32.SelectObject(hMemoryDC, hOld);
                    PlatformInvokeGDI32.DeleteDC(hMemoryDC);
                    PlatformInvokeUSER32.ReleaseDC(handle, hDesktopDC);
                    Bitmap bitmap = Image.FromHbitmap(m_HBitmap); // a copy: the GDI bitmap is deleted
                    PlatformInvokeGDI32.DeleteObject(m_HBitmap);
                    return bitmap;
                }

                // Bitmap creation failed. The DCs are still freed, null is returned, and wndRect
                // keeps the computed bounds.
                PlatformInvokeGDI32.DeleteDC(hMemoryDC);
                PlatformInvokeUSER32.ReleaseDC(handle, hDesktopDC);
                return null;
            }

            // Any mode other than Screen and TopMostWindow captures the hWnd passed in, unchanged.
            if (screenCaptureMode == enmScreenCaptureMode.TopMostWindow)
            {
                handle = PlatformInvokeUSER32.GetForegroundWindow();
            }

            // GetWindowRect fills this in screen coordinates, and wndRect reports them as position
            // plus size.
            var rect = new CaptureRect();
            PlatformInvokeUSER32.GetWindowRect(handle, ref rect);
            wndRect = new Rectangle(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);

            IntPtr deskDC = PlatformInvokeUSER32.GetWindowDC(handle);
            IntPtr memDC = PlatformInvokeGDI32.CreateCompatibleDC(deskDC);
            m_HBitmap = PlatformInvokeGDI32.CreateCompatibleBitmap(deskDC, rect.Right - rect.Left, rect.Bottom - rect.Top);

            if (m_HBitmap != IntPtr.Zero)
            {
                IntPtr hOld = PlatformInvokeGDI32.SelectObject(memDC, m_HBitmap);
                // The source offset is (0, 0) because a window DC's origin is the window's own
                // top-left corner.
                PlatformInvokeGDI32.BitBlt(memDC, 0, 0, rect.Right - rect.Left, rect.Bottom - rect.Top, deskDC, 0, 0, PlatformInvokeGDI32.SRCCOPY);
                PlatformInvokeGDI32.SelectObject(memDC, hOld);
                PlatformInvokeGDI32.DeleteDC(memDC);
                PlatformInvokeUSER32.ReleaseDC(handle, deskDC);
                Bitmap bitmap = Image.FromHbitmap(m_HBitmap); // a copy: the GDI bitmap is deleted
                PlatformInvokeGDI32.DeleteObject(m_HBitmap);
                return bitmap;
            }

            PlatformInvokeGDI32.DeleteDC(memDC);
            PlatformInvokeUSER32.ReleaseDC(handle, deskDC);
            return null;
        }
    }
}
