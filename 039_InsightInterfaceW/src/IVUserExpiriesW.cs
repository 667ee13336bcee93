/*
 * Mirrors IUserExpiriesW member for member, at the same dispatch IDs 1 to 9 and -4, except that
 * its entries are IVUserExpiryW and the indexer returns VUserExpiryW.
 */
namespace InsightInterfaceW
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    [Guid("2CA0ED55-1670-48C7-B4FD-FCB8A0C05026")]
    public interface IVUserExpiriesW
    {
        [DispId(-4)]
        IEnumerator _NewEnum { get; }

        [DispId(0)]
        VUserExpiryW this[object index] { get; }

        [DispId(1)]
        int Count { get; }

        [DispId(2)]
        void Refresh();

        [DispId(3)]
        IVUserExpiryW Add();

        /// <summary>
        /// The varTime key is an object and marshals as a VARIANT, so this declaration does not fix
        /// which type of key it accepts.
        /// </summary>
        [DispId(4)]
        void Delete(object varTime);

        [DispId(5)]
        void Update();

        [DispId(6)]
        IVUserExpiryW AddStart();

        [DispId(7)]
        IVUserExpiryW AddEnd();

        [DispId(8)]
        IVUserExpiryW StartExpiry { get; }

        [DispId(9)]
        IVUserExpiryW EndExpiry { get; }

        IEnumerator GetEnumerator();
    }
}
