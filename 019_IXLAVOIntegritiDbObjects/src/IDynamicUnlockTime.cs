namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object having a dynamic unlock time for a door
    /// </summary>
    public interface IDynamicUnlockTime
    {
        /// <summary>
        /// Gets a value indicating whether this instance can have a dynamic unlock time.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has dynamic unlock time; otherwise, <c>false</c>.
        /// </value>
        bool CanHaveDynamicUnlockTime { get; }
    }
}
