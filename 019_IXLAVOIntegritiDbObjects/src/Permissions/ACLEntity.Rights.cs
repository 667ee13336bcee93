namespace IXLAVO.Integriti.DbObjects.Permissions
{
    /// <summary>
    /// Per-object entry values the server's permission cache reads, taken from the entry's flags.
    /// </summary>
    public partial class ACLEntity
    {
        /// <summary>Entries scoped to a department; none are stored, so every entry is operator-wide.</summary>
        public int? DepartmentID { get; set; }

        public System.Type EntityDefinitionType => this.Entity?.GetType();

        /// <summary>Every stored entry takes part in the checks.</summary>
        public bool Enabled => true;

        /// <summary>An active entry denies the object.</summary>
        public bool Active => this.Deny;

        public ViewReviewPermission Permission => this.View && !this.Deny ? ViewReviewPermission.All : ViewReviewPermission.None;
    }
}
