/*
 * Keeps one shared append-mode writer behind a single lock, so opening, writing and closing from
 * several threads do not overlap. The file goes in the folder that LogManager.GetLogFolderPath
 * gives, next to the app's main log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace RealPresenceContent.Utilities
{
    /// <summary>
    /// A plain text log (LocalTXTLog.txt in the user's app data folder) that OpenLogFile opens and CloseLogFile closes.
    /// Lines written while it is closed go to the trace listeners.
    /// </summary>
    public static class LocalTXTLogUtil
    {
        private const string LOG_FILE_NAME = "LocalTXTLog.txt";

        private static readonly object _lock = new object();
        private static StreamWriter _writer;

        public static void OpenLogFile()
        {
            lock (_lock)
            {
                // A second open keeps the writer already open instead of making another one on the
                // same file.
                if (_writer != null)
                {
                    return;
                }
                string folder = LogManager.GetLogFolderPath();
                Directory.CreateDirectory(folder);
                // The true argument appends to an existing file, so earlier runs' lines stay;
                // AutoFlush puts each line on disk as it is written.
                _writer = new StreamWriter(Path.Combine(folder, LOG_FILE_NAME), true, Encoding.UTF8);
                _writer.AutoFlush = true;
            }
        }

        public static void WriteLog(string text)
        {
            // Each line is local time to the millisecond, then the text as given.
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, text);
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

        public static void CloseLogFile()
        {
            lock (_lock)
            {
                if (_writer != null)
                {
                    _writer.Dispose();
                    // Clearing the field lets a later OpenLogFile open the file again; lines
                    // written in between go to Trace.
                    _writer = null;
                }
            }
        }
    }
}
