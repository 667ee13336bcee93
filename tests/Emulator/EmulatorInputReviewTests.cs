using Emulator;
using IntegritiControllerEmulator;
using IntegritiControllerEmulator.review;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The emulator's review queue (ReviewBuilderParent): an input change is queued unless the input
    /// is already in that alarm, tamper or isolated state; a door change is checked against the
    /// door's stored lock state.
    /// </summary>
    public class EmulatorInputReviewTests
    {
        [Fact]
        public void RepeatedAlarmIsQueuedOnceAndTheRestoreAgain()
        {
            ControllerBase controller = new ControllerConfigMessage("EMU000001", "01", new StructRegistry());
            var builder = new ReviewBuilderParent(controller, new StateFixedGenerator(controller)) { ReviewSendSize = 2 };
            var input = new ENTITY_T();
            input.Set(new INPUT_T { m_mod_type = MOD_TYPES_T.MOD_CM, m_mod_num = (MOD_RECORD_T)1, m_input_num = (INPUT_RECORD_T)3 });

            builder.AddInputChanged(input, new DOER_T(), GLOBAL_STATES_T.GS_ALARM, 0, RV_INPUT_CHG_T.RV_INPUT_CHANGED);
            builder.AddInputChanged(input, new DOER_T(), GLOBAL_STATES_T.GS_ALARM, 0, RV_INPUT_CHG_T.RV_INPUT_CHANGED);
            Assert.False(builder.ReadyToSendReview());

            builder.AddInputChanged(input, new DOER_T(), GLOBAL_STATES_T.OK, 0, RV_INPUT_CHG_T.RV_INPUT_RESTORED);
            Assert.True(builder.ReadyToSendReview());
        }

        [Fact]
        public void PlainUnlockIsNotQueuedWhileARenewedTimedLockRuns()
        {
            ControllerBase controller = new ControllerConfigMessage("EMU000001", "01", new StructRegistry());
            var builder = new ReviewBuilderParent(controller, new StateFixedGenerator(controller)) { ReviewSendSize = 3 };

            builder.AddTimedDoorLock(1, new ENTITY_T(), 60);
            builder.AddTimedDoorLock(1, new ENTITY_T(), 60);
            builder.AddDoorUnlock(1, new DOER_T());

            Assert.False(builder.ReadyToSendReview());
        }
    }
}
