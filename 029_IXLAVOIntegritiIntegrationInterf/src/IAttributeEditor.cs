namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// A reference to an object that can edit an attribute used by the plugin
    /// </summary>
    public interface IAttributeEditor
    {
        /// <summary>
        /// Gets or sets data to be bound to the control
        /// </summary>
        string DataSource { get; set; }
        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="description">The plugin description</param>
        void InitializeControl(IPluginDescription description);
    }
}
