/*
 * Declares four option sets: SAM key type, whether to synchronise a SAM key, and the unit and mode
 * of a key update period. Each enum names DescriptionEnumConverter as its type converter, and
 * every member carries a Description string that can differ from the member name.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;

namespace SaltoPlugin
{
	[global::System.ComponentModel.TypeConverter(typeof(global::Sentinels.DescriptionEnumConverter))]
	public enum SaltoSAMKeyType
	{
		[global::Sentinels.Description("Mifare Classic")]
		MifareClassic,
		[global::Sentinels.Description("Mifare Plus")]
		MifarePlus,
		[global::Sentinels.Description("Desfire")]
		Desfire
	}

	/// <summary>
	/// Members take the implicit values 0, 1 and 2, so No is the default value, and reordering the
	/// members renumbers them.
	/// </summary>
	[global::System.ComponentModel.TypeConverter(typeof(global::Sentinels.DescriptionEnumConverter))]
	public enum SaltoSAMKeySyncOption
	{
		[global::Sentinels.Description("No")]
		No,
		[global::Sentinels.Description("Synchronise DorteVio SAM Key")]
		SyncDorteVioKey,
		[global::Sentinels.Description("Synchronise Custom SAM Key")]
		SyncCustomKey
	}

	[global::System.ComponentModel.TypeConverter(typeof(global::Sentinels.DescriptionEnumConverter))]
	public enum SaltoKeyUpdatePeriodUnit
	{
		[global::Sentinels.Description("Days")]
		Days,
		[global::Sentinels.Description("Hours")]
		Hours
	}

	/// <summary>
	/// IntegratedDeviceSettings has value 0, so it is the default whenever no option has been set.
	/// </summary>
	[global::System.ComponentModel.TypeConverter(typeof(global::Sentinels.DescriptionEnumConverter))]
	public enum SaltoKeyUpdatePeriodOption
	{
		[global::Sentinels.Description("Default (Integrated Device Settings)")]
		IntegratedDeviceSettings,
		[global::Sentinels.Description("Unique Update Period")]
		UniqueUpdatePeriod,
		[global::Sentinels.Description("Matches User Expiry")]
		MatchesUserExpiry
	}
}
