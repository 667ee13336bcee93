/*
 * Implements IPersistenceContext without holding a session: each call obtains a fresh session from
 * the provider, forwards to that session's persistence context, and disposes the session before
 * returning, so no state survives between calls.
 */
using System;
using IXLAVO.ORM.Entity;

namespace IXLAVO.ORM.Session
{
	public class StatelessPersistenceContextProxy : IPersistenceContext
	{
		private readonly ISessionProvider m_provider;
		public StatelessPersistenceContextProxy(ISessionProvider sessionProvider)
		{
			m_provider = sessionProvider;
		}

		public object LoadReference(Type entityType, string propertyName, object parentId)
		{
			using (var session = m_provider.GetSession())
			{
				return ORMUtilities.GetPersistenceContext(session).LoadReference(entityType, propertyName, parentId);
			}
		}

		public void LoadStub(object stub)
		{
			using (var session = m_provider.GetSession())
			{
				ORMUtilities.GetPersistenceContext(session).LoadStub(stub);
			}
		}
	}
}
