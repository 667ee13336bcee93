/*
 * Data shapes for events: Axis2NEvent holds one event's id, time fields, type and string
 * parameters, and Axis2NPulledEvents wraps a list of them as a reply's Result. Through its
 * attribute, Newtonsoft.Json reads the JSON key "event" into EventType. The other properties carry
 * no attribute, so Json.NET matches them by their own names.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Axis2NPlugin
{
    public class Axis2NEvent
    {
        private uint _id;
        /// <summary>
        /// TzShift is signed, unlike the other numeric fields, so it can hold a negative value.
        /// </summary>
        private int _tzShift;
        private uint _utcTime;
        private uint _upTime;
        private string _eventType;
        /// <summary>
        /// Values are held only as strings, so callers must convert any numbers or flags
        /// themselves.
        /// </summary>
        private Dictionary<string, string> _params;

        public uint Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int TzShift
        {
            get { return _tzShift; }
            set { _tzShift = value; }
        }
        public uint UtcTime
        {
            get { return _utcTime; }
            set { _utcTime = value; }
        }
        public uint UpTime
        {
            get { return _upTime; }
            set { _upTime = value; }
        }
        [JsonProperty("event")]
        public string EventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }
        public Dictionary<string, string> Params
        {
            get { return _params; }
            set { _params = value; }
        }
    }

    

    public class Axis2NPulledEvents : Axis2NHTTPReply
    {
        private EventsPulled _result;

        public EventsPulled Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public class EventsPulled
        {
            /// <summary>
            /// Null unless filled, so an absent list is not the same as an empty one.
            /// </summary>
            private List<Axis2NEvent> _events;

            public List<Axis2NEvent> Events
            {
                get { return _events; }
                set { _events = value; }
            }
        }
    }
}
