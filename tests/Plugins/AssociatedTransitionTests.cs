using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// TransitionHelpers.GetAssociatedTransition (044) on the intercom plug-in's (073) event types: the
    /// attribute naming the argument wins, then the one naming none, and an event with no argument whose
    /// attributes all name one still gets its transition.
    /// </summary>
    public class AssociatedTransitionTests
    {
        [Fact]
        public void CallStateWithoutAStateTakesTheGeneralTransition()
        {
            Assert.Equal(Transitions.IntegritiSendPluginEvent, Axis2NPlugin.EventType.CallStateChanged.GetAssociatedTransition(Transitions.NoTransition, null));
            Assert.Equal(Transitions.CallRinging, Axis2NPlugin.EventType.CallStateChanged.GetAssociatedTransition(Transitions.NoTransition, "ringing"));
            Assert.Equal(Transitions.IntegritiSendPluginEvent, Axis2NPlugin.EventType.CallStateChanged.GetAssociatedTransition(Transitions.NoTransition, "held"));
        }

        [Fact]
        public void MotionWithoutADirectionIsStillMotion()
        {
            Assert.Equal(Transitions.MotionDetected, Axis2NPlugin.EventType.MotionDetected.GetAssociatedTransition(Transitions.NoTransition, null));
            Assert.Equal(Transitions.InputInactive, Axis2NPlugin.EventType.InputChanged.GetAssociatedTransition(Transitions.NoTransition, "false"));
        }
    }
}
