/*
 * Exposes one public, writable static string that holds a configuration file name.
 */
using System.Windows;

namespace RealPresenceContent.Utilities
{
    public static class AppConfigHelper
    {
        public static string appConfigFileName = "RealPresenceContent.exe.config";
    }
}
