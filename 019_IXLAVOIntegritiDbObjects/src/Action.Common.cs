/*
 * Defines three persisted action classes that derive from EntityAction. Each overrides ActionType
 * to return a fixed value matching its TypeId attribute. Each also re-declares Entity with `new`
 * to attach editor metadata such as a type filter, while storage still goes through the base
 * property. BatteryTestAction keeps its duration as a ticks column shown as a TimeSpan,
 * ControlLockerAction links an optional user, and CommsTaskAction adds only an operation-type
 * column. The first two build a translated description from the state chosen for an edge type and
 * the entity name.
 */
using System;
using IXLAVO.ORM.Mapping;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    #region Battery Test Action

    [Union]
    [TypeId(ActionType.BatteryTest)]
    [EntityDisplayName("Battery Test", "Battery Tests")]
    [Serializable]
    public partial class BatteryTestAction : EntityAction
    {
        /// <summary>
        /// Hides the base property only to attach attributes limiting the choice to LANModuleBase
        /// entities; get and set pass straight through to base.Entity, so both names share one
        /// stored value.
        /// </summary>
        [IRDisplayName("Module")]
        [IRCategory("Configuration")]
        [TypeFilter(typeof(LANModuleBase))]
        [IRDescription("Select the Module to perform the Battery Test.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public new Entity Entity { get { return base.Entity; } set { base.Entity = value; } }

        /// <summary>
        /// Backing store for the duration in TimeSpan ticks; it stays zero, meaning no duration,
        /// until set.
        /// </summary>
        private long _TestTimeTicks = 0L;
        private BatTestActionTask TestModeField;

        public BatteryTestAction()
        {
        }

        public override ActionType ActionType
        {
            get { return ActionType.BatteryTest; }
        }

        [Column]
        public long TestTimeTicks
        {
            get { return _TestTimeTicks; }
            set { _TestTimeTicks = value; }
        }

        /// <summary>
        /// TestTime has no field of its own: it is marked as persisted under TestTimeTicks, and the
        /// editor bounds it in milliseconds.
        /// </summary>
        [PersistedProperty("TestTimeTicks")]
        [IRDisplayName("Test Time")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 3932100000L, EditMask = "dd 'days,' hh 'hours' mm 'mins'")]
        [IRDescription("Program the Testing Time.")]
        public TimeSpan TestTime
        {
            // Converts on every read, e.g. 36,000,000,000 ticks at 10,000,000 per second gives one
            // hour.
            get { return TimeSpan.FromTicks(TestTimeTicks); }
            // Stores the exact tick count, so a value round-trips without loss; the setter does no
            // range check, so a negative TimeSpan is kept as given.
            set { TestTimeTicks = value.Ticks; }
        }

        [IRDisplayName("Test Mode")]
        [IRCategory("Configuration")]
        [Column]
        public BatTestActionTask TestMode
        {
            get { return TestModeField; }
            set { TestModeField = value; }
        }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum BatTestActionTask
        {
            [IRDescription("(None)")]
            None,
            [IRDescription("One at a Time")]
            TestSerial,
            [IRDescription("Test all in Parallel")]
            TestAll,
            [IRDescription("Single Battery")]
            TestSingle,
        }

        public override string GetActionDescription(ActionEdgeType edgeType)
        {
            // Joins the state name for this action type and the predicate chosen for the edge, the
            // entity name, and the described TestMode.
            return TS.TranslateFS("{0} Battery Test on {1} - {2}",
                ActionInfo.GetStateName(ActionType, GetActionToTake(edgeType)), GetEntityName(), EnumDescriptionTypeConverter.GetEnumDescription(TestMode));
        }

       
    }


    #endregion Battery Test Action


    #region Control Locker Action


    [Union]
    [TypeId(ActionType.ControlLocker)]
    [Serializable]
    [EntityDisplayName("Control Locker", "Control Lockers")]
    public class ControlLockerAction : EntityAction
    {
        /// <summary>
        /// Optional; null means no user is named in the description.
        /// </summary>
        private User UserField;


        public ControlLockerAction()
        {
        }

        public override ActionType ActionType
        {
            get { return ActionType.ControlLocker; }
        }

        [IRDescription("Select the Locker to be Controlled by this Action.")]
        [TypeFilter(typeof(Locker))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        [IRDisplayName("Lockers")]
        public new Entity Entity { get { return base.Entity; } set { base.Entity = value; } }

        [IRCategory("Configuration")]
        [IRDisplayName("User")]
        [ManyToOne(ColumnName = "LocklerUser_ID")]
        [IRDescription("Optional - The user to be assigned to the locker")]
        public User User
        {
            get { return UserField; }
            set { UserField = value; }
        }

        public override string GetActionDescription(ActionEdgeType edgeType)
        {
            var action = GetActionToTake(edgeType);
            // Uses the allocation wording only when a locker and a user are both set and the edge
            // resolves to TurnOff; in every other case, including TurnOff without a user, the
            // generic state wording is returned.
            if (Entity != null && this.User != null && action == ActionPredicate.TurnOff)
            {
                return TS.TranslateFS("Allocate Locker '{0}' to '{1}'", GetEntityName(), User.ToString());
            }
            return TS.TranslateFS("{0} Locker '{1}'", ActionInfo.GetStateName(ActionType, action), GetEntityName());
        }

    }

    #endregion Control Locker Action


    #region Comms Task

    [TypeId(ActionType.CommsTask)]
    [Union]
    [EntityDisplayName("Communication Task Control Action", "Communication Task Control Actions")]
    [Serializable]
    public class CommsTaskAction : EntityAction
    {
        private CommsTaskActionType CTTypeField;

        public CommsTaskAction()
        {
        }

        public override ActionType ActionType
        {
            get { return ActionType.CommsTask; }
        }

        [IRDisplayName("Comms Task")]
        [IRCategory("Configuration")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Select the Comms Task to be controlled by this Action.")]
        [TypeFilter(typeof(CommsTask))]
        public new Entity Entity { get { return base.Entity; } set { base.Entity = value; } }

        /// <summary>
        /// Persisted column choosing the operation run when the action triggers, shown in the
        /// editor as "Input state".
        /// </summary>
        [Column]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Select the operation to perform when the Action is triggered.")]
        [IRDisplayName("Input state")]
        [IRCategory("Configuration")]
        public CommsTaskActionType CTType
        {
            get { return CTTypeField; }
            set { CTTypeField = value; }
        }

    }

    #endregion Comms Task
}
