/*
 * Recently paired devices: list them, update one with an int result, or delete one.
 */
using RealPresenceContent.Model.PairHistory;
using System.Collections.Generic;

namespace RealPresenceContent.ServiceEngine
{
    public interface IPairHistoryTable
    {
        List<PairHistoryInfo> GetRecentPairList();

        int UpdatePairInfo(PairHistoryInfo info);

        void DeletePairInfo(PairHistoryInfo info);
    }
}
