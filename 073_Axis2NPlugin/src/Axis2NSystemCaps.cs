/*
 * Reply type whose Result maps each option name to a list of string values, so one key can carry
 * several values; keys and values stay untyped text.
 */
using System.Collections.Generic;

namespace Axis2NPlugin
{
    public class Axis2NSystemCaps : Axis2NHTTPReply
    {
        private SystemCapsResults _result;

        public SystemCapsResults Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public class SystemCapsResults
        {
            private Dictionary<string, List<string>> _options;

            public Dictionary<string, List<string>> Options
            {
                get { return _options; }
                set { _options = value; }
            }

        }
    }
}
