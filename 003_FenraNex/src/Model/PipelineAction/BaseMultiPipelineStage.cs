/*
 * Groups child pipeline stages under one parent stage and passes their events up through it. Each
 * child added is kept in a list and hooked up so that its progress messages are re-sent as the
 * parent's own notifications. Its error notifications are relayed with the child's original sender
 * and arguments.
 */
using System;
using System.Collections.Generic;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.Model.PipelineAction
{
    public abstract class BaseMultiPipelineStage : BasePipelineStageWithNotification
    {
        protected List<IPipelineStage> _subStages;

        public BaseMultiPipelineStage(string description)
            : base(description)
        {
            _subStages = new List<IPipelineStage>();
        }

        public virtual void AddSubStage(IPipelineStage stage)
        {
            _subStages.Add(stage);

            // Subscribing here means children added at any time after construction still report
            // through the parent. Nothing in this class unsubscribes them.
            stage.ActionNotification += OnSubStageNotification;
            stage.ErrorNotification += OnSubStageErrorNotification;
        }

        public override bool DoWork()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void UndoWork()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        private void OnSubStageNotification(object sender, PipelineActionNotificationEventArgs args)
        {
            SendNotification(args.Message);
        }

        private void OnSubStageErrorNotification(object sender, PipelineActionNotificationEventArgs args)
        {
            RelayErrorNotification(sender, args);
        }

        /// <summary>
        /// Left empty so that the parent raises no error notifications of its own through this
        /// path.
        /// </summary>
        protected override void SendErrorNotification(string msg)
        {
            return;
        }

    }
}
