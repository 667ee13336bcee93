/*
 * Reply type listing SIP accounts: Result holds a list of SipAccount entries, each with an account
 * string, a SIP number, a registration flag and an unsigned register time. The types only store
 * values. Nothing ties RegisterTime to Registered, so the two fields are never checked against
 * each other.
 */
using System.Collections.Generic;

namespace Axis2NPlugin
{
    public class Axis2NPhoneStatus : Axis2NHTTPReply
    {
        private SipAccounts _result;

        public SipAccounts Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public class SipAccounts
        {
            private List<SipAccount> _accounts;

            public List<SipAccount> Accounts
            {
                get { return _accounts; }
                set { _accounts = value; }
            }

            public class SipAccount
            {
                private string _account;
                private string _sipNumber;
                /// <summary>
                /// Defaults to false, so a new entry reads as unregistered until a value is set.
                /// </summary>
                private bool _registered;
                /// <summary>
                /// Unsigned and zero by default; this type does not fix its unit.
                /// </summary>
                private uint _registerTime;

                public string Account
                {
                    get { return _account; }
                    set { _account = value; }
                }
                public string SipNumber
                {
                    get { return _sipNumber; }
                    set { _sipNumber = value; }
                }
                public bool Registered
                {
                    get { return _registered; }
                    set { _registered = value; }
                }
                public uint RegisterTime
                {
                    get { return _registerTime; }
                    set { _registerTime = value; }
                }
            }
        }
    }
}
