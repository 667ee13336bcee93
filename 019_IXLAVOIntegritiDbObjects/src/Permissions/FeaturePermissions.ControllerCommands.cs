/*
 * Declares on/off feature permissions on the partial FeaturePermissions database object. Each is a
 * bool auto-property marked [Column], so the ORM mapping treats it as a stored field. The IR
 * attributes give every flag a category, display name and description, grouping the flags under
 * Controllers, Licensing and Layout. The flags carry no logic of their own.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
	public partial class FeaturePermissions : DBObject
	{
		/// <summary>
		/// The Controllers flags run from here to CanSeeBlankEntities; adding one means another
		/// bool property with its own [Column] attribute.
		/// </summary>
		[IRCategory("Controllers")]
		[IRDisplayName("Upgrade Controller Firmware")]
		[IRDescription("Select this option to allow this Operator Type to perform firmware updates on connected controllers / modules.")]
		[Column]
		public bool UpgradeControllerFirmware { get; set; }

		/// <summary>
		/// The description joins two literals, and the "\n" puts the bullet item on its own line of
		/// the text.
		/// </summary>
		[IRCategory("Controllers")]
		[IRDisplayName("View Controller Data")]
		[IRDescription("Selecting this option enables functionality that exposes programming details, including: \n"
			+" - Show List Contents Reports")]
		[Column]
		public bool CanViewControllerData { get; set; }

		[IRCategory("Controllers")]
		[IRDisplayName("Lock/Unlock the LAN")]
		[IRDescription("Select this option to allow this Operator Type to lock and unlock the connected Controller's LANs.")]
		[Column]
		public bool CanLockLAN { get; set; }

		[IRCategory("Controllers")]
		[IRDisplayName("Remote Hard Reset Controller")]
		[IRDescription("Select to allow this Operator Type to perform a hard reset on a controller through the Integriti software.")]
		[Column]
		public bool CanResetController { get; set; }

		[IRCategory("Controllers")]
		[IRDisplayName("Disable/Enable LAN modules")]
		[IRDescription("Select to allow this Operator Type to Connect to and Disconnect from LAN Modules connected to a controller which is associated with this system.")]
		[Column]
		public bool CanDisableModules { get; set; }

		[IRCategory("Controllers")]
		[IRDisplayName("Can Allow Keypad Edit")]
		[IRDescription("Select to allow this Operator Type to change the Data Synchronisation Mode of controllers to allow editing of entities from a keypad.")]
		[Column]
		public bool CanAllowKeypadEdit { get; set; }

		[IRCategory("Controllers")]
		[IRDisplayName("See Blank Entities")]
		[IRDescription("Select to allow this Operator Type to see a list of all blank entities present in the system.")]
		[Column]
		public bool CanSeeBlankEntities { get; set; }

		[IRCategory("Licensing")]
		[IRDisplayName("Can Manage Licenses")]
		[IRDescription("Select to allow use of the License Manager to manage licenses.")]
		[Column]
		public bool CanManageLicenses { get; set; }

		/// <summary>
		/// The property name differs from the display name "Can Move Dock Windows", so code uses
		/// one and the shown text uses the other.
		/// </summary>
		[IRCategory("Layout")]
		[IRDisplayName("Can Move Dock Windows")]
		[IRDescription("Select to allow Dock Panels to be docked, undocked and rearranged in the User Interface.")]
		[Column]
		public bool CanChangeDockLayouts { get; set; }

		[IRCategory("Layout")]
		[IRDisplayName("Can Switch Dock Layouts")]
		[IRDescription("Select to allow this Operator Type to change the active Dock Layout.")]
		[Column]
		public bool CanSwitchDockLayouts { get; set; }

		/// <summary>
		/// The description names CanSwitchDockLayouts as a prerequisite, with "\r\n" starting the
		/// note on a new line. The setter accepts any value, whatever that flag holds.
		/// </summary>
		[IRCategory("Layout")]
		[IRDisplayName("Can Use Personal Layouts")]
		[IRDescription("Select to allow this Operator Type to use a Personal Layout. \r\nNote: To use Personal Layouts you need the feature permission 'Can Switch Dock Layouts'")]
		[Column]
		public bool CanUsePersonalLayouts { get; set; }
	}
}
