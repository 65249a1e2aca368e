/*
 * Stores configuration as name/value text rows in a single SQLite table, with methods to create,
 * read, insert and update rows. Each public method opens its own connection and holds the
 * provider's read or write lock while its statement runs, then releases the lock in a finally
 * block. Initialize creates the table, then adds a row with an empty value for every ConfigType
 * member that has no row yet. After that it sets the download location through ConfigManager when
 * that setting is empty. Each statement is prebuilt from the column-name constants, and values are
 * passed only as named parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using RealPresenceContent.Utilities;
using RealPresenceContent.Model.Configuration;


namespace RealPresenceContent.ServiceEngine
{
    public class SQLiteConfigTable : IConfigTable
    {
        /// <summary>
        /// Table and column names used by every SQL string in this class.
        /// </summary>
        class ConfigTableColumnName
        {
            public const string TABLE_NAME = "ConfigTable";
            public const string NAME = "Name";
            public const string VALUE = "Value";
        }

        #region "Database Command"
        // database creation command
        private string m_strCreateConfigTableCommand = string.Format
            (
                @"CREATE TABLE IF NOT EXISTS {0} (
                {1} TEXT NOT NULL, 
                {2} TEXT) ",
                ConfigTableColumnName.TABLE_NAME,
                ConfigTableColumnName.NAME,
                ConfigTableColumnName.VALUE
            );

        // query all config items
        private string m_strQueryConfigInfoCommand = string.Format(@"SELECT * FROM {0}", ConfigTableColumnName.TABLE_NAME);

        // insert config item
        private string m_strInsertConfigInfoCommand = string.Format(@"INSERT INTO {0} (
                {1}, {2}
                ) VALUES (
                @{1}, @{2})",
                ConfigTableColumnName.TABLE_NAME,
                ConfigTableColumnName.NAME,
                ConfigTableColumnName.VALUE
            );

        // query specific config item
        private string m_strQuerySpecificConfigCommand = string.Format(@"SELECT * FROM {0} WHERE {1} = @{1}", ConfigTableColumnName.TABLE_NAME, ConfigTableColumnName.NAME);

        // update config item
        private string m_strUpdateConfigInfoCommand = string.Format(@"UPDATE {0} SET 
                                            {1}=@{1}
                                            WHERE {2}=@{2}",
                                            ConfigTableColumnName.TABLE_NAME,
                                            ConfigTableColumnName.VALUE,
                                            ConfigTableColumnName.NAME);

        // delete specific config item
        private string m_strDeleteConfigInfoCommand = string.Format(@"DELETE FROM {0} WHERE {1} = @{1}", ConfigTableColumnName.TABLE_NAME, ConfigTableColumnName.NAME);
        #endregion
        #region "Interface"

        /// <summary>
        /// init sql lite database and create table if not exist
        /// </summary>
        /// <returns></returns>
        public bool Initialize() 
        {
            // create datable
            try
            {
                // The write lock is released in finally even if opening the connection or creating
                // the table throws; the exception then passes to the caller.
                SQLiteDBProvider.Lock.AcquireWriteLock();
                using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
                {
                    connection.Open();
                    SQLiteCommand command = connection.CreateCommand();
                    // Creates a required Name TEXT column and a nullable Value TEXT column.
                    // Because of IF NOT EXISTS this does nothing on later launches. There is no
                    // key or unique constraint, so the schema itself does not stop duplicate
                    // names.
                    command.CommandText = m_strCreateConfigTableCommand;
                    command.ExecuteNonQuery();
                    command.Dispose();
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseWriteLock();
            }

            // init default value
            InitializeDefaultConfig();

            return true;
        }

        /// <summary>
        /// get config items
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetConfig()
        {
            // init return collection
            Dictionary<string, string> returnConfigItems = new Dictionary<string, string>();
            try
            {
                // Reads take the read lock, while create, insert and update take the write lock.
                SQLiteDBProvider.Lock.AcquireReadLock();
                using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
                {
                    connection.Open();
                    SQLiteCommand command = connection.CreateCommand();
                    command.CommandText = m_strQueryConfigInfoCommand;

                    SQLiteDataReader reader = command.ExecuteReader();

                    // query config items
                    while (reader.Read())
                    {
                        string keyName = reader.GetString(reader.GetOrdinal(ConfigTableColumnName.NAME));
                        string strValue = reader.GetString(reader.GetOrdinal(ConfigTableColumnName.VALUE));
                        if (strValue == null)
                        {
                            strValue = string.Empty;
                        }
                        // Names must be unique, because Dictionary.Add throws on a repeated key
                        // and a second row with the same name makes the whole read fail.
                        // InitializeDefaultConfig inserts only names that have no row yet.
                        returnConfigItems.Add(keyName, strValue);
                    }
                    reader.Close();
                    command.Dispose();
                    connection.Close();
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseReadLock();
            }
            return returnConfigItems;
        }

        /// <summary>
        /// update config item
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int UpdateConfig( string keyName, string value)
        {
            // Stays 0 when no row has the given name, because the UPDATE then matches nothing; a
            // missing row is not inserted.
            int rowAffect = 0;
            try
            {
                SQLiteDBProvider.Lock.AcquireWriteLock();
                using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
                {
                    connection.Open();
                    SQLiteCommand command = connection.CreateCommand();
                    command.CommandText = m_strUpdateConfigInfoCommand;

                    // Parameters bind by name, so the order they are added in does not have to
                    // follow the SQL text.
                    command.Parameters.Add(new SQLiteParameter(string.Format("@{0}",ConfigTableColumnName.VALUE), value));
                    command.Parameters.Add(new SQLiteParameter(string.Format("@{0}",ConfigTableColumnName.NAME ), keyName));
                    // Every row with that name is updated, so the count can be more than 1 if the
                    // name appears twice.
                    rowAffect = command.ExecuteNonQuery();
                    command.Dispose();
                    connection.Close();
                    LogManager.Debug("ConfigTable update {0} rows", rowAffect);
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseWriteLock();
            }
            return rowAffect;
        }

        /// <summary>
        /// insert config item
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public int InsertConfig(string keyName, string value)
        {
            // Adds a new row every time and returns 1 on success; an existing row with the same
            // name is not replaced.
            int rowAffect = 0;
            try
            {
                SQLiteDBProvider.Lock.AcquireWriteLock();
                using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
                {
                    connection.Open();
                    SQLiteCommand command = connection.CreateCommand();
                    command.CommandText = m_strInsertConfigInfoCommand;
                    command.Parameters.Add(new SQLiteParameter(string.Format("@{0}",ConfigTableColumnName.NAME), keyName));
                    command.Parameters.Add(new SQLiteParameter(string.Format("@{0}", ConfigTableColumnName.VALUE), value));
                    rowAffect = command.ExecuteNonQuery();
                    command.Dispose();
                    connection.Close();
                    LogManager.Debug("ConfigTable update {0} rows", rowAffect);
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseWriteLock();
            }
            return rowAffect;
        }
        #endregion

        #region "Private methods"

        /// <summary>
        /// init default config in database
        /// </summary>
        private void InitializeDefaultConfig()
        {
            // init every config type with empty value first
            foreach(int configValue in Enum.GetValues(typeof(ConfigType)))
            {
                // Each enum member's name is the stored key, for example
                // PPA_SETTING_DOWNLOAD_LOCATION. The loop casts each value to int, which requires
                // ConfigType to have int as its underlying type.
                string configName = Enum.GetName(typeof(ConfigType),configValue);
                if (!IsConfigExist(configName))
                {
                    // A new key starts as an empty string, so GetConfig returns the key as present
                    // but with no value.
                    InsertConfig(configName, string.Empty);
                }
            }

            // init download path for file transfer            
            string downloadPath = ConfigManager.Instance.GetConfig(ConfigType.PPA_SETTING_DOWNLOAD_LOCATION);

            // An empty value covers both a fresh install and a value left blank by the loop above,
            // and in either case the Downloads known folder becomes the default.
            if (string.IsNullOrEmpty(downloadPath))
            {
                downloadPath = SpecialFolderExtention.GetPath(SpecialFolderExtention.KnownFolder.Downloads);
                ConfigManager.Instance.SetConfig(ConfigType.PPA_SETTING_DOWNLOAD_LOCATION, downloadPath);
            }
        }

        /// <summary>
        /// Returns true when at least one row has the name. It opens its own connection and does
        /// not take the provider lock itself.
        /// </summary>
        private bool IsConfigExist(string configName)
        {
            bool bExist = false;
            using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = m_strQuerySpecificConfigCommand;
                command.Parameters.Add(new SQLiteParameter(string.Format("@{0}", ConfigTableColumnName.NAME), configName));
                SQLiteDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    bExist = true;
                }
                reader.Close();
                command.Dispose();
                connection.Close();
            }
            return bExist;
        }
        #endregion
    }
}
