using System;
using IXLAVO.Integriti.DbObjects;
using OperatorPermissions = global::Singletons.OperatorPermissions;

namespace App.Schematics
{
    /// <summary>
    /// What the operator may do to controllers from the navigation tree. Connecting or
    /// disconnecting a controller changes and saves its connection mode, so both take the right
    /// to edit controllers (no summary yet means no restriction).
    /// </summary>
    public static class ControllerRights
    {
        public static bool HasPermission(this OperatorPermissions permissions, Func<OperatorRights, bool> check)
        {
            return check(new OperatorRights(permissions));
        }
    }

    public class OperatorRights
    {
        internal OperatorRights(OperatorPermissions permissions)
        {
            bool edit = permissions.TypePermissionsSummary?.ForType(typeof(Controller)).Edit ?? true;
            Controllers = new ControllerActionRights { Connect = edit, Disconnect = edit };
        }

        public ControllerActionRights Controllers { get; }
    }

    public class ControllerActionRights
    {
        public bool Connect { get; set; }
        public bool Disconnect { get; set; }
    }
}
