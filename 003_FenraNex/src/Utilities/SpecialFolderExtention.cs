/*
 * Extension helpers that read assembly metadata and build per-user data paths under a "FenraNex"
 * folder. It also resolves shell known folders through SHGetKnownFolderPath. The app-data helpers
 * return an empty string when there is no entry assembly. Known-folder lookups map the public enum
 * to a GUID and turn a failed call into an ExternalException.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows;

namespace RealPresenceContent.Utilities
{
    public static class SpecialFolderExtention
    {
        /// <summary>
        /// The array is indexed by the KnownFolder enum value, so its order must match that enum
        /// member for member.
        /// </summary>
        private static string[] _knownFolderGuids = new string[]
    {
        "{56784854-C6CB-462B-8169-88E350ACB882}", // Contacts
        "{B4BFCC3A-DB2C-424C-B029-7FE99A87C641}", // Desktop
        "{FDD39AD0-238F-46AF-ADB4-6C85480369C7}", // Documents
        "{374DE290-123F-4565-9164-39C4925E467B}", // Downloads
        "{1777F761-68AD-4D8A-87BD-30B759FA33DD}", // Favorites
        "{BFB9D5E0-C6A9-404C-B2B2-AE6DB6AF4968}", // Links
        "{4BD8D571-6D19-48D3-BE97-422220080E43}", // Music
        "{33E28130-4E1E-4676-835A-98395C3BC3BB}", // Pictures
        "{4C5C32FF-BB9D-43B0-B5B4-2D72E54EAAA4}", // SavedGames
        "{7D1D3A04-DEBB-4115-95CF-2F29DA2920DA}", // SavedSearches
        "{18989B1D-99B5-455B-841C-AB7C74E4DDFC}", // Videos
    };

        /// <summary>
        /// Each member's ordinal is its index into _knownFolderGuids, so adding or reordering
        /// members means changing the array the same way.
        /// </summary>
        public enum KnownFolder
        {
            Contacts,
            Desktop,
            Documents,
            Downloads,
            Favorites,
            Links,
            Music,
            Pictures,
            SavedGames,
            SavedSearches,
            Videos,
        }

        /// <summary>
        /// These bit values are passed as dwFlags to SHGetKnownFolderPath, and can be combined
        /// because of [Flags].
        /// </summary>
        [Flags]
        private enum KnownFolderFlags : uint
        {
            SimpleIDList = 0x00000100,
            NotParentRelative = 0x00000200,
            DefaultPath = 0x00000400,
            Init = 0x00000800,
            NoAlias = 0x00001000,
            DontUnexpand = 0x00002000,
            DontVerify = 0x00004000,
            Create = 0x00008000,
            NoAppcontainerRedirection = 0x00010000,
            AliasOnly = 0x80000000,
        }

        /// <summary>
        /// On success ppszPath points to a COM-allocated Unicode string, which the caller must free
        /// with FreeCoTaskMem.
        /// </summary>
        [DllImport("Shell32.dll")]
        private static extern int SHGetKnownFolderPath(
        [MarshalAs(UnmanagedType.LPStruct)]Guid rfid,
        uint dwFlags,
        IntPtr hToken,
        out IntPtr ppszPath);

        /// <summary>
        /// Only the first AssemblyCompanyAttribute found, including inherited ones, is used. The
        /// result is an empty string when there is none.
        /// </summary>
        public static string GetCompanyName(this Assembly assembly)
        {
            string sCompanyName = string.Empty;
            object[] objCustomAttributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true);

            if (objCustomAttributes != null && objCustomAttributes.Length > 0)
            {
                AssemblyCompanyAttribute aCompanyAttribute = objCustomAttributes[0] as AssemblyCompanyAttribute;
                if (aCompanyAttribute != null)
                {
                    sCompanyName = aCompanyAttribute.Company;
                }
            }

            return sCompanyName;
        }

        /// <summary>
        /// The version is formatted as Major.Minor.Build.Revision. Any exception is swallowed, and
        /// an empty string is returned.
        /// </summary>
        public static string GetFormattedVersion(this Assembly assembly)
        {
            string sVersion = string.Empty;

            try
            {
                Version version = assembly.GetName().Version;
                sVersion = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor,
                                         version.Build, version.Revision);
            }
            catch
            {
            }

            return sVersion;
        }

        /// <summary>
        /// The result is the current process's main module file name up to its first dot.
        /// </summary>
        public static string GetApplicationName(this Application application)
        {
            string sApplication = string.Empty;
            string sName = Process.GetCurrentProcess().MainModule.ModuleName;
            int iIndex = sName.IndexOf('.');
            sApplication = sName.Substring(0, iIndex);
            return sApplication;
        }

        /// <summary>
        /// Returns empty when GetEntryAssembly is null, as in designer mode. Otherwise returns
        /// LocalApplicationData combined with "FenraNex".
        /// </summary>
        public static string GetLocalUserAppDataPath(this Application application)
        {
            string sSpecialFolder = string.Empty;

            //for designer mode 
            if (Assembly.GetEntryAssembly() != null)
            {
                sSpecialFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FenraNex");
            }
            return sSpecialFolder;
        }

        public static string GetUserAppDataPath(this Application application)
        {
            string sSpecialFolder = string.Empty;

            //for designer mode 
            if (Assembly.GetEntryAssembly() != null)
            {
                string subFolder = "";
                // Each CG instance gets a folder named after its process id, so separate processes
                // do not share one data folder. For example, pid 4321 yields ...\FenraNex\4321.
                if (ModuleContext.Instance.IsCGInstance)
                {
                    subFolder = "\\" + Process.GetCurrentProcess().Id;
                }
                sSpecialFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FenraNex" + subFolder);
            }
            return sSpecialFolder;
        }

        public static string GetAppDataPath(this Application application)
        {
            string sSpecialFolder = string.Empty;

            //for designer mode  
            if (Assembly.GetEntryAssembly() != null)
            {
                sSpecialFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FenraNex");
            }
            return sSpecialFolder;
        }

        /// <summary>
        /// Resolves the current user's path with verification skipped.
        /// </summary>
        public static string GetPath(KnownFolder knownFolder)
        {
            return GetPath(knownFolder, false);
        }

        public static string GetPath(KnownFolder knownFolder, bool defaultUser)
        {
            // DontVerify is the only flag the public overloads pass.
            return GetPath(knownFolder, KnownFolderFlags.DontVerify, defaultUser);
        }

        private static string GetPath(KnownFolder knownFolder, KnownFolderFlags flags,
            bool defaultUser)
        {
            IntPtr outPath;
            // An hToken of -1 asks for the default user's folder, and 0 asks for the calling
            // user's.
            int result = SHGetKnownFolderPath(new Guid(_knownFolderGuids[(int)knownFolder]),
                (uint)flags, new IntPtr(defaultUser ? -1 : 0), out outPath);
            // A non-negative HRESULT means success. The string is copied into managed memory
            // before the native buffer is freed.
            if (result >= 0)
            {
                string path = Marshal.PtrToStringUni(outPath);
                Marshal.FreeCoTaskMem(outPath);
                return path;
            }
            else
            {
                // The HRESULT is kept as the exception's ErrorCode, so callers can inspect the
                // failure.
                throw new ExternalException("Unable to retrieve the known folder path. It may not "
                    + "be available on this system.", result);
            }
        }
    }
}
