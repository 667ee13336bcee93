/*
 * Pairs a guard tour instance with a step Guid in a mutable holder, without checking either value.
 */
using System;
using IXLAVO.Integriti.DbObjects.GuardTour;

namespace App.Mqtt
{
    public class TourStepReference
    {
        private GuardTourInstance tour;
        private Guid stepId;

        /// <summary>
        /// Assigns through the property setters; a null tour or Guid.Empty is stored unchanged.
        /// </summary>
        public TourStepReference(GuardTourInstance tour, Guid stepId)
        {
            Tour = tour;
            StepID = stepId;
        }

        public GuardTourInstance Tour
        {
            get
            {
                return tour;
            }
            set
            {
                tour = value;
            }
        }

        /// <summary>
        /// Setter replaces the step without checking it against Tour.
        /// </summary>
        public Guid StepID
        {
            get
            {
                return stepId;
            }
            set
            {
                stepId = value;
            }
        }
    }
}
