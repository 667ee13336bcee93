namespace IXLAVO.Integriti.DbObjects.Permissions
{
    /// <summary>
    /// Site rights the server's permission cache reads that have no column of their own; they are
    /// set in memory while an operator's ACLs are loaded.
    /// </summary>
    public partial class ACLSite
    {
        public bool SiteArm { get; set; }

        public bool SiteAccess { get; set; }

        public bool KeywordView { get; set; }

        public bool KeywordEdit { get; set; }

        public bool LabelEdit { get; set; }

        public bool NavigationGroupEdit { get; set; }

        /// <summary>Marks the entry built for the site keyword.</summary>
        public bool IsKeyword { get; set; }

        /// <summary>Marks an entry copied from the root site's ACL rather than inherited from a real ancestor.</summary>
        public bool DeleteRecord { get; set; }

        /// <summary>Points a copied ACL at the group it now stands for.</summary>
        public void SetParentACL(NavigationGroup group)
        {
            this.Group = group;
        }
    }
}
