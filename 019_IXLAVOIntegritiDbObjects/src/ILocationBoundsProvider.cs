using IXLAVO.Integriti.DbObjects.Schematics;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object that provides a set of screen-coordinates that outline 
    /// </summary>
    public interface ILocationBoundsProvider
    {
        /// <summary>
        /// Gets or sets the vectors.
        /// </summary>
        List<Vec2D> Bounds { get; set; }

    }
}
