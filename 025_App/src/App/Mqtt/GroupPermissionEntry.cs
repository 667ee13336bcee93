/*
 * Holds one resolved permission result: an entity type, a navigation group's ID and group type,
 * and the CRUD permissions computed for that pair. OperatorPermissionMap builds one for each group
 * and type it knows, and GetPermissions hands back its Permissions.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using System;

namespace App.Mqtt
{
    #region GroupPermissionEntry Class Definition
    public class GroupPermissionEntry
    {
        private Type m_type;
        private NavigationGroup.Types m_groupType;
        private int m_groupID;

        private ICrudPermissions m_permissions;

        /// <summary>
        /// All four values are set only here, through private setters, so an entry does not change
        /// after construction; the permissions object is stored as passed.
        /// </summary>
        public GroupPermissionEntry(Type type, NavigationGroup.Types groupType, int groupId, ICrudPermissions permissions)
        {
            Type = type;
            GroupType = groupType;
            GroupID = groupId;
            Permissions = permissions;
        }

        public Type Type
        {
            get { return m_type; }
            private set { m_type = value; }
        }

        public int GroupID
        {
            get { return m_groupID; }
            private set { m_groupID = value; }
        }

        public NavigationGroup.Types GroupType
        {
            get { return m_groupType; }
            private set { m_groupType = value; }
        }

        public ICrudPermissions Permissions
        {
            get { return m_permissions; }
            private set { m_permissions = value; }
        }
    }
    #endregion
}
