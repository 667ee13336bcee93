using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Util;

namespace App.Mqtt
{
    public static class GuardTourExtensions
    {
        public static List<Entity> GetStepEntities(this AbstractGuardTourStep step)
        {
            var cctvCamerasList = new List<Entity>();
            if (step.CCTVEntity.StubValue is Entity)
                cctvCamerasList.Add(step.CCTVEntity.StubValue as Entity);
            if (step is GuardTourStep)
            {
                // Door/area trigger subjects are added only once per ID, and only when the subject
                // resolves to an Entity, so the list holds no duplicates or null entries.
                foreach (var trigger in (from t in (step as GuardTourStep).GetTriggers().OfType<DoorAreaTrigger>() where t.Subject != null where cctvCamerasList.Find(p => p.ID == t.Subject.ID) == null where t.Subject.StubValue is Entity select t))
                {
                    cctvCamerasList.Add(trigger.Subject.StubValue as Entity);
                }
            }
            return cctvCamerasList;
        }

        public static IEnumerable<TriggerBase> GetTriggers(this GuardTourStep step)
        {
            if (step.m_Triggers == null)
            {
                // The trigger list is deserialized once and cached on the step; later calls reuse
                // the cached list until it is reset to null.
                step.m_Triggers = (from object triggerBase in SerializeHelper.DeserializeItem<List<TriggerBase>>(step.XMLSerialisedTriggerList) select triggerBase).ToList<object>();
                if (step.m_Triggers == null)
                    step.m_Triggers = new List<object>();
            }

            // Only TriggerBase items are returned, so any other object in the cached list is
            // skipped.
            return ((List<object>)step.m_Triggers).OfType<TriggerBase>();
        }

        public static string GetDescription(this AbstractGuardTourStep step)
        {
            if (step is GuardTourStep)
                return GetDescription((GuardTourStep)step);
            if (step is GuardTourStepGroup)
                return ((GuardTourStepGroup)step).Description();

            return "Unknown step type";
        }

        public static string GetDescription(this GuardTourStep step)
        {
            var description = new StringBuilder();
            var triggers = step.GetTriggers();
            if (triggers == null || !triggers.Any())
            {
                description.Append(TS.Translate(ResourceStrings.GetString(3641)));
            }
            else
            {
                // Only the first trigger is described in full; the remaining triggers are reported
                // as a count, e.g. three triggers give the first one plus "2".
                description.Append(triggers.First().ToString());
                if (triggers.Skip(1).Any())
                    description.Append(TS.TranslateFS(ResourceStrings.GetString(3664), new object[] { triggers.Skip(1).Count() }));
            }
            return description.ToString();
        }


        /// <summary>
        /// Create a dictionary mapping any step to the guard tour instance that can contain it.
        /// This is so we can later sort the instances into the related guard tours.
        /// </summary>
        public static GuardTourStepCollection BuildStepList(IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance tour)
        {
            var result = new GuardTourStepCollection();
            RecurseToStepList(result, tour.TourStepGroup);
            return result;
        }

        public static GuardTourStepCollection BuildStepList(IXLAVO.Integriti.DbObjects.GuardTour.GuardTourStepGroupInstance step)
        {
            var result = new GuardTourStepCollection();
            RecurseToStepList(result, step);
            return result;
        }

            /// <summary>
            /// Each step is recorded against its direct parent group before that step's own
            /// children are visited, giving a depth-first order with parents ahead of children.
            /// </summary>
            private static void RecurseToStepList(GuardTourStepCollection dict, GuardTourStepGroupInstance rootStep)
        {
            foreach (var step in rootStep.OrderedSteps)
            {
                dict.AddStep(step, rootStep);

                if (step is GuardTourStepGroupInstance)
                    RecurseToStepList(dict, step as GuardTourStepGroupInstance);
            }
        }

