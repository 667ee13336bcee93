namespace Singletons
{
    /// <summary>Whether a settings reference names an object.</summary>
    internal static class Types
    {
        internal static bool HasValue(IXLAVO.ORM.TypedIdentifier reference) => reference != null && reference.ID != null;
    }
}
