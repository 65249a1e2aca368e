using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace RPCLogCollector
{
    /// <summary>
    /// Packs the log files of a folder into one zip package, and saves or mails that package.
    /// </summary>
    public class LogFileCollector
    {
        private string sourceDir;
        private string packagePath;

        public string MailSubject { get; set; }
        public string MailContent { get; set; }

        public LogFileCollector(string sourceDir)
        {
            this.sourceDir = sourceDir;
            // The package lies outside the collected folder, so it never packs itself.
            this.packagePath = Path.Combine(Path.GetTempPath(), "PPALogCollector", "PPALogs.zip");
        }

        /// <summary>
        /// The path is given whether or not Collect has made the package.
        /// </summary>
        public string getLogFilePath()
        {
            return packagePath;
        }

        // Runs on the BackgroundWorker: returns whether the package was made, never throws.
        public bool Collect()
        {
            try
            {
                // ZipFile.Open in Create mode fails on an existing file, so the last package is
                // deleted first; a run that makes none then leaves none.
                if (File.Exists(packagePath))
                {
                    File.Delete(packagePath);
                }
                if (!Directory.Exists(sourceDir))
                {
                    return false;
                }

                // The default EnumerationOptions skip hidden and system files, and folders the
                // process can't read, instead of throwing.
                string[] files = Directory.GetFiles(sourceDir, "*", new EnumerationOptions { RecurseSubdirectories = true });
                // Only the last extension counts, in any case: "App.LOG" is kept, "app.log.1" is
                // not.
                files = Array.FindAll(files, f => f.EndsWith(".log", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".txt", StringComparison.OrdinalIgnoreCase));
                if (files.Length == 0)
                {
                    return false;
                }

                Directory.CreateDirectory(Path.GetDirectoryName(packagePath));
                using (ZipArchive zip = ZipFile.Open(packagePath, ZipArchiveMode.Create))
                {
                    foreach (string file in files)
                    {
                        // Entry names keep the folder layout: "sub\a.log" under sourceDir becomes
                        // "sub/a.log", since zip names use '/'.
                        ZipArchiveEntry entry = zip.CreateEntry(Path.GetRelativePath(sourceDir, file).Replace('\\', '/'));
                        // The program may still be writing its log, so share the file for writing.
                        using (FileStream input = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                        using (Stream output = entry.Open())
                        {
                            input.CopyTo(output);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        // Returns whether the package was copied into dir.
        public bool SaveAsTo(string dir)
        {
            try
            {
                // Overwrites a package already in dir; false when Collect made none or dir doesn't
                // exist.
                File.Copy(packagePath, Path.Combine(dir, Path.GetFileName(packagePath)), true);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        // Opens a new mail to address with the package attached, through Windows' Simple MAPI.
        // Returns when the mail client has taken the mail (MAPISendMail is synchronous): false when the mail could not be made.
        public bool Mailto(string address)
        {
            MapiRecipDesc recipient = new MapiRecipDesc();
            recipient.recipClass = (int)HowTo.MAPI_TO;
            recipient.name = address;
            recipient.address = "SMTP:" + address;

            MapiFileDesc file = new MapiFileDesc();
            // In Simple MAPI, -1 leaves the attachment's place in the body to the mail client.
            file.position = -1;
            file.path = packagePath;
            file.name = Path.GetFileName(packagePath);

            MapiMessage message = new MapiMessage();
            message.subject = MailSubject;
            message.noteText = MailContent;
            message.recipCount = 1;
            // One recipient and one file, in unmanaged memory the message points to, freed in
            // finally.
            message.recips = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MapiRecipDesc)));
            message.fileCount = 1;
            message.files = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(MapiFileDesc)));
            Marshal.StructureToPtr(recipient, message.recips, false);
            Marshal.StructureToPtr(file, message.files, false);
            try
            {
                // With no session MAPI logs on itself, asking if it must (MAPI_LOGON_UI);
                // MAPI_DIALOG shows the mail for the user to edit and send.
                int error = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
                // A mail the user cancels also gives true, so true doesn't mean it was sent.
                return error == SUCCESS_SUCCESS || error == MAPI_USER_ABORT;
            }
            finally
            {
                // DestroyStructure frees the ANSI strings StructureToPtr allocated, so it must run
                // before the blocks holding their pointers are freed.
                Marshal.DestroyStructure(message.recips, typeof(MapiRecipDesc));
                Marshal.DestroyStructure(message.files, typeof(MapiFileDesc));
                Marshal.FreeHGlobal(message.recips);
                Marshal.FreeHGlobal(message.files);
            }
        }

        private const int MAPI_LOGON_UI = 0x00000001;
        private const int MAPI_DIALOG = 0x00000008;
        private const int SUCCESS_SUCCESS = 0;
        private const int MAPI_USER_ABORT = 1;

        [DllImport("MAPI32.DLL")]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        /// <summary>
        /// Field order and 32-bit ints mirror Simple MAPI's C structs; a class passed by value
        /// marshals as a pointer to the struct. Unset strings go as null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }
    }
}
