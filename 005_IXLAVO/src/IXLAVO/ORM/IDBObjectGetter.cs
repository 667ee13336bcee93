/*
 * Looks up an object, or its name, by type and id.
 */
using System;

namespace IXLAVO.ORM
{
    public interface IDBObjectGetter
    {
        object GetObject(Type type, object id);

        string GetObjectName(Type type, object id);
    }
}
