using System;
using System.Collections.Generic;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;

namespace App.Reporting
{
    /// <summary>Marks a class the RPC host serves as an interface (read by nothing on this side).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class RPCServerInterfaceAttribute : Attribute
    {
    }

    sealed public partial class DataServiceProvider
    {
        // Change notices reach clients through their change contexts (CreateDBObjectChangeContext).
        public event EventHandler DataChanged;
        public event EventHandler DataDeleted;
        public event EventHandler DataReloaded;

        public string GetObjectName(Type entityType, object id)
        {
            using (ISession session = ServerApplication.Current.OpenOperatorSession())
            {
                return ((IDBObjectGetter)session).GetObjectName(entityType, id);
            }
        }

        // Every call here reads through a new session, so the server holds no object to expire.
        public void ExpireObject(List<TypedIdentifier> typedIdentifiers)
        {
        }

        public void ExpireObject(Type entityType, object id)
        {
        }

        public IDBObjectChangedContext CreateDBObjectChangeContext()
        {
            return new ObjectChangeMonitor();
        }
    }
}
