/*
 * Holds the persisted settings of a process group for alarm reporting, siren behaviour and one
 * area action trigger, as one part of a partial class. Plain values map to columns, and each siren
 * or action state set is a many-to-one link to a ZoneStates entity marked as a composition. The
 * display name, description and category attributes group the properties under Communications,
 * Siren and Actions. No logic runs here; values are only stored and read.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ProcessGroup : GlobalEntity
    {
        // Communications Category
        [Column]
        [IRDisplayName("EN Pin")]
        [IRDescription("Select EN pin type that will be used for alarm state reports from this PG.")]
        [IRCategory("Communications")]
        public EnPinType ENPin { get; set; }

        /// <summary>
        /// Stored as a byte, so the 4+2 code is limited to 0 to 255.
        /// </summary>
        [Column]
        [IRDisplayName("4+2 Mapping")]
        [IRDescription("Enter the 4+2 Code to be used to identify the alarm type from this Process Group when reporting in 4+2 Dialler format.")]
        [IRCategory("Communications")]
        public byte FourPlus2Map { get; set; }

        // Siren Category
        [Column]
        [IRDisplayName("Siren Tone")]
        [IRDescription("Select the Siren Tone to be used for Alarms for this Process Group. (None = No sirens)")]
        [IRCategory("Siren")]
        public SirenTones SirenTone { get; set; }

        /// <summary>
        /// Because nameof supplies the column name, renaming this property also renames the mapped
        /// column.
        /// </summary>
        [ManyToOne(ColumnName = nameof(ProcessGroup.ExternalSirenStates))]
        [Composition]
        [IRDisplayName("External Siren States")]
        [IRDescription("Select input states that will cause External siren to sound.")]
        [IRCategory("Siren")]
        public ZoneStates ExternalSirenStates { get; set; }

        /// <summary>
        /// The column name "ZoneStates_ID" differs from the property name and is fixed text, so
        /// renaming the property leaves the column unchanged.
        /// </summary>
        [ManyToOne(ColumnName = "ZoneStates_ID")]
        [Composition]
        [IRDisplayName("Internal Siren States")]
        [IRDescription("Select input states that will cause Internal siren to sound.")]
        [IRCategory("Siren")]
        public ZoneStates InternalSirenStates { get; set; }

        /// <summary>
        /// This is the 24h counterpart of ExternalSirenStates, and Use24hStates chooses between
        /// them. The column name is a string literal, so unlike ExternalSirenStates it does not
        /// follow a property rename.
        /// </summary>
        [ManyToOne(ColumnName = "ExternalSirenStates24h")]
        [Composition]
        [IRDisplayName("External Siren States 24h")]
        [IRDescription("Select input states that will cause External siren to sound.")]
        [IRCategory("Siren")]
        public ZoneStates ExternalSirenStates24h { get; set; }

        /// <summary>
        /// This is the 24h counterpart of InternalSirenStates, and Use24hStates chooses between
        /// them as well.
        /// </summary>
        [ManyToOne(ColumnName = "InternalSirenStates24h")]
        [Composition]
        [IRDisplayName("Internal Siren States 24h")]
        [IRDescription("Select input states that will cause Internal siren to sound.")]
        [IRCategory("Siren")]
        public ZoneStates InternalSirenStates24h { get; set; }

        [Column]
        [IRDisplayName("Siren Lockout")]
        [IRDescription("An Input that triggers the Siren/s will be Isolated at the end of the Siren Time.")]
        [IRCategory("Siren")]
        public bool SirenLockout { get; set; }

        /// <summary>
        /// When false, the non-24h state sets apply even when the group is only 24h armed.
        /// </summary>
        [Column]
        [IRDisplayName("Use 24h States")]
        [IRDescription("Use the ssi_24h and sse_24h instead of ssi and sse when only 24h armed")]
        [IRCategory("Siren")]
        public bool Use24hStates { get; set; }

        [Column]
        [IRDisplayName("Siren Refresh")]
        [IRDescription("If an Input triggers the Siren/s while the Sirens are already running, the Siren timer will be re-started.")]
        [IRCategory("Siren")]
        public bool SirenRefresh { get; set; }

        // Actions Category
        [ManyToOne(ColumnName = "AreaActionAssertStates1")]
        [Composition]
        [IRDisplayName("Action 1 (Assert)")]
        [IRDescription("Input state/s that will trigger the nominated Area Process Action when asserted.")]
        [IRCategory("Actions")]
        public ZoneStates AreaActionAssertStates1 { get; set; }
    }
}
