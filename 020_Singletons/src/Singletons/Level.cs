namespace Singletons
{
    /// <summary>
    /// Status of a Skycommand/Skytunnel component (IStatusProvider.Status): Zero stopped, One
    /// running, Two running with a fault (a failed poll), Three failed.
    /// </summary>
    public enum Level
    {
        Zero,
        One,
        Two,
        Three
    }
}
