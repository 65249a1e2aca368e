/*
 * Formats each message with time, level and managed thread id, and writes it under one lock to a
 * shared append-mode writer, or to Trace when no file is open. Messages below the threshold set by
 * SetThreshold are dropped before any formatting. DebugEx, DebugMethodEnter and DebugMethodExit
 * add the calling method's type and name, found by walking the stack, which is why they and
 * CallerName are marked not to be inlined. GetLogFolderPath is also used by LocalTXTLogUtil, so
 * both logs share one folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

namespace RealPresenceContent.Utilities
{
    /// <summary>
    /// The app's log: FenraNex.log in the app's log folder, opened by Start and closed by Stop.
    /// Lines logged while no file is open go to the trace listeners.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Write compares these by their order, DEBUG lowest and ERROR highest.
        /// </summary>
        public enum LEVEL
        {
            DEBUG,
            INFO,
            WARN,
            ERROR,
        }

        private const string LOG_FILE_NAME = "FenraNex.log";

        private static readonly object _lock = new object();
        private static StreamWriter _writer;
        /// <summary>
        /// DEBUG by default, so every level is written until SetThreshold raises it.
        /// </summary>
        private static LEVEL _threshold = LEVEL.DEBUG;

        public static void Start()
        {
            lock (_lock)
            {
                if (_writer != null)
                {
                    return;
                }
                string folder = GetLogFolderPath();
                Directory.CreateDirectory(folder);
                _writer = new StreamWriter(Path.Combine(folder, LOG_FILE_NAME), true, Encoding.UTF8);
                _writer.AutoFlush = true;
            }
        }

        /// <summary>
        /// The app's log folder, %APPDATA%\Dratavia Pano App, where the PPA Log Collector (PPALogCollector.exe) packs the logs from.
        /// </summary>
        internal static string GetLogFolderPath()
        {
            string subFolder = "";
            // A CG instance gets a subfolder named by its process id, so for process 4120 the logs
            // go under that folder's \4120.
            if (ModuleContext.Instance.IsCGInstance)
            {
                subFolder = "\\" + Process.GetCurrentProcess().Id;
            }
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dratavia Pano App" + subFolder);
        }

        public static void Stop()
        {
            lock (_lock)
            {
                if (_writer != null)
                {
                    _writer.Dispose();
                    _writer = null;
                }
            }
        }

        public static void SetThreshold(LEVEL level)
        {
            // Raising it to WARN, for example, drops DEBUG and INFO messages from then on.
            _threshold = level;
        }

        public static void Debug(string format, params object[] args)
        {
            Write(LEVEL.DEBUG, format, args);
        }

        /// <summary>
        /// Debug, with the method that logs it in front.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugEx(string format, params object[] args)
        {
            Write(LEVEL.DEBUG, CallerName() + " " + format, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugMethodEnter()
        {
            Write(LEVEL.DEBUG, "{0} Enter", new object[] { CallerName() });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DebugMethodExit()
        {
            Write(LEVEL.DEBUG, "{0} Exit", new object[] { CallerName() });
        }

        // The method that called the LogManager method which calls this.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string CallerName()
        {
            // Frame 0 is CallerName, frame 1 the LogManager method that called it, frame 2 that
            // method's caller; inlining either would shift which frame is reached.
            MethodBase method = new StackFrame(2).GetMethod();
            // A method with no declaring type gives just ::Name.
            return method == null ? string.Empty : method.DeclaringType?.Name + "::" + method.Name;
        }

        public static void Info(string format, params object[] args)
        {
            Write(LEVEL.INFO, format, args);
        }

        public static void Warn(string format, params object[] args)
        {
            Write(LEVEL.WARN, format, args);
        }

        public static void Error(string format, params object[] args)
        {
            Write(LEVEL.ERROR, format, args);
        }

        public static void Exception(Exception ex)
        {
            // The exception is formatted with its ToString, so its type, message and stack trace
            // are logged at ERROR.
            Write(LEVEL.ERROR, "{0}", new object[] { ex });
        }

        private static void Write(LEVEL level, string format, object[] args)
        {
            if (level < _threshold)
            {
                return;
            }
            // With no args the format is written as it is, so braces in a plain message do not
            // make string.Format throw; with args, Info("{0} sent", "X") gives "X sent".
            string text = (args == null || args.Length == 0) ? format : string.Format(format, args);
            // The level prints by its enum name, so a line reads time, then e.g. [ERROR] [7], then
            // the text.
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] [{2}] {3}", DateTime.Now, level, Thread.CurrentThread.ManagedThreadId, text);
            lock (_lock)
            {
                if (_writer != null)
                {
                    _writer.WriteLine(line);
                }
                else
                {
                    Trace.WriteLine(line);
                }
            }
        }
    }
}
