namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an interface for location-like objects to use
    /// </summary>
    public interface ILocationContainer
    {
        /// <summary>
        /// Gets or sets the top left X.
        /// </summary>
        /// <value>
        /// The top left X.
        /// </value>
        double TopLeftX { get; set; }

        /// <summary>
        /// Gets or sets the top left Y.
        /// </summary>
        /// <value>
        /// The top left Y.
        /// </value>
        double TopLeftY { get; set; }

        /// <summary>
        /// Gets or sets the top right X.
        /// </summary>
        /// <value>
        /// The top right X.
        /// </value>
        double TopRightX { get; set; }

        /// <summary>
        /// Gets or sets the top right Y.
        /// </summary>
        /// <value>
        /// The top right Y.
        /// </value>
        double TopRightY { get; set; }

        /// <summary>
        /// Gets or sets the bottom left X.
        /// </summary>
        /// <value>
        /// The bottom left X.
        /// </value>
        double BottomLeftX { get; set; }

        /// <summary>
        /// Gets or sets the bottom left Y.
        /// </summary>
        /// <value>
        /// The bottom left Y.
        /// </value>
        double BottomLeftY { get; set; }

        /// <summary>
        /// Gets or sets the bottom right X.
        /// </summary>
        /// <value>
        /// The bottom right X.
        /// </value>
        double BottomRightX { get; set; }

        /// <summary>
        /// Gets or sets the bottom right Y.
        /// </summary>
        /// <value>
        /// The bottom right Y.
        /// </value>
        double BottomRightY { get; set; }

        /// <summary>
        /// Gets or sets the maximum Z.
        /// </summary>
        /// <value>
        /// The maximum Z.
        /// </value>
        double MaxZ { get; set; }

        /// <summary>
        /// Gets or sets the minimum Z.
        /// </summary>
        /// <value>
        /// The minimum Z.
        /// </value>
        double MinZ { get; set; }
    }
}
