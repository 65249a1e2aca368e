/*
 * Keeps one process-wide record of the cloud pairing status and notifies subscribers when it
 * changes. Callers read and assign PairStatus on the shared Instance. An assignment that changes
 * the value saves the previous value, raises CloudPairStatusChanged with both values, then writes
 * a debug log line. The status starts as UNPAIRED.
 */
using RealPresenceContent.Utilities;
using System;

namespace RealPresenceContent.ServiceEngine
{
    public class CloudPairStatusChangedEventArgs : EventArgs
    {
        public CloudPairStatusChangedEventArgs(CLOUD_PAIR_STATUS newStatus, CLOUD_PAIR_STATUS oldStatus)
        {
            NewPairStatus = newStatus;
            OldPairStatus = oldStatus;
        }

        public CLOUD_PAIR_STATUS NewPairStatus { get; private set; }
        public CLOUD_PAIR_STATUS OldPairStatus { get; private set; }
    }

    public class CloudPairStatusManager
    {
        private static CloudPairStatusManager m_manager;
        private CLOUD_PAIR_STATUS m_currentPairStatus;
        private CLOUD_PAIR_STATUS m_lastPairStatus;

        /// <summary>
        /// The manager is created on first access and reused afterwards, so every caller shares the
        /// same status and the same event.
        /// </summary>
        public static CloudPairStatusManager Instance
        {
            get
            {
                if (m_manager == null)
                {
                    m_manager = new CloudPairStatusManager();
                }
                return m_manager;
            }
        }

        public CLOUD_PAIR_STATUS PairStatus
        {
            get
            {
                return m_currentPairStatus;
            }

            set
            {
                // Assigning the current value again, such as UNPAIRED while already UNPAIRED,
                // raises no event and logs nothing.
                if (m_currentPairStatus != value)
                {
                    m_lastPairStatus = m_currentPairStatus;
                    m_currentPairStatus = value;
                    if (CloudPairStatusChanged != null)
                    {
                        // Handlers run before the log line, and they already see the new value
                        // through PairStatus.
                        CloudPairStatusChanged(this, new CloudPairStatusChangedEventArgs(m_currentPairStatus, m_lastPairStatus));
                    }
                    LogManager.Debug("[Pholio] Cloud pair status changed. {0}==>{1}", m_lastPairStatus, m_currentPairStatus);
                }
            }
        }

        public event EventHandler<CloudPairStatusChangedEventArgs> CloudPairStatusChanged;

        #region "private member"
        private CloudPairStatusManager()
        {
            m_currentPairStatus = CLOUD_PAIR_STATUS.UNPAIRED;
        }
        #endregion
    }
}
