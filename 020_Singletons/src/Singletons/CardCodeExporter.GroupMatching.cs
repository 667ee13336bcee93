/*
 * Collects every permission group a user reaches, sorts those groups by one custom field into
 * addresses, classifications and supplementary groups, formats card ids, and records warnings for
 * failed sync requests. GetUserPermissionGroups follows group-to-group grants transitively, and
 * its result is the kind of sequence ResolveGroupFieldMatches takes as input. RecordSyncEvent logs
 * the failure and adds a review entry, then saves the entity, moves lastEntityId forward and calls
 * TrySyncRowVersion, in that order. The nested classes each hold one or two values or a small
 * predicate.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Singletons
{

	internal partial class CardCodeExporter : ISyncState
	{

		/// <summary>
		/// Does a depth-first walk with a stack. It starts from the primary group and from groups
		/// granted directly to the user, then follows any group those groups grant. Null groups and
		/// null permission lists are skipped.
		/// </summary>
		private IEnumerable<PermissionGroup> GetUserPermissionGroups(User user)
		{
			List<PermissionGroup> returnValue = new List<PermissionGroup>();
			Stack<PermissionGroup> groupsToAdd = new Stack<PermissionGroup>();
			HashSet<long> groups = new HashSet<long>();

			PermissionGroup singleUserGroup = user.PrimaryPermissionGroup;
			if (singleUserGroup != null)
			{
				groupsToAdd.Push(singleUserGroup);
			}
			if (user.Permissions != null)
			{
				foreach (UserPermission permission in user.Permissions)
				{
					var entity = permission?.What;
					if (entity is PermissionGroup group)
					{
						groupsToAdd.Push(group);
					}
				}
			}

			while (groupsToAdd.Count > 0)
			{
				PermissionGroup group = groupsToAdd.Pop();
				// Add returns false for an ID already seen, so that group is neither returned
				// again nor expanded. This ends cycles such as A granting B and B granting A,
				// which return just A and B.
				if (group != null && groups.Add(group.ID))
				{
					returnValue.Add(group);
					var permissions = group.Permissions;
					if (permissions != null)
					{
						foreach (var permission in permissions)
						{
							var permissionEntity = permission?.What;
							if (permissionEntity is PermissionGroup includedGroup)
							{
								groupsToAdd.Push(includedGroup);
							}
						}
					}
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Returns true when at least one address or classification is found, so matching only
		/// supplementary groups gives false. Each group takes the first preset its trimmed field
		/// text matches, ignoring case. Groups that match none are described in badDatas.
		/// </summary>
		private bool ResolveGroupFieldMatches(ISession session, IEnumerable<PermissionGroup> groups, out List<string> addresses, out List<string> clasifications, out List<PermissionGroup> supplementaryGroup, out List<string> badDatas)
		{
			HashSet<string> AllowedAddresses = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			HashSet<string> AllowedClassification = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			HashSet<PermissionGroup> allowedSupplementaryGroups = new HashSet<PermissionGroup>();
			var invalidInputs = new List<string>();
			foreach (var group in groups.Reverse())
			{
				string address = codeFormatter.GetCustomFieldText(group, ResourceStrings.FromMilliseconds(186888));
				int cfId = CustomFieldSeeder.FieldIds[ResourceStrings.FromMilliseconds(186888)];
				// Presets are read by index, so the definition needs at least five presets. An
				// empty preset value turns off its branch below.
				CustomFieldDefinition cfd = session.GetObject<CustomFieldDefinition>(cfId);
				var read = cfd.Presets[0].Value;
				var write = cfd.Presets[1].Value;
				var trinary = cfd.Presets[4].Value;
				if (!string.IsNullOrEmpty(read))
				{
					if (string.Equals(address?.Trim(), read, StringComparison.OrdinalIgnoreCase))
					{
						// The group's trimmed name is stored as the address. The set
						// ignores case, so names differing only in case count once.
						AllowedAddresses.Add(group.Name.Trim());
						continue;
					}
				}
				if (!string.IsNullOrEmpty(write))
				{
					if (string.Equals(address?.Trim(), write, StringComparison.OrdinalIgnoreCase))
					{
						// The classification is the group's own value of a second custom field,
						// cast to string, not the group's name.
						AllowedClassification.Add((string)group.CustomFieldAccessor.GetValue(ResourceStrings.FromMilliseconds(201891).Trim()));
						continue;
					}
				}
				if (!string.IsNullOrEmpty(trinary))
				{
					if (string.Equals(address?.Trim(), trinary, StringComparison.OrdinalIgnoreCase))
					{
						// A group that matches this preset but has null Permissions is dropped
						// without being reported as invalid.
						if (group.Permissions == null)
						{
							continue;
						}
						allowedSupplementaryGroups.Add(group);
						continue;
					}
				}
				// Text that is empty or only whitespace gets the shorter message with the group
				// name alone. Other unmatched text is quoted in the message.
				if (!string.IsNullOrWhiteSpace(address))
				{
					invalidInputs.Add(string.Concat(group.Name, ResourceStrings.FromMilliseconds(201922), address, ResourceStrings.FromMilliseconds(8149)));
				}
				else
				{
					invalidInputs.Add(string.Concat(group.Name, ResourceStrings.FromMilliseconds(201939)));
				}
			}
			addresses = AllowedAddresses.ToList();
			clasifications = AllowedClassification.ToList();
			supplementaryGroup = allowedSupplementaryGroups.ToList();
			badDatas = invalidInputs;
			return addresses.Count > 0 || clasifications.Count > 0;
		}

		/// <summary>
		/// Takes the absolute value of id, then keeps its remainder modulo 100000000. For example,
		/// id -1234 gives 1234, which is formatted with the resource format and placed after the
		/// configured prefix.
		/// </summary>
		public static string FormatPortCardId(SchindlerPORTIntegrationServiceSettings schindlerPortSettings, long id)
		{
			int suffix = (int)Math.Abs(id) % 100000000;
			return string.Concat(schindlerPortSettings.SDLdb_UserIDPrefix, suffix.ToString(ResourceStrings.FromMilliseconds(152660)));
		}

		private void RecordSyncEvent(ISession session, ThirdPartyEntityId entity, long workingId, string eventTimeStampAst, ApiRequestException exception, string receivedFromPoint)
		{
			// exception must not be null, because its StatusCode and Message are read here and in
			// the review text.
			Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(1571), string.Format(ResourceStrings.FromMilliseconds(201974), new object[] { receivedFromPoint, eventTimeStampAst, exception.StatusCode, exception.Message }), Array.Empty<object>());

			reviewService.AddReviewEntry(ReviewBase.Levels.Warning, ReviewBase.Transitions.SCHIDLERPORT_EVENT_ENTITYID, string.Format(ResourceStrings.FromMilliseconds(202095), new object[] { receivedFromPoint, exception.Message }));

			session.Save(entity);
			lastEntityId = workingId;
			TrySyncRowVersion();
		}

		[Serializable]
		internal sealed class DelegateCache
		{
			public static Func<Card, bool> CardActivePredicate;
			public static Func<byte, bool> NonZeroBytePredicate;
			public static Func<XElement, bool> XElementPredicate;
			public static readonly DelegateCache Instance = new DelegateCache();

			public DelegateCache() { }

			/// <summary>
			/// A card counts as active when its State is one of
			/// CredentialBase.ActiveCredentialStates.
			/// </summary>
			internal bool IsCredentialActive(Card card) =>
				CredentialBase.ActiveCredentialStates.Contains(card.State);

			internal bool IsNonZero(byte dt) => dt > 0;

			/// <summary>
			/// Compares only the local name, so the element's namespace is ignored.
			/// </summary>
			internal bool ParseFlagElement(XElement m) =>
				m.Name.LocalName == ResourceStrings.FromMilliseconds(201742);
		}

		private sealed class ReviewItemContext
		{
			public EntityChangeRecord card;
			public CardCodeExporter owner;

			public ReviewItemContext() { }

			/// <summary>
			/// card and owner must both be set beforehand, because both are dereferenced. When the
			/// entity is null, null text is appended, which adds nothing.
			/// </summary>
			internal void AppendReviewNote(ReviewBuilder builder)
			{
				builder.ServerName = owner.reviewService.ServiceHost.ServerInstance.Name;
				builder.Level = ReviewBase.Levels.Warning;
				builder.Transition = ReviewBase.Transitions.SCHIDLERPORT_EVENT_ENTITYID;
				StringBuilder description = builder.SetDescription(string.Concat(owner.reviewService.ServiceSettings.Name, ResourceStrings.FromMilliseconds(162190), string.Format(ResourceStrings.FromMilliseconds(289739), card.EntityID).Trim()));
				DBObject entity = card.Entity;
				string entityText = entity?.ToString();
				description.Append(entityText);
			}
		}

		private sealed class GroupClosure
		{
			public PermissionGroup Group;

			public GroupClosure() { }
		}

		private sealed class PeriodClosure
		{
			public long periodId;
			public TimePeriod Period;

			public PeriodClosure() { }

			/// <summary>
			/// Only the key is compared with periodId. The pair's value is ignored.
			/// </summary>
			internal bool MatchesPeriodId(KeyValuePair<long, long> pair) => pair.Key == periodId;
		}

		private sealed class IdClosure
		{
			public long Id;

			public IdClosure() { }
		}

		private sealed class HolidayCapture
		{
			public Holiday Holiday;

			public HolidayCapture() { }
		}

		private sealed class SyncContext
		{
			public User User;

			public SyncContext() { }
		}
	}
}
