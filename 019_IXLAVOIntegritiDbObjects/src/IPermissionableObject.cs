namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines a requirement that the object have a <see cref="IXLAVO.Integriti.DbObjects.SiteKeyword"/> assinged to it.
    /// </summary>
    public interface IPermissionableObject
    {
        /// <summary>
        /// Gets or sets the site of an entity.
        /// </summary>
        SiteKeyword Site { get; set; }
    }
}
