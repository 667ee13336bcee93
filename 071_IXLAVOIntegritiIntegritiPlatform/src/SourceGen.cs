namespace IXLAVO.Integriti.SourceGen
{
    /// <summary>
    /// The files import this namespace (that of the generator of the *__COMPLEXARRAY_n structs) but name nothing in it.
    /// </summary>
    internal static class SourceGenNamespace
    {
    }
}
