using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    public static partial class LocationHelper
    {
        /// <summary>
        /// True when the operator may edit objects of the location's type, so its position may be
        /// written.
        /// </summary>
        public static bool CanEdit(ILocationProvider location)
        {
            return location != null && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(location.GetType()).Edit;
        }
    }
}
