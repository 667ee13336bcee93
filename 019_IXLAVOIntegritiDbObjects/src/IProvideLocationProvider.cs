namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object that provides an <see cref="IXLAVO.Integriti.DbObjects.ILocationProvider"/>
    /// </summary>
    public interface IProvideLocationProvider
    {
        /// <summary>
        /// Gets the location provider.
        /// </summary>
        ILocationProvider LocationProvider { get; }
    }
}
