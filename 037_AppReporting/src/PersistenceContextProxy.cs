/*
 * Server-side RPC endpoint that loads entity data on demand for remote callers, opening a fresh
 * database session for each request and disposing it once the result is obtained.
 */
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using System;
using IXLAVO.ORM;
using IXLAVO.RPC;

namespace App.Reporting
{
    public sealed class PersistenceContextProxy : IRemotePersistenceContextProxy, IRPCInterface
    {
        public object LoadReference(Type entityType, string propertyName, object parentId)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession()) 
            {
                // Delegates to this session's persistence context to load the named property of
                // the parent entity.
                return ORMUtilities.GetPersistenceContext(session).LoadReference(entityType, propertyName, parentId);
            }
        }

        public object LoadStub(Type entityType, object stubId)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession()) 
            {
                return session.GetObject(entityType, stubId);
            }
        }
    }
}
