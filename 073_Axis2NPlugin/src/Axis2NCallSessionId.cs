/*
 * Reply type whose Result wraps a single integer Session value; it extends Axis2NHTTPReply, so any
 * members that base declares come along with it.
 */
namespace Axis2NPlugin
{
    public class Axis2NCallSessionId : Axis2NHTTPReply
    {
        private SessionIdentifier _result;

        public SessionIdentifier Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public class SessionIdentifier
        {
            private int _session;

            public int Session
            {
                get { return _session; }
                set { _session = value; }
            }
        }
    }
}
