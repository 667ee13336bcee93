using System;
using System.ComponentModel;
using System.Xml.Serialization;
using IXLAVO.Util;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// The type converter shows each value as its IRDescription text rather than its member name.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ActionPredicate
    {
        /// <summary>
        /// None is the zero value, so an unassigned ActionPredicate means do nothing.
        /// </summary>
        [IRDescription("Nothing")]
        None,
        [IRDescription("Turn On")]
        TurnOn,
        [IRDescription("Turn Off")]
        TurnOff,
        [IRDescription("Toggle")]
        Toggle,
        // Names the client's menus use for the same values. EntryDelay/UserSpecified (area arming)
        // are not pinned down by their callers: taken as the on/off pair.
        Do = TurnOn, On = TurnOn, True = TurnOn, ASSERT = TurnOn, Always = TurnOn,
        IfAllLogicsEvaluateTrue = TurnOn, IfAllLogicsEvaluateAndAtLeastOneSucceeds = TurnOn, EntryDelay = TurnOn,
        Undo = TurnOff, Off = TurnOff, False = TurnOff, UserSpecified = TurnOff,
        Assert = TurnOn, Deassert = TurnOff,
        Unlock = TurnOn,
        // The predicate 030 ActionTriggerHandler puts on an integration-triggered input action
        // (its callers do not pin it to one of the values above).
        Or = Toggle + 1,
        // The macro editor's restart action: raised on assert (Any), nothing on de-assert (Never).
        Any = TurnOn, Never = None,

        // The lift view's floor menu: Set secures (and restores, which the action menus send with On), Unset desecures.
        Set = TurnOn,
        Unset = TurnOff,

        // Locking a floor (020 SchindlerLiftService), the counterpart of Unlock
        Lock = TurnOff,
        // leaves the action's state as it is (020 RequestHandler2)
        NoChange = None,
        // The door schedule list's unlock-then-lock before it deletes a schedule (047)
        UnlockAndLockDoor = Or + 1,
        // The lift sync's variable-setting step (020 LiftFloorSync); no source gives its number: the next free one
        IsEqualTo = UnlockAndLockDoor + 1
    }
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ActionIsolateMode
    {
        [IRDescription("Action Isolate Mode")]
        IsolateMode,
        [IRDescription("Action Soak Mode")]
        SoakMode
    }
    /// <summary>
    /// Assert is the zero value and the default edge.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ActionEdgeType
    {
        [IRDescription("Assert")]
        Assert,
        [IRDescription("DeAssert")]
        DeAssert,
        Start = Assert, Activation = Assert, OnAssertRaise = Assert, End = DeAssert,
        // The macro editor invokes its restart action (OnAssert = Any) with Low: only Assert runs it.
        Low = Assert,

        // The lift view invokes its operator floor actions with System: run as an assert.
        System = Assert,

        // an action invoked without an edge (020 RequestHandler2)
        None = 2,

        // the edge a REST status-and-control action is carried out on (020 BasicStatusAndControlController)
        Completion = Assert,

        // the controller server's (015) edges of an invoked action: Activate asserts, Deactivate de-asserts
        Activate = Assert,
        Deactivate = DeAssert
    }
}
