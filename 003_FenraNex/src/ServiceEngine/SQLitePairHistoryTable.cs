/*
 * Stores the pairing history in one SQLite table, keyed in practice by device IP. SQL text is
 * built once per instance from the column-name constants in PairHistoryTableColumnName, so the
 * schema, parameters and reader lookups always use the same names. Every public method takes
 * SQLiteDBProvider's shared lock (read for listing, write for changes) and opens a fresh
 * connection for each statement. The private helpers take no lock and rely on the public caller
 * holding the write lock. Times are stored as DateTime ticks in an integer column.
 */
using RealPresenceContent.Model.PairHistory;
using RealPresenceContent.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace RealPresenceContent.ServiceEngine
{
    /// <summary>
    /// SQLite table class defines table operations for the pairing history table.
    /// </summary>
    public class SQLitePairHistoryTable : IPairHistoryTable
    {
        /// <summary>
        /// ID INTEGER PRIMARY KEY is SQLite's row id, so inserts that omit it get a new id
        /// assigned. IF NOT EXISTS never changes an existing table, so renamed columns would not be
        /// applied to an existing database.
        /// </summary>
        private string m_strCreatePairHistoryTableCommand = String.Format(
            @"CREATE TABLE IF NOT EXISTS {0} (
                {1} INTEGER PRIMARY KEY,
                {2} TEXT, 
                {3} TEXT, 
                {4} TEXT NOT NULL, 
                {5} INTEGER) ",
            PairHistoryTableColumnName.TABLE_NAME,
            PairHistoryTableColumnName.ID,
            PairHistoryTableColumnName.ROOM_NAME,
            PairHistoryTableColumnName.DEVICE_NAME,
            PairHistoryTableColumnName.DEVICE_IP,
            PairHistoryTableColumnName.LAST_PAIR_TIME);

        /// <summary>
        /// Newest pairing first, because LastPairTime holds ticks that grow with time.
        /// </summary>
        private string m_strQueryPairInfoCommand = String.Format("SELECT * FROM {0} ORDER BY {1} DESC", 
            PairHistoryTableColumnName.TABLE_NAME,
            PairHistoryTableColumnName.LAST_PAIR_TIME);

        /// <summary>
        /// ID is left out, so SQLite assigns it.
        /// </summary>
        private string m_strInsertPairInfoCommand = String.Format(
            @"INSERT INTO {0} (
                {1}, {2}, {3}, {4}
                ) VALUES (
                @{1}, @{2}, @{3}, @{4})",
            PairHistoryTableColumnName.TABLE_NAME,
            PairHistoryTableColumnName.ROOM_NAME,
            PairHistoryTableColumnName.DEVICE_NAME,
            PairHistoryTableColumnName.DEVICE_IP,
            PairHistoryTableColumnName.LAST_PAIR_TIME
            );

        /// <summary>
        /// Matches on DeviceIP only; room and device names take no part in identifying a row.
        /// </summary>
        private string m_strQuerySpecificPairCommand = string.Format("SELECT * FROM {0} WHERE {1} = @{1}",
             PairHistoryTableColumnName.TABLE_NAME,
             PairHistoryTableColumnName.DEVICE_IP
            );

        /// <summary>
        /// Rewrites all four data columns of the row with this ID; DeviceIP is written back with
        /// the value it was matched on.
        /// </summary>
        private string m_strUpdatePairInfoCommand = String.Format(
            @"UPDATE {0} SET 
                                            {1}=@{1}, 
                                            {2}=@{2}, 
                                            {3}=@{3},
                                            {4}=@{4}
                                            WHERE {5}=@{5}",
            PairHistoryTableColumnName.TABLE_NAME,
            PairHistoryTableColumnName.ROOM_NAME,
            PairHistoryTableColumnName.DEVICE_NAME,
            PairHistoryTableColumnName.DEVICE_IP,
            PairHistoryTableColumnName.LAST_PAIR_TIME,
            PairHistoryTableColumnName.ID
            );

        private string m_strDeletePairInfoCommand = String.Format(
            @"DELETE FROM {0} WHERE {1} = @{1}",
            PairHistoryTableColumnName.TABLE_NAME,
            PairHistoryTableColumnName.ID
            );

        /// <summary>
        /// Initialize database, create table
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            // Returns true on success; any SQLite exception propagates after the lock is released
            // in finally.
            try
            {
                SQLiteDBProvider.Lock.AcquireWriteLock();
                using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
                {
                    connection.Open();
                    SQLiteCommand command = connection.CreateCommand();
                    command.CommandText = m_strCreatePairHistoryTableCommand;
                    command.ExecuteNonQuery();
                    command.Dispose();

                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseWriteLock();
            }

            return true;
        }

        /// <summary>
        /// Get the recent pair ip list
        /// </summary>
        /// <returns></returns>
        public List<PairHistoryInfo> GetRecentPairList()
        {
            List<PairHistoryInfo> list = new List<PairHistoryInfo>();

            try
            {
                // The read lock lets listings run together while excluding writers.
                SQLiteDBProvider.Lock.AcquireReadLock();

                using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
                {
                    connection.Open();
                    SQLiteCommand command = connection.CreateCommand();
                    command.CommandText = m_strQueryPairInfoCommand;
                    SQLiteDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        string roomName = reader.GetString(reader.GetOrdinal(PairHistoryTableColumnName.ROOM_NAME));
                        string deviceName = reader.GetString(reader.GetOrdinal(PairHistoryTableColumnName.DEVICE_NAME));
                        string deviceIp = reader.GetString(reader.GetOrdinal(PairHistoryTableColumnName.DEVICE_IP));
                        // Ticks are 100-nanosecond units, so 10,000,000 stored is one second past
                        // DateTime.MinValue. The rebuilt DateTime has Kind Unspecified.
                        DateTime lastPairTime = new DateTime(reader.GetInt64(reader.GetOrdinal(PairHistoryTableColumnName.LAST_PAIR_TIME)));

                        PairHistoryInfo info = new PairHistoryInfo(roomName, deviceName, deviceIp, lastPairTime);
                        list.Add(info);
                    }
                    reader.Close();
                    connection.Close();
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseReadLock();
            }

            return list;           
        }

        /// <summary>
        /// Update pair info, add new pair info if doesn't exist
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int UpdatePairInfo(PairHistoryInfo info)
        {
            // Insert-or-update keyed by DeviceIP. The lookup and the write run under one write
            // lock, so two callers cannot both see "missing" and insert the same IP. Returns 0 in
            // both branches.
            try
            {
                SQLiteDBProvider.Lock.AcquireWriteLock();
                int pairID = GetPairIDWithPairInfo(info);
                if (pairID == -1) //not exist
                {
                    // AddPairInfo returns the new row id, but this method still returns 0.
                    AddPairInfo(info);
                    return 0;
                }
                else  //update
                {
                    using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
                    {
                        connection.Open();
                        SQLiteCommand command = connection.CreateCommand();
                        command.CommandText = m_strUpdatePairInfoCommand;
                        command.Parameters.Add(new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.ROOM_NAME), info.RoomName));
                        command.Parameters.Add(new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.DEVICE_NAME), info.DeviceName));
                        command.Parameters.Add(new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.DEVICE_IP), info.DeviceIp));

                        SQLiteParameter timeParam = new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.LAST_PAIR_TIME), DbType.Int64);
                        // Stores ticks rather than text so that ORDER BY sorts by time.
                        timeParam.Value = info.LastPairTime.Ticks;
                        command.Parameters.Add(timeParam);

                        // The int id is bound with DbType.UInt32; ids found by the lookup are
                        // never negative because -1 took the insert branch.
                        SQLiteParameter idParam = new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.ID), DbType.UInt32);                        
                        idParam.Value = pairID;
                        command.Parameters.Add(idParam);

                        int nUpdateRows = command.ExecuteNonQuery();

                        connection.Close();
                        LogManager.Debug("PairHistoryTable update {0} rows", nUpdateRows);
                        return 0;
                    }
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseWriteLock();
            }
        }

        /// <summary>
        /// Delete the ip pass by param
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public void DeletePairInfo(PairHistoryInfo info)
        {
            // Deletes the row found by the IP lookup. An IP with no row returns without touching
            // the database, and the lock is still released in finally.
            try
            {
                SQLiteDBProvider.Lock.AcquireWriteLock();
                int pairID = GetPairIDWithPairInfo(info);
                if (pairID != -1)
                {
                    using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
                    {
                        connection.Open();
                        SQLiteCommand command = connection.CreateCommand();
                        command.CommandText = m_strDeletePairInfoCommand;
                        command.Parameters.Add(new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.ID), pairID));
                        command.ExecuteNonQuery();
                        connection.Close();                       
                    }
                }
                else
                {
                    return;
                }
            }
            finally
            {
                SQLiteDBProvider.Lock.ReleaseWriteLock();
            }
        }


        /// <summary>
        /// Caller must hold the write lock. After inserting, it looks the IP up again to return the
        /// id SQLite assigned.
        /// </summary>
        private int AddPairInfo(PairHistoryInfo info)
        {
            using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = m_strInsertPairInfoCommand;
                command.Parameters.Add(new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.ROOM_NAME), info.RoomName));
                command.Parameters.Add(new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.DEVICE_NAME), info.DeviceName));
                command.Parameters.Add(new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.DEVICE_IP), info.DeviceIp));

                SQLiteParameter timeParam = new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.LAST_PAIR_TIME), DbType.Int64);
                timeParam.Value = info.LastPairTime.Ticks;
                command.Parameters.Add(timeParam);

                int nInsertRows = command.ExecuteNonQuery();
                connection.Close();
                LogManager.Debug("PairHistoryTable inserted {0} rows", nInsertRows);
            }

            return GetPairIDWithPairInfo(info);
        }

        /// <summary>
        /// Returns -1 when no row has this IP. If several rows share it, the loop keeps the id of
        /// the last row read.
        /// </summary>
        private int GetPairIDWithPairInfo(PairHistoryInfo info)
        {
            int id = -1;

            using (SQLiteConnection connection = SQLiteDBProvider.CreateConnection())
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = m_strQuerySpecificPairCommand;
                command.Parameters.Add(new SQLiteParameter(String.Format("@{0}", PairHistoryTableColumnName.DEVICE_IP), info.DeviceIp));
                SQLiteDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    id = reader.GetInt32(reader.GetOrdinal(PairHistoryTableColumnName.ID));
                }
                reader.Close();
                connection.Close();
            }
            return id;
        }


        // Define the column name string to appear multiple times in this class
        private class PairHistoryTableColumnName
        {
            /// <summary>
            /// Shared by the SQL text and the reader lookups, so renaming a value here changes
            /// both.
            /// </summary>
            public static readonly string TABLE_NAME = "PairHistoryTable";
            public static readonly string ID = "ID";
            public static readonly string ROOM_NAME = "RoomName";
            public static readonly string DEVICE_NAME = "DeviceName";
            public static readonly string DEVICE_IP = "DeviceIP";
            public static readonly string LAST_PAIR_TIME = "LastPairTime";
        }
    }
}
