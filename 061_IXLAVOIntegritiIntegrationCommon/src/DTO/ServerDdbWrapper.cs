/*
 * Forwards save, delete and get-by-id calls straight to the wrapped session. CreateQuery returns
 * an in-memory list of the endpoints that belong to the wrapped integrated system. The session and
 * system are fixed at construction and shared by every call.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;

namespace IXLAVO.Integriti.Integration.Common.DTO
{
	/// <summary>
	/// A database wrapper to enable type provider implementor to return entities.
	/// Some commonly used methods have been mapped.
	/// </summary>
	public class ServerDdbWrapper : IAccessDataBase
	{
		private ISession m_session;
		private IntegratedSystem m_integratedSystem;

		public ServerDdbWrapper(ISession session, IntegratedSystem integratedSystem)
		{
			m_session = session;
			m_integratedSystem = integratedSystem;
		}

		public object CreateQuery()
		{
			// Standalone devices are excluded and the results are materialized at once. If the
			// session returns no query, the result is an empty list, so callers always receive a
			// non-null List.
			var data = m_session.CreateLinqQuery<IntegratedDeviceEndpoint>()?.Where(x => x.Parent == m_integratedSystem && !x.IsStandaloneDevice).ToList();
			if (data == null)
			{
				data = new List<IntegratedDeviceEndpoint>();
			}

			return data;
		}

		public void Delete(object entity)
		{
			m_session.Delete(entity);
		}

		public T GetObject<T>(object Id)
		{
			return m_session.GetObject<T>(Id);
		}

		public void Save(object entity)
		{
			m_session.Save(entity);
		}
	}
}
