/*
 * Declares the processing, messaging and reporting settings of a process group as properties of
 * the partial ProcessGroup class. Each property carries mapping attributes plus category,
 * display-name and description text. Plain flags are marked as columns, while references to other
 * entities are ManyToOne links named by their column. No logic runs here; the properties only hold
 * values.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ProcessGroup : GlobalEntity
    {
        #region column mappings
        /// <summary>
        /// The four flags are plain bool columns, so each is false on a new instance until set.
        /// </summary>
        [IRCategory("Processing")]
        [IRDisplayName("EN Ack requires Installer")]
        [IRDescription("When selected, only Installers can acknowledge EN messages")]
        [Column]
        public bool EnInstallerOnly { get; set; }

        [IRCategory("Processing")]
        [IRDisplayName("Arm Unsealed")]
        [IRDescription("Don't prevent a user from arming when this is unsealed. Don't require isolate of the input.")]
        [Column]
        public bool ArmUnsealed { get; set; }

        [IRCategory("Processing")]
        [IRDisplayName("Restore Unsealed")]
        [IRDescription("If the input is unsealed at the time of area disarm, generate a restore.")]
        [Column]
        public bool RestoreUnsealed { get; set; }

        /// <summary>
        /// Only this flag carries a RequiredFirmwareVersion attribute, tying the setting to
        /// firmware "22.2".
        /// </summary>
        [IRCategory("Processing")]
        [Column]
        [RequiredFirmwareVersion("22.2")]
        [IRDescription("At the time of an input being de-isolated report the event(s) for current state of an input. If the input is sealed an 'Alarm Restore' event will be generated.")]
        [IRDisplayName("Report State/s at De-Isolate")]
        public bool ReportEventsAtDeisolate { get; set; }

        /// <summary>
        /// Stored through the Qualifier_ID column; TypeFilter lists the ten entity types a
        /// qualifier may be. Per its description, it works with InvertQualifier and
        /// AlternateProcessGroup to pick which group applies.
        /// </summary>
        [ManyToOne(ColumnName = "Qualifier_ID")]
        [IRDescription("Select the Entity to be used to Qualify the Process Group.  If the 'Qualifier' entity is in the 'false' state, then the 'Alternate Process Group' will be used instead.\n The 'chain' of qualified process groups can be up to 5 levels deep.")]
        [IRDisplayName("Qualifier")]
        [TypeFilter(typeof(TimePeriod), typeof(Schedule), typeof(Holiday), typeof(GeneralVariable), typeof(GeneralTimer),
            typeof(Door), typeof(DoorList), typeof(Area), typeof(AreaList), typeof(MenuGroup))]
        [IRCategory("Processing")]
        public Entity Qualifier { get; set; }

        /// <summary>
        /// The description ties this flag to Qualifier, reversing which qualifier state selects the
        /// alternate group.
        /// </summary>
        [IRDescription("If checked, the qualifier must be invalid for the alternate process group to be used.")]
        [IRDisplayName("Invert Qualifier")]
        [Column]
        [IRCategory("Processing")]
        public bool InvertQualifier { get; set; }

        /// <summary>
        /// References another ProcessGroup through AltProcGroup_ID, so groups can link into a
        /// chain.
        /// </summary>
        [IRDisplayName("Alternate Process Group")]
        [IRDescription("If the 'Qualifier' entity is in the 'false' state, then the 'Alternate Process Group' will be used instead.\n The 'chain' of qualified process groups can be up to 5 levels deep.")]
        [ManyToOne(ColumnName = "AltProcGroup_ID")]
        [IRCategory("Processing")]
        public ProcessGroup AlternateProcessGroup { get; set; }

        /// <summary>
        /// Shares the ZoneStates type with ReportingStates but maps to its own column, so the two
        /// state sets are held apart.
        /// </summary>
        [ManyToOne(ColumnName = "MessageEnableStates")]
        [Composition]
        [IRDescription("Select input states that if asserted will result in messages being sent to terminals.")]
        [IRDisplayName("Message Enable States")]
        [IRCategory("Messages")]
        public ZoneStates MessageEnableStates { get; set; }

        [IRDescription("Select one or more of the Message Category/s to allow messages from this Process Group to be sent to User Terminals with the corresponding Message Category options enabled.")]
        [IRDisplayName("Message Category")]
        [Composition]
        [ManyToOne(ColumnName = "MessageCategories")]
        [IRCategory("Messages")]
        public MessageCategory MessageCategories { get; set; }

        /// <summary>
        /// The column name CommsZoneStates differs from the property name, which matters when
        /// matching stored data.
        /// </summary>
        [Composition]
        [IRDescription("Select input states that will be reported if required.")]
        [IRCategory("Communications")]
        [ManyToOne(ColumnName = "CommsZoneStates")]
        [IRDisplayName("Reporting States")]
        public ZoneStates ReportingStates { get; set; }

        #endregion

    }
}
