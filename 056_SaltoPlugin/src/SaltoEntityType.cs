/*
 * Enumerates seven entity kinds, numbered 0 to 6 in declared order.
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
        TimedPeriodTable,
        MobileUser,
    }
}
