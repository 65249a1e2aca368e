/*
 * Stores usage records in DataCollectionTable of the shared SQLite database, taking the path and
 * the lock from SQLiteDBProvider. Each method opens its own connection. It wraps its work in the
 * provider's write lock (create, insert, update, delete) or read lock (queries), and releases the
 * lock in a finally block even when SQLite throws. UpdateDataCollectionCountInfo keeps one counter
 * row per action. InsertDataCollectionInfo appends one row per event and clears the table once it
 * holds 1000 rows. Timestamps are stored as DateTime ticks, and the readers turn them back into
 * DateTime values.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Text;
using RealPresenceContent.Model.DataCollection;
using RealPresenceContent.Utilities;
using System.Data;

namespace RealPresenceContent.ServiceEngine
{
    /// <summary>
    /// Every SQL string below is built with string.Format from DataCollectionTableColumnName, so
    /// renaming a column there changes all statements together. ID is an INTEGER PRIMARY KEY, so
    /// SQLite assigns it because no insert here lists ID.
    /// </summary>
    public class SQLiteDataCollectionTable : IDataCollectionTable
    {
        /// <summary>
        /// the SQL string for creating table: DataCollectionTable
        /// </summary>
        private string m_strCreateDataCollectionTableCommand = string.Format(
            @"CREATE TABLE IF NOT EXISTS {0} (
                {1} INTEGER PRIMARY KEY,
                {2} TEXT, 
                {3} TEXT NOT NULL, 
                {4} TEXT, 
                {5} INTEGER) ",
                    DataCollectionTableColumnName.TABLE_NAME,
                    DataCollectionTableColumnName.ID,
                    DataCollectionTableColumnName.TYPE,
                    DataCollectionTableColumnName.ACTION,
                    DataCollectionTableColumnName.VALUE,
                    DataCollectionTableColumnName.TIMESTAMP);

        /// <summary>
        /// Database table column name
        /// </summary>
        private class DataCollectionTableColumnName
        {
            public const string TABLE_NAME = "DataCollectionTable";
            public const string ID = "ID";
            public const string TYPE = "type";
            public const string ACTION = "action";
            public const string VALUE = "value";
            public const string TIMESTAMP = "timestamp";
        }

        /// <summary>
        /// SQL string: query all the table data
        /// </summary>
        private string m_strQueryDataCollectionInfoCommand = string.Format(@"SELECT * FROM {0}",
                    DataCollectionTableColumnName.TABLE_NAME);

        /// <summary>
        /// SQL string: insert into one row to table
        /// </summary>
        private string m_strInsertDataCollectionInfoCommand = string.Format(
                @"INSERT INTO {0} (
                {1}, {2}, {3}, {4}
                ) VALUES (
                @{1}, @{2}, @{3}, @{4})",
                DataCollectionTableColumnName.TABLE_NAME,
                DataCollectionTableColumnName.TYPE,
                DataCollectionTableColumnName.ACTION,
                DataCollectionTableColumnName.VALUE,
                DataCollectionTableColumnName.TIMESTAMP);

        /// <summary>
        /// SQL string: query specified rows to table
        /// </summary>
        private string m_strQueryDataCollectionCountInfoCommand = string.Format(
                @"SELECT * FROM {0} WHERE {1} = @{1}",
                DataCollectionTableColumnName.TABLE_NAME,
                DataCollectionTableColumnName.TYPE);

        /// <summary>
        /// SQL string: query all of the rows in the table
        /// </summary>
        private string m_strQueryDataCollectionCountCommand = string.Format(
            @"SELECT COUNT(*) FROM {0}",
            DataCollectionTableColumnName.TABLE_NAME);

        /// <summary>
        /// SQL string: query the action is existed in the table
        /// </summary>
        private string m_strQueryDataCollectionInfoExistCommand = string.Format(
            @"SELECT COUNT(1) FROM {0} WHERE {1} = @{1}",
            DataCollectionTableColumnName.TABLE_NAME,
            DataCollectionTableColumnName.ACTION);

        /// <summary>
        /// Adds one to value in place and restamps the time for every row with the given action.
        /// value is a TEXT column, so the sum is stored back as text: a row holding '1' becomes
        /// '2'.
        /// </summary>
        private string m_strUpdateDataCollectionCountCommand = string.Format(
                @"UPDATE {0} SET 
                                            {1}={1} + 1,
                                            {2}=@{2}
                                            WHERE {3}=@{3}",
                DataCollectionTableColumnName.TABLE_NAME,
                DataCollectionTableColumnName.VALUE,
                DataCollectionTableColumnName.TIMESTAMP,
                DataCollectionTableColumnName.ACTION);

        /// <summary>
        /// SQL String: delete specified row to table
        /// </summary>
        private string m_strDeleteDataCollectionInfoCommand = string.Format(
                @"DELETE FROM {0} WHERE {1} = @{1}",
                DataCollectionTableColumnName.TABLE_NAME,
                DataCollectionTableColumnName.ID);

        /// <summary>
        /// SQL String: delete all the data in the table
        /// </summary>
        private string m_strDeleteAllDataCollectionInfoCommand = string.Format(
                @"DELETE FROM {0}",
                DataCollectionTableColumnName.TABLE_NAME);

        /// <summary>
        /// Init the table
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            // CREATE TABLE IF NOT EXISTS turns repeated calls into no-ops. The method returns true
            // whenever it returns at all, and any SQLite error propagates after the lock is
            // released.
            try
            {
                // Acquired inside the try block. ReleaseWriteLock changes nothing for a thread
                // that has no entry.
                SQLiteDBProvider.Lock.AcquireWriteLock();
                using (SQLiteConnection conn = SQLiteDBProvider.CreateConnection())
                {
                    conn.Open();
                    SQLiteCommand cmd = conn.CreateCommand();

                    cmd.CommandText = m_strCreateDataCollectionTableCommand;

                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseWriteLock();
            }

            return true;
        }

        /// <summary>
        /// Update the count 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="action"></param>
        public void UpdateDataCollectionCountInfo(DataCollectionType type, DataCollectionAction action)
        {

            // The existence check and the insert or update both run while the write lock is held.
            // Another thread using this lock therefore cannot add the same action in between.
            // Example: the first call for an action inserts value 1, and each later call raises it
            // by one and refreshes the timestamp.
            try
            {
                SQLiteDBProvider.Lock.AcquireWriteLock();
                using (SQLiteConnection conn = SQLiteDBProvider.CreateConnection())
                {
                    conn.Open();
                    SQLiteCommand cmd = conn.CreateCommand();
                    cmd.CommandText = m_strQueryDataCollectionInfoExistCommand;
                    // Rows are matched by the action's enum name only. type plays no part in the
                    // match, so the same action under another type updates the existing row.
                    cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.ACTION), action.ToString()));

                    int count = Convert.ToInt32(cmd.ExecuteScalar());
                    var timeParam = new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.TIMESTAMP), DbType.Int64);
                    // Local-time ticks. The readers rebuild them with new DateTime(ticks), which
                    // gives the same instant with Kind Unspecified.
                    timeParam.Value = DateTime.Now.Ticks;

                    if (0 == count)
                    {
                        cmd = conn.CreateCommand();
                        cmd.CommandText = m_strInsertDataCollectionInfoCommand;
                        cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.TYPE), type.ToString()));
                        cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.ACTION), action.ToString()));
                        // The integer 1 goes into the TEXT value column and is stored as '1'. The
                        // readers fetch it later with GetString.
                        cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.VALUE), 1));
                        cmd.Parameters.Add(timeParam);
                    }
                    else
                    {
                        cmd = conn.CreateCommand();
                        cmd.CommandText = m_strUpdateDataCollectionCountCommand;
                        cmd.Parameters.Add(timeParam);
                        // Every row with a matching action is updated. If InsertDataCollectionInfo
                        // has stored rows with the same action, the logged res can exceed 1.
                        cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.ACTION), action.ToString()));
                    }

                    int res = cmd.ExecuteNonQuery();
                    conn.Close();

                    LogManager.Debug("DataCollectionTable inserted or update {0} rows", res);
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseWriteLock();
            }
        }

        /// <summary>
        /// Insert a row to table
        /// </summary>
        /// <param name="type"></param>
        /// <param name="action"></param>
        /// <param name="value"></param>
        public void InsertDataCollectionInfo(DataCollectionType type, DataCollectionAction action, string value)
        {
            // check the count
            int count = GetDataCollectionInfoCount();
            // A negative count is treated as a database error: it is logged and nothing is
            // inserted.
            if (count >= 0)
            {
                // The table is capped by clearing it, not by trimming old rows. With 999 rows, the
                // insert makes 1000. With 1000 rows, the next call deletes them all, counter rows
                // from UpdateDataCollectionCountInfo included, and leaves only the new row.
                if (count >= 1000)
                {  // delete all the rows
                    // Takes and releases its own write lock before the insert below takes the lock
                    // again. The count, the clear and the insert are three separate lock holds.
                    DeleteAllDataCollectionInfo();
                }
     
                try
                {
                    SQLiteDBProvider.Lock.AcquireWriteLock();
                    // insert to table
                    using (SQLiteConnection conn = SQLiteDBProvider.CreateConnection())
                    {
                        conn.Open();
                        SQLiteCommand cmd = conn.CreateCommand();

                        cmd.CommandText = m_strInsertDataCollectionInfoCommand;
                        cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.TYPE), type.ToString()));
                        cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.ACTION), action.ToString()));
                        cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.VALUE), value));

                        var timeStampParam = new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.TIMESTAMP), DbType.Int64);
                        // Stored as ticks, like in UpdateDataCollectionCountInfo, so both writers
                        // use the timestamp format the readers expect.
                        timeStampParam.Value = DateTime.Now.Ticks;
                        cmd.Parameters.Add(timeStampParam);

                        int res = cmd.ExecuteNonQuery();
                        conn.Close();

                        LogManager.Debug("DataCollectionTable inserted {0} rows", res);
                    }
                }
                finally
                {
                    SQLiteDBProvider.Lock.ReleaseWriteLock();
                }
            }
            else
            {
                LogManager.Error("Got the Data collection count -1, it should be some error in DB");
            }
        }

        /// <summary>
        /// Get the count
        /// </summary>
        private int GetDataCollectionInfoCount()
        {
            // Starts at -1, which InsertDataCollectionInfo reads as failure. A completed COUNT(*)
            // replaces it with 0 or more.
            int count = -1;

            try
            {
                // A read lock is enough here: other threads may read at the same time, while
                // writers on other threads wait until it is released.
                SQLiteDBProvider.Lock.AcquireReadLock();

                using (SQLiteConnection conn = SQLiteDBProvider.CreateConnection())
                {
                    conn.Open();
                    DbCommand cmd = conn.CreateCommand();
                    cmd.CommandText = m_strQueryDataCollectionCountCommand;

                    count = Convert.ToInt32(cmd.ExecuteScalar());
                    conn.Close();
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseReadLock();
            }

            return count;
        }

        /// <summary>
        /// Get all of the rows in the table
        /// </summary>
        /// <returns> 
        /// DataCollectionInfo list, if there's no data, it will return a List with 0 count.
        /// </returns>
        public List<DataCollectionInfo> GetAllOfDataCollectionInfo()
        {
            List<DataCollectionInfo> lData = new List<DataCollectionInfo>();

            try
            {
                SQLiteDBProvider.Lock.AcquireReadLock();

                using (SQLiteConnection conn = SQLiteDBProvider.CreateConnection())
                {
                    conn.Open();
                    SQLiteCommand cmd = conn.CreateCommand();
                    cmd.CommandText = m_strQueryDataCollectionInfoCommand;
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    // Columns are found by name through GetOrdinal, so the column order of SELECT
                    // * does not matter. GetString and GetInt64 expect type, value and timestamp
                    // to hold text, text and an integer, the way both insert paths store them.
                    while (reader.Read())
                    {
                        string type = reader.GetString(reader.GetOrdinal(DataCollectionTableColumnName.TYPE));
                        string action = reader.GetString(reader.GetOrdinal(DataCollectionTableColumnName.ACTION));
                        string value = reader.GetString(reader.GetOrdinal(DataCollectionTableColumnName.VALUE));
                        // Turns the stored ticks back into a DateTime; a value written from
                        // DateTime.Now.Ticks returns the same instant.
                        DateTime timestamp = new DateTime(reader.GetInt64(reader.GetOrdinal(DataCollectionTableColumnName.TIMESTAMP)));
                        DataCollectionInfo info = new DataCollectionInfo(type, action, value, timestamp);

                        lData.Add(info);
                    }

                    reader.Close();
                    conn.Close();
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseReadLock();
            }

            return lData;
        }

        /// get the specified rows with using specified conditions;
        /// in this case, we only consider the COUNT type

        /// <summary>
        /// Get the rows in the table which type is Count
        /// </summary>
        /// <returns></returns>
        public List<DataCollectionInfo> GetDataCollectionCountInfo()
        {
            // Returns only rows whose type equals the name of DataCollectionType.COUNT. It fills
            // type from that constant instead of reading the column.
            List<DataCollectionInfo> lData = new List<DataCollectionInfo>();
            try
            {
                SQLiteDBProvider.Lock.AcquireReadLock();
                using (SQLiteConnection conn = SQLiteDBProvider.CreateConnection())
                {
                    conn.Open();
                    SQLiteCommand cmd = conn.CreateCommand();
                    cmd.CommandText = m_strQueryDataCollectionCountInfoCommand;
                    cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.TYPE), DataCollectionType.COUNT.ToString()));

                    SQLiteDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        string action = reader.GetString(reader.GetOrdinal(DataCollectionTableColumnName.ACTION));
                        string value = reader.GetString(reader.GetOrdinal(DataCollectionTableColumnName.VALUE));
                        DateTime timestamp = new DateTime(reader.GetInt64(reader.GetOrdinal(DataCollectionTableColumnName.TIMESTAMP)));
                        DataCollectionInfo info = new DataCollectionInfo(DataCollectionType.COUNT.ToString(), action, value, timestamp);

                        lData.Add(info);

                    }

                    reader.Close();
                    conn.Close();
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseReadLock();
            }

            return lData;
        }

        /// <summary>
        /// Check the action is existed in the table
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        private bool isDataCollectionInfoExisted(string action)
        {
            // Runs the same COUNT(1) query that UpdateDataCollectionCountInfo runs inside its
            // write lock, but under a read lock here. Returns true when at least one row has this
            // action.
            bool bResult = false;

            try
            {
                SQLiteDBProvider.Lock.AcquireReadLock();
                using (SQLiteConnection conn = SQLiteDBProvider.CreateConnection())
                {
                    conn.Open();
                    SQLiteCommand cmd = conn.CreateCommand();
                    cmd.CommandText = m_strQueryDataCollectionInfoExistCommand;
                    cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", DataCollectionTableColumnName.ACTION), action));

                    int count = Convert.ToInt32(cmd.ExecuteScalar());
                    conn.Close();

                    if (count > 0)
                    {
                        bResult = true;
                    }
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseReadLock();
            }

            return bResult;
        }

        /// <summary>
        /// Delete all of the data in the table
        /// </summary>
        public void DeleteAllDataCollectionInfo()
        {
            // Removes every row, counters included. InsertDataCollectionInfo calls it when the cap
            // is reached. As a writer, it waits until readers and writers on other threads have
            // released the same database.
            try
            {
                SQLiteDBProvider.Lock.AcquireWriteLock();
                using (SQLiteConnection conn = SQLiteDBProvider.CreateConnection())
                {
                    conn.Open();
                    DbCommand cmd = conn.CreateCommand();
                    cmd.CommandText = m_strDeleteAllDataCollectionInfoCommand;
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseWriteLock();
            }
        }
    }
}
