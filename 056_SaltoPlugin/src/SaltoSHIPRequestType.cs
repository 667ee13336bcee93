/*
 * Defines a delete style choice and three request kinds: insert-or-update, delete and update.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace SaltoPlugin
{
    public enum SaltoDeleteStyle
    {
        Delete,
        DefaultUpsert
    }

    public enum SaltoSHIPRequestType
    {
        InsertOrUpdate,
        Delete,
        Update
    }
}
