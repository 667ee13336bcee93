/*
 * Reply type whose Result holds a list of Axis2NCallSession entries, one per call session in the
 * reply.
 */
using System.Collections.Generic;

namespace Axis2NPlugin
{
    public class Axis2NCallStatus : Axis2NHTTPReply
    {
        private CallSessions _result;

        public CallSessions Result
        {
            get { return _result; }
            set { _result = value; }
        }
        public class CallSessions
        {
            /// <summary>
            /// Starts as null until something assigns it, so check before looping over it.
            /// </summary>
            private List<Axis2NCallSession> _sessions;

            public List<Axis2NCallSession> Sessions
            {
                get { return _sessions; }
                set { _sessions = value; }
            }
        }
    }
}
