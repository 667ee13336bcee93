/*
 * Models event logs grouped by channel: a collection holds per-channel logs, and each entry keeps
 * the raw text from the JSON keys Date and Type. Typed views parse that text on every read and are
 * marked JsonIgnore so they are never written out, so bad text never breaks deserialization but
 * shows up as fallback values.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace HanwhaTechwinPlugin
{
    public class EventCollection
    {
        private List<ChannelEventLog> _channelEventLog = new List<ChannelEventLog>();

        public EventCollection() { }

        public List<ChannelEventLog> ChannelEventLog
        {
            get { return _channelEventLog; }
            set { _channelEventLog = value; }
        }
    }

    public class ChannelEventLog
    {
        private int _channel;
        private List<EventLog> _eventLog = new List<EventLog>();

        public ChannelEventLog() { }

        public int Channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        public List<EventLog> EventLog
        {
            get { return _eventLog; }
            set { _eventLog = value; }
        }
    }

    public class EventLog
    {
        private string _dateString;
        private string _eventTypeString;
        private string _description;

        public EventLog() { }

        [JsonProperty(PropertyName = "Date")]
        public string DateString
        {
            get { return _dateString; }
            set { _dateString = value; }
        }

        /// <summary>
        /// Parsed with the current culture on each access; null or unparsable text gives
        /// DateTime.MinValue, which callers can test for.
        /// </summary>
        [JsonIgnore]
        public DateTime Date => DateTime.TryParse(DateString, out DateTime result) ? result : DateTime.MinValue;

        [JsonProperty(PropertyName = "Type")]
        public string EventTypeString
        {
            get { return _eventTypeString; }
            set { _eventTypeString = value; }
        }

        /// <summary>
        /// Enum.TryParse here is case-sensitive, so text that differs from a member name only in
        /// case, like null, yields EventType.Unknown.
        /// </summary>
        [JsonIgnore]
        public EventType EventType => Enum.TryParse(EventTypeString, out EventType result) ? result : EventType.Unknown;

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
    }
}
