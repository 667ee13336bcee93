/*
 * Completes the uncompleted step of one guard tour instance whose step definition matches a given
 * id, inside one repeatable-read transaction. CompleteCurrentStep loads the tour, flattens its
 * steps with BuildStepList and works out which steps were passed over on the way to that step. It
 * then skips them, completes the step, and either runs the remaining steps or marks the tour
 * finished before saving and committing. Actions returned along the way are appended to
 * TourActions for the caller.
 */
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace App.Mqtt
{
    public class GuardTourRunner
    {
        private Guid _GuardTourInstanceId;
        private Guid _TargetStepDefinitionId;
        private ISessionProvider _SessionProvider;
        private GuardTourInstance _GuardTour;
        private GuardTourStepCollection _FlatList;
        /// <summary>
        /// Never cleared here, so actions from repeated CompleteCurrentStep calls on one runner
        /// accumulate.
        /// </summary>
        public List<TourAction> TourActions = new List<TourAction>();

        public GuardTourRunner(Guid GuardTourInstanceId, Guid TargetStepDefinitionId, ISessionProvider SessionProvider)
        {
            _GuardTourInstanceId = GuardTourInstanceId;
            _TargetStepDefinitionId = TargetStepDefinitionId;
            _SessionProvider = SessionProvider;
        }

        public void CompleteCurrentStep(DateTimeOffset dueDate)
        {
            // One timestamp is shared by the skip, completion and finish steps so they all record
            // the same instant.
            DateTimeOffset now = DateTimeOffset.Now;
            using (var session = _SessionProvider.GetSession())
            using (var trant = session.BeginTransaction(IsolationLevel.RepeatableRead))
            {
                _GuardTour = session.GetObject<GuardTourInstance>(_GuardTourInstanceId);
                _FlatList = GuardTourExtensions.BuildStepList(_GuardTour);
                var firstPendingStepWithoutSubSteps = _FlatList.Steps.FirstOrDefault(q => q.State == GuardTourStepState.Waiting);
                var firstInProgressStepWithoutSubSteps = getFirstInProccess(_FlatList.Steps);
                // No uncompleted step matches the target definition, so the method returns before
                // Save and Commit are reached.
                if (firstInProgressStepWithoutSubSteps == null) return;
                var steps = GetSkippedSteps(_FlatList.Steps, firstInProgressStepWithoutSubSteps, firstPendingStepWithoutSubSteps);
                TourActions.AddRange(GuardTourInstance.SkipGuardTourSteps(steps.OfType<AbstractGuardTourStepInstance>(), firstInProgressStepWithoutSubSteps, _GuardTour, now));
                TourActions.AddRange(GuardTourInstance.CompleteStep(firstInProgressStepWithoutSubSteps, _GuardTour, now, dueDate, false));
                GuardTourExtensions.MarkStepsCompleted(_FlatList, firstInProgressStepWithoutSubSteps, _GuardTour, now, dueDate);
                // Checked after MarkStepsCompleted, so completing the last open step finishes the
                // tour instead of running further steps.
                if (_FlatList.Steps.Any(q => !q.IsCompleted))
                {
                    TourActions.AddRange(GuardTourOperations.RunTourSteps(_GuardTour, now));
                }
                else
                {
                    MarkTourCompleted(dueDate, now, _GuardTour);
                }
                session.Save(_GuardTour);
                trant.Commit();
            }
        }

        private static List<GuardTourStepInstance> GetSkippedSteps(IEnumerable<GuardTourStepInstance> steps, GuardTourStepInstance firstInProccess, GuardTourStepInstance firstTarget)
        {
            // A Started step was reached in order, so nothing before it counts as skipped.
            if (firstInProccess.State == GuardTourStepState.Started) return new List<GuardTourStepInstance>();
            // With no Waiting step left, every step before the target is skipped, plus the target
            // itself.
            if (firstTarget == null) return steps.TakeWhile(q => q.Id != firstInProccess.Id).Concat(new GuardTourStepInstance[] { firstInProccess }).ToList();
            if (firstInProccess == firstTarget) return new List<GuardTourStepInstance> { firstInProccess };
            List<Guid> boundaryIds = new List<Guid> { firstInProccess.Id, firstTarget.Id };
            List<GuardTourStepInstance> skippedSteps = new List<GuardTourStepInstance>();
            // Collects from whichever boundary appears first through the other, both included. For
            // example, with steps A,B,C,D, first Waiting B and target D, the result is B,C,D. The
            // Count > 1 test keeps the first boundary from ending the loop on itself.
            foreach (var item in steps.SkipWhile(q => !boundaryIds.Contains(q.Id)))
            {
                skippedSteps.Add(item);
                if (boundaryIds.Contains(item.Id) && skippedSteps.Count > 1)
                    break;
            }

            return skippedSteps;
        }

        private static void MarkTourCompleted(DateTimeOffset EndDateByReview, DateTimeOffset EndDate, GuardTourInstance GuardTour)
        {
            // The current time goes to TourEndDate and the caller's due date goes to the second
            // end-date field.
            GuardTour.TourEndDate = EndDate;
            GuardTour.TourEndDateByReview = EndDateByReview;
            GuardTour.State = GuardTourState.Finished;
        }

        private GuardTourStepInstance getFirstInProccess(IEnumerable<GuardTourStepInstance> steps)
        {
            // Only the first step with the target definition is checked, and a completed one
            // yields null.
            var step = steps.FirstOrDefault(q => q.StepDefinition.ID == _TargetStepDefinitionId);
            if (step != null && step.IsCompleted == false) return step;
            else return null;
        }
    }
}
