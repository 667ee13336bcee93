namespace Singletons
{
    /// <summary>What IStorageSource.TakeSnapshot returns (stored data at one point in time); no caller reads a member of it.</summary>
    public class StorageSnapshot
    {
    }
}
