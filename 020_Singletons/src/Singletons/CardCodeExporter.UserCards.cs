/*
 * Pushes one user's card and permission-group data to a third-party integration and keeps the
 * local mapping record in step with it. SyncUserCard validates the card code, resolves the user's
 * permission groups, and looks up this handler's ThirdPartyEntityId for the user. If the groups do
 * not resolve, it only acts on an existing mapping and then stops. Otherwise it gathers card
 * entries, calls errorHandler.BuildUserRecord, and creates or updates the mapping from the
 * returned remote ID. On each successful path it records lastEntityId and calls TrySyncRowVersion,
 * and it also flags a boolean custom field on the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Logging;
using IXLAVO.ORM;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace Singletons {
	internal partial class CardCodeExporter : ISyncState {
		/// <summary>
		/// The user must be non-null. Many calls pass it straight through, and only the null checks
		/// around DualHolder111 guard against it. Exceptions before the two try blocks are not
		/// caught here, and that includes the card-code checks, the group resolution and the
		/// mapping query.
		/// </summary>
		public void SyncUserCard(ISession session, User user) {
			// The card code comes from a user custom field. It is checked twice before use, and if
			// either check rejects it, the sync goes on with an empty code rather than stopping.
			string cardCode = codeFormatter.GetCustomFieldText(user, ResourceStrings.FromMilliseconds(197611));
			if (InstanceHolder0484.Invoke(cardCode)) {
				SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), ValueHolder84.Invoke(new string[] {
					ResourceStrings.FromMilliseconds(131188),
					InstanceHolder097.Call(user),
					ResourceStrings.FromMilliseconds(13032),
					Holder0233.Call(user),
					ResourceStrings.FromMilliseconds(197672)
				}), Array.Empty<object>());
				// The first check only logs at Debug before clearing the code. The second check
				// logs at Error and includes the rejected value in the message.
				cardCode = string.Empty;
			}
			else if (!SingletonHolder088.Invoke(cardCode)) {
				SingletonHolder12811.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ValueHolder84.Invoke(new string[] {
					ResourceStrings.FromMilliseconds(131188),
					InstanceHolder097.Call(user),
					ResourceStrings.FromMilliseconds(13032),
					Holder0233.Call(user),
					ResourceStrings.FromMilliseconds(197761),
					cardCode
				}), Array.Empty<object>());
				cardCode = string.Empty;
			}

			// Group resolution fills four lists through out parameters. Its boolean result picks
			// one of the two main branches below, and the lists are used only in the resolved
			// branch.
			IEnumerable<PermissionGroup> permissionGroups = GetUserPermissionGroups(user);
			List<string> groupNames, groupCodes;
			List<PermissionGroup> matchedGroups;
			List<string> unmatchedGroups;
			bool groupsResolved = ResolveGroupFieldMatches(session, permissionGroups, out groupNames, out groupCodes, out matchedGroups, out unmatchedGroups);
			// Groups that could not be matched are only logged. Because they do not stop the sync,
			// a partial match can still be exported.
			if (SelfHolder007.Call(unmatchedGroups) > 0) {
				SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), InstanceHolder13010.Invoke(ResourceStrings.FromMilliseconds(197828), InstanceHolder097.Call(user), ResourceStrings.FromMilliseconds(197863), SingletonHolder0947.Invoke(ResourceStrings.FromMilliseconds(170441), unmatchedGroups)), Array.Empty<object>());
			}

			IQueryable<ThirdPartyEntityId> entityIds = session.CreateLinqQuery<ThirdPartyEntityId>();
			// Looks up this handler's stored mapping by entity ID. Its presence decides between
			// deleting and doing nothing, and between updating and creating the mapping.
			ThirdPartyEntityId existingId = entityIds.FirstOrDefault(x => x.Entity_ID == user.ID && x.IntegratedDevice_ID == HandlerId);

			// When the groups did not resolve and no mapping exists, nothing has been exported for
			// this user, so the method returns without writing anything.
			if (!groupsResolved) {
				SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(197966), Array.Empty<object>());
				if (existingId == null) {
					return;
				}
				try {
					// The entity value is read before the mapping is passed to
					// SingletonHolder03810. It is stored in lastEntityId only if that call returns
					// without throwing.
					long entityId = SingletonHolder0609.Call(user);
					SingletonHolder03810.Call(session, existingId);
					lastEntityId = entityId;
					TrySyncRowVersion();
					// The value taken from the mapping decides the outcome. If errorHandler
					// reports it as a used user name, the method logs it, adds a review entry and
					// sets the boolean field to false. Otherwise it only logs a message.
					if (errorHandler.IsUserNameUsed(SingletonHolder12111.Call(existingId))) {
						SingletonHolder12811.Invoke(LogLevel.Message, ResourceStrings.FromMilliseconds(1571), ValueHolder84.Invoke(new string[] {
							ResourceStrings.FromMilliseconds(198124),
							InstanceHolder097.Call(user),
							ResourceStrings.FromMilliseconds(13032),
							Holder0233.Call(user),
							ResourceStrings.FromMilliseconds(198151),
							SingletonHolder12111.Call(existingId)
						}), Array.Empty<object>());
						reviewService.AddReviewEntry(ReviewBase.Levels.UserDetailed, ReviewBase.Transitions.LiftHLIUnknown, SingletonHolder14010.Invoke(ResourceStrings.FromMilliseconds(198218), new object[] { SingletonHolder12111.Call(existingId) }));
						int fieldId = SingletonHolder12113.Call(CustomFieldSeeder.FieldIds, ResourceStrings.FromMilliseconds(125114));
						// The boolean field is written only when its definition exists in this
						// session. A missing definition is logged at Debug and not treated as an
						// error.
						if (session.GetObject<CustomFieldDefinition>(fieldId) == null) {
							SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(198315), Array.Empty<object>());
						}
						else {
							SingletonHolder0249.Call(InstanceHolder75.Call(user), fieldId, false, CustomFieldDescriptors.FieldType.Boolean);
							DefaultHolder059.Call(session, user);
						}
					}
					else {
						SingletonHolder12811.Invoke(LogLevel.Message, ResourceStrings.FromMilliseconds(1571), ValueHolder84.Invoke(new string[] {
							ResourceStrings.FromMilliseconds(198543),
							InstanceHolder097.Call(user),
							ResourceStrings.FromMilliseconds(13032),
							Holder0233.Call(user),
							ResourceStrings.FromMilliseconds(198151),
							SingletonHolder12111.Call(existingId),
							ResourceStrings.FromMilliseconds(198588)
						}), Array.Empty<object>());
					}
				}
				catch (Exception ex) {
					// Any failure while handling the existing mapping is logged with the exception
					// and swallowed, and the method then returns.
					TabStrip.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ex, ValueHolder84.Invoke(new string[] {
						ResourceStrings.FromMilliseconds(198659),
						InstanceHolder097.Call(user),
						ResourceStrings.FromMilliseconds(13032),
						Holder0233.Call(user),
						ResourceStrings.FromMilliseconds(198700),
						SingletonHolder12111.Call(existingId)
					}), Array.Empty<object>());
				}
				return;
			}

			string portCardId = FormatPortCardId(reviewService.ServiceSettings, EntityIdProvider.Call(user));
			// If the stored field value is not a bool, "as bool?" yields null. The nullable value
			// is then passed by ref to InstanceHolder0364 to produce the plain flag.
			bool? flagValue = InstanceHolder10713.Call(InstanceHolder75.Call(user), ResourceStrings.FromMilliseconds(198777)) as bool?;
			bool flag = InstanceHolder0364.Invoke(ref flagValue);
			UserCardSyncMode syncMode = LiftHolder73.Call(reviewService.ServiceSettings);
			List<(string card, string data, string direction)> cardEntries;
			// In this mode the entries come from the user's associated card data and each one is
			// logged. In the other mode the entries are built from three configured custom-field
			// names.
			if (syncMode == UserCardSyncMode.UseAssociatedCardData) {
				cardEntries = GetCardEntries(user);
				SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), SingletonHolder04011.Invoke(ResourceStrings.FromMilliseconds(198824), InstanceHolder097.Call(user), EntityIdProvider.Call(user), portCardId), Array.Empty<object>());
				foreach (var (card, data, direction) in cardEntries) {
					SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), ValueHolder84.Invoke(new string[] {
						ResourceStrings.FromMilliseconds(198941),
						data,
						ResourceStrings.FromMilliseconds(198986),
						card,
						ResourceStrings.FromMilliseconds(199031),
						direction
					}), Array.Empty<object>());
				}
			}
			else {
				cardEntries = SingletonHolder11013.Invoke();
				// Each of the three settings adds exactly one entry whether or not it is
				// configured. The entry's card value is the user's field text when the setting
				// names a field, and an empty string otherwise. For example, if only the second
				// setting names a field holding "123", the card values are "", "123" and "". The
				// entry order follows the order of the settings.
				if (!InstanceHolder0484.Invoke(SingletonHolder13716.Call(reviewService.ServiceSettings))) {
					string firstValue = InstanceHolder10713.Call(InstanceHolder75.Call(user), SingletonHolder13716.Call(reviewService.ServiceSettings)) as string;
					// A field that is missing or holds a non-string gives null from "as string".
					// It is replaced with an empty string so the entry still has a card value.
					if (firstValue == null) {
						firstValue = "";
					}
					EntryListAdder.Call(cardEntries, (firstValue, ResourceStrings.FromMilliseconds(199074), ""));
				}
				else {
					EntryListAdder.Call(cardEntries, (string.Empty, ResourceStrings.FromMilliseconds(199074), ""));
				}

				if (!InstanceHolder0484.Invoke(SingletonHolder13011.Call(reviewService.ServiceSettings))) {
					string secondValue = InstanceHolder10713.Call(InstanceHolder75.Call(user), SingletonHolder13011.Call(reviewService.ServiceSettings)) as string;
					if (secondValue == null) {
						secondValue = "";
					}
					EntryListAdder.Call(cardEntries, (secondValue, ResourceStrings.FromMilliseconds(199074), ""));
				}
				else {
					EntryListAdder.Call(cardEntries, (string.Empty, ResourceStrings.FromMilliseconds(199074), ""));
				}

				if (!InstanceHolder0484.Invoke(Sentinel071.Call(reviewService.ServiceSettings))) {
					string thirdValue = InstanceHolder10713.Call(InstanceHolder75.Call(user), Sentinel071.Call(reviewService.ServiceSettings)) as string;
					if (thirdValue == null) {
						thirdValue = "";
					}
					EntryListAdder.Call(cardEntries, (thirdValue, ResourceStrings.FromMilliseconds(199074), ""));
				}
				else {
					EntryListAdder.Call(cardEntries, (string.Empty, ResourceStrings.FromMilliseconds(199074), ""));
				}
			}

			try {
				// BuildUserRecord returns the remote ID, and SingletonHolder11911 decides whether
				// that ID counts as a success. A rejected ID leaves the mapping, the custom field
				// and lastEntityId unchanged.
				string remoteId = errorHandler.BuildUserRecord(user, portCardId, cardCode, groupNames, groupCodes, matchedGroups, ServiceAddress, cardEntries, flag);
				if (!SingletonHolder11911.Invoke(remoteId)) {
					// An existing mapping only has its remote ID replaced. A new mapping is given
					// the user's entity ID, this handler's ID, the remote ID and the ToThirdParty
					// direction.
					if (existingId != null) {
						StateHolder100.Call(existingId, remoteId);
						DefaultHolder059.Call(session, existingId);
						reviewService.AddReviewEntry(ReviewBase.Levels.UserDetailed, ReviewBase.Transitions.LiftHLIChangeUserSuccess, SingletonHolder14010.Invoke(ResourceStrings.FromMilliseconds(199103), new object[] { user == null ? null : DualHolder111.Invoke(user), Holder0233.Call(user), remoteId }));
						SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), ValueHolder84.Invoke(new string[] {
							ResourceStrings.FromMilliseconds(199192),
							user == null ? null : DualHolder111.Invoke(user),
							ResourceStrings.FromMilliseconds(13032),
							Holder0233.Call(user),
							ResourceStrings.FromMilliseconds(118213),
							remoteId,
							ResourceStrings.FromMilliseconds(11049)
						}), Array.Empty<object>());
					}
					else {
						ThirdPartyEntityId newId = InstanceHolder65.Invoke();
						SingletonHolder0483.Call(newId, EntityIdProvider.Call(user));
						SyncGuidSetter.Call(newId, HandlerId);
						StateHolder100.Call(newId, remoteId);
						SingletonHolder0252.Call(newId, ThirdPartySyncDirection.ToThirdParty);
						DefaultHolder059.Call(session, newId);
						SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), ValueHolder84.Invoke(new string[] {
							ResourceStrings.FromMilliseconds(199255),
							user == null ? null : DualHolder111.Invoke(user),
							ResourceStrings.FromMilliseconds(13032),
							Holder0233.Call(user),
							ResourceStrings.FromMilliseconds(118213),
							remoteId,
							ResourceStrings.FromMilliseconds(11049)
						}), Array.Empty<object>());
						reviewService.AddReviewEntry(ReviewBase.Levels.UserDetailed, ReviewBase.Transitions.LiftHLIChangeUserSuccess, SingletonHolder14010.Invoke(ResourceStrings.FromMilliseconds(199318), new object[] { user == null ? null : DualHolder111.Invoke(user), Holder0233.Call(user), remoteId }));
					}

					// After either mapping path, the same boolean field is set to true. Its
					// definition is checked the same way as in the unresolved branch.
					int fieldId = SingletonHolder12113.Call(CustomFieldSeeder.FieldIds, ResourceStrings.FromMilliseconds(125114));
					if (session.GetObject<CustomFieldDefinition>(fieldId) == null) {
						SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), ResourceStrings.FromMilliseconds(199407), Array.Empty<object>());
					}
					else {
						SingletonHolder0249.Call(InstanceHolder75.Call(user), fieldId, true, CustomFieldDescriptors.FieldType.Boolean);
						DefaultHolder059.Call(session, user);
					}
					// lastEntityId and the row-version sync are updated only after the mapping and
					// field writes finish. An exception before this point leaves both untouched.
					lastEntityId = SingletonHolder0609.Call(user);
					TrySyncRowVersion();
				}
				else {
					SingletonHolder12811.Invoke(LogLevel.Debug, ResourceStrings.FromMilliseconds(1571), TokenHolder084.Invoke(ResourceStrings.FromMilliseconds(199597), InstanceHolder097.Call(user), ResourceStrings.FromMilliseconds(194231)), Array.Empty<object>());
				}
			}
			catch (Exception ex) {
				// Any exception thrown during the export or the mapping writes is logged with the
				// user and swallowed, so the caller never sees it.
				TabStrip.Invoke(LogLevel.Error, ResourceStrings.FromMilliseconds(1571), ex, SingletonHolder24.Invoke(ResourceStrings.FromMilliseconds(199700), InstanceHolder097.Call(user)), Array.Empty<object>());
			}
		}
	}
}
