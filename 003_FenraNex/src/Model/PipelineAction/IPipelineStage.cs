/*
 * One reversible pipeline step: Do returns success, Undo reverts it, and two events report actions
 * and errors.
 */
using System;

namespace RealPresenceContent.Model.PipelineAction
{
    public interface IPipelineStage
    {
        event EventHandler<PipelineActionNotificationEventArgs> ActionNotification;

        event EventHandler<PipelineActionNotificationEventArgs> ErrorNotification;

        bool Do();

        void Undo();
    }
}
