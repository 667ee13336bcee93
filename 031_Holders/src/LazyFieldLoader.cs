using System.Collections.Generic;
using System.Runtime.CompilerServices;
using IXLAVO.ORM;

namespace Holders
{
    /// <summary>
    /// The record fields a session loads up front instead of on first read ("STRUCT.field" paths,
    /// as ControllerConfigWriter names them). One loader per session.
    /// </summary>
    internal sealed class LazyFieldLoader
    {
        private static readonly ConditionalWeakTable<ISession, LazyFieldLoader> loaders = new ConditionalWeakTable<ISession, LazyFieldLoader>();

        private readonly HashSet<string> loadedFields = new HashSet<string>();

        public static LazyFieldLoader For(ISession session)
        {
            return loaders.GetValue(session, s => new LazyFieldLoader());
        }

        public void Load(ISession session, string fieldPath)
        {
            lock (loadedFields)
            {
                loadedFields.Add(fieldPath);
            }
        }
    }
}
