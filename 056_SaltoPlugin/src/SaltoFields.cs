using IXLAVO.Integriti.DbObjects;

namespace SaltoPlugin
{
    /// <summary>
    /// Custom field keys of the lock-side user fields the user validator reads. Where the entity
    /// manager already names the field, the key is that keyname; the others follow its
    /// "cf_SaltoUser..." pattern with the field's own name.
    /// </summary>
    internal static class SaltoFields
    {
        internal const string UserFieldDisallowCheckIn = "cf_SaltoUserDisallowCheckIn";
        internal const string UserFieldDisallowCheckOut = "cf_SaltoUserDisallowCheckOut";
        internal const string UserFieldPassageTimeExtended = "cf_SaltoUserPassageTimeExtended";
        internal const string UserFieldLockdown = SaltoEntityManager.SALTO_USER_OVERRIDE_LOCKDOWN_KEYNAME;
        internal const string UserFieldDoorSpecificLockdown = "cf_SaltoUserDoorSpecificLockdown";
        internal const string DoorFieldKeyUpdateOption = SaltoEntityManager.SALTO_USER_KEY_EXPIRY_OPTIONS;
        internal const string UserFallbackOfflineAccess = "cf_SaltoUserFallbackOfflineAccess";
        internal const string UserFieldOverridePrivacy = SaltoEntityManager.SALTO_USER_OVERRIDE_PRIVACY_KEYNAME;
        internal const string UserDeleteCredentialsOnCheckout = "cf_SaltoUserDeleteCredentialsOnCheckout";
    }

    /// <summary>Custom field keys of the user's unique key-update period (hours and rounding).</summary>
    internal static class SaltoFieldsUser
    {
        internal const string FieldLockedChannelUniquePeriodHours = SaltoEntityManager.SALTO_USER_KEY_UPDATE_PERIOD_KEYNAME;
        internal const string FieldLockedChannelUniquePeriodRoundToHour = "cf_SaltoUserKeyUpdatePeriodRoundToHour";
    }

    /// <summary>Copies of entities whose id and name the SHIP request of a delete is built from.</summary>
    internal static class SHIPObjectHelper
    {
        /// <summary>A copy of the entity's own fields (the ORM's clone; the depth the callers pass is the one level it copies).</summary>
        internal static Entity CloneShipObject(Entity entity, int depth)
        {
            return (Entity)entity.Clone();
        }

        internal static void SetIdForEntityForXml(Entity entity, long id)
        {
            entity.SetIdentity(id);
        }

        internal static void SetNameForEntityForXml(Entity entity, string name)
        {
            entity.Name = name;
        }
    }
}
