namespace Singletons
{
    /// <summary>
    /// Contract by which server components reach stored data.
    /// </summary>
    public interface IStorageSource
    {
        DatabaseManager Current { get; }
        /// <summary>
        /// Captures stored data at one point in time.
        /// </summary>
        StorageSnapshot TakeSnapshot();

        /// <summary>The server environment the web interface answers requests in (WebInterfaceService hands it to its host).</summary>
        global::ActionCommands.IWebInterfaceEnvironment GetHostConfiguration();
    }
}
