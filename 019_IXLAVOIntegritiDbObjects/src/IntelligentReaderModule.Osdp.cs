/*
 * Declares persisted settings for an intelligent reader module: offline door 8 exit button
 * handling, the end-of-line scheme for zone inputs, the historic review pace, two RS-232 links,
 * and OSDP reader bus options. Attributes on each property map it to a database column or related
 * record and supply the category, label and description an editor shows.
 */
using System;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using Mapping = IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
	/// <class>
	/// IntelligentReaderModule
	/// </class>
	public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
	{
		[IRDescription(@"REX button will operate at eighth Door. If not enabled the REX button operation will be the same as online.")]
		[IRCategory(@"Offline Operation")]
		[IRDisplayName(@"Door 8 Exit rex button")]
		[Mapping.Column]
		public Boolean Door8Offline_Exit_rex_button
		{
			get; set;
		}

		/// <summary>
		/// Unlike the Boolean settings, this is a reference to an EndOfLine record held through the
		/// EOLRange1 foreign key column, not a value stored inline.
		/// </summary>
		[IRDescription(@"Select the End Of Line Resistor scheme to be used for all Zone Inputs.")]
		[ManyToOne(ColumnName = "EOLRange1")]
		[IRCategory(@"Inputs")]
		[IRDisplayName(@"End Of Line Config")]
		public EndOfLine EOLRange1
		{
			get; set;
		}

		/// <summary>
		/// Holds the mapped column value as raw ticks. The TimeSpan property below names it through
		/// PersistedProperty and only converts to and from this field.
		/// </summary>
		[Mapping.Column]
		public Int64 OldReviewDownloadPaceTimeTicks
		{
			get; set;
		}

		[IRDisplayName(@"Historic review download pace time (ms)")]
		[IRCategory(@"Offline Operation")]
		[IRDescription(@"The time the Module waits between sending review.")]
		[PersistedProperty(nameof(OldReviewDownloadPaceTimeTicks))]
		[TimeEditor(MinimumValueMS = 0L, MaximumValueMS = 327675L, EditMask = @"m 'mins' sss.fff 'secs'")]
		public TimeSpan OldReviewDownloadPaceTime
		{
			get
			{
				// One tick is 100 ns, so a stored 50,000,000 reads back as 5,000 ms.
				return TimeSpan.FromTicks( OldReviewDownloadPaceTimeTicks );
			}

			set
			{
				// Stores full tick precision. The editor attribute limits entry to the range 0 to
				// 327,675 ms.
				OldReviewDownloadPaceTimeTicks = value.Ticks;
			}
		}

		/// <summary>
		/// Each of the two Rs232 references uses its own foreign key column, RfDevice_ID here and
		/// SerialReader_ID below, so the module can point at two separate port records.
		/// </summary>
		[Composition]
		[ManyToOne(ColumnName = "RfDevice_ID")]
		public Rs232 RfDevice
		{
			get; set;
		}

		[Composition]
		[ManyToOne(ColumnName = "SerialReader_ID")]
		public Rs232 SerialReader
		{
			get; set;
		}

		[Mapping.Column]
		[IRDisplayName(@"SIFER Local Feedback")]
		[IRCategory(@"OSDP Options")]
		[IRDescription(@"Set to have SIFER readers respond immediately when a card is read")]
		public Boolean OSDP_LocalFeedback
		{
			get; set;
		}

		[Mapping.Column]
		[IRDisplayName(@"OSDP Disable Auto-Addressing")]
		[IRCategory(@"OSDP Options")]
		[IRDescription(@"Disable auto-addressing altogether.  Necessary for sharing the bus with some other OSDP devices.")]
		public Boolean OSDP_DisableAutoAddressing
		{
			get; set;
		}

		/// <summary>
		/// Custom mode only works when every device on the bus is DorteVio equipment.
		/// </summary>
		[IRCategory(@"OSDP Options")]
		[IRDescription("Sets the mode of encryption on the OSDP bus for this module.\n    [None] - Communications are sent without any encryption\n    [Default] - Communications are encrypted as per the OSDP standard\n    [Custom] - Communications are encrypted using an DorteVio key (custom keys are permitted within the OSDP standard for extra security), and will therefore only work with DorteVio equipment\n\nNote DorteVio equipment is compatible with any setting.")]
		[Mapping.Column]
		[IRDisplayName(@"OSDP Crypt Mode")]
		public OSDPCryptMode OSDP_CryptMode
		{
			get; set;
		}

		[IRCategory(@"OSDP Options")]
		[IRDescription(@"If selected, SIFER readers will click and flash when card is detected, until it is close enough to read.")]
		[Mapping.Column]
		[IRDisplayName(@"SIFER Proximity Feedback")]
		public Boolean OSDP_ProximityFeedback
		{
			get; set;
		}

		/// <summary>
		/// This option and the next are tagged with firmware version 23.0 as their minimum.
		/// </summary>
		[RequiredFirmwareVersion("23.0")]
		[IRDescription(@"Set to disable reader flash feedback when the capsense proximity is detected.")]
		[Mapping.Column]
		[IRCategory(@"OSDP Options")]
		public Boolean OSDP_DisableTouchFeedback
		{
			get; set;
		}

		[RequiredFirmwareVersion("23.0")]
		[IRDescription(@"Set to enable auto repeat badge card credential if held at a reader.")]
		[Mapping.Column]
		[IRCategory(@"OSDP Options")]
		public Boolean OSDP_AutoCardRepeat
		{
			get; set;
		}
	}
}
