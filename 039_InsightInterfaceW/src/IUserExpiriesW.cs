/*
 * Declares a COM collection of user expiry entries. Add, AddStart and AddEnd each return an
 * IUserExpiryW, and StartExpiry and EndExpiry expose two entries directly. Delete takes an object
 * key, and Update and Refresh are separate calls.
 */
namespace InsightInterfaceW
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    [Guid("D3814FBB-83F3-4EA4-81C2-739EC17D9F3F")]
    public interface IUserExpiriesW
    {
        [DispId(-4)]
        IEnumerator _NewEnum { get; }

        /// <summary>
        /// The default indexer returns the class UserExpiryW, whereas the adders and the start and
        /// end properties return the interface IUserExpiryW.
        /// </summary>
        [DispId(0)]
        UserExpiryW this[object index] { get; }

        [DispId(1)]
        int Count { get; }

        [DispId(2)]
        void Refresh();

        [DispId(3)]
        IUserExpiryW Add();

        [DispId(4)]
        void Delete(object varTime);

        [DispId(5)]
        void Update();

        [DispId(6)]
        IUserExpiryW AddStart();

        [DispId(7)]
        IUserExpiryW AddEnd();

        [DispId(8)]
        IUserExpiryW StartExpiry { get; }

        [DispId(9)]
        IUserExpiryW EndExpiry { get; }

        IEnumerator GetEnumerator();
    }
}
