using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Says whether the given action must be confirmed by the operator before it is sent.
    /// </summary>
    public interface IControlNeedsConfirmation
    {
        // requires confirmation only
        // Arm, Set, ConfirmAlarms, UnArm, Unset
        bool RequiresConfirmation(Action action);
    }
}
