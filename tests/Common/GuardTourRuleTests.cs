using System;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects.GuardTour;
using Xunit;

namespace Security.Tests
{
    public class GuardTourRuleTests
    {
        private static GuardTourStepInstance Step(int rank, GuardTourStepState state) =>
            new GuardTourStepInstance { StepDefinition = new GuardTourStep { ID = Guid.NewGuid(), Rank = rank }, State = state };

        private static GuardTourStepGroupInstance GroupOf(params GuardTourStepInstance[] steps)
        {
            var group = new GuardTourStepGroupInstance { StepDefinition = new GuardTourStepGroup { ID = Guid.NewGuid(), IsOrdered = true } };
            group.Steps.AddRange(steps);
            return group;
        }

        [Theory]
        [InlineData(GuardTourStepState.Completed, GuardTourStepState.Completed)]
        [InlineData(GuardTourStepState.Skipped, GuardTourStepState.ForcedStop)]
        [InlineData(GuardTourStepState.CompletedForced, GuardTourStepState.CompletedForced)]
        public void FinishedGroupTakesItsStateFromItsSteps(GuardTourStepState secondStep, GuardTourStepState expectedGroup)
        {
            var inner = GroupOf(Step(1, GuardTourStepState.Completed), Step(2, secondStep));
            var tour = new GuardTourInstance { TourStepGroup = GroupOf() };
            tour.TourStepGroup.Steps.Add(inner);
            var now = DateTimeOffset.Now;

            GuardTourExtensions.MarkStepsCompleted(GuardTourExtensions.BuildStepList(tour), null, tour, now, now);

            Assert.Equal(expectedGroup, inner.State);
            Assert.Equal(now, inner.Completed);
        }
    }
}
