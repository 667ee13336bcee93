namespace Singletons
{
    /// <summary>
    /// The one instance of T in the integration server (EntityImporter reads the ImportDispatcher
    /// through it); the server that makes the instance sets it.
    /// </summary>
    public static class Singleton<T> where T : class
    {
        public static T Instance { get; set; }
    }
}
