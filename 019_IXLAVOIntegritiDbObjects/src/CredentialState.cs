/*
 * States of a user credential, split into numeric bands. Active at 0 and 1000 to 1004 have Active
 * texts, 1 to 21 have Inactive texts, and 1100 to 1103 carry no text.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Represents the states that a user credential can be in
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CredentialState
	{
		[IRDescriptionAttribute("Active")]
		Active = 0,

		/// <summary>
		/// Every state from Lost (1) to Destroyed (21) is described as Inactive, so a defined value
		/// above 0 and below 1000 reads as inactive. A test of value != Active alone would also
		/// catch the whole 1000 band.
		/// </summary>
		[IRDescriptionAttribute("Inactive - Lost")]
		Lost = 1,

		[IRDescriptionAttribute("Inactive - Suspended")]
		Suspended = 2,

		[IRDescriptionAttribute("Inactive - Unused")]
		Unused = 3,

		[IRDescriptionAttribute("Inactive - Stolen")]
		Stolen = 4,

		[IRDescriptionAttribute("Inactive - Damaged")]
		Damaged = 5,

		[IRDescriptionAttribute("Inactive - Duplicated")]
		Duplicated = 6,

		[IRDescriptionAttribute("Inactive - Not Started")]
		NotStarted = 7,

		[IRDescriptionAttribute("Inactive - Expired")]
		Expired = 8,

		[IRDescriptionAttribute("Inactive - Temporarily Replaced")]
		TemporarilyReplaced = 9,

		[IRDescriptionAttribute("Inactive - Replaced")]
		Replaced = 10,

		[IRDescriptionAttribute("Inactive - Not Started (Replacement)")]
		NotStartedReplacement = 11,

		[IRDescriptionAttribute("Inactive - Expired (Replacement)")]
		ExpiredReplacement = 12,

		[IRDescriptionAttribute("Inactive - Ready For Mobile ID (Unbound)")]
		Unbound = 13,

		[IRDescriptionAttribute("Inactive - Issuing Failure")]
		IssuingFailure = 14,

		[IRDescriptionAttribute("Inactive - Revoke Initiated")]
		RevokeInitiated = 15,

		[IRDescriptionAttribute("Inactive - Revoking")]
		Revoking = 16,

		[IRDescriptionAttribute("Inactive - Revoking Failure")]
		RevokingFailure = 17,

		[IRDescriptionAttribute("Inactive - Revoked")]
		Revoked = 18,

		[IRDescriptionAttribute("Inactive - Blacklisted")]
		Blacklisted = 19,

		[IRDescriptionAttribute("Inactive - Returned")]
		Returned = 20,

		[IRDescriptionAttribute("Inactive - Destroyed")]
		Destroyed = 21,

		/// <summary>
		/// The Active variants start at 1000, leaving room after 21. A test such as value == Active
		/// misses them; for example, ActiveExpiring is 1000.
		/// </summary>
		[IRDescriptionAttribute("Active - Expiring")]
		ActiveExpiring = 1000,

		[IRDescriptionAttribute("Active - Replacement")]
		ActiveReplacement = 1001,

		[IRDescriptionAttribute("Active - Waiting for User to Claim (Issue Initiated)")]
		ActiveIssueInitiated = 1002,

		[IRDescriptionAttribute("Active - Issuing")]
		ActiveIssuing = 1003,

		[IRDescriptionAttribute("Active - Issued")]
		ActiveIssued = 1004,

		// States whose cards the credential sync (030 CredentialSyncService) leaves out of a device's credentials
		ActiveIfAllowedActiveIfCardActive = 1100,
		/// <summary>
		/// The four members in the 1100 band have no IRDescription, unlike every other member of
		/// this enum.
		/// </summary>
		ActiveIfCardActive = 1101,
		ActiveIfAllowed = 1102,
		ActiveAlways = 1103
	};
}
