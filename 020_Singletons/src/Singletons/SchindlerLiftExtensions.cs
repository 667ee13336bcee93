/*
 * Checks a user's custom fields, found by field names held in the lift integration settings, and
 * collects an information message for each value of the wrong type. A flag field is read first,
 * and only an explicit false skips the badge and floor checks.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Skytunnel.Common.Messages;
using System.Collections.Generic;

namespace Singletons
{
    public static class SchindlerLiftExtensions
    {
        public static List<string> GetUserValidationErrors( this SchindlerLiftIntegrationServiceSettings settings, User evtUser)
        {
            var results = LiftMiddlewareMessageCommon.GetEmptyStringList();
            var b = evtUser.CustomFieldAccessor.GetValue(settings.SDLdb_IsSchindlerUser ?? "");
            if (b != null && !(b is bool))
            {
                results.AddInformation(ResourceStrings.FromMilliseconds(161452));
            }
            // Casting with as yields null for missing or non-bool values, so those cases fall
            // through and the remaining fields are still checked.
            var condition = b as bool?;
            if (condition == false)
            {
                // Here the flag held false, a bool, so no message was added and the list is empty.
                return results;
            }


            // Each remaining field may be absent, but a present non-string value adds a message
            // without stopping later checks.
            var cardData = evtUser.CustomFieldAccessor.GetValue(settings.SDLdb_Badge1 ?? "");
            if (cardData != null && !(cardData is string))
            {
                results.AddInformation(ResourceStrings.FromMilliseconds(161592));
            }
            var floor = evtUser.CustomFieldAccessor.GetValue(settings.SDLdb_AutoDestinationFloorID ?? "");
            if (floor != null && !(floor is string))
            {
                results.AddInformation(ResourceStrings.FromMilliseconds(161736));
            }
            var cardID1 = evtUser.CustomFieldAccessor.GetValue(settings.SDLdb_Badge2 ?? "");
            if (cardID1 != null && !(cardID1 is string))
            {
                results.AddInformation(ResourceStrings.FromMilliseconds(161886));
            }
            var cardID2 = evtUser.CustomFieldAccessor.GetValue(settings.SDLdb_Badge3 ?? "");
            if (cardID2 != null && !(cardID2 is string))
            {
                results.AddInformation(ResourceStrings.FromMilliseconds(162036));
            }


            return results;
        }

    }
}
