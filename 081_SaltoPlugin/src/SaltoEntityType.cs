/*
 * Enumerates entity kinds, such as users, doors and timezone tables, and three request actions:
 * insert-or-update, delete, update.
 */
namespace SaltoPlugin
{
    public enum SaltoEntityType
    {
        User,
        Zone,
        Door,
        Group,
        TimezoneTable,
        TimedPeriodTable
    }

    public enum SaltoSHIPRequestType
    {
        InsertOrUpdate,
        Delete,
        Update
    }
}
