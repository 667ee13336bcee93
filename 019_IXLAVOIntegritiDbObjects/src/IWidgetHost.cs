namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an interface for objects that host widgets and provide some basic plan configuration
    /// </summary>
    public interface IWidgetHost
    {
        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        int Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        int Height { get; set; }

        /// <summary>
        /// Gets or sets the plan items XML.
        /// </summary>
        /// <value>
        /// The plan items XML.
        /// </value>
        string PlanItemsXml { get; set; }

        /// <summary>
        /// Gets or sets the plan layout thats embedded in the main layout
        /// </summary>
        string PlanLayout { get; set; }
    }
}
