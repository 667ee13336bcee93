using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object that provides a centralization point from which to move
    /// </summary>
    public interface ILocationProvider
    {
        /// <summary>
        /// Gets or sets the x position.
        /// </summary>
        /// <value>
        /// The x position.
        /// </value>
        double XPosition { get; set; }
        /// <summary>
        /// Gets or sets the y position.
        /// </summary>
        /// <value>
        /// The y position.
        /// </value>
        double YPosition { get; set; }
        /// <summary>
        /// Gets or sets the z position.
        /// </summary>
        /// <value>
        /// The z position.
        /// </value>
        double ZPosition { get; set; }
    }
}
