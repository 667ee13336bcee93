namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Provides an interface for objects that are versioned throughout the database
    /// </summary>
    public interface IRowVersionedObject
    {
        /// <summary>
        /// Gets the row version.
        /// </summary>
        long RowVersion { get; }
    }
}
