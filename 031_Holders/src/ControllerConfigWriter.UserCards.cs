/*
 * Reads extended user records out of a controller write request and reconciles credentials polled
 * from a controller with Card records in the database. ProcessUserRecords walks the record array
 * and collects queue-pair permissions and credentials into a bundle. BuildCardsFromCredentials
 * turns each polled credential into one Card, picking an existing record by a preference order or
 * creating and saving a new one. GetCardsForUser sorts those cards by ownership, assigns them to
 * the user as active and rebuilds the user's card list in place. BuildCredential goes the other
 * way, packing a Card into a CREDENTIAL_T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        private void ProcessUserRecords(int euser_count, ControllerWriteBase request, CardPermissionBundle permissions)
        {
            // The EUSERP_T records begin right after one USERP_T structure in request.Data, so its
            // marshalled size is the starting offset.
            var cred_offset = Marshal.SizeOf(typeof(USERP_T));
            var euser_size = Marshal.SizeOf(typeof(EUSERP_T));
            for (var i = 0;i < euser_count;i++)
            {
                // Record i starts at cred_offset + i * euser_size; for example, with a 100-byte
                // header and 40-byte records, record 2 starts at byte 180.
                var euser_p = CommonCodebase.FromBytes<EUSERP_T>(request.Data, cred_offset + (i * euser_size));
                // Only queue-pair records carry permissions and a credential; every other record
                // type is skipped.
                if (euser_p.m_euser_type != EXT_USER_TYPE_T.EXT_USER_QPAIR)
                {
                    continue;
                }
                // We read the interesting part of the q pair field to see what cards it has in it
                permissions.PermissionList.AddRange(euser_p.m_data.m_euser_qp.m_qpair);
                // Credentials are appended as found, with no duplicate check.
                permissions.Cards.Add(euser_p.m_data.m_euser_qp.m_credential);
            }
        }

        private CREDENTIAL_T BuildCredential(Card card)
        {
            var dss = new CREDENTIAL_T();
            dss.m_data.m_card.m_card_data.m_generic.SetBytes(card.CardData);
            dss.m_card_template = (byte)converter.GetGlobalEntityNumber(card.CardType);
            // Controllers below version 19.1.36002, and cards with no card type, get the WIE
            // credential type; otherwise the type comes from the card type's Type value.
            if (IsVersionBelow(19, 1, 36002) || card.CardType == null)
            {
                dss.m_cred_type = CRED_TYPE_T.CRED_TYPE_WIE;
            }
            else
            {
                dss.m_cred_type = converter.GetEnumValue<CRED_TYPE_T>(card.CardType.Type);
            }
            return dss;
        }

        #region Credential Sorting
        /// <summary>
        /// Perform a bunch of surgery on a list of polled card slots to determine which cards this user owns
        /// </summary>
        /// <param name="user"> The user in question </param>
        /// <param name="auditList"> Receives every card built from the polled slots</param>
        /// <param name="polledCards"> A list of credential slots polled off the controller</param>
        /// <returns> The user's card list after the polled cards are merged in </returns>
        private List<Card> GetCardsForUser(User user, List<DBObject> auditList, IEnumerable<CREDENTIAL_T> polledCards)
        {
            // The closure carries the owner, the user and later the excluded card ids into the
            // predicates passed to Where and RemoveAll.
            var closure = new ActiveCardClosure();
            closure.Owner = this;
            closure.User = user;
            List<Card> matchingCardsForUser = new List<Card>();
            List<Card> matchingCardsNotYetAudited = new List<Card>();
            List<Card> cardsWithOtherUsers = new List<Card>();
            List<Card> otherMenuItems = new List<Card>();
            {
                // Each built card is added to auditList and saved before it is classified.
                foreach (var card in BuildCardsFromCredentials(closure.User, polledCards))
                {
                    auditList.Add(card);
                    card.Save();
                    // Menu cards go straight to the user's list, cards with no user are treated as
                    // not yet audited, cards already owned by this user go to otherMenuItems and
                    // the rest belong to other users.
                    if (card.IsMenu)
                    {
                        matchingCardsForUser.Add(card);
                    }
                    else if (card.User == null)
                    {
                        // No user is in the card
                        matchingCardsNotYetAudited.Add(card);
                    }
                    else if(card.User.ID == closure.User.ID)
                    {
                        otherMenuItems.Add(card);
                    }
                    else{
                        // This card is assigned to some other user in Integriti
                        cardsWithOtherUsers.Add(card);
                    }
                }
            }
            // Where is deferred, so IsUserCard runs each time unowned is enumerated, both in the
            // loop below and in AddRange further down.
            var unowned = cardsWithOtherUsers.Where(closure.IsUserCard);
            var allCards = matchingCardsNotYetAudited
                .Concat(unowned)
                .Concat(otherMenuItems);
            // Menu cards are not touched here; the other three groups are given to this user and
            // marked Active.
            foreach (var item in allCards)
            {
                item.User = closure.User;
                item.State = CredentialState.Active;
            }
            // This is the user's own list, changed in place and returned.
            List<Card> userCards = closure.User.Cards;
            // Ids of cards this user already owned are recorded so that RemoveAll leaves those
            // cards in the list.
            closure.ExcludedCardIds = otherMenuItems.Select(DelegateCache.Instance.GetCardGuid).ToList();
            userCards.RemoveAll(closure.IsActiveUnexcludedCard);
            userCards.AddRange(matchingCardsForUser);
            userCards.AddRange(matchingCardsNotYetAudited);
            userCards.AddRange(unowned);
            return userCards;
        }
        #endregion

        private bool IsCardAllowed(User user, Card card)
        {
            return true;
        }

        private List<Card> BuildCardsFromCredentials(User user, IEnumerable<CREDENTIAL_T> cards)
        {
            var userContext = new CredentialCardContext();
            userContext.User = user;
            List<Card> matchingCardsForUser = new List<Card>();
            foreach (var item in cards)
            {
                var cardGroup = new CardGroupClosure();
                var generic = item.m_data.m_card.m_card_data.m_generic;
                // Credential type values 0 to 4 take the first 12 bytes as the payload; any other
                // type is reported with its hex payload and produces no card.
                if ((uint)item.m_cred_type <= 4)
                {
                    cardGroup.Payload = generic.GetBytes(0, 12);
                }
                else
                {
                    ReportError(ErrorType.General, string.Format("Unknown card type found on the controller {0} {1}", item.m_cred_type, generic.GetBytes(0, 12).GetHexString()));
                    continue;
                }
                // Payloads that fail HasNonZeroTail are dropped without any error.
                if (HasNonZeroTail(cardGroup.Payload))
                {
                    List<long> cardTemplateIds = new List<long>();
                    // CardIds holds a single id from CardSerialTypeCache, looked up with the
                    // user's partition or controller id and the credential's template number.
                    cardTemplateIds.Add(CardSerialTypeCache.GetCardSerialType((ushort)userContext.User.PartitionOrControllerID, EntityType.SYSTEM_USER_SUP_SYSTEM, (uint)item.m_card_template));
                    cardGroup.CardIds = cardTemplateIds;

                    var matchingCards = session
                        .CreateLinqQuery<Card>()
                        .Where(c => c.CardData == cardGroup.Payload)
                        .ToList();
                    // OrderBy is a stable sort, so cards with equal CheckCardAccess keys keep
                    // their query order.
                    matchingCards = matchingCards.OrderBy(cardGroup.CheckCardAccess).ToList();
                    // Preference order: a card of this user, then an active card, then a missing
                    // card, then the first match; each Find takes the first hit in sorted order.
                    var selectedCard = matchingCards.Find(userContext.IsCardOfUser);
                    if (selectedCard == null)
                    {
                        selectedCard = matchingCards.Find(DelegateCache.Instance.IsCardActive);
                    }
                    if (selectedCard == null)
                    {
                        selectedCard = matchingCards.Find(DelegateCache.Instance.IsCardMissing);
                    }
                    if (selectedCard == null)
                    {
                        selectedCard = matchingCards.FirstOrDefault();
                    }

                    if (selectedCard == null)
                    {
                        selectedCard = new Card();
                        // Template number 0 leaves the new card without a card type.
                        if ((uint)item.m_card_template != 0)
                        {
                            selectedCard.CardType = session.GetOrDefault<CardTemplate>(converter.CreateGlobalEntity<CardTemplate>((uint)item.m_card_template));
                        }
                        selectedCard.CardData = cardGroup.Payload;
                        selectedCard.Save();
                    }
                    // Each accepted credential yields one card, so duplicate payloads can add the
                    // same card twice.
                    matchingCardsForUser.Add(selectedCard);
                }
            }
            return matchingCardsForUser;
        }
    }
}
