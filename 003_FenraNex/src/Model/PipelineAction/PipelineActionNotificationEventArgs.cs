/*
 * Carries the text of a stage's start or error notification, fixed at construction.
 */
using System;

namespace RealPresenceContent.Model.PipelineAction
{
    public class PipelineActionNotificationEventArgs : EventArgs
    {
        public PipelineActionNotificationEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
