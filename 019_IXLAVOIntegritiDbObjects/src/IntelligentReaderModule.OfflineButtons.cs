/*
 * Adds per-door boolean settings that choose whether exit and entry buttons get their own
 * behaviour while the module is offline. Each property is mapped as a column through the ORM
 * attribute and carries a display name, description and category. All use the "Offline Operation"
 * category so editors can group them together. Exit flags cover doors 1 to 7 and entry flags cover
 * doors 5 to 8.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects;

public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
{
	#region REX button operation at offline
	/// <summary>
	/// These are auto-properties without initializers, so a new module starts with every flag
	/// false, which per the descriptions leaves buttons acting as they do online.
	/// </summary>
	[Column]
	[IRDisplayName("Door 1 Exit rex button")]
	[IRDescription("REX button will operate at first Door. If not enabled the REX button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door1Offline_Exit_rex_button { get; set; }

	/// <summary>
	/// Each door repeats the same four attributes; only the door number in the property name,
	/// display name and description ordinal changes.
	/// </summary>
	[Column]
	[IRDisplayName("Door 2 Exit rex button")]
	[IRDescription("REX button will operate at second Door. If not enabled the REX button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door2Offline_Exit_rex_button { get; set; }

	[Column]
	[IRDisplayName("Door 3 Exit rex button")]
	[IRDescription("REX button will operate at third Door. If not enabled the REX button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door3Offline_Exit_rex_button { get; set; }

	[Column]
	[IRDisplayName("Door 4 Exit rex button")]
	[IRDescription("REX button will operate at fourth Door. If not enabled the REX button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door4Offline_Exit_rex_button { get; set; }

	[Column]
	[IRDisplayName("Door 5 Exit rex button")]
	[IRDescription("REX button will operate at fifth Door. If not enabled the REX button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door5Offline_Exit_rex_button { get; set; }

	[Column]
	[IRDisplayName("Door 6 Exit rex button")]
	[IRDescription("REX button will operate at sixth Door. If not enabled the REX button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door6Offline_Exit_rex_button { get; set; }

	/// <summary>
	/// This is the last exit flag. Adding a door means keeping the property name, display text and
	/// ordinal wording in step.
	/// </summary>
	[Column]
	[IRDisplayName("Door 7 Exit rex button")]
	[IRDescription("REX button will operate at seventh Door. If not enabled the REX button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door7Offline_Exit_rex_button { get; set; }

	#endregion
	#region REN button operation at offline
	/// <summary>
	/// Entry flags start at door 5, so doors 1 to 4 have no offline entry setting in this class.
	/// </summary>
	[Column]
	[IRDisplayName("Door 5 Entry ren button")]
	[IRDescription("REN button will operate at fifth Door. If not enabled the REN button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door5Offline_Entry_ren_button { get; set; }

	[Column]
	[IRDisplayName("Door 6 Entry ren button")]
	[IRDescription("REN button will operate at sixth Door. If not enabled the REN button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door6Offline_Entry_ren_button { get; set; }

	[Column]
	[IRDisplayName("Door 7 Entry ren button")]
	[IRDescription("REN button will operate at seventh Door. If not enabled the REN button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door7Offline_Entry_ren_button { get; set; }

	/// <summary>
	/// The exit group stops at door 7, so door 8 has only this entry flag.
	/// </summary>
	[Column]
	[IRDisplayName("Door 8 Entry ren button")]
	[IRDescription("REN button will operate at eighth Door. If not enabled the REN button operation will be the same as online.")]
	[IRCategory("Offline Operation")]
	public bool Door8Offline_Entry_ren_button { get; set; }

	#endregion
}
