/*
 * Adds the siren, user-counting and action settings to the partial Area entity as auto-properties
 * with no logic of their own. Scalar settings carry both Property and Column attributes, while
 * each Action reference carries Property with a ManyToOne attribute that names its own foreign-key
 * column and is marked Composition. The IRCategory, IRDisplayName, IRDescription and Visibility
 * attributes group and label these settings under Sirens, User Counting and Actions.
 */
#pragma warning disable 1591 // disables warnings about missing documentation comments for public API
using System;
using System.Diagnostics;

using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;

using Newtonsoft.Json;

using Debug = System.Diagnostics.Debug;
using XmlIgnoreAttribute = System.Xml.Serialization.XmlIgnoreAttribute;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using ValidationContext = System.ComponentModel.DataAnnotations.ValidationContext;
using ValidatableObject = System.ComponentModel.DataAnnotations.IValidatableObject;
using PostSharp;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class Area : ControllerEntity
        , IControlNeedsConfirmation
        , ILocationBoundsProvider
    {
        #region PROPERTIES
        /// <summary>
        /// Shares the SirenMode type with ExternalSirenMode, so both settings accept the same set
        /// of values; the auto-property setter applies no check of its own.
        /// </summary>
        [ Property(), Column()]
        [IRCategory("Sirens"),
                Visibility(VisLevel.Default_WithAutoExpand),
                IRDisplayName("Internal Siren"),
                IRDescription("Determines how the Internal Sirens will work if required.\r\n\r\nNone - No Internal Sirens.\r\nInstant - Triggered instantly.\r\n2nd Hit - Triggered on the 2nd hit on any Input programmed to activate Sirens.\r\nBackup - Only triggered if the Backup Comms Task has been triggered.")]
        public IXLAVO.Integriti.DbObjects.Area.SirenMode  InternalSirenMode { get; set; }
    
        /// <summary>
        /// Set apart from InternalSirenMode, so one siren group can be disabled while the other
        /// triggers instantly.
        /// </summary>
        [ Property(), Column()]
        [IRCategory("Sirens"),
                Visibility(VisLevel.Default_WithAutoExpand),
                IRDisplayName("External Siren"),
                IRDescription("Determines how the External Sirens will work if required.\r\n\r\nNone - No External Sirens.\r\nInstant - Triggered instantly.\r\n2nd Hit - Triggered on the 2nd hit on any Input programmed to activate Sirens.\r\nBackup - Only triggered if the Backup Comms Task has been triggered.")]
        public IXLAVO.Integriti.DbObjects.Area.SirenMode  ExternalSirenMode { get; set; }
    
        /// <summary>
        /// Stored as a byte, so the limit ranges from 0 to 255 and a larger count cannot be
        /// assigned without an explicit cast.
        /// </summary>
        [ Property(), Column()]
        [IRCategory("Sirens"),
                IRDisplayName("Maximum Siren Triggers"),
                IRDescription("Determines the number of siren activations that can occur in this area before sirens become disabled.\r\nThe trigger count applies to one arming cycle.  Sirens will automatically be re-enabled when the Area is disarmed.")]
        public byte  MaximumSirenTriggers { get; set; }
    
        /// <summary>
        /// A reference type with no initializer, so it is null until assigned; its link is held in
        /// the SirenAction_ID column rather than through a Column attribute.
        /// </summary>
        [ Property()]
        [IRCategory("Sirens"),
                Visibility(VisLevel.Default_WithAutoExpand),
                ManyToOne(ColumnName = "SirenAction_ID"),
                Composition, IRDisplayName("Siren Action"),
                IRDescription("You may select another Entity type or additional Siren that will be controlled when the Siren Activates and/or Deactivates.")]
        public IXLAVO.Integriti.DbObjects.Action  SirenAction { get; set; }
    
        /// <summary>
        /// Mapped through CountAction_ID; TriggerCountHi and TriggerCountLo are the thresholds at
        /// which this action is asserted and de-asserted.
        /// </summary>
        [ Property()]
        [IRCategory("User Counting"),
                ManyToOne(ColumnName = "CountAction_ID"),
                Composition, IRDisplayName("Count Action"),
                IRDescription("The action the system will invoke when the Counter reaches/exceeds the High Count and/or reaches/drops below the Low Count.")]
        public IXLAVO.Integriti.DbObjects.Action  CountAction { get; set; }
    
        /// <summary>
        /// An unsigned value, so it ranges from 0 to 4,294,967,295; the setter accepts any value,
        /// including one below TriggerCountLo.
        /// </summary>
        [ Property(), Column()]
        [IRCategory("User Counting"),
                IRDisplayName("Trigger Count Hi"),
                IRDescription("Determines the Trigger Count High value for Area User Counting.  \r\nThe Count Action will be asserted if the Count value reaches or goes above this value.")]
        public uint  TriggerCountHi { get; set; }
    
        /// <summary>
        /// With Hi set to 10 and Lo set to 2, the gap between the two thresholds means a count
        /// moving between 3 and 9 leaves the action in its current state.
        /// </summary>
        [ Property(), Column()]
        [IRCategory("User Counting"),
                IRDisplayName("Trigger Count Lo"),
                IRDescription("Determines the Trigger Count Low value for Area User Counting.  \r\nThe Count Action will be De-asserted if the Count value reaches or goes below this value.")]
        public uint  TriggerCountLo { get; set; }
    
        /// <summary>
        /// Mapped through CloseAction_ID; it is one of the four Action references grouped under the
        /// Actions category, each with its own column.
        /// </summary>
        [ Property()]
        [IRCategory("Actions"),
                ManyToOne(ColumnName = "CloseAction_ID"),
                Composition, IRDisplayName("Close Action"),
                IRDescription("The action the system will invoked when this Area is Armed / Disarmed.")]
        public IXLAVO.Integriti.DbObjects.Action  CloseAction { get; set; }
    
        /// <summary>
        /// Mapped through EntryAction_ID and paired with ExitAction, which covers the opposite
        /// delay.
        /// </summary>
        [ Property()]
        [IRCategory("Actions"),
                ManyToOne(ColumnName = "EntryAction_ID"),
                Composition, IRDisplayName("Entry Action"),
                IRDescription("The action the system will invoke when this Area’s Entry Delay Starts / Ends.")]
        public IXLAVO.Integriti.DbObjects.Action  EntryAction { get; set; }

        /// <summary>
        /// Mapped through ExitAction_ID; it is independent of EntryAction, so either one can be
        /// left null.
        /// </summary>
        [ Property()]
        [IRCategory("Actions"),
                ManyToOne(ColumnName = "ExitAction_ID"),
                Composition, IRDisplayName("Exit Action"),
                IRDescription("The action the system will invoke when this Area’s Exit Delay Starts / Ends.")]
        public IXLAVO.Integriti.DbObjects.Action  ExitAction { get; set; }

        /// <summary>
        /// Displayed as Walk Test Action even though the property name is TestAction; its link is
        /// stored in the TestAction_ID column.
        /// </summary>
        [ Property()]
        [IRCategory("Actions"),
                ManyToOne(ColumnName = "TestAction_ID"),
                Composition, IRDisplayName("Walk Test Action"),
                IRDescription("The action the system will assert when a walk test begins, and de-assert's at the end.")]
        public IXLAVO.Integriti.DbObjects.Action  TestAction { get; set; }


        #endregion
    }
}
#pragma warning restore 1591
