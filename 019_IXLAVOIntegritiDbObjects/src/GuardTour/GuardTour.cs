/*
 * Defines guard-tour step definitions and the runtime instances that track each step's progress.
 * Step definitions are XML-serialized: timings persist as tick counts behind TimeSpan wrappers,
 * and a group keeps its child definitions as an XML string that is deserialized lazily and cached.
 * Group timings are the sums of their children's timings. A group instance is built by walking its
 * definition's StepList into a tree of leaf and group instances. FindActiveStep then searches that
 * tree by Rank for the step currently in progress. Instance timestamps persist as round-trip
 * strings, and MinValue or MaxValue mark a time that has not happened yet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.GuardTour
{
    /// <summary>
    /// Pairs a raw action XML string with the tour context it should run against; both are stored
    /// exactly as passed and can be replaced later.
    /// </summary>
    public class TourAction
    {
        public TourAction(string i1, GuardTourContext i2)
        {
            TaskActionXML = i1;
            Context       = i2;
        }

        public string TaskActionXML { get; set; }

        public GuardTourContext Context { get; set; }
    }

    /// <summary>
    /// The XmlInclude attributes let XmlSerializer write and read both concrete subclasses through
    /// an AbstractGuardTourStep-typed list, which GuardTourStepGroup relies on for
    /// XMLSerialisedSteps.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(GuardTourStep))]
    [XmlInclude(typeof(GuardTourStepGroup))]
    public abstract class AbstractGuardTourStep
    {
        /// <summary>
        /// These tick properties are what XML serialization persists, because the TimeSpan wrappers
        /// below are XmlIgnore. Defaults: expected 1 min, too-soon 30 s, warning 1 min, overdue 2
        /// min.
        /// </summary>
        public long ExpectedTimeTicks { get; set; } = new TimeSpan(0, 1, 00).Ticks;
        public long TooSoonDeltaTicks { get; set; } = new TimeSpan(0, 0, 30).Ticks;
        public long WarningDeltaTicks  { get; set; } = new TimeSpan(0, 1, 00).Ticks;
        public long OverdueDeltaTicks  { get; set; } = new TimeSpan(0, 2, 00).Ticks;

        /// <summary>
        /// Each new definition gets a fresh Guid. Because ID has a public setter, deserialization
        /// overwrites it with the stored value.
        /// </summary>
        public AbstractGuardTourStep() => ID = Guid.NewGuid();

        public Guid ID { get; set; }

        [IRCategory("Configuration")]
        [IRDisplayName("Name")]
        [IRDescription("The name of this step.")]
        [Visibility(VisLevel.InGrid                 |
                    VisLevel.InPropertyGrid         |
                    VisLevel.InWebInterface         |
                    VisLevel.AutoExpand             |
                    VisLevel.InMultiSelect          |
                    VisLevel.ImportExport           |
                    VisLevel.Filter                 |
                    VisLevel.ImportKey)]
        public string Name { get; set; }

        public int Rank { get; set; }

        #region Entities / Ref's

        /// <summary>
        /// Reads and writes CCTVEntity.ID, creating the reference on first write. When no entity is
        /// set, the getter returns 0.
        /// </summary>
        public long m_obj_id
        {
            get => CCTVEntity?.ID ?? 0;
            set
            {
                if (CCTVEntity == null)
                {
                    CCTVEntity = new SerializedEntityRef<Entity>();
                }

                CCTVEntity.ID = value;
            }
        }

        /// <summary>
        /// XmlSerializer honours ShouldSerialize methods, so returning false keeps this mirror of
        /// CCTVEntity.ID out of the XML.
        /// </summary>
        public bool ShouldSerializem_obj_id() => false;

        /// <summary>
        /// Same lazy-creation pattern as m_obj_id, but for the entity name. It returns null when no
        /// entity is set.
        /// </summary>
        public string m_obj_name
        {
            get => CCTVEntity?.Name;
            set
            {
                if (CCTVEntity == null)
                {
                    CCTVEntity = new SerializedEntityRef<Entity>();
                }

                CCTVEntity.Name = value;
            }
        }

        /// <summary>
        /// Excluded from XML for the same reason as m_obj_id.
        /// </summary>
        public bool ShouldSerializem_obj_name() => false;

        [IRDescription("This entity is used for the purposes of associating CCTV footage with this step.")]
        [TypeFilter(typeof(Door),
                    typeof(Area),
                    typeof(DoorList),
                    typeof(AreaList),
                    typeof(Location))]
        [IRCategory("Configuration")]
        [IRDisplayName("CCTV Entity")]
        public SerializedEntityRef<Entity> CCTVEntity { get; set; }

        #endregion

        #region Timings

        /// <summary>
        /// The editor's upper bound is ushort.MaxValue * 1000 = 65,535,000 ms, which is 18 h 12 min
        /// 15 s.
        /// </summary>
        [TimeEditor(MinimumValueMS       = 0,
                    MaximumValueMS       = ushort.MaxValue * 1000,
                    EditMask             = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRDescription("The expected amount of time that the Step takes to complete.")]
        [IRCategory("Step Timers")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [XmlIgnore]
        [IRDisplayName("Expected Time")]
        public virtual TimeSpan ExpectedTime
        {
            // Only the tick value is stored, so this property and ExpectedTimeTicks always
            // describe the same duration.
            get => TimeSpan.FromTicks(ExpectedTimeTicks);
            set => ExpectedTimeTicks = value.Ticks;
        }

        [IRCategory("Step Timers")]
        [XmlIgnore]
        [TimeEditor(MinimumValueMS       = 0,
                    MaximumValueMS       = ushort.MaxValue * 1000,
                    EditMask             = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRDescription("If this step is completed in a shorter amount of time than this value, the 'Too Soon' actions(s) will be invoked.")]
        [IRDisplayName("Minimum Time")]
        public virtual TimeSpan MinimumTime
        {
            get => TimeSpan.FromTicks(TooSoonDeltaTicks);
            set => TooSoonDeltaTicks = value.Ticks;
        }

        [XmlIgnore]
        [TimeEditor(MinimumValueMS       = 0,
                    MaximumValueMS       = ushort.MaxValue * 1000,
                    EditMask             = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRDisplayName("Warning Time")]
        [IRDescription("The amount of extra time (in addition to) the 'Expected Time' that can pass before the 'Warning' actions(s) will be invoked.")]
        [IRCategory("Step Timers")]
        public virtual TimeSpan WarningDelta
        {
            get => TimeSpan.FromTicks(WarningDeltaTicks);
            set => WarningDeltaTicks = value.Ticks;
        }

        [IRDescription("The amount of extra time (in addition to) the 'Expected Time' that can pass before the step is considered Overdue, and the 'Overdue' actions(s) will be invoked.")]
        [IRDisplayName("Overdue Time")]
        [IRCategory("Step Timers")]
        [XmlIgnore]
        [TimeEditor(MinimumValueMS       = 0,
                    MaximumValueMS       = ushort.MaxValue * 1000,
                    EditMask             = "hh 'hours' mm 'mins' ss 'secs'")]
        public virtual TimeSpan OverdueDelta
        {
            get => TimeSpan.FromTicks(OverdueDeltaTicks);
            set => OverdueDeltaTicks = value.Ticks;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Each action is stored as an XML document string in a database column of XML type; the
        /// content is not parsed here.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string StartAction { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string EndAction { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string TooSoonAction { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string WarningAction { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string OverdueAction { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string OutOfSequenceAction { get; set; }

        /// <summary>
        /// These flags are stored per step alongside the action strings and are not read anywhere
        /// in this code.
        /// </summary>
        public bool SupressGlobalStartAction { get; set; }

        public bool SupressGlobalEndAction { get; set; }

        public bool SupressGlobalTooSoonAction { get; set; }

        public bool SupressGlobalWarningAction { get; set; }

        public bool SupressGlobalOverdueAction { get; set; }

        public bool SupressGlobalOutOfSequenceAction { get; set; }

        #endregion

        [IRDisplayName("Step Instructions")]
        [IRCategory("Configuration")]
        [IRDescription("A short description of what to do to complete this step")]
        public string Instructions { get; set; }
    }

    [Serializable]
    public class GuardTourStep : AbstractGuardTourStep
    {
        /// <summary>
        /// Live trigger objects are excluded from XML. Only XMLSerialisedTriggerList is persisted.
        /// </summary>
        [XmlIgnore] public List<object> m_Triggers;

        public GuardTourStep() { }

        public string XMLSerialisedTriggerList { get; set; }
    }

    [Serializable]
    public class GuardTourStepGroup : AbstractGuardTourStep, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Cache filled on first StepList access. Afterwards, changes to XMLSerialisedSteps are not
        /// picked up by this instance.
        /// </summary>
        private List<AbstractGuardTourStep> m_deserialisedSteps;

        public GuardTourStepGroup() { }

        public string XMLSerialisedSteps { get; set; }

        /// <summary>
        /// Never returns null: DeserialiseSteps substitutes an empty list when the XML yields
        /// nothing.
        /// </summary>
        [XmlIgnore]
        public List<AbstractGuardTourStep> StepList
        {
            get
            {
                DeserialiseSteps();

                return m_deserialisedSteps;
            }
        }

        [IRDisplayName("Is Ordered")]
        [IRCategory("Group Step Settings")]
        [IRDescription("If ticked, the steps " +
                       "contained within this group are " +
                       "expected to be executed in order, " +
                       "causing \"Skipped Actions\" to be executed " +
                       "if they are not completed in order")]
        public bool IsOrdered { get; set; }

        /// <summary>
        /// The getter sums the children, and nested groups sum their own children, so the total is
        /// recursive. Example: children of 1 min and 2 min give 3 min. The setter still writes the
        /// base ticks, which are serialized but ignored by this getter.
        /// </summary>
        [XmlIgnore]
        public override TimeSpan ExpectedTime
        {
            get => new TimeSpan(StepList.Select(s => s.ExpectedTime.Ticks).Sum());
            set => base.ExpectedTime = value;
        }

        [XmlIgnore]
        public override TimeSpan MinimumTime
        {
            get => new TimeSpan(StepList.Select(s => s.MinimumTime.Ticks).Sum());
            set => base.MinimumTime = value;
        }

        [XmlIgnore]
        public override TimeSpan WarningDelta
        {
            get => new TimeSpan(StepList.Select(s => s.WarningDelta.Ticks).Sum());
            set => base.WarningDelta = value;
        }

        [XmlIgnore]
        public override TimeSpan OverdueDelta
        {
            get => new TimeSpan(StepList.Select(s => s.OverdueDelta.Ticks).Sum());
            set => base.OverdueDelta = value;
        }

        #region Dynamic Visibility

        /// <summary>
        /// Hides the four timing properties, because a group's values are computed from its
        /// children rather than edited. Every other property name is visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(ExpectedTime):
                case nameof(OverdueDelta):
                case nameof(MinimumTime):
                case nameof(WarningDelta):
                    return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Runs at most once per object while it returns a list. Deserialization is attempted
        /// first, and an empty list replaces a null result.
        /// </summary>
        private void DeserialiseSteps()
        {
            if (m_deserialisedSteps != null)
            {
                return;
            }

            if ((m_deserialisedSteps = SerializeHelper.DeserializeItem<List<AbstractGuardTourStep>>(XMLSerialisedSteps)) != null)
            {
                return;
            }

            m_deserialisedSteps = new List<AbstractGuardTourStep>();
        }

        /// <summary>
        /// Depth-first, pre-order flattening into the caller's list, which is appended to and not
        /// cleared. At each level children are sorted by Rank, and a group is added before its own
        /// children. OrderBy is stable, so equal ranks keep StepList order.
        /// </summary>
        public void GetStepsInOrder(List<AbstractGuardTourStep> steps)
        {
            foreach (var s in StepList.OrderBy(s => s.Rank))
            {
                steps.Add(s);

                if (s is GuardTourStepGroup group)
                {
                    group.GetStepsInOrder(steps);
                }
            }
        }

        /// <summary>
        /// Example: an ordered group with three children yields the translated "Group Step
        /// containing 3 step/s in order".
        /// </summary>
        public string Description() => TS.TranslateFS("Group Step containing {0} step/s in {1}",
                                                      StepList.Count,
                                                      IsOrdered
                                                              ? TS.Translate("order")
                                                              : TS.Translate("any order"));
    }

    [Serializable]
    [XmlInclude(typeof(GuardTourStepInstance))]
    [XmlInclude(typeof(GuardTourStepGroupInstance))]
    public abstract class AbstractGuardTourStepInstance
    {
        /// <summary>
        /// These sentinels mean "not yet": Started at MinValue marks an unstarted step, and the
        /// timeouts and completion times sit at MaxValue until set. The display texts below test
        /// these exact values.
        /// </summary>
        public AbstractGuardTourStepInstance()
        {
            Started           = DateTimeOffset.MinValue;
            WarningTimeout    = DateTimeOffset.MaxValue;
            OverdueTimeout    = DateTimeOffset.MaxValue;
            Completed         = DateTimeOffset.MaxValue;
            CompletedByReview = DateTimeOffset.MaxValue;
        }

        /// <summary>
        /// Started appears both here and in StartedStepStates, so a step in progress counts as
        /// skippable.
        /// </summary>
        public static List<GuardTourStepState> SkippableStepStates =
                new List<GuardTourStepState>
                {
                        GuardTourStepState.Started,
                        GuardTourStepState.NotStarted,
                        GuardTourStepState.Waiting
                };

        public static List<GuardTourStepState> CompletedStepStates =
                new List<GuardTourStepState>
                {
                        GuardTourStepState.Completed,
                        GuardTourStepState.CompletedForced,
                        GuardTourStepState.Skipped,
                        GuardTourStepState.ForcedStop
                };

        public static List<GuardTourStepState> StartedStepStates =
                new List<GuardTourStepState>
                {
                        GuardTourStepState.Started,
                        GuardTourStepState.Waiting
                };

        [IRDisplayName("Step Definition")]
        [IRDescription("Definition of this step, defined in the Tour it was created in. Contains Expected/Warning/Overdue and Too Soon timers.")]
        public AbstractGuardTourStep StepDefinition { get; set; }

        /// <summary>
        /// Mirrors the definition's ID, or Guid.Empty when no definition is attached.
        /// </summary>
        public Guid Id
        {
            get
            {
                if (StepDefinition != null)
                {
                    return StepDefinition.ID;
                }

                return Guid.Empty;
            }
        }

        [IRDescription("The current state of the Step.")]
        [IRDisplayName("Step State")]
        public GuardTourStepState State { get; set; }

        public bool IsStarted => StartedStepStates.Contains(State);

        public bool IsCompleted => CompletedStepStates.Contains(State);

        /// <summary>
        /// The XML carries timestamps as round-trip "o" strings because the DateTimeOffset
        /// properties are XmlIgnore. A value that fails to parse is ignored, leaving the
        /// constructor sentinel in place.
        /// </summary>
        public string WarningTimeoutString
        {
            get => WarningTimeout.ToString("o");
            set
            {
                if (DateTimeOffset.TryParse(value, out var x))
                {
                    WarningTimeout = x;
                }
            }
        }

        [IRDisplayName("Warning Timeout")]
        [XmlIgnore]
        [IRDescription("The Date/Time at which the Step will trigger a Warning Action.")]
        public DateTimeOffset WarningTimeout { get; set; }

        public bool HadWarning { get; set; }

        public string OverdueTimeoutString
        {
            get => OverdueTimeout.ToString("o");
            set
            {
                if (DateTimeOffset.TryParse(value, out var x))
                {
                    OverdueTimeout = x;
                }
            }
        }

        [IRDescription("The Date/Time at which the Step will be Overdue, triggering a Overdue Action.")]
        [XmlIgnore]
        [IRDisplayName("Overdue Timeout")]
        public DateTimeOffset OverdueTimeout { get; set; }

        public bool IsOverdue { get; set; }

        public string StartedString
        {
            get => Started.ToString("o");
            set
            {
                if (DateTimeOffset.TryParse(value, out var x))
                {
                    Started = x;
                }
            }
        }

        [IRDisplayName("Date/Time Started")]
        [IRDescription("The Date/Time when the Step began.")]
        [XmlIgnore]
        public DateTimeOffset Started { get; set; }

        /// <summary>
        /// Shows "-" while Started still holds the MinValue sentinel.
        /// </summary>
        public string StartedDisplayText
        {
            get
            {
                if (Started == DateTimeOffset.MinValue)
                {
                    return "-";
                }

                return Started.ToString();
            }
        }

        public string CompletedString
        {
            get => Completed.ToString("o");
            set
            {
                if (DateTimeOffset.TryParse(value, out var x))
                {
                    Completed = x;
                }
            }
        }

        [IRDisplayName("Date/Time Completed")]
        [IRDescription("The Date/Time when the Step was completed (if the step has been completed).")]
        [XmlIgnore]
        public DateTimeOffset Completed { get; set; }

        /// <summary>
        /// Shows "-" while Completed still holds the MaxValue sentinel.
        /// </summary>
        public string CompletedDisplayText
        {
            get
            {
                if (Completed == DateTimeOffset.MaxValue)
                {
                    return "-";
                }

                return Completed.ToString();
            }
        }

        public string CompletedByReviewString
        {
            get => CompletedByReview.ToString("o");
            set
            {
                if (DateTimeOffset.TryParse(value, out var x))
                {
                    CompletedByReview = x;
                }
            }
        }

        [IRDisplayName("Date/Time Completed By Review")]
        [XmlIgnore]
        [IRDescription("The Date/Time when the Step was completed according to Review (where trigger that ended the Step was a Review or Door/Area Trigger, otherwise will equal Date/Time Completed).")]
        public DateTimeOffset CompletedByReview { get; set; }

        [IRDisplayName("Notes")]
        public string Notes { get; set; }

        /// <summary>
        /// This and the timing properties below read StepDefinition without a null check, so they
        /// require a definition to be attached.
        /// </summary>
        [IRDescription("Instructions for this step as defined by it's definition.")]
        [IRDisplayName("Instructions")]
        public string Instructions => StepDefinition.Instructions;

        [IRDescription("The Expected Time taken to complete this step.")]
        [IRDisplayName("Expected Time")]
        public TimeSpan ExpectedTime => StepDefinition.ExpectedTime;

        public string ExpectedTimePrettyFormat => ExpectedTime.ToPrettyFormat();

        [IRDisplayName("Minimum Time")]
        [IRDescription("The Minimum Time taken to complete this step. Completing this step earlier will result in the step being performed Too Soon.")]
        public TimeSpan MinimumTime => StepDefinition.MinimumTime;

        public string MinimumTimePrettyFormat => MinimumTime.ToPrettyFormat();

        /// <summary>
        /// With the default timings this is 1 min + 2 min = 3 min. For a group, both terms are sums
        /// over its children.
        /// </summary>
        [IRDisplayName("Maximum Time")]
        [IRDescription("The Maximum Time taken to complete this step. Completing this step later will result in the step being Overdue.")]
        public TimeSpan MaximumTime => StepDefinition.ExpectedTime + StepDefinition.OverdueDelta;

        public string MaximumTimePrettyFormat => MaximumTime.ToPrettyFormat();

        /// <summary>
        /// Neither link is written to XML, so both have default values after deserialization until
        /// something sets them again.
        /// </summary>
        [XmlIgnore]
        public AbstractGuardTourStepInstance __Parent { get; set; }

        [XmlIgnore]
        public bool __PartOfUnOrderedGroup { get; set; }

        public override string ToString() => $"{ StepDefinition?.Name ?? "" }";
    }

    public class GuardTourStepInstance : AbstractGuardTourStepInstance
    {
        public GuardTourStepInstance() { }
    }

    public class GuardTourStepGroupInstance : AbstractGuardTourStepInstance
    {
        public GuardTourStepGroupInstance() { }

        /// <summary>
        /// Starts empty. BuildStepInstances appends to it.
        /// </summary>
        public List<AbstractGuardTourStepInstance> Steps { get; set; } = new List<AbstractGuardTourStepInstance>();

        /// <summary>
        /// Builds a new Rank-sorted list on each access, leaving Steps in insertion order. Each
        /// child must have a StepDefinition.
        /// </summary>
        [XmlIgnore]
        public List<AbstractGuardTourStepInstance> OrderedSteps =>
                Steps.OrderBy(c => c.StepDefinition.Rank).ToList();

        public int            CurrentStep { get; set; }
        /// <summary>
        /// The explicit cast throws if StepDefinition is a non-group step, and yields null when no
        /// definition is set.
        /// </summary>
        public GuardTourStepGroup Definition => (GuardTourStepGroup)StepDefinition;

        public override string ToString() => $"Group<{ Steps?.Count }> { StepDefinition?.Name ?? "" }";

        /// <summary>
        /// Mirrors the definition tree: each GuardTourStep becomes a leaf instance, and any other
        /// step becomes a group instance that is built recursively. Children are added in StepList
        /// order, not Rank order. Because Steps is appended to, calling this twice adds a second
        /// set of children.
        /// </summary>
        internal void BuildStepInstances()
        {
            if (Definition == null)
            {
                return;
            }

            foreach (var step in Definition.StepList)
            {
                if (step is GuardTourStep)
                {
                    Steps.Add(new GuardTourStepInstance
                              {
                                      StepDefinition = step
                              });
                }

                else
                {
                    var instance = new GuardTourStepGroupInstance
                                   {
                                           StepDefinition = step
                                   };
                    instance.BuildStepInstances();

                    Steps.Add(instance);
                }
            }
        }

        /// <summary>
        /// Searches children by Rank and returns the first step in progress, or null if there is
        /// none. Children whose state is not Started or Waiting are skipped.
        /// </summary>
        internal AbstractGuardTourStepInstance FindActiveStep()
        {
            foreach (var step in OrderedSteps)
            {
                if (!step.IsStarted)
                {
                    continue;
                }

                switch (step)
                {
                    // A leaf counts only when its state is Started. A Waiting leaf is passed over.
                    case GuardTourStepInstance leaf:

                        if (step.State != GuardTourStepState.Started)
                        {
                            continue;
                        }

                        return step;
                    // Descends first so the deepest active step wins. The group itself is returned
                    // only when nothing inside it is active and its own state is Started. A
                    // Waiting group with no active child falls through to its next sibling.
                    case GuardTourStepGroupInstance group:
                    {
                        var grpResult = group.FindActiveStep();

                        if (grpResult != null)
                        {
                            return grpResult;
                        }

                        if (group.State == GuardTourStepState.Started)
                        {
                            return group;
                        }

                        break;
                    }
                }
            }

            return null;
        }
    }
}
