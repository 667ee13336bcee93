namespace IXLAVO.Integriti.DbObjects
{
    #region IControllerEntity
    /// <summary>
    /// provide a common interface for Controller-specific entities
    /// </summary>
    public interface IControllerEntity
    {
        /// <summary>
        /// this is the primary key of the entity which is managed by the controller in question
        /// </summary>
        ControllerBase Controller { get; set; }

        /// <summary>
        /// Gets the unique ID of the controller associated with the entity.
        /// </summary>
        int ControllerID { get; }
    }
    #endregion
}
