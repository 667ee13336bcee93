/*
 * Defines the lift and floor actions. Each one keeps a floor-side entity, a lift-side entity, a
 * cancel-timer flag and a duration stored as ticks. The abstract base owns these persisted values
 * and fills them from a picked object or a time parameter. Each concrete subclass adds its own
 * action type and typed, filtered properties that read and write the same two shared entity
 * fields. FloorLiftRestoreAction reuses FloorLiftAction whole and changes only the action type it
 * reports.
 */
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    #region Lift Base
    
    [EntityDisplayName("Secure Floor Action", "Secure Floor Actions")]
    public abstract partial class FloorLiftActionBase : Action
    {
        #region Floor Property
        /// <summary>
        /// Holds either a single floor or a floor list, stored through the FloorEntity_ID column;
        /// subclasses expose it under their own property names.
        /// </summary>
        [ManyToOne(ColumnName = "FloorEntity_ID")]
        public Entity FloorEntity { get; set; }
        #endregion Floor Property
        #region Lift Property
        /// <summary>
        /// Holds either a single lift car or a car list, stored through the LiftEntity_ID column,
        /// in the same way as FloorEntity.
        /// </summary>
        [ManyToOne(ColumnName = "LiftEntity_ID")]
        public Entity LiftEntity { get; set; }
        #endregion Lift Property
        #region CancelButtonTimer
        /// <summary>
        /// Persisted flag, shown under Configuration, for cancelling floor button timers already
        /// running.
        /// </summary>
        [Column]
        [IRCategory("Configuration")]
        [IRDisplayName("Cancel Action Timer")]
        [IRDescription("Select this option if this action is to cancel any Floor selection button timers currently running for this Floor.")]
        public bool CancelButtonTimer { get; set; }
        #endregion CancelButtonTimer
        #region FloorTimeTicks
        /// <summary>
        /// The persisted form of FloorTime. For example, 90 seconds is stored here as 900,000,000
        /// ticks.
        /// </summary>
        [Column]
        public long FloorTimeTicks { get; set; }
        #endregion FloorTimeTicks
        #region Floor Time
        /// <summary>
        /// A view over FloorTimeTicks with no storage of its own, so each get and set round-trips
        /// through the tick count. The editor limits input to 0 to 255,000 ms, which is at most 4
        /// mins 15 secs.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Floor Time")]
        [IRDescription("If the Floor or Floor List is required in Free Access for a specific period of time, program the timer value in Minutes and Seconds.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 255000, EditMask = "m 'mins' ss 'secs'")]
        public TimeSpan FloorTime { get { return TimeSpan.FromTicks(FloorTimeTicks); } set { FloorTimeTicks = value.Ticks; } }
        #endregion Floor Time
        /// <summary>
        /// Puts the given object into the matching shared slot and reports whether it was accepted.
        /// It does not check which subclass it runs on, so a floor list is accepted even by an
        /// action whose visible property filters to single floors.
        /// </summary>
        public override bool SetAffectedObject(object ob)
        {
            // Floor-side types are checked first, and a match returns at once without touching
            // LiftEntity.
            if (ob is LiftFloor || ob is LiftFloorList)
            {
                FloorEntity = ob as Entity;
                return true;
            }
            // A lift car or car list replaces only LiftEntity, so an earlier floor choice stays in
            // place.
            if (ob is LiftCar || ob is LiftCarList)
            {
                LiftEntity = ob as Entity;
                return true;
            }
            // Null or any other type gives false and leaves both entity fields unchanged.
            return false;
        }
        /// <summary>
        /// Writes through FloorTime into FloorTimeTicks. No range check is made here, so the
        /// editor's 255,000 ms limit does not apply to values set this way.
        /// </summary>
        public override void SetPrimaryTimeParameter(TimeSpan timeSpan)
        {
            FloorTime = timeSpan;
        }

    }
    #endregion Lift Base
    #region FloorLiftAction
    /// <summary>
    /// FloorLiftAction
    /// </summary>
    [Serializable]
    [Union]
    [EntityDisplayName("Secure Floor Action", "Secure Floor Actions")]
    [TypeId(ActionType.FloorLiftControl)]
    public class FloorLiftAction : FloorLiftActionBase
    {
        /// <summary>
        /// Reports the same value as the class's TypeId attribute, so the reported type and the
        /// mapped type stay the same.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.FloorLiftControl; }
        }

        #region Floor
        /// <summary>
        /// A typed alias for FloorEntity, filtered to LiftFloor. Setting it also changes what the
        /// base stores.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Floor")]
        [IRDescription("Select the Floor to be controlled by this Action.")]
        [TypeFilter(typeof(LiftFloor))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity Floor { get { return FloorEntity; } set { FloorEntity = value; } }
        #endregion Floor
        #region Lift
        /// <summary>
        /// A typed alias for LiftEntity, filtered to a single LiftCar.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Lift Car")]
        [IRDescription("Select the Lift Car to be controlled by this Action.")]
        [TypeFilter(typeof(LiftCar))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity Lift { get { return LiftEntity; } set { LiftEntity = value; } }
        #endregion Lift

    }
    #endregion FloorLiftAction
    #region FloorLiftRestoreAction
    /// <summary>
    /// FloorLiftRestoreAction
    /// </summary>
    [Serializable]
    [Union]
    [EntityDisplayName("Restore Floor Action", "Restore Floor Actions")]
    [TypeId(ActionType.FloorLiftRestore)]
    public class FloorLiftRestoreAction : FloorLiftAction
    {
        /// <summary>
        /// The only override here. All properties, including Floor and Lift, are inherited from
        /// FloorLiftAction, so only this action type marks the restore variant.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.FloorLiftRestore; }
        }
    }
    #endregion FloorLiftRestoreAction
    #region CallFloorAction
    /// <summary>
    /// CallFloorAction
    /// </summary>
    [Serializable]
    [Union]
    [EntityDisplayName("Call Floor Action", "Call Floor Actions")]
    [TypeId(ActionType.CallFloor)]
    public class CallFloorAction : FloorLiftActionBase
    {
        /// <summary>
        /// Matches TypeId CallFloor. The fields are the same as in FloorLiftAction, but the class
        /// derives straight from the base, so it is not a restore-style subtype.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.CallFloor; }
        }

        #region Floor
        /// <summary>
        /// An alias for FloorEntity, restricted to a single LiftFloor.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Floor")]
        [IRDescription("Select the Floor to be controlled by this Action.")]
        [TypeFilter(typeof(LiftFloor))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity Floor { get { return FloorEntity; } set { FloorEntity = value; } }
        #endregion Floor
        #region Lift
        [IRCategory("Configuration")]
        [IRDisplayName("Lift Car")]
        [IRDescription("Select the Lift Car to be controlled by this Action.")]
        [TypeFilter(typeof(LiftCar))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity Lift { get { return LiftEntity; } set { LiftEntity = value; } }
        #endregion Lift
    }
    #endregion CallFloorAction
    #region FloorLiftListAction
    /// <summary>
    /// FloorLiftListAction
    /// </summary>
    [Serializable]
    [Union]
    [EntityDisplayName("Secure Floor Action", "Secure Floor Actions")]
    [TypeId(ActionType.FloorLiftListControl)]
    public class FloorLiftListAction : FloorLiftActionBase
    {
        /// <summary>
        /// Matches TypeId FloorLiftListControl, which pairs one floor with a list of lift cars.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.FloorLiftListControl; }
        }

        #region Floor
        [IRCategory("Configuration")]
        [IRDisplayName("Floor")]
        [IRDescription("Select the Floor to be controlled by this Action.")]
        [TypeFilter(typeof(LiftFloor))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity Floor { get { return FloorEntity; } set { FloorEntity = value; } }
        #endregion Floor
        #region LiftCarList
        /// <summary>
        /// An alias for LiftEntity, filtered to LiftCarList rather than a single car.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Lift Car List")]
        [IRDescription("Select the Lift Car List to be controlled by this Action.")]
        [TypeFilter(typeof(LiftCarList))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity LiftCarList { get { return LiftEntity; } set { LiftEntity = value; } }
        #endregion LiftCarList
    }
    #endregion FloorLiftListAction
    #region FloorListLiftAction
    /// <summary>
    /// FloorListLiftAction
    /// </summary>
    [Serializable]
    [Union]
    [EntityDisplayName("Secure Floor List Action", "Secure Floor List Actions")]
    [TypeId(ActionType.FloorListLiftControl)]
    public class FloorListLiftAction : FloorLiftActionBase
    {
        /// <summary>
        /// Matches TypeId FloorListLiftControl, which pairs a floor list with one lift car.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.FloorListLiftControl; }
        }

        #region FloorList
        /// <summary>
        /// An alias for FloorEntity, filtered to LiftFloorList. The base field is shared with the
        /// single-floor classes.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Floor List")]
        [IRDescription("Select the Floor List to be controlled by this Action.")]
        [TypeFilter(typeof(LiftFloorList))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity FloorList { get { return FloorEntity; } set { FloorEntity = value; } }
        #endregion  FloorList
        #region Lift
        [IRCategory("Configuration")]
        [IRDisplayName("Lift Car")]
        [IRDescription("Select the Lift Car to be controlled by this Action.")]
        [TypeFilter(typeof(LiftCar))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity Lift { get { return LiftEntity; } set { LiftEntity = value; } }
        #endregion Lift
    }
    #endregion FloorListLiftAction
    #region FloorListLiftListAction
    /// <summary>
    /// FloorListLiftListAction
    /// </summary>
    [Serializable]
    [Union]
    [EntityDisplayName("Secure Floor List Action", "Secure Floor List Actions")]
    [TypeId(ActionType.FloorListLiftListControl)]
    public class FloorListLiftListAction : FloorLiftActionBase
    {
        /// <summary>
        /// Matches TypeId FloorListLiftListControl, where both sides are lists.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.FloorListLiftListControl; }
        }

        #region FloorList
        [IRCategory("Configuration")]
        [IRDisplayName("Floor List")]
        [IRDescription("Select the Floor List to be controlled by this Action.")]
        [TypeFilter(typeof(LiftFloorList))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity FloorList { get { return FloorEntity; } set { FloorEntity = value; } }
        #endregion  FloorList
        #region LiftCarList
        /// <summary>
        /// An alias for LiftEntity, filtered to LiftCarList. With FloorList it makes this the
        /// list-to-list combination.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName("Lift Car List")]
        [IRDescription("Select the Lift Car List to be controlled by this Action.")]
        [TypeFilter(typeof(LiftCarList))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public Entity LiftCarList { get { return LiftEntity; } set { LiftEntity = value; } }
        #endregion LiftCarList
    }
    #endregion FloorListLiftListAction
}
