namespace Singletons
{
    /// <summary>
    /// Base of the flat state records the phone and web clients receive (AreaSnapshot, InputModel,
    /// AuxiliaryModel, the list entries); the callers use no member of it.
    /// </summary>
    public abstract class SnapshotBase
    {
    }

    /// <summary>Marks a flat record built from one entity (AreaSnapshot, InputModel, AuxiliaryModel).</summary>
    public interface ISnapshot
    {
    }
}
