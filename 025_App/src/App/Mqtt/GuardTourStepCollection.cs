/*
 * Keeps a guard tour's step instances and step groups in one flat list in insertion order and
 * exposes them by kind through Steps and StepGroups. AddStep links each item to its parent group
 * and records its state by id.
 */
using IXLAVO.Integriti.DbObjects.GuardTour;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Mqtt
{
    public class GuardTourStepCollection : IEnumerable<AbstractGuardTourStepInstance>
    {
        List<AbstractGuardTourStepInstance> _FlatList = new List<AbstractGuardTourStepInstance> { };
        /// <summary>
        /// Holds each state as it was when the item was added. Later changes to a step's State are
        /// not reflected here.
        /// </summary>
        public Dictionary<Guid, GuardTourStepState> StateById = new Dictionary<Guid, GuardTourStepState>();

        public IEnumerator<AbstractGuardTourStepInstance> GetEnumerator()
        {
            return _FlatList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerable<GuardTourStepGroupInstance> StepGroups
        {
            get
            {
                // Filtered lazily over the live list, so items added later appear on the next
                // enumeration.
                return _FlatList.OfType<GuardTourStepGroupInstance>();
            }
        }

        public IEnumerable<GuardTourStepInstance> Steps
        {
            get
            {
                return _FlatList.OfType<GuardTourStepInstance>();
            }
        }

        public void AddStep(AbstractGuardTourStepInstance step, GuardTourStepGroupInstance parentGroup)
        {
            step.__Parent = parentGroup;
            // True only when there is a parent group whose definition is unordered. Top-level
            // items get false.
            step.__PartOfUnOrderedGroup = parentGroup != null && !parentGroup.Definition.IsOrdered;
            _FlatList.Add(step);
            // Dictionary.Add throws on a repeated Id, so each item can be added only once.
            StateById.Add(step.Id, step.State);
        }
    }
}
