/*
 * Generates credentials for a user from device settings and attaches them to the user's cards.
 * GenerateCredentials picks the settings whose generate filter matches the user in the entity
 * cache and asks the integration for card data. EnsureCard then creates or updates the matching
 * card and saves it. AddCredentialToCard links the credential record to that card.
 * GenerateCredentials then logs the result and sends credential messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Logging;

namespace Singletons
{
	public sealed partial class CredentialSyncService : IEntitySync
	{
		#region Private Methods

		private void GenerateCredentials(ISession session, IEnumerable<ThirdPartyDeviceSync.DeviceSettings> requestedCredentials, IIntegrationSummary integrationSummary, User user, List<ExternalCredentialData> ecds)
		{
			try
			{
				// Settings with a zero generate filter are dropped, and the rest are grouped so
				// the user's membership is checked once per filter.
				var groupedByUser = requestedCredentials.Where(p => p.AutoGenerateCredentialUserFilter != 0L).GroupBy(p => p.AutoGenerateCredentialUserFilter);

				foreach (var cards in groupedByUser)
				{
					if (!EntityCache2.Instance.Contains(cards.Key, user, false))
						continue;

					foreach (var p in cards)
					{
						// A user who also matches a non-zero revoke filter gets no credential from
						// this setting.
						if (p.AutoRevokeCredentialUserFilter != 0 && EntityCache2.Instance.Contains(p.AutoRevokeCredentialUserFilter, user, false)) continue;

						var gcefp = CreateGenerateParams(p);
						if (gcefp == null) continue;

						var result =
							GenerateCardData(session, integrationSummary as IExternalCredentialGenerator, p.DeviceInfo, gcefp, user);
						var credential = result.GeneratedCredential;

						// A result that has an external card number but no card attached is
						// skipped.
						if (credential?.Card == null && !string.IsNullOrEmpty(credential?.ExternalCardNumber))
							continue;

						// If a card of this template already holds the number, the credential is
						// kept in credentialCache under that number.
						if (session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Card>().Any(c => c.CardNumber == credential.ExternalCardNumber && p.GenerationCardTemplateID == c.CardType.ID))
							credentialCache.TryAdd(credential.ExternalCardNumber, credential);

						var device = session.GetObject<IntegratedDevice>(p.DeviceInfo.ID);
						// Without a card on the credential, the user's first card of the
						// generation template is reused before a new one is created.
						var card = credential.Card ?? user.Cards.FirstOrDefault(c => c.CardType != null && c.CardType.ID == p.GenerationCardTemplateID);
						EnsureCard(session, user, p.GenerationCardTemplateID, result, credential, card, device.ID);

						Log.Write(LogLevel.Info, StringTable.ReadString(11767), integrationSummary.PluginName, user, credential.ExternalCardNumber);

						var sender = integrationSummary as ISendExternalCredential;
						var reference = sender != null ? sender.GetCredentialLinkCode(p.DeviceInfo, credential) : null;
						SendCredentialMessages(credential, device, credential.ThirdPartyCredentialId, reference);
					}
				}
			}
			catch (Exception ex)
			{
				// One handler wraps both loops, so the first exception ends processing of every
				// remaining setting for this user.
				Log.WriteException(LogLevel.Warning, ex, StringTable.ReadString(11862), integrationSummary.PluginName, user);
			}
		}

		private static IXLAVO.Integriti.DbObjects.Card EnsureCard(ISession session, User user, long cardTemplateId, GenerateCredentialResult result, ExternalCredentialData gen, IXLAVO.Integriti.DbObjects.Card card, Guid id)
		{
			if (card == null)
			{
				var pc = new IXLAVO.Integriti.DbObjects.Card { CardNumber = gen.ExternalCardNumber };
				pc.Site = user.Site;
				pc.CardType = session.GetObject<CardTemplate>(cardTemplateId);
				card = pc;
				user.Cards.Add(card);
			}

			// A credential with no data marks the card as an issuing failure.
			card.State = gen.CredentialData == null ? CredentialState.IssuingFailure : CredentialState.ActiveIssuing;
			var md = gen as MobileCredentialData;
			if (md != null)
			{
				// For a mobile credential generated by this device, a start time equal to now
				// becomes MinValue and a card held by another user is detached.
				if (md.GeneratedBy_ID == id)
				{
					if (card.StartDateTime == DateTimeOffset.Now)
						card.StartDateTime = DateTimeOffset.MinValue;
					if (card.User != null)
					{
						if (card.User.ID != user.ID)
							card.User = null;
					}
				}
			}

			if (!string.IsNullOrEmpty(result.CredentialSerialNumber))
			{
				var fa = card.CardType?.Format;
				// For these two Wiegand formats the serial fills the card number only when none is
				// set, while other formats store it as the serial number.
				if (fa != null && (fa.CardType == CardTypes.HID_H10302_34_BIT_WIEGAND || fa.CardType == CardTypes.Card26Wiegand))
				{
					if (card.CardNumber == null)
						card.CardNumber = result.CredentialSerialNumber;
				}
				else
					card.CardSerialNumber = result.CredentialSerialNumber;
			}

			// A new card is saved through the user after importing the user's credentials, keeping
			// existing ones on a clash.
			if (card.IsNew())
			{
				CredentialImporterBase.ImportUserCredentials(session, user, CredentialClashBehaviour.TakeExistingCredential);
				session.Save(user);
			}
			else
				session.Save(card);

			return AddCredentialToCard(session, user, gen, card);
		}

		private static IXLAVO.Integriti.DbObjects.Card AddCredentialToCard(ISession session, User user, ExternalCredentialData gen, IXLAVO.Integriti.DbObjects.Card card)
		{
			gen.Card = card;
			// A matching credential already on the card gives its ID, so the save overwrites that
			// record, and the old object is replaced in the collection.
			var duplicate = card.ExternalCredentials.FirstOrDefault(gen.WouldBeDuplicate);
			if (duplicate != null)
				gen.ID = duplicate.ID;
			session.Save(gen);

			if (duplicate != null)
				gen.Card.ExternalCredentials.Remove(duplicate);

			gen.Card.ExternalCredentials.Add(gen);
			gen.Card.User = user;

			gen.Card.SyncExternalCredentialDataCache();

			return card;
		}

		#endregion
	}
}
