/*
 * Holds the reply that Axis2NHTTPManager.SendEventLoggingCapabilityRequest returns for the
 * event_caps request. It adds a Result to the base Axis2NHTTPReply, and that Result's Events list
 * holds event names as strings. Neither constructor sets anything, so Result and Events stay null
 * until they are filled in.
 */
using System.Collections.Generic;

namespace Axis2NPlugin
{
    public class Axis2NEventCapabilities : Axis2NHTTPReply
    {
        private EventCapabilities result;

        public Axis2NEventCapabilities()
        {
        }

        public EventCapabilities Result
        {
            get
            {
                return result;
            }

            set
            {
                result = value;
            }
        }

        #region Nested type: EventCapabilities

        public class EventCapabilities
        {
            private List<string> events;

            public EventCapabilities()
            {
            }

            public List<string> Events
            {
                get
                {
                    return events;
                }

                set
                {
                    events = value;
                }
            }
        }
        #endregion
    }
}
