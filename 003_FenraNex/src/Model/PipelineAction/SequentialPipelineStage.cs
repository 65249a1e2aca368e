using System.Collections.Generic;

namespace RealPresenceContent.Model.PipelineAction
{
    /// <summary>
    /// Runs its sub stages one after another. When one fails, the ones done before it are undone in reverse order.
    /// </summary>
    public class SequentialPipelineStage : BaseMultiPipelineStage
    {
        private List<IPipelineStage> _doneStages = new List<IPipelineStage>();

        public SequentialPipelineStage(string description)
            : base(description)
        {
        }

        public override bool DoWork()
        {
            foreach (IPipelineStage stage in _subStages)
            {
                if (!stage.Do())
                {
                    UndoWork();
                    return false;
                }
                _doneStages.Add(stage);
            }
            return true;
        }

        public override void UndoWork()
        {
            for (int i = _doneStages.Count - 1; i >= 0; i--)
            {
                _doneStages[i].Undo();
            }
            _doneStages.Clear();
        }
    }
}
