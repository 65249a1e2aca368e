/*
 * The kinds of usage record: counts, durations and performance measures.
 */
namespace RealPresenceContent.Model.DataCollection
{
    public enum DataCollectionType
    {
        COUNT,
        DURATION,
        PERFORMANCE,
    }
}
