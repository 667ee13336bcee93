/*
 * Maps an operator-type permission record onto a database table as a DBObject, keyed by a
 * database-generated integer ID. Preconstructor seeds defaults by turning a group of general
 * feature switches on and setting a two-hour inactivity timeout. Each permission below is a mapped
 * column, with IR attributes giving its category, display name and description, plus a
 * permission-specific attribute.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using PostSharp;

using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using PostSharp.Aspects;
using PostSharp.Serialization;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
    [Table()]
    public partial class FeaturePermissions : DBObject
    {
        /// <summary>
        /// Two hours in 100-nanosecond ticks: 2 × 3,600 s × 10,000,000 = 72,000,000,000, the same
        /// span Preconstructor assigns to InactivityTimeoutTime.
        /// </summary>
        private long defaultTimeoutTicks = TimeSpan.FromHours(2).Ticks;

        /// <summary>
        /// The database generates this key by auto-numbering, so code does not assign it.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public System.Int32 ID { get; set; }

        /// <summary>
        /// Every switch assigned here is enabled, while CanImportData, CanAdministerServers and the
        /// PIN permissions are not assigned in this method and keep their type defaults (false, or
        /// the zero value of GeneratePinPermission) unless set elsewhere.
        /// </summary>
        protected override void Preconstructor()
        {
            CanLatchUnlockDoors = true;
            CanRunGatekeeper = true;
            CanRunSystemDesigner = true;
            CanUseWebInterface = true;
            CanDuplicateEntities = true;
            CanModifyLayout = true;
            CanCustomiseTheme = true;
            CanFilterLists = true;
            CanSortLists = true;
            AllowMultipleLogins = true;
            InactivityTimeoutTime = TimeSpan.FromHours(2);
        }

        [IRCategory("Administration")]
        [IRDisplayName("Import Data")]
        [IRDescription("Select to allow this Operator Type to import entities from file.")]
        [Column]
        [AllowImportData]
        public bool CanImportData { get; set; }

        [IRDisplayName("Can Administer Servers")]
        [IRCategory("Administration")]
        [IRDescription("Select to allow this Operator Type to administer Review Databases and 'System Settings', and view System Performance and System Change History.")]
        [Column]
        [AllowAdministerServers]
        public bool CanAdministerServers { get; set; }

        [IRDescription("Select to allow this Operator Type to see the audited history for all items they can currently see.")]
        [IRDisplayName("View Audit")]
        [IRCategory("Administration")]
        [Column]
        [AllowSeeAudit]
        public bool CanSeeAudit { get; set; }

        [Column]
        [IRDescription("Select this option to allow this Operator Type to Inspect other user's PINs."), IRDisplayName("Reveal PINs"), IRCategory("Administration")]
        [InspectPINs]
        public bool CanInspectPINs { get; set; }

        [IRDescription("Select this option to allow this Operator Type to send (via SMS and / or email) PINS to users.")]
        [IRDisplayName("Send PINs")]
        [Column]
        [IRCategory("Administration")]
        [SendPINs]
        public bool CanSendPINs { get; set; }

        [IRDescription("Select whether this Operator Type is allowed to set an auto-generated PIN while editing a User, and whether they are allowed to see the generated PIN.")]
        [Column]
        [IRCategory("Administration")]
        [IRDisplayName("Generate PINs")]
        [CanGeneratePINsPermission]
        public GeneratePinPermission CanGeneratePINs { get; set; }

        [IRDisplayName("Set Any PIN"), IRDescription("Select this option to allow this Operator Type to clear or set any PIN while editing a User. If denied, Operators will only be able to set an auto-generated PIN."), Column]
        [IRCategory("Administration")]
        [SetAnyPIN]
        public bool CanSetAnyPIN { get; set; }

        [IRDescription("Select this option to allow this Operator Type to send Grant Amnesty actions from context menus."), IRDisplayName("Allow Grant Amnesty From Context Menu"), IRCategory("Administration"), Column]
        [AllowGrantAmnestyFromContextMenuAttribute]
        public bool AllowGrantAmnestyFromContextMenu { get; set; }
    }
}
