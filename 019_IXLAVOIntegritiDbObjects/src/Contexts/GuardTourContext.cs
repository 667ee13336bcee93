/*
 * Models guard tour events as contexts: a base context carrying the tour, the current step and the
 * moment the event occurred, plus three subclasses for out-of-sequence steps, steps performed too
 * soon, and warnings. The base passes the tour's guard up as the context user. Each class hides
 * GetPropertyDescriptors with its own static list that relabels the shared members for its event.
 * Only the warning context extends the base list rather than rebuilding it. Related items and the
 * CCTV playback time come from the tour, falling back to the occurrence time when no tour is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    [IRDisplayName("Guard Tour Context")]
    public class GuardTourContext : ContextBase
    {
        /// <summary>
        /// tour.Guard is read before the body runs, so a null tour throws NullReferenceException
        /// here; step and date are stored unchecked.
        /// </summary>
        public GuardTourContext(GuardTourInstance tour, AbstractGuardTourStepInstance step, DateTimeOffset dateOccured) : base(tour.Guard)
        {
            Tour = tour;
            CurrentStep = step;
            DateTimeOccurred = dateOccured;
        }

        public GuardTourInstance Tour { get; set; }

        public AbstractGuardTourStepInstance CurrentStep { get; set; }

        public DateTimeOffset DateTimeOccurred { get; set; }


        /// <summary>
        /// The occurrence descriptor name is taken from the DateTimeOccurred property, so a lookup
        /// by this name matches that property.
        /// </summary>
        public new static List<System.ComponentModel.PropertyDescriptor> GetPropertyDescriptors()
        {
            var l = new List<System.ComponentModel.PropertyDescriptor>();

            l.Add(
                new DynamicPropertyDescriptor(nameof(Tour), typeof(GuardTourInstance),
                    new Attribute[] { new IRDisplayNameAttribute("Guard Tour") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(DateTimeOccurred), typeof(DateTimeOffset),
                    new Attribute[] { new IRDisplayNameAttribute("Date/Time Occurred") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(CurrentStep), typeof(GuardTourStepInstance),
                    new Attribute[] { new IRDisplayNameAttribute("Current Step") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(User), typeof(User),
                    new Attribute[] { new IRDisplayNameAttribute("User (Guard on Tour)") }));

            return l;
        }


        public override List<AbstractIntegritiObject> ExtractAssociatedEntities()
        {
            // Adds nothing beyond the base entities; only nulls are removed.
            var entities = base.ExtractAssociatedEntities();

            return entities.Where(c => c != null).ToList();
        }

        public override List<DBObject> ExtractAssociatedItems()
        {
            // A null tour gives an empty list, not a list containing null.
            if (Tour == null)
            {
                return new List<DBObject>();
            }

            return new List<DBObject>{Tour};
        }

        public override DateTimeOffset ExtractCCTVPlaybackTime(bool lastModified)
        {
            if (Tour == null)
            {
                return DateTimeOccurred;
            }

            // The mapping is reversed from the other contexts: lastModified false gives
            // DateTimeOccurred, true gives the tour's TourStartDate. For example, a tour started
            // at 08:00 with a step at 08:40 yields 08:40 for false and 08:00 for true.
            return !lastModified ? DateTimeOccurred : Tour.TourStartDate;
        }
    }

    /// <summary>
    /// As its descriptor labels show, CurrentStep is presented here as the skipped step and
    /// PerformedStep as the step actually performed.
    /// </summary>
    public class GuardTourOutOfSequenceContext : GuardTourContext
    {
        public GuardTourOutOfSequenceContext(GuardTourInstance tour, AbstractGuardTourStepInstance currentStep,
            DateTimeOffset dateOccured, AbstractGuardTourStepInstance performedStep) : base(
            tour, currentStep, dateOccured)
        {
            PerformedStep = performedStep;
        }

        public AbstractGuardTourStepInstance PerformedStep { get; set; }

        /// <summary>
        /// Rebuilt rather than extended, so the base list's User descriptor is not included here.
        /// </summary>
        public new static List<System.ComponentModel.PropertyDescriptor> GetPropertyDescriptors()
        {
            var l = new List<System.ComponentModel.PropertyDescriptor>();

            l.Add(
                new DynamicPropertyDescriptor(nameof(Tour), typeof(GuardTourInstance),
                    new Attribute[] { new IRDisplayNameAttribute("Guard Tour") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(DateTimeOccurred), typeof(DateTimeOffset),
                    new Attribute[] { new IRDisplayNameAttribute("Date/Time Performed") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(CurrentStep), typeof(GuardTourStepInstance),
                    new Attribute[] { new IRDisplayNameAttribute("Skipped Step") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(PerformedStep), typeof(GuardTourStepInstance),
                    new Attribute[] { new IRDisplayNameAttribute("Performed Step") }));

            return l;
        }
    }

    public class GuardTourTooSoonContext : GuardTourContext
    {
        /// <summary>
        /// The performed step is passed to the base as CurrentStep, so in this context CurrentStep
        /// is the step done early.
        /// </summary>
        public GuardTourTooSoonContext(GuardTourInstance tour, AbstractGuardTourStepInstance performedStep, DateTimeOffset dateTimePerformed, TimeSpan timePerformedTooSoon) 
            : base(tour, performedStep, dateTimePerformed)
        {
            TimePerformedTooSoon = timePerformedTooSoon;
            // Copied from the step's definition at construction, so performedStep and its
            // StepDefinition must be non-null. Being a TimeSpan, it does not follow later changes
            // to the definition.
            MinimumTime = performedStep.StepDefinition.MinimumTime;
        }

        public TimeSpan TimePerformedTooSoon { get; set; }

        public TimeSpan MinimumTime { get; set; }

        public new static List<System.ComponentModel.PropertyDescriptor> GetPropertyDescriptors()
        {
            var l = new List<System.ComponentModel.PropertyDescriptor>();

            l.Add(
                new DynamicPropertyDescriptor(nameof(Tour), typeof(GuardTourInstance),
                    new Attribute[] { new IRDisplayNameAttribute("Guard Tour") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(DateTimeOccurred), typeof(DateTimeOffset),
                    new Attribute[] { new IRDisplayNameAttribute("Date/Time Performed") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(CurrentStep), typeof(AbstractGuardTourStepInstance),
                    new Attribute[] { new IRDisplayNameAttribute("Performed Step") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(TimePerformedTooSoon), typeof(TimeSpan),
                    new Attribute[] { new IRDisplayNameAttribute("Time Performed Too Soon") }));
            l.Add(
                new DynamicPropertyDescriptor(nameof(MinimumTime), typeof(TimeSpan),
                    new Attribute[] { new IRDisplayNameAttribute("Performed Step's Earliest Before Expected") }));

            return l;
        }
    }

    public class GuardTourWarningContext : GuardTourContext
    {
        public GuardTourWarningContext(GuardTourInstance tour, AbstractGuardTourStepInstance currentStep,
            DateTimeOffset dateTimeOccurred) : base(
            tour, currentStep, dateTimeOccurred)
        {
            // WarningDelta is copied from the current step's definition, so currentStep and its
            // StepDefinition must be non-null.
            CurrentStepTimeBeforeWarning = currentStep.StepDefinition.WarningDelta;
        }

        public TimeSpan CurrentStepTimeBeforeWarning { get; set; }

        public new static List<System.ComponentModel.PropertyDescriptor> GetPropertyDescriptors()
        {
            // Starts from the base class's list, which is built fresh on each call, so appending
            // here leaves GuardTourContext's result untouched. The result holds the four base
            // descriptors followed by this one.
            var l = GuardTourContext.GetPropertyDescriptors();
            l.Add(
                new DynamicPropertyDescriptor(nameof(CurrentStepTimeBeforeWarning), typeof(TimeSpan),
                    new Attribute[] { new IRDisplayNameAttribute("Current Step's Time Before Warning") }));

            return l;
        }
    }
}
