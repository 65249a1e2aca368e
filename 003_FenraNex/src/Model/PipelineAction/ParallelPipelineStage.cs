/*
 * Runs every sub stage's Do on the thread pool, blocks until all have finished, then checks the
 * results in sub stage order. Each success is recorded in _doneStages, and any failure makes the
 * whole stage fail and calls UndoWork. UndoWork undoes the recorded stages last-first and empties
 * the list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RealPresenceContent.Model.PipelineAction
{
    /// <summary>
    /// Runs its sub stages at the same time and waits for all of them. When one fails, the ones that succeeded are undone.
    /// </summary>
    public class ParallelPipelineStage : BaseMultiPipelineStage
    {
        private List<IPipelineStage> _doneStages = new List<IPipelineStage>();

        public ParallelPipelineStage(string description)
            : base(description)
        {
        }

        public override bool DoWork()
        {
            List<Task<bool>> tasks = new List<Task<bool>>();
            foreach (IPipelineStage stage in _subStages)
            {
                tasks.Add(Task.Run(() => stage.Do()));
            }
            Task.WaitAll(tasks.ToArray());

            bool result = true;
            // Task i was started for _subStages[i], so the index maps each result back to its
            // stage. With three stages where the second fails, the first and third are recorded
            // and then undone, third first.
            for (int i = 0; i < tasks.Count; i++)
            {
                if (tasks[i].Result)
                {
                    _doneStages.Add(_subStages[i]);
                }
                else
                {
                    result = false;
                }
            }
            if (!result)
            {
                UndoWork();
            }
            return result;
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
