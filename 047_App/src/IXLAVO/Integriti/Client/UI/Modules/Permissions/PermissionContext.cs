using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.Client.UI.Modules.Permissions
{
    /// <summary>
    /// The effective rights of an operator type being edited, per entity type and navigation
    /// group, resolved up the navigation tree by OperatorPermissionMap.
    /// </summary>
    public class PermissionContext
    {
        private readonly IEnumerable<NavigationGroup> m_groups;
        private readonly OperatorType m_operatorType;
        private OperatorPermissionMap m_map;

        public PermissionContext(IEnumerable<NavigationGroup> groups, OperatorType operatorType)
        {
            m_groups = groups;
            m_operatorType = operatorType;
            Save();
        }

        /// <summary>
        /// Takes in the ACL entries as they now stand (including entries added since the last
        /// call), so later lookups show the edited rights.
        /// </summary>
        public void Save()
        {
            m_map = new OperatorPermissionMap(m_groups, m_operatorType);
        }

        public ICrudPermissions GetPermission(Type type, int siteId)
        {
            return m_map.GetPermissions(type, siteId);
        }
    }
}
