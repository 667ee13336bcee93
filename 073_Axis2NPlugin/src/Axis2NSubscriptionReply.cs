/*
 * Reply type whose Result carries a subscription Id kept as a string, so it is passed on as text
 * rather than parsed.
 */
namespace Axis2NPlugin
{
    public class Axis2NSubscriptionReply : Axis2NHTTPReply
    {
        private SubscriptionId _result;

        public SubscriptionId Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public class SubscriptionId
        {
            private string _id;

            public string Id
            {
                get { return _id; }
                set { _id = value; }
            }
        }
    }
}
