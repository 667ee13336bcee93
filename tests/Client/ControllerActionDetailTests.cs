using App.Schematics;
using IXLAVO.Integriti.DbObjects.Messages;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The action status panel (ActionStatus) counts a controller's part of an action as done once
    /// it has finished, whether or not it succeeded, and as failed only when it did not succeed;
    /// a part still running is neither.
    /// </summary>
    public class ControllerActionDetailTests
    {
        [Theory]
        [InlineData(AsyncOperationState.Running, false, false)]
        [InlineData(AsyncOperationState.DoneOK, true, false)]
        [InlineData(AsyncOperationState.DoneFail, true, true)]
        public void FinishedPartsCountAsDoneAndOnlyUnsuccessfulOnesAsFailed(AsyncOperationState state, bool completed, bool failed)
        {
            var detail = new ControllerActionDetail { State = state };

            Assert.Equal(completed, detail.IsCompleted);
            Assert.Equal(failed, detail.IsFailed);
        }
    }
}
