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
			// Any exception ends the whole batch and is logged as a warning instead of being
			// thrown.
			try
			{
				var groupedByUser = requestedCredentials.Where(p => p.RequestType == CredentialProvisionType.GenerateCard).GroupBy(p => p.CredentialId);

				foreach (var cards in groupedByUser)
				{
					// Grouping by credential id means this access check runs once per group.
					if (!EntityAccess.Rules.Check(cards.Key, user, false))
						continue;

					foreach (var p in cards)
					{
						if (p.CardholderID != 0 && EntityAccess.Rules.Check(p.CardholderID, user, false)) continue;

						var gcefp = CreateGenerateParams(p);
						if (gcefp == null) continue;

						var result =
							GenerateCardData(session, integrationSummary as IExternalCredentialGenerator, p.Device, gcefp, user);
						var credential = result.ExternalCredentialData;

						if (credential?.Card == null && !string.IsNullOrEmpty(credential?.ExternalCardNumber))
							continue;

						// Numbers that already exist on cards of the same template are cached by
						// number. TryAdd keeps the first entry when a number repeats.
						if (session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Card>().Any(c => c.CardNumber == credential.ExternalCardNumber && p.GenerationCardTemplateID == c.CardType.ID))
							credentialCache.TryAdd(credential.ExternalCardNumber, credential);

						var device = session.GetObject<IntegratedDevice>(p.Device.DeviceID);
						// Falls back to a card this user already created with the generating
						// template, so repeated requests can reuse it.
						var card = credential.Card ?? user.CardsCreated.FirstOrDefault(c => c.CardType != null && c.CardType.ID == p.GenerationCardTemplateID);
						EnsureCard(session, user, p.CardTemplateID, result, credential, card, device.UniqueId);

						Log.Write(LogLevel.Info, StringTable.ReadString(11767), integrationSummary.Name, user, credential.ExternalCardNumber);

						var sender = integrationSummary as ISendExternalCredential;
						var reference = sender != null ? sender.SendExternalCredential(credential.ExternalIdentifier, p.Device, credential) : null;
						SendCredentialMessages(credential, device, credential.ExternalIdentifier, reference);
					}
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(LogLevel.Warning, ex, StringTable.ReadString(11862), integrationSummary.Name, user);
			}
		}

		private static IXLAVO.Integriti.DbObjects.Card EnsureCard(ISession session, User user, long cardTemplateId, GenerateCredentialResult result, ExternalCredentialData gen, IXLAVO.Integriti.DbObjects.Card o, Guid id)
		{
			if (o == null)
			{
				var pc = new IXLAVO.Integriti.DbObjects.Card { CardNumber = gen.ExternalCardNumber };
				pc.Partition = user.Partition;
				pc.SetCardTemplate(session.GetObject<CardTemplate>(cardTemplateId));
				o = pc;
				user.CardsCreated.Add(o);
			}

			// Missing credential data marks the card as errored; otherwise it is left
			// provisioning.
			o.CardState = gen.CredentialData == null ? CredentialState.Error : CredentialState.Provisioning;
			var md = gen as MobileCredentialData;
			if (md != null)
			{
				if (md.SecurenetId == id)
				{
					if (o.GeneratedTime == DateTimeOffset.Now)
						o.GeneratedTime = DateTimeOffset.MinValue;
					if (o.User != null)
					{
						if (o.User.ID != user.ID)
							o.User = null;
					}
				}
			}

			if (!string.IsNullOrEmpty(result.Credential))
			{
				var fa = o.CardTemplate?.CardFormat;
				// For prox formats with card encoding, the credential fills the card number only
				// when none is set. Other formats store it as the formatted number instead.
				if (fa != null && (fa.CardType == CardTypes.ProxCardWithCardEncoding || fa.CardType == CardTypes.ProxCardWithFacilityCodeAndCardEncoding))
				{
					var card = o;
					if (card.CardNumber == null)
						card.CardNumber = result.Credential;
				}
				else
					o.FormattedCardNumber = result.Credential;
			}

			// A new card is saved through its user, because it was added to CardsCreated. Clashes
			// are cleared first, with cascading unassignment.
			if (o.IsNewCard)
			{
				CardClashHelper.ClearClashIfUserHasChanged(session, user, CredentialClashBehaviour.CascadeUnassign);
				session.Write(user);
			}
			else
				session.Write(o);

			return AddCredentialToCard(session, user, gen, o);
		}

		private static IXLAVO.Integriti.DbObjects.Card AddCredentialToCard(ISession session, User user, ExternalCredentialData gen, IXLAVO.Integriti.DbObjects.Card o)
		{
			gen.Card = o;
			// If the card already holds a record that would duplicate this one, the new record
			// takes over its running number before the write, so that row is replaced. The old
			// entry is then removed from the list so the card keeps only one.
			var grd = o.ExternalCredentialData.FirstOrDefault(gen.WouldBeDuplicate);
			if (grd != null)
				gen.SetIdOfOldRecord(grd.RunningNumber);
			session.Write(gen);

			if (grd != null)
				gen.Card.ExternalCredentialData.Remove(grd);

			gen.Card.ExternalCredentialData.AddObject(gen);
			gen.Card.User = user;

			// Runs after the list has changed, so the card's cache reflects both the removal and
			// the addition.
			gen.Card.SyncExternalCredentialDataCache();

			return o;
		}

		#endregion
	}
}
