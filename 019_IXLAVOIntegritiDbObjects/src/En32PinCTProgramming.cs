/*
 * Holds the programming settings for an En32pin comms task as a persisted entity: eight pin-group
 * objects and one review filter, each stored as a reference through its own column. Preconstructor
 * gives every one of those nine references a new default object, and Type reports the fixed task
 * type that also appears in the class's TypeId attribute.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using IXLAVO.Util.Translation;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.ORM.Mapping;

    #region EN32
    [Serializable]
    [Table]
    [TypeId(CommsTask.CommsTaskType.En32pin)]
    public partial class En32PinCTProgramming : CommsTaskProgramming
    {
        public En32PinCTProgramming() { }

        /// <summary>
        /// Returns the same constant used in the TypeId attribute on the class, so the two must be
        /// changed together to stay in agreement.
        /// </summary>
        public override CommsTask.CommsTaskType Type
        {
            get
            {
                return CommsTask.CommsTaskType.En32pin;
            }
        }

        /// <summary>
        /// Runs the base step first, then assigns all nine references, so afterwards Group1 through
        /// Group8 and ReviewFilter are non-null until a setter replaces them.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            this.Group1 = new EN32PinGroup();
            this.Group2 = new EN32PinGroup();
            this.Group3 = new EN32PinGroup();
            this.Group4 = new EN32PinGroup();
            this.Group5 = new EN32PinGroup();
            this.Group6 = new EN32PinGroup();
            this.Group7 = new EN32PinGroup();
            this.Group8 = new EN32PinGroup();
            this.ReviewFilter = new CTReviewFilter();
        }

        /// <summary>
        /// Each group maps to its own column, PinGroup1 through PinGroup8, and all eight share the
        /// "Group Options" category string, differing only in display name.
        /// </summary>
        [ManyToOne(ColumnName = "PinGroup1")]
        [Composition]
        [IRCategory("Group Options")]
        [IRDisplayName("Group 1")]
        #region Backing data Group1
        public EN32PinGroup Group1 { get; set; }
        #endregion

        [ManyToOne(ColumnName = "PinGroup2")]
        [Composition]
        [IRCategory("Group Options")]
        [IRDisplayName("Group 2")]
        #region Backing data Group2
        public EN32PinGroup Group2 { get; set; }
        #endregion

        [ManyToOne(ColumnName = "PinGroup3")]
        [Composition]
        [IRCategory("Group Options")]
        [IRDisplayName("Group 3")]
        #region Backing data Group3
        public EN32PinGroup Group3 { get; set; }
        #endregion

        [ManyToOne(ColumnName = "PinGroup4")]
        [Composition]
        [IRCategory("Group Options")]
        [IRDisplayName("Group 4")]
        #region Backing data Group4
        public EN32PinGroup Group4 { get; set; }
        #endregion

        [ManyToOne(ColumnName = "PinGroup5")]
        [Composition]
        [IRCategory("Group Options")]
        [IRDisplayName("Group 5")]
        #region Backing data Group5
        public EN32PinGroup Group5 { get; set; }
        #endregion

        [ManyToOne(ColumnName = "PinGroup6")]
        [Composition]
        [IRCategory("Group Options")]
        [IRDisplayName("Group 6")]
        #region Backing data Group6
        public EN32PinGroup Group6 { get; set; }
        #endregion

        [ManyToOne(ColumnName = "PinGroup7")]
        [Composition]
        [IRCategory("Group Options")]
        [IRDisplayName("Group 7")]
        #region Backing data Group7
        public EN32PinGroup Group7 { get; set; }
        #endregion

        [ManyToOne(ColumnName = "PinGroup8")]
        [Composition]
        [IRCategory("Group Options")]
        [IRDisplayName("Group 8")]
        #region Backing data Group8
        public EN32PinGroup Group8 { get; set; }
        #endregion

        /// <summary>
        /// Unlike the groups, this column name ends in _ID and the property carries a description;
        /// it calls the filter optional, yet Preconstructor still assigns a default instance.
        /// </summary>
        [ManyToOne(ColumnName = "ReviewFilter_ID")]
        [Composition]
        [IRCategory("Review Options")]
        [IRDisplayName("Review Filter")]
        [IRDescription("Optional review filtering")]
        #region Backing data ReviewFilter
        public CTReviewFilter ReviewFilter { get; set; }
        #endregion
    }
    #endregion
}
