/*
 * Removes people and their badges from the elevator system, and resolves a card's badge code.
 * Removal revokes floor access per badge, deletes that badge, then deletes the person; card lookup
 * creates a missing badge or revokes access held by another person.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
using Card = IXLAVO.Integriti.DbObjects.Card;

namespace Singletons
{
    public partial class VeldadexElevatorClient
    {
        private async Task DeleteFloorAsync(string badgeId)
        {
            var request = new DeleteBadgeRequest();
            request.BadgeId = badgeId;
            await SendRequestAsync<DeleteBadgeResponse>(request, "");
        }

        public async Task RemovePersonById(long personId)
        {
            var person = await GetPersonById(personId);
            // An unknown id returns without sending any request.
            if (person == null)
            {
                return;
            }

            await RemovePersonRecord(person);
        }

        public async Task RemovePersonRecord(Person person)
        {
            // A null badge list counts as empty, so the person is still deleted.
            var badgeIds = person.Badge?.Select(badge => badge.BadgeName);
            foreach (var badgeId in badgeIds ?? Enumerable.Empty<string>())
            {
                // Access is revoked before each badge is deleted.
                await RevokeFloorAccessAsync(person.PersonBaseData.PersonId.Value, badgeId);
                await DeleteFloorAsync(badgeId);
            }

            var request = new DeletePersonRequest();
            // PersonId must have a value, or Nullable.Value throws.
            request.PersonId = person.PersonBaseData.PersonId.Value;
            await SendRequestAsync<DeletePersonResponse>(request, "");
        }

        private async Task<string> GetCardCodeAsync(Card card, Guid expectedPersonId)
        {
            var cardNumber = ComputeCardCode(card);
            // The query path places the computed card number between two resource strings.
            var response = await SendRequestAsync<GetBadgeResponse>(new GetBadgeRequest(),
                string.Concat(ResourceStrings.FromMilliseconds(284051), cardNumber, ResourceStrings.FromMilliseconds(10862)));

            var foundBadge = response?.Badges?.ElementAtOrDefault(0);
            if (foundBadge == null)
            {
                // After creation, personId below stays null, so nothing is revoked.
                await CreateBadge(card);
            }

            var personId = foundBadge?.Person?.PersonBaseData?.PersonId;
            // Revokes only when the badge belongs to someone other than the expected person.
            if (personId.HasValue && personId.Value != expectedPersonId)
            {
                await RevokeFloorAccessAsync(personId.Value, cardNumber);
            }

            return cardNumber;
        }
    }
}
