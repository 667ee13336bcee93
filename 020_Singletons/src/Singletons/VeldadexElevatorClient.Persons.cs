/*
 * Creates and updates person and badge records on the elevator service by building request objects
 * and sending them through SendRequestAsync. CreateBadge derives a badge code and card format from
 * a card, using the site default when no format is found. SyncPersonAsync looks a user up by ID
 * and either creates the person or updates it under the existing person ID. ProvisionUserAsync
 * chains sync, disable and removal in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
using IXLAVO.Logging;
using Person = IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.Person;

namespace Singletons
{
    public partial class VeldadexElevatorClient
    {
        private async Task CreateBadge(Card card)
        {
            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(283702), serviceSettings.Name, card.CardNumber);

            var badgeCode = ComputeCardCode(card);
            var cardFormat = accessChecker.GetCardFormat(card);

            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(283825), serviceSettings.Name, card.CardNumber);

            // Falls back to the site's default format so the settings lookups below always receive
            // a format.
            if (cardFormat == null)
                cardFormat = DefaultCardFormatOf(card.Site);

            int cardFormatNumber = VeldadexElevatorSettingsExtensions.GetCardFormatNumber(serviceSettings, cardFormat);
            List<int> cardNumbers = VeldadexElevatorSettingsExtensions.GetCardFormatNumbers(serviceSettings, cardFormat);

            Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(283946), serviceSettings.Name, card.CardNumber);

            // Each configured card format number becomes one definition with access mode 1 and
            // facility code 0; numbers [3, 7] give two definitions with CardCode 3 and 7.
            var refApplicationDefinitions = cardNumbers.Select(c => new RefApplicationDefinition{AccessMode = 1, CardCode = c, FacilityCode = 0}).ToList();

            var createBadgeRequest = new CreateBadgeRequest()
            {
                CardNumber = badgeCode,
                BadgeType = ResourceStrings.FromMilliseconds(179158),
                CardFormatNumber = cardFormatNumber,
                RefApplicationDefinition = refApplicationDefinitions,
            };

            await SendRequestAsync<CreateBadgeResponse>(createBadgeRequest, "");
        }

        internal async Task SyncPersonAsync(User user)
        {
            var person = MapUserToPerson(user);

            var existingPerson = await GetPersonById(user.ID);

            if (existingPerson == null)
            {
                await SavePerson(person);
                return;
            }

            var personId = existingPerson.PersonBaseData.PersonId;

            // An existing record without a PersonId is neither updated nor recreated.
            if (personId.HasValue)
                await UpsertPersonAsync(personId.Value, person);
        }

        private async Task ProvisionUserAsync(User user)
        {
            // Sync runs first so that disabling and removal act on a record that sync has just
            // created or updated.
            await SyncPersonAsync(user);
            await DisableUserAsync(user);
            await RemovePersonById(user.ID);
        }

        private async Task<Guid> SavePerson(Person person)
        {
            var request = new CreatePersonRequest
            {
                Personnel_Category = person.Category?.CategoryId,
                Reference = person.PersonBaseData,
                FullName = person.FullName,
                LicensePlate = person.LicensePlate,
            };

            var response = await SendRequestAsync<CreatePersonResponse>(request, "");

            var id = response.Reference.PersonId;

            // Throws InvalidOperationException if the response carries no PersonId.
            return id.Value;
        }
    }
}
