using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// Checks on the positions that map objects carry.
    /// </summary>
    public static partial class LocationHelper
    {
        /// <summary>
        /// True when a coordinate is not a finite number.
        /// </summary>
        public static bool IsInvalidLocation(ILocationProvider location)
        {
            return !IsFinite(location.XPosition) || !IsFinite(location.YPosition) || !IsFinite(location.ZPosition);
        }

        static bool IsFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);
    }
}
