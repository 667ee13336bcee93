using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace ActionCommands
{
    /// <summary>
    /// An operator type's rights on one entity type across the sites of its ACL: a right granted on
    /// any site counts. Without an operator type every check passes, as in WebSession.CheckFeaturePermissions.
    /// </summary>
    public class OperatorTypePermissions
    {
        private readonly OperatorType m_operatorType;

        public OperatorTypePermissions(OperatorType operatorType)
        {
            m_operatorType = operatorType;
        }

        public TypePermission GetPermission(Type type)
        {
            if (m_operatorType == null)
                return new TypePermission { View = true };
            var entries = (m_operatorType.SiteACL ?? Enumerable.Empty<ACLSite>()).SelectMany(site => site.ValidTypePermissions).Where(entry => entry.Type == type);
            return new TypePermission { View = entries.Any(entry => entry.View == PermissionType.Grant) };
        }

        public class TypePermission
        {
            public bool View { get; set; }
        }
    }
}
