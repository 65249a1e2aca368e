using System;
using System.Linq;
using RealPresenceContent.Model;
using RealPresenceContent.Model.DataCollection;
using RealPresenceContent.Model.PairHistory;
using RealPresenceContent.ServiceEngine;
using Xunit;

namespace FenraNex.Tests
{
    // What the views keep through ModuleContext's managers: usage data and the pair history, over the SQLite file.
    // The database is static, as in DatabaseTests: both classes are in one collection, so they never run at once.
    [Collection("Database")]
    public class ModuleDataTests : IDisposable
    {
        private readonly TestDatabase database = new TestDatabase();

        public void Dispose()
        {
            database.Dispose();
        }

        [Fact]
        public void DataCollectionInfoManager_CountsEachAction_AndStoresTheTimeSinceItsStart()
        {
            ((SQLiteDataCollectionTable)DBManager.Instance.DataCollectionTable).Initialize();
            DataCollectionInfoManager manager = new DataCollectionInfoManager();

            manager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairRecent);
            manager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.pairRecent);
            // Setting the start 3 seconds back makes the stored duration, in milliseconds, at
            // least 3000. The 60000 bound leaves room for a slow run.
            manager.shareStartTime = DateTime.Now.AddSeconds(-3);
            manager.InsertDataCollectionDurationInfo(DataCollectionType.PERFORMANCE, DataCollectionAction.shareSuccessDuration, manager.shareStartTime);

            DataCollectionInfo count = Assert.Single(DBManager.Instance.DataCollectionTable.GetDataCollectionCountInfo());
            // Two counts of one action give a single row holding "2".
            Assert.Equal(("pairRecent", "2"), (count.Action, count.Value));
            DataCollectionInfo duration = Assert.Single(DBManager.Instance.DataCollectionTable.GetAllOfDataCollectionInfo(), i => i.Type == "PERFORMANCE");
            Assert.Equal("shareSuccessDuration", duration.Action);
            Assert.InRange(long.Parse(duration.Value), 3000, 60000);
        }

        [Fact]
        public void HistoryPairManager_IsTheDatabasesPairHistory_ReachedBeforeTheManagersAreCreated()
        {
            ((SQLitePairHistoryTable)DBManager.Instance.PairHistoryTable).Initialize();

            // A view records the pair through the context; the recent list is read from the database.
            ModuleContext.Instance.HistoryPairManager.UpdatePairInfo(new PairHistoryInfo("Room A", "Room A", "127.0.0.21", DateTime.Now));

            // The pair written through HistoryPairManager is the one read back from DBManager's
            // table, so both reach the same database.
            Assert.Equal(new[] { "127.0.0.21" }, DBManager.Instance.PairHistoryTable.GetRecentPairList().Select(p => p.DeviceIp));
        }
    }
}
