/*
 * Tests the app's SQLite layer: the pair history, config and data collection tables, and the
 * per-file reader/writer lock SqliteLock. Each test reaches the tables through the DBManager
 * singleton and calls a table's Initialize itself before using it. Some tests also run raw SQL on
 * database.FilePath and expect the tables to see the result. xUnit builds a new class instance for
 * every test, so each fact gets its own TestDatabase, which is disposed when the test ends.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Model.DataCollection;
using RealPresenceContent.Model.PairHistory;
using RealPresenceContent.ServiceEngine;
using Xunit;

namespace FenraNex.Tests
{
    // The database is static (SQLiteDBProvider) and DBManager a singleton: these tests share one class so they never run at once.
    [Collection("Database")]
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// Milliseconds allowed for a wait that must succeed. Waits expected to time out use 300
        /// ms, so a passing test spends only those.
        /// </summary>
        private const int WAIT = 10000;

        private readonly TestDatabase database = new TestDatabase();

        public void Dispose()
        {
            database.Dispose();
        }

        [Fact]
        public void PairHistory_AddsNewDevicesAndUpdatesAKnownIp_ListedNewestFirst()
        {
            ((SQLitePairHistoryTable)DBManager.Instance.PairHistoryTable).Initialize();
            IPairHistoryTable table = DBManager.Instance.PairHistoryTable;
            // A fixed time, so that LastPairTime can be compared exactly.
            DateTime t0 = new DateTime(2024, 5, 1, 9, 0, 0);

            table.UpdatePairInfo(new PairHistoryInfo("Room A", "Pano A", "127.0.0.11", t0));
            table.UpdatePairInfo(new PairHistoryInfo("Room B", "Pano B", "127.0.0.12", t0.AddHours(1)));
            // Same IP as the first pairing but two hours later. It must replace Room A's row
            // rather than add one, leaving two entries: .11 (t0+2h) ahead of .12 (t0+1h).
            table.UpdatePairInfo(new PairHistoryInfo("Room A2", "Pano A2", "127.0.0.11", t0.AddHours(2)));

            List<PairHistoryInfo> list = table.GetRecentPairList();
            Assert.Equal(new[] { "127.0.0.11", "127.0.0.12" }, list.Select(p => p.DeviceIp));
            Assert.Equal("Room A2", list[0].RoomName);
            Assert.Equal("Pano A2", list[0].DeviceName);
            Assert.Equal(t0.AddHours(2), list[0].LastPairTime);

            // A first pairing while another thread writes the database waits for that write, then is stored.
            SQLiteDBProvider.Lock.AcquireWriteLock();
            // Runs on another thread, because this thread holds the write lock and the update must
            // block until it is released.
            Task firstPairing = Task.Run(() => table.UpdatePairInfo(new PairHistoryInfo("Room C", "Pano C", "127.0.0.13", t0.AddHours(3))));
            // Wait returning false after 300 ms shows the update is still blocked on the held
            // write lock.
            Assert.False(firstPairing.Wait(300));
            SQLiteDBProvider.Lock.ReleaseWriteLock();
            // Once the lock is released, the blocked update has to finish.
            Assert.True(firstPairing.Wait(WAIT));
            // Its time, t0+3h, is the newest, so it heads the list.
            Assert.Equal("127.0.0.13", table.GetRecentPairList()[0].DeviceIp);
        }

        [Fact]
        public void SqliteLock_ReadersShareADatabase_AWriterWaitsForTheOthers_AndTwoDatabasesNeverMeet()
        {
            // Two locks on two distinct paths. The test shows that readers of one path share it,
            // and that a lock held on one path never blocks the other.
            SqliteLock db = new SqliteLock(database.FilePath + ".one");
            SqliteLock other = new SqliteLock(database.FilePath + ".two");
            // This thread holds this read lock until the writer part below.
            db.AcquireReadLock();
            // Another thread reads the same database, then writes the other one.
            Assert.True(Task.Run(() =>
            {
                // A second reader gets in while this thread's read lock is held. The write to the
                // other path must also succeed, or Wait(WAIT) fails.
                db.AcquireReadLock();
                db.ReleaseReadLock();
                other.AcquireWriteLock();
                other.ReleaseWriteLock();
            }).Wait(WAIT));
            other.AcquireReadLock();
            other.ReleaseReadLock();

            // written tells this thread the writer holds db's write lock. done keeps it holding
            // that lock while this thread reads the other path.
            ManualResetEventSlim written = new ManualResetEventSlim();
            ManualResetEventSlim done = new ManualResetEventSlim();
            Task writer = Task.Run(() =>
            {
                db.AcquireWriteLock();
                written.Set();
                done.Wait();
                db.ReleaseWriteLock();
            });
            // The writer must still be waiting, since this thread's read lock is held.
            Assert.False(written.Wait(300));
            // Releasing the only reader lets the writer in.
            db.ReleaseReadLock();
            Assert.True(written.Wait(WAIT));
            // While that thread writes the one database, this one reads the other.
            other.AcquireReadLock();
            // This read succeeds while db's write lock is held, so the two paths are independent.
            other.ReleaseReadLock();
            // Lets the writer release its lock. Waiting for the task then ensures no lock outlives
            // the test.
            done.Set();
            Assert.True(writer.Wait(WAIT));
        }

        [Fact]
        public void PairHistory_DeleteRemovesOnlyThatIp_AndAnUnknownIpIsIgnored()
        {
            ((SQLitePairHistoryTable)DBManager.Instance.PairHistoryTable).Initialize();
            IPairHistoryTable table = DBManager.Instance.PairHistoryTable;
            table.UpdatePairInfo(new PairHistoryInfo("Room A", "Pano A", "127.0.0.11", DateTime.Now));
            table.UpdatePairInfo(new PairHistoryInfo("Room B", "Pano B", "127.0.0.12", DateTime.Now));

            // Only DeviceIp is used to pick the row, so the names can be empty.
            table.DeletePairInfo(new PairHistoryInfo("", "", "127.0.0.11", DateTime.Now));
            // An IP with no row: nothing is removed and no exception is thrown.
            table.DeletePairInfo(new PairHistoryInfo("", "", "127.0.0.99", DateTime.Now));

            Assert.Equal(new[] { "127.0.0.12" }, table.GetRecentPairList().Select(p => p.DeviceIp));
            // The table must still take writes after a delete (the write lock is released).
            table.UpdatePairInfo(new PairHistoryInfo("Room C", "Pano C", "127.0.0.13", DateTime.Now));
            // Two rows: .12, which survived the delete, and the newly added .13.
            Assert.Equal(2, table.GetRecentPairList().Count);
        }

        [Fact]
        public void Config_InitializeOnAnEarlierDatabaseKeepsItsValues_AndAValueSetIsReadBack()
        {
            // A database from an earlier run, whose download folder was set then.
            database.CreateConfigTable("/home/user/Downloads");
            SQLiteConfigTable table = (SQLiteConfigTable)DBManager.Instance.ConfigTable;

            // Initialize on an existing table must return true both times. The second call must
            // neither fail nor reset the stored values.
            Assert.True(table.Initialize());
            Assert.True(table.Initialize());

            // The value stored by the earlier run survives Initialize.
            Assert.Equal("/home/user/Downloads", ConfigManager.Instance.GetConfig(ConfigType.PPA_SETTING_DOWNLOAD_LOCATION));
            // After Initialize there is exactly one key per ConfigType name. Both sides are sorted
            // because the key order isn't asserted.
            Assert.Equal(Enum.GetNames(typeof(ConfigType)).OrderBy(n => n), table.GetConfig().Keys.OrderBy(n => n));
            // A path containing a space must round-trip unchanged.
            ConfigManager.Instance.SetConfig(ConfigType.PPA_SETTING_DOWNLOAD_LOCATION, "/tmp/shared files");
            Assert.Equal("/tmp/shared files", ConfigManager.Instance.GetConfig(ConfigType.PPA_SETTING_DOWNLOAD_LOCATION));
        }

        [Fact]
        public void DataCollection_CountsOneRowPerAction_KeepsOtherRows_AndDeletesAll()
        {
            SQLiteDataCollectionTable table = (SQLiteDataCollectionTable)DBManager.Instance.DataCollectionTable;
            table.Initialize();

            // Each COUNT update adds to a single row per action, stored as a string: pairManual
            // twice gives "2", shareCloud once gives "1".
            table.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairManual);
            table.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairManual);
            table.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.shareCloud);
            // A DURATION row is inserted rather than counted, so it is absent from the counts.
            table.InsertDataCollectionInfo(DataCollectionType.DURATION, DataCollectionAction.shareDuration, "1500");

            Dictionary<string, string> counts = table.GetDataCollectionCountInfo().ToDictionary(i => i.Action, i => i.Value);
            Assert.Equal(new Dictionary<string, string> { { "pairManual", "2" }, { "shareCloud", "1" } }, counts);
            // The predicate overload asserts that exactly one DURATION row exists and returns it.
            DataCollectionInfo duration = Assert.Single(table.GetAllOfDataCollectionInfo(), i => i.Type == "DURATION");
            Assert.Equal("shareDuration", duration.Action);
            Assert.Equal("1500", duration.Value);

            table.DeleteAllDataCollectionInfo();
            Assert.Empty(table.GetAllOfDataCollectionInfo());
        }

        [Fact]
        public void DataCollection_ACountRowPastAThousandRows_TheNextInsertStillClearsTheTable()
        {
            SQLiteDataCollectionTable table = (SQLiteDataCollectionTable)DBManager.Instance.DataCollectionTable;
            table.Initialize();
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + database.FilePath))
            {
                connection.Open();
                // The recursive CTE yields i = 1..1000, so one statement inserts 1000 DURATION
                // rows with timestamp 0.
                using (SQLiteCommand command = new SQLiteCommand("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 1000) " +
                    "INSERT INTO DataCollectionTable (type, action, value, timestamp) SELECT 'DURATION', 'shareDuration', '1500', 0 FROM n", connection))
                {
                    command.ExecuteNonQuery();
                }
            }

            // The first count of an action adds its row: 1001 rows.
            table.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairManual);
            // With 1001 rows present, this insert is expected to clear the table, including the
            // count row, and then store only itself.
            table.InsertDataCollectionInfo(DataCollectionType.DURATION, DataCollectionAction.shareDuration, "2500");

            // Exactly one row is left, and it holds the value just inserted.
            Assert.Equal("2500", Assert.Single(table.GetAllOfDataCollectionInfo()).Value);
        }

        [Fact]
        public void Config_UpdateConfig_ReturnsTheRowsItUpdated()
        {
            database.CreateConfigTable("/home/user/Downloads");
            SQLiteConfigTable table = (SQLiteConfigTable)DBManager.Instance.ConfigTable;

            // Returns the number of rows updated: 1 for the existing key, 0 for an unknown key,
            // which is not inserted.
            Assert.Equal(1, table.UpdateConfig("PPA_SETTING_DOWNLOAD_LOCATION", "/tmp/shared files"));
            Assert.Equal(0, table.UpdateConfig("NoSuchSetting", "value"));
        }

        [Fact]
        public void Config_InsertConfig_ReturnsTheRowItInserted()
        {
            database.CreateConfigTable("/home/user/Downloads");
            SQLiteConfigTable table = (SQLiteConfigTable)DBManager.Instance.ConfigTable;

            // A key not yet present gives one inserted row.
            Assert.Equal(1, table.InsertConfig("NewSetting", "value"));
        }

        [Fact]
        public void BackupOrRestoreDb_RestoringADatabaseThatLacksATable_LeavesNoHandleOnTheFile()
        {
            // The tables as the start-up opens them (DBManager.Initialize), on a database from an earlier run.
            database.CreateConfigTable("/home/user/Downloads");
            ((SQLitePairHistoryTable)DBManager.Instance.PairHistoryTable).Initialize();
            ((SQLiteDataCollectionTable)DBManager.Instance.DataCollectionTable).Initialize();
            ((SQLiteConfigTable)DBManager.Instance.ConfigTable).Initialize();
            // Copied with all three tables present, before one is dropped from the live file
            // below.
            File.Copy(database.FilePath, database.FilePath + ".bak");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source = " + database.FilePath))
            {
                connection.Open();
                // Leaves the live database lacking a table that the start-up expects.
                using (SQLiteCommand command = new SQLiteCommand("DROP TABLE DataCollectionTable", connection))
                {
                    command.ExecuteNonQuery();
                }
            }

            SQLiteDBProvider.BackupOrRestoreDb();

            // Windows can't delete or replace a file that is still open; here the process's open files show it.
            Assert.DoesNotContain(Directory.GetFiles("/proc/self/fd"), fd => (new FileInfo(fd).LinkTarget ?? string.Empty).StartsWith(database.FilePath));
        }
    }
}
