/*
 * Reconciles a Veldadex person's recorded access rights with rights built from the user's
 * configured event types, sending each difference through one of two calls depending on which side
 * lacks it.
 */
#nullable disable

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Singletons
{
    public partial class VeldadexElevatorClient
    {
        public async Task DisableUserAsync(User user)
        {
            var userScope = new UserRightsScope();
            userScope.User = user;

            var person = await GetPersonByGuid(userScope.User.GID);
            // With no matching person there is nothing to compare, so the method returns without
            // any calls.
            if (person == null)
            {
                return;
            }

            Guid personId = person.PersonBaseData.PersonId.Value;

            // Null rights data becomes an empty list, so every configured right reaches the second
            // loop.
            userScope.TargetRights = person.PersonAccessControlData?.AccessRights?.ToList() ?? new List<PersonAccessRight>();
            userScope.ExistingRights = serviceSettings.GetEventTypeGuids(userScope.User).Select(userScope.BuildAccessRight).ToList();

            // Rights on the record but not configured are sent one at a time by person id, awaited
            // in sequence.
            foreach (var accessRight in userScope.TargetRights.Where(userScope.IsNotInExistingRights))
            {
                await SetPersonAccessRightAsync(personId, accessRight);
            }

            // Configured rights absent from the record are passed along with the whole person
            // object.
            foreach (var accessRight in userScope.ExistingRights.Where(userScope.IsNotInTargetRights))
            {
                await ApplyPersonAccessRightAsync(person, accessRight);
            }
        }
    }
}
