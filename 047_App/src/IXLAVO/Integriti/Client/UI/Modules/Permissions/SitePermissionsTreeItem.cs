/*
 * Wraps a navigation group and its site ACL as one row of a permissions tree. ID and ParentID come
 * from the group and give the tree its hierarchy. The five permission flags read and write
 * straight through to the ACL object, so edits change it directly.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace IXLAVO.Integriti.Client.UI.Modules.Permissions
{
    public class SitePermissionsTreeItem
    {
        private NavigationGroup m_navigationGroup;
        private ACLSite m_aclSite;

        public SitePermissionsTreeItem(NavigationGroup group, ACLSite acl)
        {
            m_navigationGroup = group;
            m_aclSite = acl;
        }

        /// <summary>
        /// Read from the group on every access, so they follow later changes to it.
        /// </summary>
        public int ID { get { return m_navigationGroup.ID; } }
        public int ParentID { get { return m_navigationGroup.ParentId; } }

        public ACLSite ACL { get { return m_aclSite; } }
        public NavigationGroup Group { get { return m_navigationGroup; } }

        public bool View { get { return m_aclSite.View; } set { m_aclSite.View = value; } }
        public bool Edit { get { return m_aclSite.Edit; } set { m_aclSite.Edit = value; } }
        public bool AddSubSite { get { return m_aclSite.AddSubSite; } set { m_aclSite.AddSubSite = value; } }
        public bool AddKeyword { get { return m_aclSite.AddKeyword; } set { m_aclSite.AddKeyword = value; } }
        public bool Delete { get { return m_aclSite.Delete; } set { m_aclSite.Delete = value; } }

    }
}