        /// <summary>
        /// Update the state of the groups in the tour from the state of their steps
        /// </summary>
        public static void MarkStepsCompleted(GuardTourStepCollection dict, AbstractGuardTourStepInstance updatedStep, IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance tour, DateTimeOffset startDate, DateTimeOffset reviewDate)
        {
            // this will be in order of group depth,
            // and all the steps in the groups are considered,
            // also in depth first sequence.

            var progressSearchList = updatedStep != null ? dict.TakeWhile(p => p.Id != updatedStep.Id).OfType<GuardTourStepGroupInstance>() : dict.StepGroups;

            foreach (var group in progressSearchList.Reverse())
            {
                var groupSearch = BuildStepList(group);

                // A single started descendant puts the whole group in progress. Its deadlines are
                // recomputed from startDate, while Started keeps the first value it was given.
                if (groupSearch.Any(p => p.IsStarted))
                {
                    group.State = GuardTourStepState.Started;
                    if (group.Started == DateTimeOffset.MinValue)
                        group.Started = startDate;

                    group.WarningTimeout = startDate + group.GetWarningTimeout();
                    group.OverdueTimeout = startDate + group.GetOverdueTimeout();

                    continue;
                }


                // Any descendant not yet started leaves the group NotStarted, even when other
                // descendants have finished.
                if (groupSearch.Any(p => p.State == GuardTourStepState.NotStarted))
                {
                    group.State = GuardTourStepState.NotStarted;
                    continue;
                }

                // Only direct children decide the final state: any partial or missed step makes
                // the group Partial, otherwise any reviewed step makes it Reviewed, and otherwise
                // it is Complete.
                var partial = group.Steps.Any(p => p.State == GuardTourStepState.ForcedStop || p.State == GuardTourStepState.Skipped);
                var review = group.Steps.Any(p => p.State == GuardTourStepState.CompletedForced);
                group.State = partial ? GuardTourStepState.ForcedStop : review ? GuardTourStepState.CompletedForced : GuardTourStepState.Completed;
                group.Completed = startDate;
                group.CompletedByReview = reviewDate;
            }
        }

        #region Operations on Instances
        /// <summary>
        /// Gets the TourActions for the start of a GuardTourStep instance, which are executed during tour progress
        /// </summary>
        public static List<TourAction> StartStep(AbstractGuardTourStepInstance instance, DateTimeOffset startTime,
            IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance tourInstance)
        {
            var step = instance.StepDefinition;
            // Completed dates are set from the tour's last step completion date. The tour end
            // dates are moved to that same value each time a step starts.
            instance.Started = startTime;
            instance.Completed = tourInstance.LastStepCompleteDate;
            instance.CompletedByReview = tourInstance.LastStepCompleteDate;
            tourInstance.TourEndDate = tourInstance.LastStepCompleteDate;
            tourInstance.TourEndDateByReview = tourInstance.LastStepCompleteDate;
            instance.WarningTimeout = startTime + instance.GetWarningTimeout();
            instance.OverdueTimeout = startTime + instance.GetOverdueTimeout();

            var tourActions = new List<TourAction>();

            tourActions.Add(new TourAction(step.StartAction, new GuardTourContext(tourInstance, instance, startTime)));

            // The global start action runs on every step unless the step suppresses it, so a step
            // can produce one or two actions.
            if (!step.SupressGlobalStartAction) // if the commands always run, then we execute them on every step
                tourActions.Add(new TourAction(tourInstance.Definition.GlobalStartAction, new GuardTourContext(tourInstance, instance, startTime)));
            instance.State = GuardTourStepState.Started;
            return tourActions;
        }


        /// <summary>
        /// Get the maximum value (or minimum for ordered) to get the correct warning/overdue delta to for a group
        /// </summary>
        private static TimeSpan GetWarningTimeout(this AbstractGuardTourStepInstance instance)
        {
            // For a group the delta comes from its unfinished children: an ordered group uses its
            // first unfinished child and an unordered group uses the largest value. If every child
            // is finished, only the group's own delta applies.
            if (instance is GuardTourStepGroupInstance)
            {
                var steps = (instance as GuardTourStepGroupInstance).Steps.Where(p => !AbstractGuardTourStepInstance.CompletedStepStates.Contains(p.State));
                if (!steps.Any())
                {
                    return instance.StepDefinition.WarningDelta;
                }
                if ((instance as GuardTourStepGroupInstance).Definition.IsOrdered) // ordered, so just use the first step
                    return steps.First().GetWarningTimeout();
                return steps.Select(p => p.GetWarningTimeout()).Max(); // not ordered, we use the max
            }
            // A plain step's warning offset is its expected time plus its warning delta, e.g. 10
            // min + 5 min gives a warning 15 min after the start.
            return instance.StepDefinition.ExpectedTime + instance.StepDefinition.WarningDelta;
        }

