using IXLAVO.Integriti.DbObjects.Controllers;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The controller state writer folds queued jobs per kind before applying them: adding counts
    /// sum, a later replacing count wins, and a non-replacing high-water mark only ever raises the
    /// stored value.
    /// </summary>
    public class ControllerStateJobTests
    {
        [Fact]
        public void QueuedJobsFoldPerKindAndHighWaterMarksNeverDrop()
        {
            var update = new ControllerStateCache.ControllerUpdate(1, "c1");
            update.Enqueue(new ControllerStateCache.CountJob(2, false, new ControllerStateCache.DurationJob(80)));
            update.Enqueue(new ControllerStateCache.CountJob(3));
            update.Enqueue(new ControllerStateCache.DurationJob(30));
            var state = new ControllerState { DialupFails = 1, Duration = 50 };

            update.Consolidate();
            Assert.True(update.ApplyToState(state));

            Assert.Equal(6, state.DialupFails);
            Assert.Equal(50, state.Duration);

            var replace = new ControllerStateCache.ControllerUpdate(1, "c1");
            replace.Enqueue(new ControllerStateCache.CountJob(2));
            replace.Enqueue(new ControllerStateCache.CountJob(4, true));
            replace.Consolidate();
            replace.ApplyToState(state);
            Assert.Equal(4, state.DialupFails);
        }
    }
}
