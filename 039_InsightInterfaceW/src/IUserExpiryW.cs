/*
 * Declares one expiry entry: a settable expire time and a user type, given both as an int ID and
 * as an InsightUserTypeW, plus a read-only UserID and ExpiryType (0 normal, 1 start, 2 end).
 */
namespace InsightInterfaceW
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("AF2FAA6B-107B-4371-82C9-713D702F35A1")]
    public interface IUserExpiryW
    {
        [DispId(1)]
        DateTime expire { get; set; }

        [DispId(2)]
        int UserID { get; }

        [DispId(3)]
        int UserTypeID { get; set; }

        [DispId(4)]
        InsightUserTypeW UserType { get; set; }

        [DispId(5)]
        InsightAvailabilityTypeW ExpiryType { get; }
    }
}
