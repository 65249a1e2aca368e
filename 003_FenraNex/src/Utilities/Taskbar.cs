using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace RealPresenceContent.Utilities
{
    /// <summary>
    /// Shows, hides and locates the Windows taskbar.
    /// </summary>
    public static class Taskbar
    {
        /// <summary>
        /// Written by MyEnumThreadWindowsProc during the enumeration and read back by
        /// GetVistaStartMenuWnd.
        /// </summary>
        static IntPtr vistaStartMenuWnd = IntPtr.Zero;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool EnumThreadWindows(int threadId,
           EnumThreadProc pfnEnum, IntPtr lParam);
        /// <summary>
        /// Returning false stops the enumeration for the current thread.
        /// </summary>
        private delegate bool EnumThreadProc(IntPtr hwnd, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowTitle);
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowEx(IntPtr parentHwnd, IntPtr childAfterHwnd, IntPtr className, String windowText);

        [DllImport("User32.dll")]
        private static extern int ShowWindow(IntPtr hwnd, int nCmdShow);
        [DllImport("User32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hwnd, out int lpdwProcessId);

        [DllImport("SHELL32", CallingConvention = CallingConvention.StdCall)]
        private static extern uint SHAppBarMessage(int dwMessage, ref APPBARDATA pData);
        private const int SW_HIDE = 0, SW_SHOW = 5;
        private const string VistaStartMenuCaption = "Start";

        /// <summary>
        /// Current and previous values are kept so callers can tell what changed between two
        /// Refresh calls.
        /// </summary>
        public static TaskBarPosition Position, PreviousPosition;
        public static RECT Rectangle, PreviousRectangle;
        public static int Width, PreviousWidth, Height, PreviousHeight;


        /// <summary>
        /// Shows the taskbar.
        /// </summary>
        public static void Show()
        {
            SetVisibility(true);
        }
        /// <summary>
        /// Hides the taskbar.
        /// </summary>
        public static void Hide()
        {
            SetVisibility(false);
        }
        /// <summary>
        /// Sets the visibility state
        /// of the taskbar.
        /// </summary>
        public static bool Visible
        {
            set { SetVisibility(value); }
        }

        /// <summary>
        /// Hides or shows both the tray window and the Start button, since the button can be a
        /// separate window outside the tray.
        /// </summary>
        private static void SetVisibility(bool show)
        {
            IntPtr hWnd = FindWindow("Shell_TrayWnd", null);
            IntPtr hwndStart = FindWindowEx(hWnd, IntPtr.Zero, "Button", VistaStartMenuCaption);
            if (hwndStart == IntPtr.Zero)
                hwndStart = FindWindowEx(IntPtr.Zero, IntPtr.Zero, (IntPtr)0xC017, VistaStartMenuCaption);
            if (hwndStart == IntPtr.Zero)
            {
                // Last resorts: the first top-level Button window, then a caption search over the
                // taskbar process's threads.
                hwndStart = FindWindow("Button", null);
                if (hwndStart == IntPtr.Zero)
                    hwndStart = GetVistaStartMenuWnd(hWnd);
            }
            // The results are not checked, so a handle not found means ShowWindow gets zero for
            // that window.
            ShowWindow(hWnd, show ? SW_SHOW : SW_HIDE);
            ShowWindow(hwndStart, show ? SW_SHOW : SW_HIDE);
        }

        private static IntPtr GetVistaStartMenuWnd(IntPtr taskBarWnd)
        {
            int taskBarProcessID;
            GetWindowThreadProcessId(taskBarWnd, out taskBarProcessID);
            // GetProcessById throws if the process has exited between the two calls.
            using (Process p = Process.GetProcessById(taskBarProcessID))
            {
                if (p != null)
                {
                    // EnumThreadWindows only lists top-level windows, so every thread of the
                    // taskbar process is searched.
                    foreach (ProcessThread t in p.Threads)
                    {
                        // The delegate is only used during this synchronous call, so it needs no
                        // longer-lived reference.
                        EnumThreadWindows(t.Id, new EnumThreadProc(MyEnumThreadWindowsProc), IntPtr.Zero);
                    }
                }
            }
            return vistaStartMenuWnd;
        }

        private static bool MyEnumThreadWindowsProc(IntPtr hWnd, IntPtr lParam)
        {
            StringBuilder sb = new StringBuilder(256);
            // Windows with no caption are skipped.
            if (GetWindowText(hWnd, sb, sb.Capacity) > 0)
            {
                Console.WriteLine(sb);
                // Exact, case-sensitive match on the caption.
                if (sb.ToString() == VistaStartMenuCaption)
                {
                    vistaStartMenuWnd = hWnd;
                    return false;
                }
            }
            return true;
        }

        public static void Refresh()
        {
            APPBARDATA pData = new APPBARDATA();
            // cbSize must be set before the call or the shell ignores the structure.
            pData.cbSize = Marshal.SizeOf(pData);

            SHAppBarMessage((int)ABMsg.ABM_GETTASKBARPOS, ref pData);

            // Snapshot the old values before overwriting them so the Previous* fields hold the
            // state from the last Refresh.
            PreviousPosition = Position;
            PreviousRectangle = Rectangle;
            PreviousHeight = Height;
            PreviousWidth = Width;

            Rectangle = pData.rc;

            // Example: Left 0 and Right 1920 give a width of 1920.
            Width = (Rectangle.Right - Rectangle.Left);
            Height = (Rectangle.Bottom - Rectangle.Top);

            // The cast relies on TaskBarPosition using the shell's edge numbers 0 to 3 in the same
            // order.
            Position = (Taskbar.TaskBarPosition)pData.uEdge;
        }

        /// <summary>
        /// Holds the edge of the screen where the taskbar is placed.
        /// </summary>
        public enum TaskBarPosition
        {
            /// <summary>
            /// The taskbar is placed on the left edge of the screen.
            /// </summary>
            Left = 0,
            /// <summary>
            /// The taskbar is placed on the top edge of the screen.
            /// </summary>
            Top = 1,
            /// <summary>
            /// The taskbar is placed on the right edge of the screen.
            /// </summary>
            Right = 2,
            /// <summary>
            /// The taskbar is placed on the bottom edge of the screen.
            /// </summary>
            Bottom = 3
        }

        #region Unmanaged code

        private enum ABNotify
        {
            ABN_STATECHANGE = 0,
            ABN_POSCHANGED,
            ABN_FULLSCREENAPP,
            ABN_WINDOWARRANGE
        };

        /// <summary>
        /// Values are positional, so ABM_GETTASKBARPOS is 5. Reordering or inserting members
        /// changes the message sent.
        /// </summary>
        private enum ABMsg
        {
            ABM_NEW = 0,
            ABM_REMOVE,
            ABM_QUERYPOS,
            ABM_SETPOS,
            ABM_GETSTATE,
            ABM_GETTASKBARPOS,
            ABM_ACTIVATE,
            ABM_GETAUTOHIDEBAR,
            ABM_SETAUTOHIDEBAR,
            ABM_WINDOWPOSCHANGED,
            ABM_SETSTATE
        }


        /// <summary>
        /// Must match the shell's APPBARDATA layout; cbSize is computed from it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct APPBARDATA
        {
            public int cbSize;
            public IntPtr hWnd;
            public int uCallbackMessage;
            public int uEdge;
            public RECT rc;
            public IntPtr lParam;
        }

        /// <summary>
        /// Struct holding a rectangle.
        /// </summary>
        public struct RECT
        {
            /// <summary>
            /// x-coordinate of the upper-left corner of the rectangle.
            /// </summary>
            public int Left;
            /// <summary>
            /// y-coordinate of the upper-left corner of the rectangle.
            /// </summary>
            public int Top;
            /// <summary>
            /// x-coordinate of the lower-right corner of the rectangle.
            /// </summary>
            public int Right;
            /// <summary>
            /// y-coordinate of the lower-right corner of the rectangle.
            /// </summary>
            public int Bottom;

            /// <summary>
            /// Initializes a new Rectangle.
            /// </summary>
            /// <param name="r">A <see cref="Rect">Rect</see> to base the Rectangle off of.</param>
            public RECT(Rect r)
            {
                // Fractions are truncated toward zero by the cast.
                this.Left = (int)r.Left;
                this.Right = (int)r.Right;
                this.Top = (int)r.Top;
                this.Bottom = (int)r.Bottom;
            }

            /// <summary>
            /// Compares two rectangles.
            /// </summary>
            /// <param name="r1">The first rectangle to be compared.</param>
            /// <param name="r2">The second rectangle to be compared.</param>
            /// <returns>True if the rectangles' left, right, top, and bottom are
            /// identical, false otherwise.</returns>
            public static bool operator ==(RECT r1, RECT r2)
            {
                return r1.Bottom == r2.Bottom &&
                    r1.Left == r2.Left &&
                    r1.Right == r2.Right &&
                    r1.Top == r2.Top;
            }

            /// <summary>
            /// Compares two rectangles.
            /// </summary>
            /// <param name="r1">The first rectangle to be compared.</param>
            /// <param name="r2">The second rectangle to be compared.</param>
            /// <returns>False if the rectangles' left, right, top, and bottom are
            /// identical, true otherwise.</returns>
            public static bool operator !=(RECT r1, RECT r2)
            {
                return !(r1 == r2);
            }

            /// <summary>
            /// Compares an object to the rectangle.
            /// </summary>
            /// <param name="obj">Object to which to compare.</param>
            /// <returns>True if obj is a RECT with sides identical to this
            /// rectangle, false otherwise.</returns>
            public override bool Equals(object obj)
            {
                return base.Equals(obj);
            }

            /// <summary>
            /// Returns the hashing code for this rectangle.
            /// </summary>
            /// <returns>A hash code for the object.</returns>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        #endregion
    }
}
