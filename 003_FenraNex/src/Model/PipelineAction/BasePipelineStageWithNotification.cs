/*
 * Wraps each stage's work so that it never throws: Do announces the description, runs DoWork, logs
 * any exception as a failure and raises the error event on failure; Undo runs UndoWork and only
 * logs what it throws. Subclasses supply just DoWork and UndoWork.
 */
using System;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.Model.PipelineAction
{
    /// <summary>
    /// A pipeline stage that tells its description when it starts and raises an error notification when its work fails.
    /// </summary>
    public abstract class BasePipelineStageWithNotification : IPipelineStage
    {
        public event EventHandler<PipelineActionNotificationEventArgs> ActionNotification;

        public event EventHandler<PipelineActionNotificationEventArgs> ErrorNotification;

        protected string _description;

        public BasePipelineStageWithNotification(string description)
        {
            _description = description;
        }

        public bool Do()
        {
            // The start notice goes out before the work, so listeners see it even when DoWork
            // throws.
            SendNotification(_description);
            bool result;
            try
            {
                result = DoWork();
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
                result = false;
            }
            if (!result)
            {
                SendErrorNotification(_description);
            }
            return result;
        }

        public void Undo()
        {
            try
            {
                UndoWork();
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        public abstract bool DoWork();

        public abstract void UndoWork();

        protected void SendNotification(string msg)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a null call.
            EventHandler<PipelineActionNotificationEventArgs> handler = ActionNotification;
            if (handler != null)
            {
                handler(this, new PipelineActionNotificationEventArgs(msg));
            }
        }

        /// <summary>
        /// Virtual so a subclass can report failure differently; RelayErrorNotification lets it
        /// pass on a sub stage's args with that stage's sender.
        /// </summary>
        protected virtual void SendErrorNotification(string msg)
        {
            RelayErrorNotification(this, new PipelineActionNotificationEventArgs(msg));
        }

        protected void RelayErrorNotification(object sender, PipelineActionNotificationEventArgs args)
        {
            EventHandler<PipelineActionNotificationEventArgs> handler = ErrorNotification;
            if (handler != null)
            {
                handler(sender, args);
            }
        }
    }
}
