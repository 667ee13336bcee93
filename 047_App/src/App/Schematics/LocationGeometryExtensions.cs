using System.Collections.Generic;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using Vec2D = IXLAVO.Integriti.DbObjects.Schematics.Vec2D;

namespace App.Schematics
{
    /// <summary>
    /// The names the PTZ association builder uses for the geometry tests of <see cref="GeoHelpers"/>.
    /// </summary>
    public static class LocationGeometryExtensions
    {
        /// <summary>The axis-aligned box around the outline (all zero for fewer than three points).</summary>
        public static ILocationContainer AsLocationContainer(this List<Vec2D> outline) => GeoHelpers.ComputeBounds(outline);

        /// <summary>Widens the box so it also covers another box.</summary>
        public static void Append(this ILocationContainer bounds, ILocationContainer other) => bounds.ExpandBounds(other);

        /// <summary>True when the position lies in the box (edges included).</summary>
        public static bool Intersects(this ILocationProvider position, ILocationContainer bounds) => position.IsInsideBounds(bounds);

        /// <summary>The position on the map plane.</summary>
        public static Vec2D GetPosition(this ILocationProvider position) => position.ToVec2D();

        /// <summary>True when the position lies inside the outline.</summary>
        public static bool Contains(this ILocationProvider position, List<Vec2D> outline) => position.IsInsidePolygon(outline);
    }
}
