using IXLAVO.Util.Translation;
using IXLAVO.Util;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// There is only one member, Standard, which is 0.
	/// </summary>
	public enum CardFormatAlgorithms
	{
		Standard = 0,
	}

	//These values are persisted, do not change their values


	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	[CustomEnumSort(1, 3, 12, 13, 8, 9, 7, 5, 0, 6)]

	public enum CardTypes
	{
		/// <summary>
		/// Every member after None is implicit, so each position is a persisted number. New formats
		/// go only at the end, as SoftwareCredential did.
		/// </summary>
		[IRDescriptionAttribute("(None)")]
		None = 0,      // not compatible with Gatekeepers
		/// <summary>
		/// WiegandRaw is 1, the first value in the sort order given above. The sort order only
		/// changes display and does not change stored numbers.
		/// </summary>
		[IRDescriptionAttribute("Wiegand Raw Data")]
		WiegandRaw,    // gatekeeper sees this as n- bit
		[IRDescriptionAttribute("Wiegand Site (Complex)")]
		WiegandSitePregenerated,    // this is a group code - not available on serial wiegand readers
		[IRDescriptionAttribute("Wiegand Site Code")]
		WiegandSiteCode,    // this site code is a 16 bit pregenerated value

		[IRDescriptionAttribute("40 Bit Mag Raw Data")]
		MagRaw40,       // implicit 3B XX 3F so 40 bits
		[IRDescriptionAttribute("Mag Swipe Site Code")]
		MagSwipeSite,    // this is a 16 bit hard coded format for Maglocks
		[IRDescriptionAttribute("Hashed Credit Card")]
		MagSwipeHash,    // just hashes the data in the buffer

		[IRDescriptionAttribute("IXLAVO Mag Swipe")]
		MagSwipeIRSite,   // IXLAVO Site Code terminated by a semi colon ';' (Hex 3b)
		[IRDescriptionAttribute("IXLAVO Secure40")]
		IRSec40,

		[IRDescriptionAttribute("Mag Swipe Raw Data")]
		MagRaw88,

		[IRDescriptionAttribute("Mag Swipe Site Code (bits)")]
		MagSwipeSiteBits,    // this site code fits within the serialiser specs - card is 32 bits
		[IRDescriptionAttribute("Legacy: C3k Raw Data")]
		WiegandC3kRaw,   // Options are compiled for legacy C3k firmware

		[IRDescriptionAttribute("SIFER Direct 88")]
		SiferDirect,
		[IRDescriptionAttribute("SIFER Site Code")]
		SiferSiteCode,

		[IRDescriptionAttribute("Custom Software Codec")]
		CustomSoftwareCodec,    //Placeholder format for a custom codec

		// Software wiegand format used by locker systems
		[IRDescriptionAttribute("Software Credential (Do Not Use)")]
		SoftwareCredential,
		// Card formats of the older system that 039's COM interface maps to its card entry modes
		Card26Wiegand,
		Card35Wiegand,
		Card37CorpWiegand,
		Card16BitSite,
		Card32BitSite,
		FireBarrow1,
		NonStandardFormat1,
		HidCorodex,
		FullCreditCard,
		Barcode128CreditCard,
		Barcode128Ltx,
		Barcode128Ccm,
		HID_H10302_34_BIT_WIEGAND,
		HID_H10302_34_BIT_WIEGAND_BCD,

		// The plain card type (the support data service's last fallback format)
		Card = Card26Wiegand,
		// 020 AccessProfileSync: staff and visitor credentials (not decoded by a card codec)
		Staff = 0x100,
		Visitor = 0x101,
		// 080: the QR code credential plug-in's card format, read by an external reader
		ExternalReader,
		// 082: the visitor service plug-in's QR card format (next free value)
		Magnetic,
		// 077: Mifare cards whose serial number is stored in decimal (4-byte and 7-byte; next free values)
		mifare4bLong,
		mifare7bDefault,
		// 056: the lock plug-in's key card format (next free value)
		Contact,
		// 056: templates whose card number the encoder hands back (next free values)
		Override,
		Autodetect
	}
}
