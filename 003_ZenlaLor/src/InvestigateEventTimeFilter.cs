using System;

namespace ZenlaLor;

class InvestigateEventTimeFilter
{
    public DateTime EventDate { get; set; }
    public DateTime DateFrom { get; set; }
    public DateTime DateTo { get; set; }

    /// <summary>
    /// Both bounds start at DateTime.MinValue, so GetTimeSpan returns zero until they are set.
    /// </summary>
    public InvestigateEventTimeFilter(DateTime eventDate)
    {
        EventDate = eventDate;
        DateFrom = DateTime.MinValue;
        DateTo = DateTime.MinValue;
    }

    public InvestigateEventTimeFilter(DateTime eventDate, DateTime dateFrom, DateTime dateTo)
    {
        EventDate = eventDate;
        DateFrom = dateFrom;
        DateTo = dateTo;
    }

    /// <summary>
    /// The bounds keep default(DateTime), which equals MinValue, so the span is zero.
    /// </summary>
    public InvestigateEventTimeFilter()
    {
        EventDate = DateTime.Now;
    }

    /// <summary>
    /// The span is negative when DateTo is earlier than DateFrom: from 10:00 to 09:30 gives minus
    /// 30 minutes.
    /// </summary>
    public TimeSpan GetTimeSpan()
    {
        return DateTo - DateFrom;
    }

    public override string ToString()
    {
        return "Investigate " + Helpers.FormatTimeSpan(GetTimeSpan());
    }
}
