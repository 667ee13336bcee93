/*
 * Supplies the logged-in operator's permission filter to the shared provider base, and returns
 * null when no operator is logged in.
 */
using Singletons;

namespace App.Reporting
{
    public sealed class AlertPermissionProvider : PermissionProviderBase
    {
        public AlertPermissionProvider(DatabaseManager dbManager) : base(dbManager)
        {
        }

        public override AclFilterBuilder GetPermissions()
        {
            if (!OperatorContext2.IsLoggedIn)
                return null;
            return OperatorContext2.OperatorContext.Permissions;
        }
    }
}
