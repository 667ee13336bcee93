/*
 * Declares one expiry entry like IUserExpiryW, at the same dispatch IDs 1 to 5, except that
 * UserType is an InsightVUserTypeW rather than an InsightUserTypeW.
 */
namespace InsightInterfaceW
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("5173894A-AE1E-4605-BA46-416BDA3FFE35")]
    public interface IVUserExpiryW
    {
        [DispId(1)]
        DateTime expire { get; set; }

        [DispId(2)]
        int UserID { get; }

        [DispId(3)]
        int UserTypeID { get; set; }

        [DispId(4)]
        InsightVUserTypeW UserType { get; set; }

        [DispId(5)]
        InsightAvailabilityTypeW ExpiryType { get; }
    }
}
