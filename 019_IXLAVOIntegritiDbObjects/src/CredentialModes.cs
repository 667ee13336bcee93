/*
 * Credential modes, None at 0 through ReadOrDynamicREX at 14, each with an IRDescription text.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CredentialModes
	{
		[IRDescriptionAttribute("(None)")]
		None = 0,

		/// <summary>
		/// The member names say Card while the texts say Credential; for example, CardOrPin reads
		/// Credential Or Pin.
		/// </summary>
		[IRDescriptionAttribute("Credential Only")]
		CardOnly = 1,

		[IRDescriptionAttribute("Pin Only")]
		PinOnly = 2,

		[IRDescriptionAttribute("Credential Or Pin")]
		CardOrPin = 3,

		[IRDescriptionAttribute("Credential And Pin")]
		CardAndPin = 4,

		/// <summary>
		/// Values 5 to 7 step from Single to Dual to Triple Credential, one value per count.
		/// </summary>
		[IRDescriptionAttribute("Single Credential")]
		SingleCredential = 5,

		[IRDescriptionAttribute("Dual Credential")]
		DualCredential = 6,

		[IRDescriptionAttribute("Triple Credential")]
		TripleCredential = 7,

		// Door reader modes the door editor's reader association (047) offers
		[IRDescriptionAttribute("Disabled")]
		Disabled = 8,
		/// <summary>
		/// Values 8 to 14 continue straight after 7 with no gap, so these reader modes share one
		/// number space with the earlier modes and every number from 0 to 14 is taken.
		/// </summary>
		[IRDescriptionAttribute("Read Only")]
		ReadOnly = 9,
		[IRDescriptionAttribute("Read Or Local Keypad")]
		ReadOrLocalKeypad = 10,
		[IRDescriptionAttribute("Two Forms Of Access")]
		TwoFormsOfAccess = 11,
		[IRDescriptionAttribute("Read Or Remote Keypad")]
		ReadOrRemoteKeypad = 12,
		[IRDescriptionAttribute("Accessible Device")]
		AccessibleDevice = 13,
		[IRDescriptionAttribute("Read Or Dynamic REX")]
		ReadOrDynamicREX = 14
	};
}
