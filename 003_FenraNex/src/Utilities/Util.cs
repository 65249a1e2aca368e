/*
 * Static helpers for the rest of the program. They map a window handle to its owning process
 * through Win32, cache the current process name, and compare the calling thread with a stored main
 * thread id. They also check Base64 text, round-trip objects through BinaryFormatter and Base64,
 * relaunch the executable after a delay, validate IPv4 text, ping a host, and toggle system sleep
 * prevention. WindowWrapper lets a raw window handle act as a Windows Forms owner window.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;

namespace RealPresenceContent.Utilities
{
    internal class Util
    {
        #region - Fields -

        /// <summary>
        /// Filled on the first GetCurrentProcessName call and returned unchanged afterwards.
        /// </summary>
        private static string processName;

        #endregion

        #region - Properties -

        /// <summary>
        /// IsMainThread compares against this value, so the main thread has to assign its
        /// ManagedThreadId here before that check means anything.
        /// </summary>
        public static int MainThreadId { get; set; }

        #endregion

        #region - WinAPI -

        #region -PInvoke-

        [DllImport("kernel32.dll")]
        private static extern IntPtr OpenProcess(uint dwDesiredAccess, bool bInheritHandle, uint dwProcessId);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("psapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern uint GetProcessImageFileName([In] IntPtr hProcess, [Out] System.Text.StringBuilder lpFileName, [In] [MarshalAs(UnmanagedType.U4)] int nSize);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        static extern int GetWindowThreadProcessId(IntPtr hwnd, out uint ID);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(IntPtr hwnd, System.Text.StringBuilder lpClassName, int nSize);

        [DllImport("Kernel32.dll", SetLastError = true)]
        extern static int GetModuleFileName(IntPtr hModule, System.Text.StringBuilder lpFilename, int nSize);

        [DllImport("kernel32.dll")]
        static extern uint SetThreadExecutionState(ExecutionFlag flags);

        #endregion

        #region -WinMethods-

        /// <summary>
        /// Returns the main module's file name with its extension, such as "notepad.exe", or an
        /// empty result when no process id comes back for the handle. Exceptions from
        /// Process.GetProcessById or MainModule are not caught here.
        /// </summary>
        public static string GetProcessNameByWindowHandle(IntPtr hWnd)
        {
            string result = String.Empty;
            uint ID = 0;
            GetWindowThreadProcessId(hWnd, out ID);
            if (ID != 0)
            {
                result = Process.GetProcessById((int)ID).MainModule.ModuleName;
            }
            return result;
        }

        public static bool IsWindowOwnedByProcess(IntPtr hWnd, string name)
        {
            uint dwProcessId = 0;
            GetWindowThreadProcessId(hWnd, out dwProcessId);
            // Requests PROCESS_QUERY_INFORMATION and PROCESS_VM_READ access on the process that
            // owns the window.
            IntPtr hProcess = OpenProcess(0x0400 | 0x0010, false, dwProcessId);

            System.Text.StringBuilder filenameBuffer = new System.Text.StringBuilder(256);
            GetProcessImageFileName(hProcess, filenameBuffer, filenameBuffer.Capacity);

            CloseHandle(hProcess);

            // GetProcessImageFileName yields a device path, so only the bare file name is
            // compared, ignoring case; "explorer" matches a path ending in "explorer.exe".
            return String.Compare(name, Path.GetFileNameWithoutExtension(filenameBuffer.ToString()), true) == 0;
        }

        public static string GetCurrentProcessName()
        {
            if (processName == null)
            {
                processName = Process.GetCurrentProcess().ProcessName;
            }
            return processName;
        }

        #endregion

        #endregion // WinAPI

        #region - Methods - 

        public static bool IsMainThread()
        {
            return Thread.CurrentThread.ManagedThreadId == MainThreadId;
        }

        /// <summary>
        /// Checks shape only. After trimming, the length must be a multiple of 4 and the text must
        /// be Base64 alphabet characters followed by at most four '=' signs. "QUJD" passes, while
        /// "QUJ" fails on length. A null argument throws at Trim.
        /// </summary>
        public static bool IsBase64String(string s)
        {
            s = s.Trim();
            return (s.Length % 4 == 0) && Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,4}$", RegexOptions.None);
        }

#pragma warning disable SYSLIB0011 // BinaryFormatter is obsolete on .NET and throws there: these two (uncalled) then return false
        /// <summary>
        /// Writes obj with BinaryFormatter and returns the bytes as Base64 text. Any exception
        /// yields false, with serializedStr left as set at the start.
        /// </summary>
        public static bool SerializeObjToStr(object obj, out string serializedStr)
        {
            bool result = false;
            serializedStr = "";

            try
            {
                MemoryStream MemStream = new MemoryStream();
                BinaryFormatter BinForm = new BinaryFormatter();
                BinForm.Serialize(MemStream, obj);

                serializedStr = Convert.ToBase64String(MemStream.ToArray());
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Reverses SerializeObjToStr. Text that is not valid Base64 throws FormatException inside
        /// the try, so the method returns false with deserializedObj null.
        /// </summary>
        public static bool DeserializeStrToObj(string serializedStr, out object deserializedObj)
        {
            bool result = false;
            deserializedObj = null;

            try
            {
                MemoryStream MemStream = new MemoryStream(Convert.FromBase64String(serializedStr));

                BinaryFormatter BinForm = new BinaryFormatter();
                deserializedObj = BinForm.Deserialize(MemStream);
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        public static void RestartRPD()
        {
            string PathToExe = Environment.ProcessPath;
            // Each backslash is doubled before the path goes, quoted, into the cmd argument line,
            // so "C:\App\x.exe" becomes "C:\\App\\x.exe".
            PathToExe = PathToExe.Replace("\\", "\\\\");
            Process.Start(new ProcessStartInfo()
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "cmd.exe",
                Arguments = "/C timeout 5 & \"" + PathToExe + "\""
            }); //restarts the app with a short delay.

            // Process.Start does not wait for cmd, so this call runs while cmd is still in its
            // 5-second timeout, before the executable is launched again.
            ViewUtils.WPFWindow().ExitWPFWindow();
        }

        public static bool IsValidIpv4Address(string text)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(text))
            {
                string[] tokens = text.Split(new char[] { '.' });
                if (tokens.Length == 4)
                {
                    byte tmp = 0;
                    foreach (string token in tokens)
                    {
                        //Parse each token. It should be 0-255.
                        if (!byte.TryParse(token, out tmp))
                        {
                            //Token is not in the correct format.
                            return false;
                        }
                    }

                    //If we get here, all tokens should parse into a byte correctly.
                    IPAddress address;
                    if (IPAddress.TryParse(text, out address))
                        result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Sends one ping with a 2000 ms timeout, and only IPStatus.Success counts as alive. Every
        /// exception is logged. A PingException also logs its inner exception and returns true,
        /// while any other exception, such as one for a null address, returns false.
        /// </summary>
        public static bool IsTargetAlive(string ipAddress)
        {
            bool aliveResult = false;

            try
            {
                //timeout = 2 sec 
                using (Ping pinger = new Ping())
                {
                    PingReply reply = pinger.Send(ipAddress, 2000);
                    if (reply.Status == IPStatus.Success)
                    {
                        aliveResult = true;
                    }
                }
            }
            catch (Exception error)
            {
                LogManager.Exception(error);

                if (error is PingException)
                {
                    if (error.InnerException != null)
                    {
                        LogManager.Exception(error.InnerException);
                    }
                    aliveResult = true;
                }
            }

            return aliveResult;
        }

        /// <summary>
        /// Passing true sets System, Display and Continus together, and passing false sets Continus
        /// alone, which replaces the earlier flags. SetThreadExecutionState applies to the calling
        /// thread, so the false call belongs on the thread that made the true call. Its return
        /// value is the previous state, or 0 on failure.
        /// </summary>
        public static uint PreventSleep(bool prevent = true)
        {
            uint aRes = 0;
            Console.WriteLine("Notice!!!!");
            Console.WriteLine(">>>>>>>>>>>>>>>>> Prevent Sleep {0}!!! <<<<<<<<<<<<<<<<<<<",prevent);
            Console.WriteLine("Notice end!!!");

            if (prevent)
            {
                aRes = SetThreadExecutionState(ExecutionFlag.System | ExecutionFlag.Display | ExecutionFlag.Continus);
            }
            else
            {
                aRes = SetThreadExecutionState(ExecutionFlag.Continus);
            }

            return aRes;
        }

        #endregion // Methods
    }

    /// <summary>
    /// Lets a native HWND serve wherever Windows Forms expects an IWin32Window, for example as a
    /// dialog owner. The handle is stored once and returned unchanged.
    /// </summary>
    public class WindowWrapper : System.Windows.Forms.IWin32Window
    {
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
