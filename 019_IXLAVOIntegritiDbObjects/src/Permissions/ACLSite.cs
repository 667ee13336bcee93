namespace IXLAVO.Integriti.DbObjects.Permissions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.ORM.Mapping;

    /// <summary>
    /// Represents the ACL of a site.
    /// </summary>
    [IXLAVO.ORM.Mapping.Table]
    [Index("IX_ACLSite_OpType_site", false, "OperatorType", "Group", "View", "Edit")]
    public partial class ACLSite : ACLBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ACLSite"/> class.
        /// </summary>
        public ACLSite()
        {
            // The list starts empty, not null, so ValidTypePermissions can enumerate it without a
            // null check on a fresh record.
            this.TypePermissions = new List<ACLEntityType>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ACLSite"/> class.
        /// </summary>
        /// <param name="operatorType">Type of the operator.</param>
        /// <param name="group">The group.</param>
        public ACLSite(OperatorType operatorType, NavigationGroup group)
            : base(operatorType)
        {
            // The group is only assigned, never checked, so a null group yields a record with no
            // site until one is set.
            this.Group = group;
            // Both constructors create the list; leaving it null here would make
            // ValidTypePermissions throw when it is enumerated.
            this.TypePermissions = new List<ACLEntityType>();
        }

        /// <summary>
        /// Gets or sets the navigation group.
        /// </summary>
        [IXLAVO.ORM.Mapping.ManyToOne(ColumnName = "NavigationGroup_ID", CascadeDelete = CascadeType.SetNull)]
        public NavigationGroup Group { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ACLSite"/> is view.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column(ColumnName = "bView")]
        public bool View { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ACLSite"/> is edit.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column(ColumnName = "bEdit")]
        public bool Edit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can add subsite.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column(ColumnName = "bAddSubSite")]
        public bool AddSubSite { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this ACL can create keywords for the site.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column(ColumnName = "bAddKeyword")]
        public bool AddKeyword { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ACLSite"/> can delete the site.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column(ColumnName = "bDelete")]
        public bool Delete { get; set; }

        /// <summary>
        /// Gets or sets the ACL entity type permissions for this site. Some entities on the site may have their
        /// own ACL elsewhere.
        /// </summary>
        [IXLAVO.ORM.Mapping.OneToMany]
        [Composition]
        public List<ACLEntityType> TypePermissions { get; set; }

        /// <summary>
        /// Gets the type permissions where Type != null.
        /// </summary>
        public IEnumerable<ACLEntityType> ValidTypePermissions => this.TypePermissions.Where(
            ce => ce.Type != null);
    }
}
