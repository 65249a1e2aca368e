/*
 * Keeps the path of one SQLite database under the user's app data folder, a '.bak' copy next to
 * it, and a SqliteLock keyed to that path, and hands out connections to the database.
 * EnsureFilePath must run first, because CreateConnection, the backup logic and the table classes
 * all read the path and the Lock it sets. BackupOrRestoreDb calls CheckDBIntegrity, which asks
 * sqlite_master whether each required table exists, and uses the answer to make a first backup,
 * restore from the backup, or refresh it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.ServiceEngine
{
    public static class SQLiteDBProvider
    {
        public static string DBFilePath { get; private set; }
        public static string DBBackupFilePath { get; private set; }
        public static long DBVersion { get; private set; }

        public static SqliteLock Lock { get; private set; }

        /// <summary>
        /// Returns null while no path is set. Otherwise it returns a new connection that is not yet
        /// open, and the caller must open and dispose it.
        /// </summary>
        public static SQLiteConnection CreateConnection()
        {
            if (DBFilePath == null || DBFilePath == string.Empty)
            {
                return null;
            }
            return new SQLiteConnection("Data Source = " + DBFilePath);
        }

        /// <summary>
        /// Set the Sqlite DB file path and its backup file path in the user's app data folder.
        /// </summary>
        /// <param name="dbFileName"></param>
        public static void EnsureFilePath(string dbFileName)
        {
            DBFilePath = Path.Combine(Application.Current.GetUserAppDataPath(), dbFileName);
            DBBackupFilePath = string.Format("{0}.bak", DBFilePath);
            Lock = new SqliteLock(DBFilePath);
        }

        /// <summary>
        /// There are three outcomes. If no backup exists, the current file is copied to it. If a
        /// backup exists but a required table is missing, the database is replaced by the backup.
        /// Otherwise the backup is refreshed from the current file. The integrity check here only
        /// tests that the listed tables exist.
        /// </summary>
        public static void BackupOrRestoreDb()
        {
            //check the backup file
            if (!File.Exists(DBBackupFilePath))
            {
                File.Copy(DBFilePath, DBBackupFilePath);
                LogManager.Info("No Database backup file, backup it.");
                return;
            }

            // check the integrity of our database
            if (!CheckDBIntegrity())
            {
                // File.Copy without an overwrite flag throws when the target exists, so the target
                // is deleted before each copy, both here and when the backup is refreshed below.
                File.Delete(DBFilePath);
                File.Copy(DBBackupFilePath, DBFilePath);
                LogManager.Info("Database table missed, restore from backup file.");
                return;
            }

            //If it's ok, backup the current db if we passed those checks
            File.Delete(DBBackupFilePath);
            File.Copy(DBFilePath, DBBackupFilePath);
            LogManager.Info("Updated the backup database file.");
        }

        private static bool CheckDBIntegrity()
        {
            bool checkRet = true;
            List<String> tableNames = new List<string>();
            tableNames.Add("PairHistoryTable");
            tableNames.Add("DataCollectionTable");

            foreach (string tableName in tableNames)
            {
                // Check the table is exist or not
                if (!CheckTableExist(tableName))
                {
                    LogManager.Info("Table : {0} is missed.", tableName);
                    checkRet = false;
                    break;
                }
            }

            return checkRet;
        }

        /// <summary>
        /// Opens its own connection and binds the name as a parameter. It returns false when no
        /// path is set. It returns true only if sqlite_master has a row with type 'table' and
        /// exactly this name.
        /// </summary>
        private static bool CheckTableExist(string tableName)
        {
            bool checkRet = false;
            using (SQLiteConnection connect = CreateConnection())
            {
                if (connect != null)
                {
                    // Open the connection
                    connect.Open();

                    // Check the table is exist or not
                    using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM sqlite_master WHERE name = @name and type='table'", connect))
                    {
                        cmd.Parameters.Add(new SQLiteParameter("@name", tableName));
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                checkRet = true;
                            }
                        }
                    }
                }
            }
            return checkRet;
        }
    }
}
