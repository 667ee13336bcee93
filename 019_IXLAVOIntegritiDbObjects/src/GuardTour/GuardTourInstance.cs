using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.GuardTour
{
    /// <summary>
    /// One run of a guard tour: the guard walking it, the definition it follows and the state of each of its steps.
    /// </summary>
    [Serializable]
    [Table]
    [EntityDisplayName("Guard Tour", "Guard Tours")]
    public class GuardTourInstance : DBObject
    {
        public GuardTourInstance()
        {
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        [IRDisplayName("Database ID")]
        [ReadOnly(true)]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public Guid ID { get; set; }

        [IRDisplayName("Guard")]
        [ManyToOne(ColumnName = "Guard_ID", NotEnforced = true)]
        public User Guard { get; set; }

        [IRDisplayName("Guard Tour Definition")]
        [ManyToOne(ColumnName = "Definition_ID", NotEnforced = true)]
        public GuardTourDefinition Definition { get; set; }

        /// <summary>
        /// The definition the tour is started from; the same link as Definition.
        /// </summary>
        [XmlIgnore]
        public GuardTourDefinition TourDefinition { get => Definition; set => Definition = value; }

        [IRDisplayName("State")]
        [Column]
        public GuardTourState State { get; set; }

        [IRDisplayName("Tour Start Date")]
        [Column]
        public DateTimeOffset TourStartDate { get; set; }

        [IRDisplayName("Tour End Date")]
        [Column]
        public DateTimeOffset TourEndDate { get; set; }

        [Column]
        public DateTimeOffset TourEndDateByReview { get; set; }

        [Column]
        public DateTimeOffset LastStepCompleteDate { get; set; }

        /// <summary>
        /// The root group of step instances, mirroring the definition's steps.
        /// </summary>
        [XmlIgnore]
        public GuardTourStepGroupInstance TourStepGroup { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string XMLSerialisedStepGroup
        {
            get => TourStepGroup == null ? null : SerializeHelper.SerializeItem(TourStepGroup);
            set => TourStepGroup = string.IsNullOrEmpty(value) ? null : SerializeHelper.DeserializeItem<GuardTourStepGroupInstance>(value);
        }

        public bool IsCompleted => State == GuardTourState.Finished || State == GuardTourState.ForcedStop;

        /// <summary>
        /// The deepest started step, or null when none is started.
        /// </summary>
        public AbstractGuardTourStepInstance CurrentStep()
        {
            return TourStepGroup?.FindActiveStep();
        }

        /// <summary>
        /// Builds the step instances from the definition's steps and starts the tour at the given time, returning the
        /// actions the start raises.
        /// </summary>
        public List<TourAction> GetTourActions(DateTimeOffset time)
        {
            TourStepGroup = new GuardTourStepGroupInstance
            {
                StepDefinition = SerializeHelper.DeserializeItem<GuardTourStepGroup>(Definition.XMLSerialisedStepGroup)
            };
            TourStepGroup.BuildStepInstances();
            return global::App.Mqtt.GuardTourOperations.StartTour(this, time);
        }

        /// <summary>
        /// Ends the tour at the given time: forced ends stop it, others finish it.
        /// </summary>
        public void EndTour(bool isForced, DateTimeOffset now)
        {
            TourEndDate = now;
            State = isForced ? GuardTourState.ForcedStop : GuardTourState.Finished;
        }

        /// <summary>
        /// Completes a step (forced or not) at the given time and returns its end actions, preceded by its too soon
        /// actions when it took less than its minimum time. Without a review date the step counts as completed by
        /// review at the same time.
        /// </summary>
        public static List<TourAction> CompleteStep(AbstractGuardTourStepInstance step, GuardTourInstance tour, DateTimeOffset now, DateTimeOffset reviewDate, bool isForced)
        {
            var actions = new List<TourAction>();
            AbstractGuardTourStep definition = step.StepDefinition;

            TimeSpan taken = now - step.Started;
            if (taken < definition.MinimumTime)
            {
                TimeSpan tooSoon = definition.MinimumTime - taken;
                actions.Add(new TourAction(definition.TooSoonAction, new GuardTourTooSoonContext(tour, step, now, tooSoon)));
                if (!definition.SupressGlobalTooSoonAction)
                    actions.Add(new TourAction(tour.Definition.GlobalTooSoonAction, new GuardTourTooSoonContext(tour, step, now, tooSoon)));
            }

            step.State = isForced ? GuardTourStepState.CompletedForced : GuardTourStepState.Completed;
            step.Completed = now;
            step.CompletedByReview = reviewDate == DateTimeOffset.MinValue ? now : reviewDate;
            tour.LastStepCompleteDate = now;

            actions.Add(new TourAction(definition.EndAction, new GuardTourContext(tour, step, now)));
            if (!definition.SupressGlobalEndAction)
                actions.Add(new TourAction(tour.Definition.GlobalEndAction, new GuardTourContext(tour, step, now)));
            return actions;
        }

        /// <summary>
        /// Marks the still open steps among the given ones (in tour order, the current step first) Skipped, because
        /// performedStep (may be null) was done out of sequence, and returns the out of sequence actions: those of every
        /// skipped step when the definition executes all skipped steps' actions, otherwise those of the current step.
        /// </summary>
        public static List<TourAction> SkipGuardTourSteps(IEnumerable<AbstractGuardTourStepInstance> steps, AbstractGuardTourStepInstance performedStep, GuardTourInstance tour, DateTimeOffset now)
        {
            var skipped = steps.Where(s => AbstractGuardTourStepInstance.SkippableStepStates.Contains(s.State)).ToList();
            foreach (var step in skipped)
                step.State = GuardTourStepState.Skipped;

            var actions = new List<TourAction>();
            foreach (var step in tour.Definition.ExecuteSkippedStepsActions ? skipped : skipped.Take(1).ToList())
            {
                actions.Add(new TourAction(step.StepDefinition.OutOfSequenceAction, new GuardTourOutOfSequenceContext(tour, step, now, performedStep)));
                if (!step.StepDefinition.SupressGlobalOutOfSequenceAction)
                    actions.Add(new TourAction(tour.Definition.GlobalOutOfSequenceAction, new GuardTourOutOfSequenceContext(tour, step, now, performedStep)));
            }
            return actions;
        }
    }
}
