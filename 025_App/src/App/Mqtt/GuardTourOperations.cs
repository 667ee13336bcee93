using IXLAVO.Integriti.DbObjects.GuardTour;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Mqtt
{
    public static class GuardTourOperations
    {
        public static List<TourAction> StartTour(GuardTourInstance tour, DateTimeOffset now)
        {
            tour.State = GuardTourState.Ongoing;
            tour.TourStartDate = now;
            tour.LastStepCompleteDate = now;
            return RunTourSteps(tour, now);
        }
        public static List<TourAction> RunTourSteps(GuardTourInstance tour, DateTimeOffset now)
        {
            return GuardTourExtensions.StartNextSteps(tour.TourStepGroup, now, tour);
        }
        public static List<TourAction> AdvanceTour(GuardTourInstance tour, DateTimeOffset now)
        {
            var steps = GuardTourExtensions.BuildStepList(tour);
            IEnumerable<AbstractGuardTourStepInstance> stepsToSkip = new List<AbstractGuardTourStepInstance>();
            var startedSteps = steps.Where(step => step.State == GuardTourStepState.Started && step is GuardTourStepInstance);
            if (startedSteps.Any())
            {
                stepsToSkip = startedSteps.ToList();
            }
            else
            {
                stepsToSkip = steps.Where(step => step.State == GuardTourStepState.Completed && step is GuardTourStepInstance).ToList();
            }
            var actions = GuardTourInstance.SkipGuardTourSteps(stepsToSkip, null, tour, now);
            GuardTourExtensions.MarkStepsCompleted(steps, null, tour, now, now);
            actions.AddRange(RunTourSteps(tour, now));
            return actions;
        }
        public static List<TourAction> StartStepByName(GuardTourInstance tour, string stepName, DateTimeOffset now)
        {
            var step = GuardTourExtensions.BuildStepList(tour).Where(s => s.StepDefinition.Name == stepName).FirstOrDefault();
            if (step == null)
            {
                IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.CONFIG, "{0} does not exist in the Guard Tour Step Group: {1}", stepName, tour.Definition.Name);
                return new List<TourAction>();
            }
            if (step.State == GuardTourStepState.Completed || step.State == GuardTourStepState.Started)
            {
                IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.CONFIG, "{0} Guard Tour Step Instance is already Started or Completed in Guard Tour Instance: {1}", stepName, tour.Definition.Name);
                return new List<TourAction>();
            }
            return StartFromStep(tour, step, now);
        }
        public static List<TourAction> StartFirstStep(GuardTourInstance tour, DateTimeOffset now)
        {
            var step = tour.TourStepGroup.OrderedSteps[0];
            if (step.State == GuardTourStepState.Completed || step.State == GuardTourStepState.Started)
            {
                IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.CONFIG, "Guard Tour Instance: {0} was requested to start from the beginning, but the first tour is current in progress or already completed.", tour.Definition.Name);
                return new List<TourAction>();
            }
            return StartFromStep(tour, step, now);
        }
        public static List<TourAction> StartLastStep(GuardTourInstance tour, DateTimeOffset now)
        {
            var step = tour.TourStepGroup.OrderedSteps.Last();
            while (step is GuardTourStepGroupInstance)
            {
                var group = step as GuardTourStepGroupInstance;
                step = group.OrderedSteps.Last();
            }
            if (step.State == GuardTourStepState.Completed || step.State == GuardTourStepState.Started)
            {
                IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.CONFIG, "Guard Tour Instance: {0} was requested to start from the end, but the last step/group is current in progress or already completed.", tour.Definition.Name);
                return new List<TourAction>();
            }
            return StartFromStep(tour, step, now);
        }
        public static List<TourAction> CompleteStepByName(GuardTourInstance tour, string stepName, DateTimeOffset now, bool isForced)
        {
            var steps = GuardTourExtensions.BuildStepList(tour);
            var step = steps.FirstOrDefault(s => s.StepDefinition.Name == stepName);
            if (step == null)
            {
                IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.CONFIG, "{0} does not exist in the Guard Tour Step Group: {1}", stepName, tour.Definition.Name);
                return new List<TourAction>();
            }
            if (step.IsCompleted)
            {
                IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.CONFIG, "{0} Guard Tour Step Instance is already Started or Completed in Guard Tour Instance: {1}", stepName, tour.Definition.Name);
                return new List<TourAction>();
            }
            var wasStarted = step.State == GuardTourStepState.Started;
            var actions = GuardTourInstance.CompleteStep(step, tour, now, DateTimeOffset.MinValue, isForced);
            GuardTourExtensions.MarkStepsCompleted(steps, null, tour, now, DateTimeOffset.MinValue);
            if (!steps.Any(s => s is GuardTourStepInstance && !s.IsCompleted))
            {
                tour.TourEndDate = now;
                tour.State = GuardTourState.Finished;
            }
            else if (wasStarted || !steps.Steps.Any(s => s.IsStarted))
            {
                actions.AddRange(RunTourSteps(tour, now));
            }
            return actions;
        }
        private static List<TourAction> StartFromStep(GuardTourInstance tour, AbstractGuardTourStepInstance currentStep, DateTimeOffset now)
        {
            var steps = GuardTourExtensions.BuildStepList(tour);
            AbstractGuardTourStepInstance foundStep = steps.Steps.FirstOrDefault(s => s.State == GuardTourStepState.Started);
            if (foundStep == null)
            {
                foundStep = steps.StepGroups.FirstOrDefault(s => s.State == GuardTourStepState.Started);
            }
            var actions = new List<TourAction>();
            var foundIsAfterCurrent = foundStep != null && steps.SkipWhile(s => s.Id != currentStep.Id).Contains(foundStep);
            if (foundStep != null)
            {
                if (foundIsAfterCurrent)
                {
                    ResetSteps(new[] { foundStep });
                }
                else
                {
                    var skippedSteps = steps.SkipWhile(s => s.Id != foundStep.Id).TakeWhile(s => s.Id != currentStep.Id);
                    actions.AddRange(GuardTourInstance.SkipGuardTourSteps(skippedSteps, currentStep, tour, now));
                }
            }
            actions.AddRange(GuardTourExtensions.StartStep(currentStep, now, tour));
            var lastStep = foundIsAfterCurrent ? foundStep : currentStep;
            GuardTourExtensions.MarkStepsCompleted(steps, lastStep, tour, now, now);
            return actions;
        }
        private static void ResetSteps(IEnumerable<AbstractGuardTourStepInstance> steps)
        {
            foreach (var step in steps)
            {
                if (step.IsStarted)
                {
                    var group = step as GuardTourStepGroupInstance;
                    if (group != null)
                    {
                        ResetSteps(group.OrderedSteps);
                    }
                    step.WarningTimeout = DateTimeOffset.MaxValue;
                    step.OverdueTimeout = DateTimeOffset.MaxValue;
                    step.Started = DateTimeOffset.MinValue;
                    step.State = GuardTourStepState.NotStarted;
                }
            }
        }
    }
}
