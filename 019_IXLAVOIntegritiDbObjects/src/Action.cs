/*
 * Defines the abstract base for persisted controller actions. Each action records what to do when
 * asserted and when de-asserted, plus an optional qualifier entity with an invert flag and a
 * wait-until-complete flag. A static factory turns an ActionType value into a new concrete
 * subclass. Each subclass reports its own ActionType and may override hooks for targeting, time
 * parameters, preparation, validation and property visibility. Before a save, the base validation
 * runs, then PrepareActionForUse, then ValidateAction. The description strings are built from the
 * two predicates, the state names looked up for the subclass's ActionType, and the qualifier.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Instances come from CreateAction or from subclass constructors. Each subclass reports its
    /// kind through ActionType, which the description methods pass to ActionInfo.GetStateName to
    /// name the predicate states.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    [Table]
    [EntityDisplayName("Controller Action", "Controller Actions")]
    public abstract class Action : DBObject, IDynamicPropertyVisibility
    {
        #region Persisted Members

        /// <summary>
        /// The constructor sets this to a new Guid, so every instance created in code has a
        /// distinct key before it is first saved.
        /// </summary>
        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// ActionPredicate.None here means nothing is done on assert, and
        /// GetCommonActionDescription prints it as "no action"; OnDeAssert below follows the same
        /// rule.
        /// </summary>
        [Column]
        [IRDisplayName("When Asserted...")]
        [IRCategory("What To Do")]
        [IRDescription(
            "Specifies the operation that will be performed on the selected entity when the action is asserted.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public ActionPredicate OnAssert { get; set; }

        [Column]
        [IRDisplayName("When Disasserted...")]
        [IRCategory("What To Do")]
        [IRDescription(
            "Specifies the operation that will be performed on the selected entity type when the action is De-asserted.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public ActionPredicate OnDeAssert { get; set; }

        /// <summary>
        /// Null means the action is unqualified, and GetCommonActionDescription then leaves out the
        /// "when" clause. TypeFilter lists the entity types that may be picked for this reference.
        /// </summary>
        [ManyToOne(ColumnName = "Qualifier_ID")]
        [IRDisplayName("Qualifier")]
        [IRCategory("Qualifier")]
        [IRDescription(
            "Select the Entity to be used to Qualify the Action.   The Action will be allowed if the Qualifier is Valid.\ne.g. Time period or schedule is Valid, Area is Off, Door is Unlocked, etc.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [TypeFilter(typeof(TimePeriod), typeof(Schedule), typeof(Area), typeof(Input), typeof(Auxiliary), typeof(Holiday),
            typeof(GeneralVariable), typeof(GeneralTimer), typeof(Door), typeof(DoorList), typeof(AreaList), typeof(MenuGroup))]
        public Entity Qualifier { get; set; }

        /// <summary>
        /// This is read only when Qualifier is set. In the description it switches the wording from
        /// "is On" to "is Off".
        /// </summary>
        [Column]
        [IRDisplayName("Invert Qualifier")]
        [IRCategory("Qualifier")]
        [IRDescription("Enable this option if the Action is required to be allowed when the Qualifier is NOT Valid.")]
        public bool InvertQualifier { get; set; }

        #endregion Persisted Members

        #region Constructors

        public Action()
        {
            ID = Guid.NewGuid();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a new subclass instance with a fresh ID and default member values.
        /// ActionType.None and any value without a case return null, so callers must check the
        /// result. For example, SetTimer yields a GTimerAction and SetVariable yields a GVarAction.
        /// </summary>
        public static Action CreateAction(ActionType actionType)
        {
            Action action;
            switch (actionType)
            {
                case ActionType.AnalogAux:
                    action = new AnalogAuxAction();
                    break;
                case ActionType.AnalogAuxList:
                    action = new AnalogAuxListAction();
                    break;
                case ActionType.ActionList:
                    action = new ActionListAction();
                    break;
                case ActionType.AnalogInput:
                    action = new AnalogInputAction();
                    break;
                case ActionType.Area:
                    action = new AreaAction();
                    break;
                case ActionType.AreaList:
                    action = new AreaListAction();
                    break;
                case ActionType.Aux:
                    action = new AuxAction();
                    break;
                case ActionType.AuxList:
                    action = new AuxListAction();
                    break;
                case ActionType.AirCon:
                    action = new AirconAction();
                    break;
                case ActionType.AirconSetTemp:
                    action = new AirconSetTempAction();
                    break;
                case ActionType.BatteryTest:
                    action = new BatteryTestAction();
                    break;
                case ActionType.CallFloor:
                    action = new CallFloorAction();
                    break;
                case ActionType.CommsTask:
                    action = new CommsTaskAction();
                    break;
                case ActionType.ControlLocker:
                    action = new ControlLockerAction();
                    break;
                case ActionType.Door:
                    action = new DoorAction();
                    break;
                case ActionType.DoorList:
                    action = new DoorListAction();
                    break;
                case ActionType.DOTLWarnTone:
                    action = new DOTLWarnToneAction();
                    break;
                case ActionType.EnFunction:
                    action = new EnFunctionAction();
                    break;
                case ActionType.FloorLiftControl:
                    action = new FloorLiftAction();
                    break;
                case ActionType.FloorLiftListControl:
                    action = new FloorLiftListAction();
                    break;
                case ActionType.FloorLiftRestore:
                    action = new FloorLiftRestoreAction();
                    break;
                case ActionType.FloorListLiftControl:
                    action = new FloorListLiftAction();
                    break;
                case ActionType.FloorListLiftListControl:
                    action = new FloorListLiftListAction();
                    break;
                case ActionType.GrantAmnesty:
                    action = new GrantAmnestyAction();
                    break;
                case ActionType.Isolate:
                    action = new IsolateAction();
                    break;
                case ActionType.LocationBuzzAction:
                    action = new LocationBuzzAction();
                    break;
                case ActionType.Macro:
                    action = new MacroAction();
                    break;
                case ActionType.MakeXMITs:
                    action = new MakeXMITsAction();
                    break;
                // None deliberately produces no object rather than an empty action.
                case ActionType.None:
                    action = null;
                    break;
                case ActionType.OverrideDoor:
                    action = new OverrideDoorAction();
                    break;
                case ActionType.OSDPReaderLEDAction:
                    action = new OSDPReaderLEDAction();
                    break;
                case ActionType.OSDPReaderTextAction:
                    action = new OSDPReaderTextAction();
                    break;
                case ActionType.ResetPanel:
                    action = new ResetPanelAction();
                    break;
                case ActionType.SetAreaUserCount:
                    action = new SetAreaUserCountAction();
                    break;
                case ActionType.SetInputCounts:
                    action = new SetInputCountsAction();
                    break;
                case ActionType.Siren:
                    action = new SirenAction();
                    break;
                case ActionType.SetTimer:
                    action = new GTimerAction();
                    break;
                case ActionType.SetUserArea:
                    action = new SetUserAreaAction();
                    break;
                case ActionType.SetVariable:
                    action = new GVarAction();
                    break;
                case ActionType.TriggerInput:
                    action = new TriggerInputAction();
                    break;

                // Unlisted enum values, including any added later without a case here, also return
                // null.
                default:
                    action = null;
                    break;
            }
            return action;
        }

        /// <summary>
        ///     Optional. Implement this function in order to target the action being created at a specific item.
        /// </summary>
        /// <param name="ob">The item to select.</param>
        /// <returns>Success</returns>
        public virtual bool SetAffectedObject(object ob)
        {
            // The base returns false to report that the item was not applied; only subclasses that
            // can target an object change this.
            return false;
        }

        #endregion Methods

        #region Protected Methods

        /// <summary>
        /// Example: if OnAssert is some predicate P, OnDeAssert is None, a qualifier Q is set and
        /// InvertQualifier is false, this gives "On Assert &lt;state name of P&gt; / On DeAssert no
        /// action when Q is On". The qualifier clause goes through TS.TranslateFS with the combined
        /// text and Q as format arguments.
        /// </summary>
        protected string GetCommonActionDescription()
        {
            var result = $"On Assert {(OnAssert == ActionPredicate.None ? "no action" : ActionInfo.GetStateName(ActionType, OnAssert))}" +
                $" / On DeAssert {(OnDeAssert == ActionPredicate.None ? "no action" : ActionInfo.GetStateName(ActionType, OnDeAssert))}";

            // With no qualifier, the untranslated predicate text is returned as is.
            if (Qualifier == null)
            {
                return result;
            }

            if (!InvertQualifier)
            {
                return TS.TranslateFS("{0} when {1} is On", new object[] { result, Qualifier });
            }

            // Reached only when InvertQualifier is true, which matches the invert option's meaning
            // of allowing the action when the qualifier is not valid.
            return TS.TranslateFS("{0} when {1} is Off", new object[] { result, Qualifier });
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Uses GetActionToTake, so for an edge other than Assert or DeAssert the state name is
        /// looked up for ActionPredicate.None. The state name comes first, followed by the
        /// ActionType's enum description.
        /// </summary>
        public virtual string GetActionDescription(ActionEdgeType edgeType)
        {
            return $"{ActionInfo.GetStateName(ActionType, GetActionToTake(edgeType))} {EnumDescriptionTypeConverter.GetEnumDescription(ActionType)}";
        }

        public abstract ActionType ActionType { get; }

        /// <summary>
        /// Assert maps to OnAssert and DeAssert maps to OnDeAssert. Any other edge value maps to
        /// None, meaning no operation.
        /// </summary>
        public ActionPredicate GetActionToTake(ActionEdgeType edgeType)
        {
            return edgeType == ActionEdgeType.Assert
                ? OnAssert
                : (edgeType == ActionEdgeType.DeAssert ? OnDeAssert : ActionPredicate.None);
        }

        /// <summary>
        /// An empty hook. Subclasses with a timed parameter override it to take a duration, and the
        /// base ignores the value.
        /// </summary>
        public virtual void SetPrimaryTimeParameter(TimeSpan timeSpan)
        {
        }

    

        /// <summary>
        /// An empty hook that subclasses override to check their own members. It runs from
        /// ValidateBeforeSave after PrepareActionForUse.
        /// </summary>
        public virtual void ValidateAction()
        {
        }

        /// <summary>
        /// An empty hook for subclasses to normalise or fill in their members before use.
        /// ValidateBeforeSave calls it just ahead of ValidateAction.
        /// </summary>
        public virtual void PrepareActionForUse()
        {
        }


        /// <summary>
        /// Persisted with the action; nothing in this class reads it.
        /// </summary>
        [Column]
        public bool WaitUntilComplete { get; set; }

        /// <summary>
        /// The base validation runs first, then preparation, then validation. The order lets
        /// ValidateAction check the prepared state rather than raw user input.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
            this.PrepareActionForUse();
            this.ValidateAction();
        }

        /// <summary>
        /// The enum description of the action type is followed by the common predicate and
        /// qualifier text, for example "&lt;type&gt; On Assert … / On DeAssert …".
        /// </summary>
        public override string ToString()
        {
            return $"{EnumDescriptionTypeConverter.GetEnumDescription(ActionType)} {GetCommonActionDescription()}";
        }
        /// <summary>
        /// The IDynamicPropertyVisibility default shows every property. Subclasses override it to
        /// hide members that do not apply to them.
        /// </summary>
        public virtual bool IsPropertyVisible(string propertyName)
        {
            return true;
        }

        #endregion Public Methods
    }
}
