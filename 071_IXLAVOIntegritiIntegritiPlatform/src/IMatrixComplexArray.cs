using System.Collections.Generic;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// A fixed-length run of records laid out inline in a packed structure (the *__COMPLEXARRAY_n structs).
    /// </summary>
    public interface IMatrixComplexArray<T> : IEnumerable<T>
    {
        int Count { get; }

        T this[int index] { get; set; }
    }
}
