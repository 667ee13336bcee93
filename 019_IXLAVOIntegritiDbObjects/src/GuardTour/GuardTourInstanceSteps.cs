using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects.GuardTour
{
    public static class GuardTourInstanceSteps
    {
        /// <summary>
        /// The tour's steps that run on their own timers: every plain step, through nested groups,
        /// in tour order. Groups are left out, since their expected time is that of their steps.
        /// </summary>
        public static IEnumerable<GuardTourStepInstance> MonitorableSteps(this GuardTourInstance tour)
        {
            return App.Mqtt.GuardTourExtensions.BuildStepList(tour).Steps;
        }
    }
}
