/*
 * Lists the ways the time window of a log review can be chosen.
 */
namespace ZenlaLor
{
    public enum ReviewTimePeriod
    {
        RecentHistory,
        DateRange,
        InvestigateEvent,
        Live,
        ShowAll
    }
}
