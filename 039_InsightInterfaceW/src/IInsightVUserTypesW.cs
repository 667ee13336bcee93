/*
 * Declares a read-only COM collection of user types with Count, Refresh and an indexer keyed by an
 * object.
 */
namespace InsightInterfaceW
{
    using System.Collections;
    using System.Runtime.InteropServices;

    [Guid("1FD06CC2-7DAD-46FE-80C2-127332618EF7")]
    public interface IInsightVUserTypesW
    {
        /// <summary>
        /// Dispatch ID -4 is the COM new-enum slot that For Each loops request, while
        /// GetEnumerator, which has no ID, lets C# foreach use the same interface.
        /// </summary>
        [DispId(-4)]
        IEnumerator _NewEnum { get; }

        [DispId(0)]
        InsightVUserTypeW this[object index] { get; }

        [DispId(1)]
        int Count { get; }

        [DispId(2)]
        void Refresh();

        IEnumerator GetEnumerator();
    }
}
