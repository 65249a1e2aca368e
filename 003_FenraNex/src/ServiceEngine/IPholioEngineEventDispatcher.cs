/*
 * Pair-status, stop-sharing and end-session events, which PholioManager subscribes to and
 * re-raises.
 */
using System;

namespace RealPresenceContent.ServiceEngine
{
    public interface IPholioEngineEventDispatcher
    {
        event EventHandler<CloudPairStatusChangedEventArgs> PairStatusChanged;

        event EventHandler<HendrixStopSharingContentEventArgs> HendrixStopSharingContentEvent;

        event EventHandler<HendrixEndSessionEventArgs> HendrixEndSessionEvent;
    }
}
