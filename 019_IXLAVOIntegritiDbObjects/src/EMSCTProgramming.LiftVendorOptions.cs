/*
 * Adds lift vendor settings to EMSCTProgramming as persisted properties: call type numbers, an
 * empty-car permission group and mask flags under high level lift options, plus Otis and Veldadex
 * settings. Attributes supply the category, display name and description shown in the editor,
 * while Column and ManyToOne tell the ORM how each value is stored. The Veldadex pacing time is
 * edited as a TimeSpan but stored as a tick count.
 */
using System;
using System.Linq;


using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Util.Serialization;
using Newtonsoft.Json;


namespace IXLAVO.Integriti.DbObjects
{
    public partial class EMSCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// All four call type numbers are bytes, so each holds 0 to 255, and each is 0 until set.
        /// </summary>
        [IRCategory("High Level Lift Options")]
        [IRDescription("The call type number for RCGIF by default")]
        [IRDisplayName("RCGIF Default Call Type")]
        [Column]
        public byte HLICallTypeRCGIF { get; set; }


        [IRCategory("High Level Lift Options")]
        [IRDescription("The call type number for VIP")]
        [IRDisplayName("VIP Call Type")]
        [Column]
        public byte HLICallTypeVIP { get; set; }

        [IRCategory("High Level Lift Options")]
        [IRDescription("The call type number for Special Service")]
        [IRDisplayName("Special Service Call Type")]
        [Column]
        public byte HLICallTypeCabinCleaner { get; set; }

        [IRCategory("High Level Lift Options")]
        [IRDescription("The call type number for Empty Cars")]
        [IRDisplayName("Empty Car Call Type")]
        [Column]
        public byte HLICallTypeEmptyCars { get; set; }

        /// <summary>
        /// Stored as a reference to a PermissionGroup row through the HLIEmptyCarGroup_ID column
        /// rather than as a value, and the property is null until a group is assigned.
        /// </summary>
        [IRCategory("High Level Lift Options")]
        [IRDescription("Users with this permission Group may call for empty lift cars")]
        [IRDisplayName("Empty Car Permission Group")]
        [ManyToOne(ColumnName = "HLIEmptyCarGroup_ID")]
        public PermissionGroup HLIEmptyCarGroup { get; set; }


        /// <summary>
        /// The two Thyssen flags are separate columns and can be set independently of each other.
        /// </summary>
        [IRCategory("High Level Lift Options")]
        [Column]
        [IRDisplayName("Use Thyssen Legacy Access Mask")]
        public bool UseThyssenLegacyAccessMask { get; set; }

        [IRCategory("High Level Lift Options")]
        [Column]
        [IRDisplayName("Use Thyssen Legacy Default Mask")]
        public bool UseThyssenLegacyDefaultMask { get; set; }



        [IRCategory("Otis Options")]
        [Column]
        [IRDisplayName("Otis Version")]
        public OTIS_Version Otis_Version { get; set; }

        [IRCategory("Otis Options")]
        [Column]
        [IRDisplayName("Otis Backup Server Present")]
        public bool Otis_BackupServer { get; set; }


        // VELDADEX specific attributes

        [IRCategory("Veldadex IP Options")]
        [Column]
        [IRDisplayName("Veldadex Version")]
        public VELDADEX_Version Veldadex_Version { get; set; }

        /// <summary>
        /// Holds the pacing time as TimeSpan ticks of 100 ns each, so the editor maximum of 327675
        /// ms becomes 3,276,750,000 ticks, which fits Int64 but not Int32.
        /// </summary>
        [Column]
        public Int64 VeldadexPacingTimeTicks { get; set; }


        /// <summary>
        /// VeldadexPacingTime has no column of its own; it converts to and from VeldadexPacingTimeTicks,
        /// which is what gets stored, so any change to one is seen at once through the other.
        /// </summary>
        [IRDescription("Adjust the rate at which review is sent from the controller.")]
        [IRDisplayName("Veldadex Pacing Time")]
        [IRCategory("Veldadex IP Options")]
        [PersistedProperty(nameof(VeldadexPacingTimeTicks))]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask = "m 'mins' sss.fff 'secs'")]
        public TimeSpan VeldadexPacingTime { get => TimeSpan.FromTicks(VeldadexPacingTimeTicks); set => VeldadexPacingTimeTicks = value.Ticks; }

    }
}
