using System;
using System.Collections.Generic;
using System.Linq;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace Singletons
{
    /// <summary>
    /// An operator type's rights per entity type, over all its sites: a right holds for a type
    /// when some site grants it.
    /// </summary>
    public class PermissionsSummary
    {
        private readonly Dictionary<Type, Rights> _rights = new Dictionary<Type, Rights>();

        public PermissionsSummary(OperatorType operatorType)
        {
            foreach (ACLEntityType entry in operatorType.SiteACL.SelectMany(site => site.ValidTypePermissions))
            {
                if (!_rights.TryGetValue(entry.Type, out Rights rights))
                    _rights[entry.Type] = rights = new Rights();
                rights.View |= entry.View == PermissionType.Grant;
                rights.Edit |= entry.Edit == PermissionType.Grant;
                rights.Create |= entry.Create == PermissionType.Grant;
                rights.Delete |= entry.Delete == PermissionType.Grant;
            }
        }

        /// <summary>The rights on entities of type t; none for a type no site names.</summary>
        public ICrudPermissions ForType(Type t)
        {
            return _rights.TryGetValue(t, out Rights rights) ? rights : new Rights();
        }

        private class Rights : ICrudPermissions
        {
            public bool View { get; set; }
            public bool Edit { get; set; }
            public bool Create { get; set; }
            public bool Delete { get; set; }
        }
    }
}
