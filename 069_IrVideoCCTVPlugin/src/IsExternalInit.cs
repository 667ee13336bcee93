namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The type the compiler needs for the records' init accessors; net48 does not have it.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}
