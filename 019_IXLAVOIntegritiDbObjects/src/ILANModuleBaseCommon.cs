namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines properties common to both a <see cref="IXLAVO.Integriti.DbObjects.ControllerType"/> and a <see cref="IXLAVO.Integriti.DbObjects.LANModule"/>.
    /// </summary>
    public interface ILANModuleBaseCommon
    {
        /// <summary>
        /// Gets the ID of the object.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        long ID { get; }

        /// <summary>
        /// Gets the state of the object.
        /// </summary>
        EntityState State { get; }

        /// <summary>
        /// Gets the controller.
        /// </summary>
        ControllerBase Controller { get; }

        /// <summary>
        /// Gets the module type.
        /// </summary>
        ModuleType ModuleType { get; }

        /// <summary>
        /// Gets the site.
        /// </summary>
        SiteKeyword Site { get; }
    }
}
