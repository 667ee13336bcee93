/*
 * Event data holding a single session key Guid that any holder can read or replace.
 */
using System;

namespace Singletons
{
    public class SessionKeyEventArgs : EventArgs
    {
        private Guid sessionKey;

        public Guid SessionKey
        {
            get { return sessionKey; }
            set { sessionKey = value; }
        }
    }
}
