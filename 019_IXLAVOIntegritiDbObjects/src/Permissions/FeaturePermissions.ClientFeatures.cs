/*
 * Declares part of a permissions object: eight boolean client-interface options tagged with a
 * display name and the "Compliance Options" category, plus two three-level access settings and a
 * system-warnings flag. The private Get/Set pairs each read or write one permission property on
 * the same instance directly, with no checks or conversion. Going through an accessor is therefore
 * the same as using the property itself. No call order is needed.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
	public partial class FeaturePermissions : DBObject
	{
		/// <summary>
		/// Unless something else assigns them, these bool auto-properties start as false, so a
		/// fresh instance grants none of these options.
		/// </summary>
		[Column]
		[IRDisplayName("Can Customise Theme")]
		[IRCategory("Compliance Options")]
		public bool CanCustomiseTheme { get; set; }

		[IRCategory("Compliance Options")]
		[IRDisplayName("Can Filter Lists")]
		[Column]
		public bool CanFilterLists { get; set; }

		[IRDisplayName("Can Sort Lists")]
		[IRCategory("Compliance Options")]
		[Column]
		public bool CanSortLists { get; set; }

		[IRCategory("Compliance Options")]
		[Column]
		[IRDisplayName("Can Modify List Columns")]
		public bool CanModifyListColumns { get; set; }

		[IRCategory("Compliance Options")]
		[Column]
		[IRDisplayName("Can Close GateKeeper")]
		public bool CanCloseGateKeeper { get; set; }

		[Column]
		[IRCategory("Compliance Options")]
		[IRDisplayName("Can Minimize GateKeeper")]
		public bool CanMinimizeGateKeeper { get; set; }

		[Column]
		[IRDisplayName("Can Restore Down GateKeeper")]
		[IRCategory("Compliance Options")]
		public bool CanRestoreDownGateKeeper { get; set; }

		[IRDisplayName("Can Control Slideshow")]
		[IRCategory("Compliance Options")]
		[Column]
		public bool CanControlSlideshow { get; set; }

		/// <summary>
		/// Each Get method returns its property's current value and each Set method assigns it
		/// unchanged; for example, SetPermissionFlag01(true) then GetPermissionFlag01() returns
		/// true.
		/// </summary>
		private bool GetPermissionFlag01()
		{
			return CanImportData;
		}

		private void SetPermissionFlag01(bool value)
		{
			CanImportData = value;
		}

		private bool GetPermissionFlag02()
		{
			return CanAdministerServers;
		}

		private void SetPermissionFlag02(bool value)
		{
			CanAdministerServers = value;
		}

		private bool GetPermissionFlag03()
		{
			return CanSeeAudit;
		}

		private void SetPermissionFlag03(bool value)
		{
			CanSeeAudit = value;
		}

		private bool GetPermissionFlag04()
		{
			return CanInspectPINs;
		}

		private void SetPermissionFlag04(bool value)
		{
			CanInspectPINs = value;
		}

		private bool GetPermissionFlag05()
		{
			return CanSendPINs;
		}

		private void SetPermissionFlag05(bool value)
		{
			CanSendPINs = value;
		}

		/// <summary>
		/// The value is a GeneratePinPermission rather than a bool, and it passes through as-is in
		/// both directions.
		/// </summary>
		private GeneratePinPermission GetGeneratePinAccess()
		{
			return CanGeneratePINs;
		}

		private void SetGeneratePinAccess(GeneratePinPermission value)
		{
			CanGeneratePINs = value;
		}

		private bool GetPermissionFlag07()
		{
			return CanSetAnyPIN;
		}

		private void SetPermissionFlag07(bool value)
		{
			CanSetAnyPIN = value;
		}

		private bool GetPermissionFlag08()
		{
			return AllowGrantAmnestyFromContextMenu;
		}

		private void SetPermissionFlag08(bool value)
		{
			AllowGrantAmnestyFromContextMenu = value;
		}

		private bool GetPermissionFlag09()
		{
			return CanForceFinalize;
		}

		private void SetPermissionFlag09(bool value)
		{
			CanForceFinalize = value;
		}

		private bool GetPermissionFlag10()
		{
			return CanViewFinalizedAlerts;
		}

		private void SetPermissionFlag10(bool value)
		{
			CanViewFinalizedAlerts = value;
		}

		private bool GetPermissionFlag11()
		{
			return CanForceCloseClientConnections;
		}

		private void SetPermissionFlag11(bool value)
		{
			CanForceCloseClientConnections = value;
		}

		private bool GetPermissionFlag12()
		{
			return CanSeeReview;
		}

		private void SetPermissionFlag12(bool value)
		{
			CanSeeReview = value;
		}

		/// <summary>
		/// The enum value is stored unchanged with no range check, so a value cast from an
		/// undefined number is kept exactly as given.
		/// </summary>
		private ViewReviewPermission GetViewReviewAccess()
		{
			return SeeReviewPermissions;
		}

		private void SetViewReviewAccess(ViewReviewPermission value)
		{
			SeeReviewPermissions = value;
		}

		/// <summary>
		/// Same pass-through rule for the review level: the setter neither validates nor clamps the
		/// value.
		/// </summary>
		private ReviewBase.Levels GetReviewLevel()
		{
			return MaxReviewLevel;
		}

		private void SetReviewLevel(ReviewBase.Levels value)
		{
			MaxReviewLevel = value;
		}

		/// <summary>
		/// The string is copied by reference with no parsing, so null, empty or malformed text is
		/// stored and returned exactly as supplied.
		/// </summary>
		private string GetPermissionNote()
		{
			return PermittedReviewTransitionsSerialised;
		}

		private void SetPermissionNote(string value)
		{
			PermittedReviewTransitionsSerialised = value;
		}

		/// <summary>
		/// These flags share the same shape as the earlier ones; only the property each pair
		/// targets differs.
		/// </summary>
		private bool GetPermissionFlag16()
		{
			return SendAction;
		}

		private void SetPermissionFlag16(bool value)
		{
			SendAction = value;
		}

		private bool GetPermissionFlag17()
		{
			return CanLatchUnlockDoors;
		}

		private void SetPermissionFlag17(bool value)
		{
			CanLatchUnlockDoors = value;
		}

		private bool GetPermissionFlag18()
		{
			return SendOverrideCommands;
		}

		private void SetPermissionFlag18(bool value)
		{
			SendOverrideCommands = value;
		}

		private bool GetPermissionFlag19()
		{
			return EnrolControllers;
		}

		private void SetPermissionFlag19(bool value)
		{
			EnrolControllers = value;
		}

		private bool GetPermissionFlag20()
		{
			return UpgradeControllerFirmware;
		}

		private void SetPermissionFlag20(bool value)
		{
			UpgradeControllerFirmware = value;
		}

		private bool GetPermissionFlag21()
		{
			return CanViewControllerData;
		}

		private void SetPermissionFlag21(bool value)
		{
			CanViewControllerData = value;
		}

		private bool GetPermissionFlag22()
		{
			return CanLockLAN;
		}

		private void SetPermissionFlag22(bool value)
		{
			CanLockLAN = value;
		}

		private bool GetPermissionFlag23()
		{
			return CanResetController;
		}

		private void SetPermissionFlag23(bool value)
		{
			CanResetController = value;
		}

		private bool GetPermissionFlag24()
		{
			return CanDisableModules;
		}

		private void SetPermissionFlag24(bool value)
		{
			CanDisableModules = value;
		}

		private bool GetPermissionFlag25()
		{
			return CanAllowKeypadEdit;
		}

		private void SetPermissionFlag25(bool value)
		{
			CanAllowKeypadEdit = value;
		}

		private bool GetPermissionFlag26()
		{
			return CanSeeBlankEntities;
		}

		private void SetPermissionFlag26(bool value)
		{
			CanSeeBlankEntities = value;
		}

		private bool GetPermissionFlag27()
		{
			return CanManageLicenses;
		}

		private void SetPermissionFlag27(bool value)
		{
			CanManageLicenses = value;
		}

		private bool GetPermissionFlag28()
		{
			return CanChangeDockLayouts;
		}

		private void SetPermissionFlag28(bool value)
		{
			CanChangeDockLayouts = value;
		}

		private bool GetPermissionFlag29()
		{
			return CanSwitchDockLayouts;
		}

		private void SetPermissionFlag29(bool value)
		{
			CanSwitchDockLayouts = value;
		}

		/// <summary>
		/// Access levels for the system status, diagnostics and configuration features. None, the
		/// default, gives no access.
		/// </summary>
		public enum FPermissionOption
		{
			/// <summary>
			/// As the first member, None has the underlying value 0, which an unassigned enum
			/// property holds.
			/// </summary>
			None,
			/// <summary>
			/// Member order fixes the underlying values (None 0, ViewOnly 1, FullAccess 2);
			/// reordering or inserting members would change what existing numeric values mean.
			/// </summary>
			ViewOnly,
			FullAccess
		}

		/// <summary>
		/// This level and SystemConfiguration below are independent, so FullAccess here gives
		/// nothing for configuration.
		/// </summary>
		[Column]
		public FPermissionOption SystemStatusAndDiagnostics { get; set; }

		[Column]
		public FPermissionOption SystemConfiguration { get; set; }

		/// <summary>
		/// This plain flag stands apart from the two access levels; a FullAccess value above does
		/// not set it.
		/// </summary>
		[Column]
		public bool ViewSystemWarnings { get; set; }
	}
}
