/*
 * Wraps one session from Api so callers can load, query, save and delete objects without passing
 * the session themselves. The constructor opens the session, and every later call hands that same
 * session back to Api. Filtered queries deserialize an XML filter expression and run it on the
 * session as ISession. Saving a user imports its credentials first, and disposing ends the
 * session.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;
using Singletons;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.ServerCommon
{
    internal class ApiSession : IApiSession
    {
        Api api;
        object m_session;
        public ApiSession(Api api)
        {
            this.api = api;
            m_session = api.GetSession();
        }

        public void Delete(object obj)
        {
            api.Remove(obj, m_session);
        }

        public T GetObject<T>(object id)
        {
            return api.GetObject<T>(id, m_session);
        }

        public IOrderedQueryable<T> Query<T>()
        {
            return api.Query<T>(m_session);
        }

        public void Save(object obj)
        {
            api.Save(obj, m_session);
        }

        public List<T> FilteredQuery<T>(string xmlFilter)
        {
            var filter = SerializeHelper.DeserializeItem<ORM.Criteria.FilterExpression>(xmlFilter);
            // The stored session is used as an ISession here, and the whole filtered result is
            // loaded into a list rather than returned as a query.
            return (m_session as ISession).CreateQuery<T>().Where(filter).List();
        }

        public IList FilteredQuery(Type type, string xmlFilter)
        {
            var filter = SerializeHelper.DeserializeItem<ORM.Criteria.FilterExpression>(xmlFilter);
            // Non-generic variant for a type known only at run time, returning an untyped list.
            return (m_session as ISession).CreateQuery(type, filter, null).List();
        }

        public void SaveUser(object obj)
        {
            SaveUser(obj, CredentialClashBehaviour.TakeExistingCredential);
        }
        /// <summary>
        /// Credentials are imported before the user is saved. By default a clashing credential is
        /// taken over by the user being saved (IApiSession.SaveUser).
        /// </summary>
        public void SaveUser(object obj, CredentialClashBehaviour clashBehaviour = CredentialClashBehaviour.TakeExistingCredential)
        {
            // The cast uses as, so a non-User object becomes null, and that null is what the
            // credential import and the save receive.
            User user = obj as User;
            CredentialImporterBase.ImportUserCredentials(m_session as ISession, user, clashBehaviour);
            api.Save(user, m_session);
        }

        #region IDisposable Support
        private bool disposedValue = false; // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing, so EndSession runs at most once;
            // Dispose(false) only sets the flag.
            if (!disposedValue)
            {
                if (disposing)
                {
                    api.EndSession(m_session);
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
