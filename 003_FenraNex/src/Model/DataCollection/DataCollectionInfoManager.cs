using System;
using System.Collections.Generic;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.Model.DataCollection
{
    /// <summary>
    /// Keeps the usage counts and durations in the database's DataCollectionTable.
    /// </summary>
    public class DataCollectionInfoManager
    {
        // when the timed actions started; the views set them and hand them back to InsertDataCollectionDurationInfo
        public DateTime shareStartTime;
        public DateTime localPairStartTime;
        public DateTime cloudPairStartTime;
        public DateTime signInStartTime;

        /// <summary>
        /// Counts one more of the action.
        /// </summary>
        public void UpdateDataCollectionCountInfo(DataCollectionType type, DataCollectionAction action)
        {
            DBManager.Instance.DataCollectionTable.UpdateDataCollectionCountInfo(type, action);
        }

        /// <summary>
        /// Stores the time from startTime until now, in milliseconds.
        /// </summary>
        public void InsertDataCollectionDurationInfo(DataCollectionType type, DataCollectionAction action, DateTime startTime)
        {
            // Local wall-clock time, and the cast truncates toward zero. For example, a start at
            // 10:00:00.000 and now 10:00:02.5007 gives 2500. A start field that was never set
            // gives a huge value.
            long duration = (long)(DateTime.Now - startTime).TotalMilliseconds;
            // The table takes the duration as text, so 2500 is stored as "2500".
            DBManager.Instance.DataCollectionTable.InsertDataCollectionInfo(type, action, duration.ToString());
        }

        /// <summary>
        /// Hands over what was collected. No collection service is set, so the rows go to the log and stay in the table.
        /// </summary>
        public void UploadDataCollection()
        {
            // Every row is read on each call, so repeated calls log the same rows again.
            List<DataCollectionInfo> infos = DBManager.Instance.DataCollectionTable.GetAllOfDataCollectionInfo();
            foreach (DataCollectionInfo info in infos)
            {
                LogManager.Info("DataCollection {0} {1} {2} {3}", info.Type, info.Action, info.Value, info.Timestamp);
            }
        }
    }
}
