/*
 * Checks the sequential and parallel pipeline stages by building them from relay stages that write
 * each do and undo into one shared log. Each test then asserts the order of that log, the result
 * of Do, and the messages raised through the action and error notifications.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using RealPresenceContent.Model.PipelineAction;
using Xunit;

namespace FenraNex.Tests
{
    // The stages StartupManager builds its start-up pipeline from.
    public class PipelineStageTests
    {
        /// <summary>
        /// Shared by every stage in a test and locked on each write, because the parallel pipeline
        /// runs its stages' actions on more than one thread.
        /// </summary>
        private readonly List<string> log = new List<string>();

        private IPipelineStage Stage(string name, bool result)
        {
            // The do action logs "do name" and returns the given result, so one false stage makes
            // the pipeline fail; the undo action logs "undo name".
            return new RelayPipelineStage(name, () => { lock (log) { log.Add("do " + name); } return result; }, () => { lock (log) { log.Add("undo " + name); } });
        }

        [Fact]
        public void Sequential_StopsAtTheFirstFailure_UndoesWhatWasDoneInReverse_AndReportsTheFailingStage()
        {
            SequentialPipelineStage pipeline = new SequentialPipelineStage("all");
            pipeline.AddSubStage(Stage("a", true));
            pipeline.AddSubStage(Stage("b", true));
            pipeline.AddSubStage(Stage("c", false));
            pipeline.AddSubStage(Stage("d", true));
            List<string> notes = new List<string>();
            List<string> errors = new List<string>();
            pipeline.ActionNotification += (s, e) => notes.Add(e.Message);
            pipeline.ErrorNotification += (s, e) => errors.Add(e.Message);

            Assert.False(pipeline.Do());

            // Stage d never runs, and the failing stage c is not undone: only b and then a are
            // rolled back.
            Assert.Equal(new[] { "do a", "do b", "do c", "undo b", "undo a" }, log);
            // The pipeline's own name comes first, then the name of each stage as it starts, up to
            // and including the failing one.
            Assert.Equal(new[] { "all", "a", "b", "c" }, notes);
            Assert.Equal(new[] { "c" }, errors);
            pipeline.Undo();
            // Undo after a failed Do adds nothing, because the rollback already ran inside Do.
            Assert.Equal(5, log.Count);
        }

        [Fact]
        public void Sequential_UndoAfterSuccess_UndoesEveryStageInReverseOnce()
        {
            SequentialPipelineStage pipeline = new SequentialPipelineStage("all");
            pipeline.AddSubStage(Stage("a", true));
            // A relay stage built without an undo action, so it logs nothing, even when undone.
            pipeline.AddSubStage(new RelayPipelineStage("no undo", () => true));
            pipeline.AddSubStage(Stage("b", true));

            Assert.True(pipeline.Do());
            pipeline.Undo();
            // The second Undo adds no entries: every stage is undone once.
            pipeline.Undo();

            Assert.Equal(new[] { "do a", "do b", "undo b", "undo a" }, log);
        }

        [Fact]
        public void Parallel_RunsAllStagesAtOnce_FailsIfOneFails_AndUndoesTheOthers()
        {
            // Each do action waits here for the other, so the test passes only if both run at the
            // same time; run one after the other, SignalAndWait would give up after 5000 ms and
            // return false.
            Barrier together = new Barrier(2);
            ParallelPipelineStage pipeline = new ParallelPipelineStage("both");
            pipeline.AddSubStage(new RelayPipelineStage("ok", () => together.SignalAndWait(5000), () => { lock (log) { log.Add("undo ok"); } }));
            // A thrown exception counts as a failed stage and is reported under the stage's name.
            pipeline.AddSubStage(new RelayPipelineStage("broken", () => { together.SignalAndWait(5000); throw new InvalidOperationException("port in use"); }));
            List<string> errors = new List<string>();
            pipeline.ErrorNotification += (s, e) => errors.Add(e.Message);

            Assert.False(pipeline.Do());

            // Only the stage that succeeded is rolled back.
            Assert.Equal(new[] { "undo ok" }, log);
            Assert.Equal(new[] { "broken" }, errors);
        }
    }
}
