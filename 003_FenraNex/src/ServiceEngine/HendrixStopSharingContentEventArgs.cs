/*
 * Event arguments for stopping a shared file by its id, and for ending a session.
 */
using System;

namespace RealPresenceContent.ServiceEngine
{
    public class HendrixStopSharingContentEventArgs : EventArgs
    {
        public string StopSharingFileId = string.Empty;
    }

    public class HendrixEndSessionEventArgs : EventArgs
    {

    }
}
