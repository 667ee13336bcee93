/*
 * Extension methods that build a user identity from a person's tenant free fields.
 * GetUserPartition and GetUserNumber each return null when the person, its free fields, or the
 * relevant slot is missing. GetUserEntityID combines the two into a NaturalKey of type User.
 */
using System;

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs
{
    public static class VeldadexDTOExtensions
    {
        public static long? GetUserPartition(this Person person)
        {
            if (person == null) return null;
            var freefields = person.PersonTenantFreeFields;
            if (freefields == null || freefields.Number1 == null) return null;
            // The null check above ensures the explicit unwrap of the nullable never throws.
            return (long)(freefields.Number1);
        }
        public static long? GetUserNumber(this Person person)
        {
            if (person == null) return null;
            var freefields = person.PersonTenantFreeFields;
            if (freefields == null || freefields.Number2 == null) return null;
            return (long)(freefields.Number2);
        }

        public static long? GetUserEntityID(this Person person)
        {            
            // Safe to call on a null person, because extension methods accept a null receiver and
            // GetUserPartition returns null in that case.
            var pPartition = person.GetUserPartition();
            var pNumber = person.GetUserNumber();
            // Both parts are required. For example, Number1 = 3 with Number2 = null gives null,
            // while Number1 = 3 with Number2 = 42 calls Create(3, User, 42).
            if (pPartition == null || pNumber == null) return null;

            // The long values are narrowed to ushort and uint by the casts. For values outside
            // those ranges, the result depends on the checked or unchecked context.
            return IXLAVO.Integriti.DbObjects.NaturalKey.Create((ushort)pPartition, IXLAVO.Integriti.DbObjects.EntityType.User, (uint)pNumber);
        }
    }
}
