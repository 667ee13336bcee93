/*
 * Reply type whose Result holds the system time and uptime as unsigned integers; both are zero
 * until set.
 */
namespace Axis2NPlugin
{
    public class Axis2NSystemStatus : Axis2NHTTPReply
    {
        private SystemStatus _result;

        public SystemStatus Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public class SystemStatus
        {
            private uint _systemTime;
            /// <summary>
            /// Being uint, neither value can be negative, and each tops out at 4294967295.
            /// </summary>
            private uint _upTime;
            public uint SystemTime
            {
                get { return _systemTime; }
                set { _systemTime = value; }
            }
            public uint UpTime
            {
                get { return _upTime; }
                set { _upTime = value; }
            }
        }
    }
}
