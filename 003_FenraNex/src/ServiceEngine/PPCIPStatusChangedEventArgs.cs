/*
 * Carries one PPCIP status notification's new status and error info to PPCIPStatusChanged
 * handlers; both are fixed in the constructor.
 */
using System;
using RealPresenceDesktop.XMLAPI.schema;

namespace RealPresenceContent.ServiceEngine
{
    public class PPCIPStatusChangedEventArgs : EventArgs
    {
        public PPCIPStatusChangedEventArgs(PPCIPStatus status, PPCIPError error)
        {
            this.Status = status;
            this.Error = error;
        }

        public PPCIPStatus Status { get; private set; }
        public PPCIPError Error { get; private set; }
    }
}
