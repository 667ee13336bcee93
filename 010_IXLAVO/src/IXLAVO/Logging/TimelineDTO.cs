/*
 * The serialized shape of a timeline: a plot id, a description, Start and Duration as long values,
 * a list of named states and string tags. Each nested State pairs a name with a long time and is
 * written under the short keys "N" and "T" to keep the JSON compact. Start and Duration are not
 * nullable, so they always have a value and default to 0. The reference members stay null until
 * assigned. Both classes have empty public constructors so a JSON serializer can build them when
 * reading.
 */
#nullable enable
using System.Collections.Generic;

using Newtonsoft.Json;

namespace IXLAVO.Logging
{
    public class TimelineDTO
    {
        public class State
        {
            private string _name;
            private long _time;

            public State()
            {
            }

            /// <summary>
            /// Written under "N" rather than Name, so readers of the JSON must use that key.
            /// </summary>
            [JsonProperty("N")]
            public string Name
            {
                get
                {
                    return _name;
                }
                set
                {
                    _name = value;
                }
            }

            /// <summary>
            /// Written under "T", the same short key that DataPointDTO uses for its timestamp.
            /// </summary>
            [JsonProperty("T")]
            public long Time
            {
                get
                {
                    return _time;
                }
                set
                {
                    _time = value;
                }
            }
        }

        private string? _plotId;
        private string? _description;
        private long _start;
        private long _duration;
        /// <summary>
        /// A list keeps the states in the order they were added, and that order is serialized as
        /// is. The constructor leaves it null rather than empty.
        /// </summary>
        private List<State>? _states;
        private Dictionary<string, string?>? _tags;

        public TimelineDTO()
        {
        }

        public string? PlotId
        {
            get
            {
                return _plotId;
            }
            set
            {
                _plotId = value;
            }
        }

        public string? Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public long Start
        {
            get
            {
                return _start;
            }
            set
            {
                _start = value;
            }
        }

        public long Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                _duration = value;
            }
        }

        public List<State>? States
        {
            get
            {
                return _states;
            }
            set
            {
                _states = value;
            }
        }

        public Dictionary<string, string?>? Tags
        {
            get
            {
                return _tags;
            }
            set
            {
                _tags = value;
            }
        }
    }
}
