/*
 * Store of data-collection records by type and action: count updates, value inserts, a full
 * delete, and reads of count rows or all rows.
 */
using RealPresenceContent.Model.DataCollection;
using System.Collections.Generic;

namespace RealPresenceContent.ServiceEngine
{
    public interface IDataCollectionTable
    {
        void UpdateDataCollectionCountInfo(DataCollectionType type, DataCollectionAction action);

        void InsertDataCollectionInfo(DataCollectionType type, DataCollectionAction action, string value);

        void DeleteAllDataCollectionInfo();

        List<DataCollectionInfo> GetDataCollectionCountInfo();

        List<DataCollectionInfo> GetAllOfDataCollectionInfo();
    }
}
