namespace Singletons
{
    /// <summary>Call proxy: the display name (singular or plural) of an entity type.</summary>
    internal static partial class ControllerIdAllocator
    {
        internal static string GetEntityDisplayName(System.Type type, bool plural) => IXLAVO.Util.AttributeHelper.GetTypeName(type, plural);
    }

    /// <summary>Call proxy: formats an error message for the access checks.</summary>
    internal static class Builder
    {
        internal static string Err(string format, params object[] args) => string.Format(format, args);
    }
}
