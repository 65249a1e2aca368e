using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Net.Sockets;
using RealPresenceContent.ServiceEngine;

namespace FenraNex.Tests
{
    // The app's SQLite database in a temp folder of its own, for the classes of the "Database" collection (the provider is static).
    internal sealed class TestDatabase : IDisposable
    {
        /// <summary>
        /// A new folder per instance, so no two runs share a database file; Dispose deletes it
        /// whole.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "FenraNexDbTests_" + Guid.NewGuid().ToString("N"));

        public TestDatabase()
        {
            Directory.CreateDirectory(folder);
            FilePath = Path.Combine(folder, "PPA.s3db");
            // What SQLiteDBProvider.EnsureFilePath does; it finds the folder through WPF's Application.Current, which can't load on Linux.
            Type provider = typeof(SQLiteDBProvider);
            provider.GetProperty("DBFilePath").SetValue(null, FilePath);
            provider.GetProperty("DBBackupFilePath").SetValue(null, FilePath + ".bak");
            // The lock is made for this FilePath, so it guards the same file the provider's paths
            // now point at.
            provider.GetProperty("Lock").SetValue(null, new SqliteLock(FilePath));
        }

        public string FilePath { get; private set; }

        // The ConfigTable an earlier run left, with its download folder set (Initialize would look one up through the Windows shell).
        public void CreateConfigTable(string downloadLocation)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + FilePath))
            {
                connection.Open();
                using (SQLiteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "CREATE TABLE ConfigTable (Name TEXT NOT NULL, Value TEXT); " +
                        "INSERT INTO ConfigTable (Name, Value) VALUES ('PPA_SETTING_DOWNLOAD_LOCATION', '" + downloadLocation + "')";
                    command.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            // Pooled connections keep the database file open, and an open file can't be deleted on
            // Windows, so the pools are cleared before the folder goes.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }
    }

    internal static class TestSetup
    {
        // Writes an app setting into the test host's config, where the app's ConfigurationManager reads it.
        public static void SetAppSetting(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Add on a key that already exists would append the value after a comma rather than
            // replace it; Remove on a missing key does nothing.
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            config.Save(ConfigurationSaveMode.Modified);
            // Without the refresh this process keeps the cached appSettings section and never sees
            // the new value.
            ConfigurationManager.RefreshSection("appSettings");
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free loopback port. It is only known to be free at the
            // moment of the probe, and Stop releases it for the caller.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
