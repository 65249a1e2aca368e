/*
 * Holds one usage record whose values the constructor sets once; Type and Action are plain
 * strings.
 */
using System;

namespace RealPresenceContent.Model.DataCollection
{
    /// <summary>
    /// A usage record: a row of the DataCollectionTable.
    /// </summary>
    public class DataCollectionInfo
    {
        public DataCollectionInfo(string type, string action, string value, DateTime timestamp)
        {
            Type = type;
            Action = action;
            Value = value;
            Timestamp = timestamp;
        }

        public string Type { get; private set; }

        public string Action { get; private set; }

        public string Value { get; private set; }

        /// <summary>
        /// The timestamp is kept exactly as passed, so the caller decides whether it is local time
        /// or UTC.
        /// </summary>
        public DateTime Timestamp { get; private set; }
    }
}
