using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Singletons
{
    /// <summary>Object create and delete permission calls of the application server's services.</summary>
    public partial class AclFilterBuilder
    {
        /// <summary>Refuses the creation of an object of this type at the site unless the operator holds that right there.</summary>
        public void CreateObject(ISession session, Type type, object source, int siteId)
        {
            if (!HasEntityPermission(siteId, type, source))
                throw new WebException(Builder.Err(ResourceStrings.FromMilliseconds(28060), ControllerIdAllocator.GetEntityDisplayName(type, true)));
        }

        /// <summary>Deletes the permission entries that name this object: the site entries of a navigation group, else its entity entries.</summary>
        public void DeleteObjectPermissions(ISession session, Type type, object id)
        {
            IEnumerable<DBObject> entries = typeof(NavigationGroup).IsAssignableFrom(type)
                ? session.CreateQuery<ACLSite>().Where(Filter.Equal(nameof(ACLSite.Group), id)).List().Cast<DBObject>()
                : session.CreateQuery<ACLEntity>().Where(Filter.Equal(nameof(ACLEntity.Entity), id)).List().Cast<DBObject>();
            foreach (DBObject entry in entries)
                session.Delete(entry);
        }
    }
}
