/*
 * Base for evaluators that check one trigger type against an incoming object and complete matching
 * guard tour steps. EvaluateTriggers walks every monitor entry's active bindings of type TTrigger
 * and asks the subclass's ShouldFire whether each should fire. It gathers the hits as step
 * references and only then hands them to DispatchActions, so all scanning ends before any step is
 * completed. Dispatch needs the GuardTour licence feature and completes each step on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Mqtt;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    public abstract class TriggerEvaluatorBase<TTrigger> : IDisposable where TTrigger : TriggerBase
    {
        /// <summary>
        /// Passed to each GuardTourRunner when a step is completed.
        /// </summary>
        protected DatabaseManager Context;
        private GuardTourMonitor monitor;

        /// <summary>
        /// Subclass rule deciding whether an object satisfies a binding for the given tour.
        /// </summary>
        protected abstract bool ShouldFire(DBObject obj, TriggerBinding2 binding, GuardTourInstance tour);

        public TriggerEvaluatorBase(DatabaseManager context)
        {
            Context = context;
            monitor = GuardTourMonitor.Instance;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// True when the monitor tracks at least one entry.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return monitor.Entries.Any();
            }
        }

        public void EvaluateTriggers(DBObject obj, DateTimeOffset timestamp)
        {
            List<TourStepReference> tasks = new List<TourStepReference>();
            foreach (var state in monitor.Entries)
            {
                var triggers = state.ActiveTriggers;
                // Bindings of other trigger types are left to evaluators of those types.
                foreach (var binding in triggers.Where(b => b.Trigger is TTrigger))
                {
                    if (ShouldFire(obj, binding, state.Tour))
                    {
                        tasks.Add(new TourStepReference(state.Tour, binding.Step.ID));
                    }
                }
            }
            DispatchActions(tasks, obj, timestamp);
        }

        internal void DispatchActions(List<TourStepReference> tasks, object obj, DateTimeOffset timestamp)
        {
            // With no tasks nothing is done, and the licence is not checked.
            if (tasks.Any() == false)
                return;

            if (!LicenseManager2.Instance.HasFeature(FeatureType.GuardTour))
                return;

            foreach(var task in tasks)
            {
                try
                {
                    // Each task gets a fresh runner inside the retry wrapper, so a retry starts
                    // from a new runner for that tour and step.
                    RetryRunner.Run("", () =>
                    {
                        GuardTourRunner activator =
                            new GuardTourRunner(task.Tour.ID, task.StepID, Context);

                        // Completion is stamped with the time of the event, not the dispatch time.
                        activator.CompleteCurrentStep(timestamp);

                        Scheduling.GuardTourStarter.RunTourActions(activator.TourActions);
                    }, 5);
                }
                catch (Exception e)
                {
                    // Failure is logged per task, so later tasks in the list still run.
                    Log.WriteException(LogLevel.Error, e, "Error while trying to trigger task");
                }
            }
        }
    }
}
