using System;

namespace RealPresenceContent.Model.PipelineAction
{
    /// <summary>
    /// A pipeline stage that hands its work and its undo to the given methods.
    /// </summary>
    public class RelayPipelineStage : BasePipelineStageWithNotification
    {
        private Func<bool> _doAction;
        private Action _undoAction;

        public RelayPipelineStage(string description, Func<bool> doAction, Action undoAction = null)
            : base(description)
        {
            _doAction = doAction;
            _undoAction = undoAction;
        }

        public override bool DoWork()
        {
            return _doAction();
        }

        public override void UndoWork()
        {
            if (_undoAction != null)
            {
                _undoAction();
            }
        }
    }
}
