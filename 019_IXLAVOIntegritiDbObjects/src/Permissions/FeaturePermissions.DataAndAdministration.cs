#pragma warning disable 1591

using System;
using IXLAVO.Util;
using IXLAVO.ORM.Entity;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
    public sealed partial class FeaturePermissions : ICloneable
    {
        /// <summary>
        /// A new permission added to this list needs the same attribute and an off default to be
        /// handled like its neighbours.
        /// </summary>
        [ORMInterceptProperty]
		public bool CanImportData { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanAdministerServers { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanSeeAudit { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanInspectPINs { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanSendPINs { get; set; } = false;
		/// <summary>
		/// Unlike the flags around it, PIN generation is an enum, so checks must compare against
		/// GeneratePinPermission values rather than test it as true or false.
		/// </summary>
		[ORMInterceptProperty]
		public GeneratePinPermission CanGeneratePINs { get; set; } = GeneratePinPermission.Disabled;
		[ORMInterceptProperty]
		public bool CanSetAnyPIN { get; set; } = false;
		[ORMInterceptProperty]
		public bool AllowGrantAmnestyFromContextMenu { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanForceFinalize { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanViewFinalizedAlerts { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanForceCloseClientConnections { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanSeeReview { get; set; } = false;
		/// <summary>
		/// Review access is split across the CanSeeReview flag, this enum and MaxReviewLevel; all
		/// three start closed, at false, NoAccess and OFF.
		/// </summary>
		[ORMInterceptProperty]
		public ViewReviewPermission SeeReviewPermissions { get; set; } = ViewReviewPermission.NoAccess;
		[ORMInterceptProperty]
		public ReviewBase.Levels MaxReviewLevel { get; set; } = ReviewBase.Levels.OFF;
		/// <summary>
		/// The permitted transitions are kept as one serialised string and default to null, so code
		/// reading it must cope with nothing stored.
		/// </summary>
		[ORMInterceptProperty]
		public string PermittedReviewTransitionsSerialised { get; set; } = null;
		[ORMInterceptProperty]
		public bool SendAction { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanLatchUnlockDoors { get; set; } = false;
		[ORMInterceptProperty]
		public bool SendOverrideCommands { get; set; } = false;
		[ORMInterceptProperty]
		public bool EnrolControllers { get; set; } = false;
		[ORMInterceptProperty]
		public bool UpgradeControllerFirmware { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanViewControllerData { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanLockLAN { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanResetController { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanDisableModules { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanAllowKeypadEdit { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanSeeBlankEntities { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanManageLicenses { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanChangeDockLayouts { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanSwitchDockLayouts { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanUsePersonalLayouts { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanFactoryResetLayout { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanEnrolCCTVDevice { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanRunSystemDesigner { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanRunGatekeeper { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanUseWebInterface { get; set; } = false;
		//Session Options
		[ORMInterceptProperty]
		public bool AllowMultipleLogins { get; set; } = false;
		/// <summary>
		/// With the default NoTimeout mode, the two tick values below stay at 0.
		/// </summary>
		[ORMInterceptProperty]
		public ClientTimeoutMode ClientTimeoutMode { get; set; } = ClientTimeoutMode.NoTimeout;
		/// <summary>
		/// Held as a long tick count, not a TimeSpan; 0 is the default and matches NoTimeout.
		/// </summary>
		[ORMInterceptProperty]
		public long InactivityTimeoutTimeTicks { get; set; } = 0;
		/// <summary>
		/// Separate from the inactivity value, so the web client can carry its own timeout.
		/// </summary>
		[ORMInterceptProperty]
		public long WebClientTimeoutTimeTicks { get; set; } = 0;
		[ORMInterceptProperty]
		public bool CanDuplicateEntities { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanModifyLayout { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanCustomiseTheme { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanFilterLists { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanSortLists { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanModifyListColumns { get; set; } = false;
		/// <summary>
		/// These window controls are separate from CanRunGatekeeper above; note the spelling
		/// GateKeeper here and Gatekeeper there.
		/// </summary>
		[ORMInterceptProperty]
		public bool CanCloseGateKeeper { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanMinimizeGateKeeper { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanRestoreDownGateKeeper { get; set; } = false;
		[ORMInterceptProperty]
		public bool CanControlSlideshow { get; set; } = false;
    }
}