        /// <summary>
        /// Get the maximum value (or minimum for ordered) to get the correct warning/overdue delta to for a group
        /// </summary>
        private static TimeSpan GetOverdueTimeout(this AbstractGuardTourStepInstance instance)
        {
            // This follows the same rules as the warning timeout, using the overdue delta instead.
            if (instance is GuardTourStepGroupInstance)
            {
                var steps = (instance as GuardTourStepGroupInstance).Steps.Where(p => !AbstractGuardTourStepInstance.CompletedStepStates.Contains(p.State));
                if (!steps.Any())
                {
                    return instance.StepDefinition.OverdueDelta;
                }
                if ((instance as GuardTourStepGroupInstance).Definition.IsOrdered) // ordered, so just use the first step
                    return steps.First().GetOverdueTimeout();
                return steps.Select(p => p.GetOverdueTimeout()).Max(); // not ordered, we use the max
            }
            // For example, an expected time of 10 min and an overdue delta of 20 min make the step
            // overdue 30 min after it starts.
            return instance.StepDefinition.ExpectedTime + instance.StepDefinition.OverdueDelta;
        }

        /// <summary>
        /// Starts a group instance, together with its first step when the group is ordered
        /// </summary>
        public static List<TourAction> StartStep(GuardTourStepGroupInstance instance, DateTimeOffset startTime,
            IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance tourInstance)
        {
            var actions = StartStep((AbstractGuardTourStepInstance)instance, startTime, tourInstance);

            // An ordered group starts its first step right away and gains that step's actions. An
            // unordered group starts nothing else here and only marks its children Waiting.
            if (instance.Definition.IsOrdered)
            {
                // The first step must exist here; an ordered group with no steps would fail on
                // this index.
                actions.AddRange(StartStep(instance.OrderedSteps[0], startTime, tourInstance));
            }
            else
                SkipSteps(instance);


            return actions;
        }

        /// <summary>
        /// Set the next steps in the group (only the first one when ordered) to Waiting (recursively)
        /// </summary>
        public static void SkipSteps(GuardTourStepGroupInstance instance)
        {
            if (!instance.Steps.Any())
                return;
            // Only the first step of an ordered group becomes Waiting; the rest stay as they are
            // until earlier steps finish.
            var allSteps = instance.Definition.IsOrdered ? new List<AbstractGuardTourStepInstance> { instance.OrderedSteps[0] } : instance.OrderedSteps;
            foreach (var step in allSteps)
            {
                step.State = GuardTourStepState.Waiting;
                if (step is GuardTourStepGroupInstance)
                    SkipSteps(step as GuardTourStepGroupInstance);
            }
        }

        /// <summary>
        /// Traverse the tree of instances to find the next potential step to be activated by a response message
        /// </summary>
        public static List<TourAction> StartNextSteps(GuardTourStepGroupInstance instance, DateTimeOffset startTime, IXLAVO.Integriti.DbObjects.GuardTour.GuardTourInstance tourInstance)
        {
            var subsequentActions = new List<TourAction>();

            if (instance.State == GuardTourStepState.NotStarted)// if this group is not active, activate it
            {
                // The root group is never started as a step itself, so it gets no start actions or
                // deadlines of its own; only its contents are activated.
                if (tourInstance.TourStepGroup.Id != instance.Id) // but not if it is the root node... for consistency
                    subsequentActions.AddRange(StartStep((AbstractGuardTourStepInstance)instance, startTime, tourInstance));
            }
            // check all the steps in the group to see if they are properly activated Eg, activate all the steps in this branch, if it starts with a non group instance
            foreach (var step in instance.OrderedSteps.Where(p => !p.IsCompleted))
            {
                if (step is GuardTourStepGroupInstance)
                {
                    if (((GuardTourStepGroupInstance)step).Steps.All(p => p.State == GuardTourStepState.NotStarted))
                    {
                        subsequentActions.AddRange(StartStep((GuardTourStepGroupInstance)step, startTime, tourInstance));
                    }
                    else
                    {
                        subsequentActions.AddRange(StartNextSteps((GuardTourStepGroupInstance)step, startTime, tourInstance));
                    }
                    // Processing stops at the first incomplete child group: that branch owns
                    // progress until it completes, so later siblings are not touched in this pass.
                    return subsequentActions;
                }
                // An incomplete plain step that is already waiting or in progress means the group
                // is already active, so nothing further is started.
                if (step.State != GuardTourStepState.NotStarted)
                    return subsequentActions;
                // In an ordered group only the first incomplete not-started step is started; in an
                // unordered group each one is set to Waiting and the loop carries on.
                if (instance.Definition.IsOrdered)
                {
                    subsequentActions.AddRange(StartStep(step, startTime, tourInstance));
                    return subsequentActions;
                }
                step.State = GuardTourStepState.Waiting;
            }

            return subsequentActions;
        }
        #endregion
    }
}
