/*
 * Adds mapped permission columns for one Operator Type record, grouped as Administration, Review
 * and Controllers by their category attributes. Every boolean permission defaults to false, so a
 * new record grants nothing until a flag is set. Review visibility is held as an enum, and
 * CanSeeAllReview is derived from it rather than stored. The permitted review transitions are
 * persisted as an XML string and exposed through a list property that serialises on set and
 * deserialises on get.
 */
#pragma warning disable 1591

namespace IXLAVO.Integriti.DbObjects.Permissions
{
    public partial class FeaturePermissions : ORM.DBObject
    {
        /// <summary>
        /// The three Administration flags are independent of each other; none of them implies
        /// another.
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRDescription("Select this option to allow this Operator Type to force the finalization of alerts.")]
        [Util.Translation.IRCategory("Administration")]
        [Util.Translation.IRDisplayName("Force Finalize Alerts")]
        public bool CanForceFinalize { get; set; } = false;
        [ORM.Mapping.Column]
        [Util.Translation.IRDescription("Select this option to allow this Operator Type to view finalized Alerts.")]
        [Util.Translation.IRCategory("Administration")]
        [Util.Translation.IRDisplayName("View Finalized Alerts")]
        public bool CanViewFinalizedAlerts { get; set; } = false;
        [ORM.Mapping.Column]
        [Util.Translation.IRDescription("Select this option to allow this Operator Type to force close client connections.")]
        [Util.Translation.IRDisplayName("Close Client Connections")]
        [Util.Translation.IRCategory("Administration")]
        public bool CanForceCloseClientConnections { get; set; } = false;

        /// <summary>
        /// Marked obsolete but still mapped, so it keeps being read and written with the record,
        /// and any code that uses it gets a compiler warning.
        /// </summary>
        [ORM.Mapping.Column]
        [System.Obsolete]
        public bool CanSeeReview { get; set; } = false;

        /// <summary>
        /// Defaults to None, so a new Operator Type sees no Review until this is changed.
        /// </summary>
        [Util.Translation.IRDisplayName("View Review")]
        [Util.Translation.IRCategory("Review")]
        [ORM.Mapping.Column]
        [Util.Translation.IRDescription("Select an option to allow this Operator Type to see varying levels of Review.\r\nWhat specific controller Review can be viewed as part of the above selection is determined by Operator Type: Control Module/View attribute\r\nSelect 'No Review' to Hide All Review.\r\nSelect 'Review Filters Only' to limit visibility to only Filters of Type Review.\r\nSelect 'All Review' to see Docked Review and Filters of Type Review.")]
        public ViewReviewPermission SeeReviewPermissions { get; set; } = ViewReviewPermission.None;
        /// <summary>
        /// Computed and not mapped, so it is never stored. It is true only for All; None or any
        /// other value gives false.
        /// </summary>
        public bool CanSeeAllReview { get => SeeReviewPermissions == ViewReviewPermission.All; }
        /// <summary>
        /// Defaults to SimpleUser.
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRDisplayName("Highest Review Level")]
        [Util.Translation.IRDescription("Select the highest level of Review that this Operator Type has permission to view. (Only applicable if 'View review' selected)")]
        [Util.Translation.IRCategory("Review")]
        public ReviewBase.Levels MaxReviewLevel { get; set; } = ReviewBase.Levels.SimpleUser;
        /// <summary>
        /// Backing column for PermittedReviewTransitions; nothing reads or writes it here except
        /// that property.
        /// </summary>
        [ORM.Mapping.Column(FieldType = System.Data.DbType.Xml)]
        public string PermittedReviewTransitionsSerialised { get; set; }
        /// <summary>
        /// Not mapped itself; its data is persisted only through
        /// PermittedReviewTransitionsSerialised.
        /// </summary>
        [Util.Translation.IRDisplayName("Permitted Review Categories")]
        [Util.Translation.IRCategory("Review")]
        [Util.Translation.IRDescription("Select the Review Categories that this Operator Type has permission to view. (Only applicable if 'View review' selected)")]
        public System.Collections.Generic.List<ReviewBase.Transitions> PermittedReviewTransitions 
        { 
            // Deserialises a new list on each read, so adding to or removing from the returned
            // list is not saved; assign the changed list back. A null, empty or whitespace-only
            // string yields null, not an empty list.
            get => !string.IsNullOrWhiteSpace(this.PermittedReviewTransitionsSerialised) ? Util.SerializeHelper.DeserializeItem<System.Collections.Generic.List<ReviewBase.Transitions>>(this.PermittedReviewTransitionsSerialised) : null;
            // Assigning null clears the stored XML to null.
            set => this.PermittedReviewTransitionsSerialised = value != null ? Util.SerializeHelper.SerializeItem<System.Collections.Generic.List<ReviewBase.Transitions>>(value) : null;
        }

        /// <summary>
        /// The Controllers flags follow the same pattern: off by default and granted one at a time.
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRDescription("Select to allow this Operator Type to send actions to a Controller's LAN Modules")]
        [Util.Translation.IRDisplayName("Send Actions")]
        [Util.Translation.IRCategory("Controllers")]
        public bool SendAction { get; set; } = false;
        /// <summary>
        /// Governs unlocking without a set duration.
        /// </summary>
        [Util.Translation.IRDisplayName("Latch Unlock Doors")]
        [Util.Translation.IRDescription("Specify whether this Operator Type is allowed to unlock doors without a specified duration. This permission applies to all Doors and Door Lists. 'Unlock Associated Door' for Integrated Devices will require an Associated Door Unlock Time to be set.")]
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Controllers")]
        public bool CanLatchUnlockDoors { get; set; } = false;
        [Util.Translation.IRDescription("Select to allow this Operator Type to Send commands or actions that alter the override state of Doors.")]
        [Util.Translation.IRDisplayName("Send Override Commands")]
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Controllers")]
        public bool SendOverrideCommands { get; set; } = false;
        [Util.Translation.IRDescription("Select to allow this Operator type to enrol new Controllers, and connect to and disconnect from current Controllers in the system.")]
        [Util.Translation.IRDisplayName("Enrol Controllers")]
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Controllers")]
        public bool EnrolControllers { get; set; } = false;
        
    }
}
#pragma warning restore 1591
