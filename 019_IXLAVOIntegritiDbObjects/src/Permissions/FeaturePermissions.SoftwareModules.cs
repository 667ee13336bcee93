/*
 * Declares part of an operator-type permission record as ORM-mapped columns. Each column is tagged
 * with a category, a display label and sometimes a description, which group and label it in the
 * designer. Most settings are plain booleans stored directly. The two timeout settings are stored
 * as raw tick counts, and unmapped TimeSpan properties convert to and from those columns for
 * editing. Reading or writing either TimeSpan goes straight through to its tick field, so the two
 * views stay in step.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using static IXLAVO.Util.Extensions;
using System.Linq;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
    /// <summary>
    /// This class defines this OperatorType (Feature) permissions for selecting/viewing in designer
    /// </summary>
    public partial class FeaturePermissions : DBObject
    {
        #region Security Properties

        /// <summary>
        /// Like every bool flag here, this starts as false on a newly constructed instance, so each
        /// permission is off until set.
        /// </summary>
        [Column]
        [IRCategory("Layout")]
        [IRDisplayName("Can Factory Reset Layout")]
        [IRDescription("Select to allow this Operator Type to factory reset a Layout.")]
        public bool CanFactoryResetLayout { get; set; }
        [Column]
        [IRCategory("Integration")]
        [IRDescription("Select this option to allow this Operator Type to Enrol new Integration Devices.")]
        [IRDisplayName("Enrol Integration Device")]
        public bool CanEnrolCCTVDevice { get; set; }
        [Column]
        [IRCategory("Software Modules")]
        [IRDisplayName("System Designer")]
        [IRDescription("Select this option to allow this Operator Type to run the system designer.")]
        public bool CanRunSystemDesigner { get; set; }
        [Column]
        [IRCategory("Software Modules")]
        [IRDisplayName("Gatekeeper")]
        [IRDescription("Select this option to allow this Operator Type to run the Gate-keeper.")]
        public bool CanRunGatekeeper { get; set; }
        [Column]
        [IRCategory("Software Modules")]
        [IRDisplayName("Web Interface")]
        [IRDescription("Select this option to allow this Operator Type to use the Integriti Web Interface.")]
        public bool CanUseWebInterface { get; set; }
        [Column]
        [IRCategory("Software Modules")]
        [IRDisplayName("Allow Multiple Client Logins")]
        [IRDescription("Select this option to allow this Operator Type log into multiple client simultaneously. " +
            "If not selected, Operators of this type will only be permitted to have a single client login at any one time. " +
            "Attempting to login from an additional client will provide the option to logout from any clients currently logged into.")]
        public bool AllowMultipleLogins { get; set; }

        [Column]
        [IRCategory("Software Modules")]
        [IRDisplayName("Allow Remote Session")]
        public bool AllowRemoteSession { get; set; }

        /// <summary>
        /// Stored as the ClientTimeoutMode enum, and it has no description attribute, unlike the
        /// settings around it.
        /// </summary>
        [Column]
        [IRCategory("Software Modules")]
        [IRDisplayName("Client Timeout Mode")]
        public ClientTimeoutMode ClientTimeoutMode { get; set; }

        /// <summary>
        /// Persisted form of the inactivity timeout, counted in TimeSpan ticks of 100 nanoseconds;
        /// for example, 30 seconds is stored as 300,000,000.
        /// </summary>
        [Column]
        public long InactivityTimeoutTimeTicks { get; set; }
        /// <summary>
        /// Not a column itself; the editor works on this wrapper. Its bounds run from 30,000 ms (30
        /// seconds) to 359,999,000 ms, which is 99 hours 59 minutes 59 seconds, the largest value
        /// the two-digit hour mask can show.
        /// </summary>
        [IRCategory("Software Modules")]
        [IRDisplayName("Inactivity Timeout Time")]
        [IRDescription("Length of time before this Operator is automatically logged out when using System Designer or Gatekeeper.\r\nThis timer is reset on any action taken by the machine running the client (eg. keystrokes, moving the mouse, etc.)\r\nWhen there are 20 seconds remaining, a window will appear informating the Operator that they will soon be logged out.\r\nOnce the timer expires, the operator will be returned to the login screen.")]
        [TimeEditor(MinimumValueMS = 30000, MaximumValueMS = 359999000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan InactivityTimeoutTime { get => TimeSpan.FromTicks(InactivityTimeoutTimeTicks); set => InactivityTimeoutTimeTicks = value.Ticks; }

        /// <summary>
        /// Persisted form of the web client timeout, also counted in 100-nanosecond ticks.
        /// </summary>
        [Column]
        public long WebClientTimeoutTimeTicks { get; set; }
        /// <summary>
        /// Uses the same tick conversion as the inactivity wrapper, but its editor minimum is 0
        /// rather than 30 seconds, so a zero tick count can be entered here.
        /// </summary>
        [IRCategory("Software Modules")]
        [IRDisplayName("Web Client Timeout Time")]
        [IRDescription("Length of time before this Operator is automatically logged out when using the Web Interface. Setting this to 0 will prevent the Operator from being logged out in this way.\r\nNavigating to a different page and/or the page loading data will reset the timeout timer.\r\nOnce the timer expires, the operator will be returned to the login screen.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 359999000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan WebClientTimeoutTime { get => TimeSpan.FromTicks(WebClientTimeoutTimeTicks); set => WebClientTimeoutTimeTicks = value.Ticks; }

        [Column]
        [IRCategory("Compliance Options")]
        [IRDisplayName("Can Duplicate Entities")]
        public bool CanDuplicateEntities { get; set; }

        /// <summary>
        /// Grouped with the compliance options rather than the Layout category used by the
        /// factory-reset flag.
        /// </summary>
        [Column]
        [IRCategory("Compliance Options")]
        [IRDisplayName("Can Modify Layout")]
        public bool CanModifyLayout { get; set; }
        #endregion Security Properties
    }
}
