using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;

namespace Singletons
{
    public partial class ImportRecordProcessor
    {
        /// <summary>A new object of the type with the given key (LookupObject's record to import into).</summary>
        private static DBObject FromId(Type type, long id)
        {
            DBObject result = ORMTypeInfo.Get(type).CreateInstance();
            result.SetIdentity(id);
            return result;
        }
    }
}
