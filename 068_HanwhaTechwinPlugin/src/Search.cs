/*
 * Models recording search results: a calendar search giving one result string per channel, and a
 * timeline search giving per-channel lists of recorded spans with a total count. None of its lists
 * are initialized, so they stay null until assigned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace HanwhaTechwinPlugin
{
    public class CalendarSearch
    {
        public CalendarSearch() { }
        public List<CalendarSearchResult> CalendarSearchResults { get; set; }
    }

    public class CalendarSearchResult
    {
        public CalendarSearchResult() { }
        public int Channel { get; set; }
        public string Result { get; set; }
    }

    public class Timeline
    {
        public Timeline() { }
        public List<TimelineSearchResult> TimeLineSearchResults { get; set; }
    }

    public class TimelineSearchResult
    {
        public TimelineSearchResult() { }
        public int Channel { get; set; }
        public List<TimelineChannelSearchResult> Result { get; set; }
        public int TotalCount { get; set; }
    }

    public class TimelineChannelSearchResult
    {
        public TimelineChannelSearchResult() { }

        public string StartTime { get; set; }
        /// <summary>
        /// Reparsed on each read; null or unparsable text gives DateTimeOffset.MinValue, and text
        /// without an offset is taken at the local offset.
        /// </summary>
        public DateTimeOffset StartTimeDateTime => DateTimeOffset.TryParse(StartTime, out DateTimeOffset result) ? result : DateTimeOffset.MinValue;
        public string EndTime { get; set; }
        public DateTimeOffset EndTimeDateTime => DateTimeOffset.TryParse(EndTime, out DateTimeOffset result) ? result : DateTimeOffset.MinValue;
        public RecordingType Type { get; set; }
    }
}
