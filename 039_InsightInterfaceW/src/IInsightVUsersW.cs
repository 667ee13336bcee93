/*
 * Declares the COM collection of users: enumeration, Count, Refresh, an indexer, Add, which
 * returns an InsightVUserW, and Delete with an object key.
 */
namespace InsightInterfaceW
{
    using System.Collections;
    using System.Runtime.InteropServices;

    [Guid("C3372B0E-693A-47D1-A98B-7412FF0981D1")]
    public interface IInsightVUsersW
    {
        [DispId(-4)]
        IEnumerator _NewEnum { get; }

        /// <summary>
        /// Dispatch ID 0 makes the indexer the default member, and its object parameter marshals as
        /// a VARIANT, so this declaration does not fix the key's type.
        /// </summary>
        [DispId(0)]
        InsightVUserW this[object index] { get; }

        [DispId(1)]
        int Count { get; }

        [DispId(2)]
        void Refresh();

        [DispId(3)]
        InsightVUserW Add();

        [DispId(4)]
        void Delete(object aUserID);

        IEnumerator GetEnumerator();
    }
}
