/*
 * Lists the units in which a recent-history review span can be measured.
 */
namespace ZenlaLor
{
    public enum RecentReviewUnits
    {
        Minutes,
        Hours,
        Days,
        Weeks
    }
}
