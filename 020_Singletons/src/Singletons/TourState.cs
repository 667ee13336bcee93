/*
 * Holds the trigger bindings for one guard tour instance and works out which of them are live. The
 * constructor builds a binding for every trigger on every step of the tour's definition and
 * prepares each trigger with the session. It then keeps as active only the bindings whose step is
 * still open in the instance's step tree. Reload swaps in a fresh instance and recomputes the
 * active set against the same bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Mqtt;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.ORM;

namespace Singletons
{
    public class TourState
    {
        /// <summary>
        /// Instance whose step tree decides which bindings are active.
        /// </summary>
        private GuardTourInstance tour;
        private GuardTourDefinition tourDef;
        /// <summary>
        /// Subset of triggers whose step is not yet completed; replaced as a whole, never edited in
        /// place.
        /// </summary>
        private List<TriggerBinding2> activeTriggers =
            new List<TriggerBinding2>();
        /// <summary>
        /// One binding per trigger per definition step, built once in the constructor.
        /// </summary>
        private List<TriggerBinding2> triggers =
            new List<TriggerBinding2>();

        public TourState(GuardTourInstance tourInstance, ISession session)
        {
            Tour = tourInstance;
            Tour.Definition = Tour.ResolveDefinition();
            TourDef = tourInstance.TourDefinition;

            // Only GuardTourStep entries carry triggers here; other step kinds are skipped by
            // OfType.
            foreach (var step in tourInstance.TourDefinition.GetAllSteps().OfType<GuardTourStep>())
            {
                foreach (var trigger in
                    step.GetTriggers())
                {
                    Triggers.Add(new TriggerBinding2(step, trigger,
                        trigger is IXLAVO.Integriti.Common.Scheduler.ReviewTrigger rt ? ReviewTriggerLoader.ReadTransitions(rt.FilterStack) : null));
                }
            }
            foreach (var binding in Triggers)
            {
                    binding.Trigger.PrepareForUse(session as IDBObjectGetter);
            }

            // Must run after Triggers is filled, since the active set is a filter over it.
            ActiveTriggers = GetActiveTriggers(tourInstance);
        }

        public List<TriggerBinding2> ActiveTriggers
        {
            get
            {
                return activeTriggers;
            }
            private set
            {
                activeTriggers = value;
            }
        }

        public List<TriggerBinding2> Triggers
        {
            get
            {
                return triggers;
            }
            private set
            {
                triggers = value;
            }
        }

        public GuardTourInstance Tour
        {
            get
            {
                return tour;
            }
            private set
            {
                tour = value;
            }
        }

        public GuardTourDefinition TourDef
        {
            get
            {
                return tourDef;
            }
            set
            {
                tourDef = value;
            }
        }

        /// <summary>
        /// Bindings are not rebuilt, so the new instance is given the definition they came from.
        /// </summary>
        public void Reload(GuardTourInstance tourInstance)
        {
            tourInstance.Definition = tourInstance.ResolveDefinition();
            tourInstance.TourDefinition = TourDef;
            // The active set is computed before Tour is swapped, from the incoming instance.
            ActiveTriggers = GetActiveTriggers(tourInstance);
            Tour = tourInstance;
        }

        private List<TriggerBinding2> GetActiveTriggers(GuardTourInstance tourInstance)
        {
            HashSet<Guid> stepIds = new HashSet<Guid>();
            CollectOpenStepIds(tourInstance.TourStepGroup, stepIds);

            // Matching assumes an instance step's Id equals the ID of its definition step.
            return Triggers.Where(binding => stepIds.Contains(binding.Step.ID)).ToList();
        }

        /// <summary>
        /// Recurses only into open groups, so children of a completed group are never collected.
        /// Example: root holds A (done) and group B (open) containing C (open) and D (done), giving
        /// {B, C}.
        /// </summary>
        private static void CollectOpenStepIds(GuardTourStepGroupInstance group, HashSet<Guid> stepIds)
        {
            foreach (var c in group.Steps.Where(step => !step.IsCompleted))
            {
                stepIds.Add(c.Id);
                if (c is GuardTourStepGroupInstance childGroup)
                {
                    CollectOpenStepIds(childGroup, stepIds);
                }
            }
        }
    }
}
