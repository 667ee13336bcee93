namespace App.Schematics
{
    /// <summary>
    /// The context in which the registry's type caches are loaded.
    /// </summary>
    public class CacheContext
    {
    }
}
