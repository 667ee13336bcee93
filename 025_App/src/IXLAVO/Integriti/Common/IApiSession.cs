/*
 * Unit of work for saving, deleting, loading and querying objects, including XML-filtered queries
 * by generic type or by Type.
 */
using IXLAVO.Integriti.Common.ImportExport;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.Common
{
    public interface IApiSession : IDisposable
    {
        void Save(object obj);
        [Obsolete]
        void SaveUser(object obj);
        /// <summary>
        /// A call passing only obj binds to the Obsolete overload above, because C# prefers the
        /// candidate that needs no default argument; pass clashBehaviour explicitly to reach this
        /// one.
        /// </summary>
        void SaveUser(object obj, CredentialClashBehaviour clashBehaviour = CredentialClashBehaviour.TakeExistingCredential);
        void Delete(object obj);
        T GetObject<T>(object id);
        IOrderedQueryable<T> Query<T>();
        List<T> FilteredQuery<T>(string xmlFilter);

        IList FilteredQuery(Type type, string xmlFilter);
    }
}
