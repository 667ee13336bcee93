using IXLAVO.Integriti.DbObjects.Schematics;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object representing a map-like object that contains a view onto a specific part
    /// </summary>
    public interface IFieldOfViewProvider : ILocationBoundsProvider
    {
        /// <summary>
        /// Gets or sets the field of view.
        /// </summary>
        List<FieldOfViewBounds> FieldsOfView { get; set; }


    }
}
