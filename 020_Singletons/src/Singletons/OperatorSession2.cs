using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>
    /// Session of an operator, identified by a cookie.
    /// Each session keeps its own cache entries.
    /// </summary>
    public class OperatorSession2
    {
        /// <summary>Operator associated with this session</summary>
        public Operator CurrentOperator;

        /// <summary>Time at which the session expires</summary>
        private DateTime _SessionExpiry = DateTime.MinValue;

        /// <summary>Backing field for State</summary>
        private SessionState _State;

        /// <summary>Number of times this session has been refreshed</summary>
        public int RefCount;

        public enum SessionState
        {
            New = 0,
            Pending = 1,
            Active = 2,
        }

        /// <summary>
        /// Check if session is still valid (active and not expired)
        /// </summary>
        public bool IsActive
        {
            get
            {
                if (State == SessionState.Active)
                {
                    // With expiry at DateTime.MinValue, the default, an Active session still reads
                    // as inactive until it is registered.
                    return DateTime.Now < _SessionExpiry;
                }

                return false;
            }
        }

        /// <summary>
        /// Unique identifier for this session.
        /// Sent back to the client as the value of the session cookie.
        /// </summary>
        public Guid SessionId = Guid.NewGuid();

        /// <summary>
        /// Cache entries kept for this session.
        /// Thread-safe using ConcurrentDictionary.
        /// </summary>
        public ConcurrentDictionary<string, CacheEntry> Entries = new ConcurrentDictionary<string, CacheEntry>();

        /// <summary>
        /// Initializes a new instance of the OperatorSession2 class
        /// </summary>
        public OperatorSession2()
        {
        }

        /// <summary>
        /// Static dictionary tracking all current sessions.
        /// Key = session ID, Value = OperatorSession2 instance
        /// Thread-safe using ConcurrentDictionary.
        /// </summary>
        private static ConcurrentDictionary<Guid, OperatorSession2> Clients = new ConcurrentDictionary<Guid, OperatorSession2>();

        /// <summary>
        /// Name of the session cookie
        /// </summary>
        public static readonly string CookieName = ResourceStrings.FromMilliseconds(244420);

        public SessionState State
        {
            get
            {
                return _State;
            }
            set
            {
                _State = value;
            }
        }

        /// <summary>
        /// Shortened session ID, safe to write to logs.
        /// </summary>
        private string ShortId
        {
            get
            {
                // The first 8 characters of the "D" format, e.g. "3f2504e0" from
                // "3f2504e0-4f89-11d3-9a0c-0305e82c3301".
                return SessionId.ToString().Substring(0, 8);
            }
        }

        /// <summary>
        /// Removes all expired sessions from the Clients dictionary.
        /// Called before adding or refreshing a session so stale sessions don't accumulate.
        /// </summary>
        static void RemoveExpiredClients()
        {
            OperatorSession2 test;
            // Remove all sessions that are no longer valid (expired sessions)
            foreach (var client in Clients.Values.Where(c => !c.IsActive).ToList())
            {
                // TryRemove can fail when another thread removed the same session first; only the
                // thread that removed it logs.
                if (Clients.TryRemove(client.SessionId, out test))
                {
                    Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(244095), new object[] { test.ShortId, test.RefCount });
                }
            }
        }

        /// <summary>
        /// Expires the given session and removes all expired sessions.
        /// </summary>
        internal static void Expire(OperatorSession2 session)
        {
            if (session != null)
            {
                // Setting expiry to MinValue makes IsActive false, so the sweep below removes this
                // session.
                session._SessionExpiry = DateTime.MinValue;
            }
            RemoveExpiredClients();
        }

        /// <summary>
        /// Returns the session with the given ID, or a new unregistered session if there is none.
        /// </summary>
        internal static OperatorSession2 GetOrCreate(string sessionId)
        {
            // A request without a cookie gets a fresh session that is not registered in Clients.
            if (string.IsNullOrEmpty(sessionId))
            {
                OperatorSession2 created = new OperatorSession2();
                created.State = SessionState.New;
                return created;
            }

            Guid id;
            OperatorSession2 existing;
            if (Guid.TryParse(sessionId, out id))
            {
                if (Clients.TryGetValue(id, out existing))
                {
                    return existing;
                }
            }

            // An unparsable ID or an unknown ID (for example one already purged) gives a new
            // Pending session with a new random ID, not the ID the client sent.
            OperatorSession2 pending = new OperatorSession2();
            pending.State = SessionState.Pending;
            return pending;
        }

        /// <summary>
        /// Starts the session for the operator and writes the session cookie into the given collection.
        /// </summary>
        internal void StartSession(CookieCollection cookies, Operator op, TimeSpan timeout)
        {
            Activate(op);
            RemoveExpiredClients();
            // The add factory runs only when the ID is not yet registered, so expiry and cookie
            // are set once; a repeat call on a registered session only counts a refresh and never
            // extends the expiry or rewrites the cookie.
            Clients.AddOrUpdate(SessionId,
                id =>
                {
                    _SessionExpiry = DateTime.Now + timeout;
                    SetCookie(cookies);
                    Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(296578), new object[] { ShortId });
                    return this;
                },
                (id, existing) =>
                {
                    // The add and update factories may run more than once under contention, so
                    // this count can exceed the number of refreshes.
                    Interlocked.Increment(ref RefCount);
                    return this;
                });
        }

        /// <summary>
        /// Starts the session for the operator and returns the session cookie header,
        /// or null if the session was already registered.
        /// </summary>
        internal CookieHeaderValue CreateCookieHeader(Operator op, TimeSpan timeout)
        {
            Activate(op);
            RemoveExpiredClients();
            CookieHeaderValue header = null;
            // Header stays null when the update factory runs, so callers must handle null for an
            // already registered session.
            Clients.AddOrUpdate(SessionId,
                id =>
                {
                    _SessionExpiry = DateTime.Now + timeout;
                    CookieHeaderValue created = new CookieHeaderValue(CookieName, SessionId.ToString());
                    // DateTimeOffset from a local DateTime uses the local offset, e.g. 10:00 local
                    // at +10:00 gives 00:00 UTC.
                    created.Expires = new DateTimeOffset(_SessionExpiry);
                    created.HttpOnly = true;
                    header = created;
                    Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(296578), new object[] { ShortId });
                    return this;
                },
                (id, existing) =>
                {
                    Interlocked.Increment(ref RefCount);
                    return this;
                });
            return header;
        }

        private void Activate(Operator op)
        {
            State = SessionState.Active;
            CurrentOperator = op;
        }

        private void Attach(object value, TimeSpan timeout)
        {
            RemoveExpiredClients();
            Clients.AddOrUpdate(SessionId,
                id =>
                {
                    _SessionExpiry = DateTime.Now + timeout;
                    ApplyCookie(value);
                    Log.Write(LogLevel.Debug, ResourceStrings.FromMilliseconds(296578), new object[] { ShortId });
                    return this;
                },
                (id, existing) =>
                {
                    Interlocked.Increment(ref RefCount);
                    return this;
                });
        }

        private void ApplyCookie(object value)
        {
            // Any value that is not a CookieHeaderValue is cast to CookieCollection and throws
            // InvalidCastException if it is neither.
            if (value is CookieHeaderValue)
            {
                CookieHeaderValue header = new CookieHeaderValue(CookieName, SessionId.ToString());
                header.Expires = new DateTimeOffset(_SessionExpiry);
                value = header;
                return;
            }
            SetCookie((CookieCollection)value);
        }

        private void SetCookie(CookieCollection cookies)
        {
            // Reuses a cookie with the same name already in the collection so the response carries
            // a single session cookie.
            Cookie cookie = cookies[CookieName];
            if (cookie == null)
            {
                cookie = new Cookie(CookieName, SessionId.ToString());
                cookies.Add(cookie);
            }
            cookie.Value = SessionId.ToString();
            cookie.Expires = _SessionExpiry;
            // HttpOnly keeps the session ID out of reach of client script.
            cookie.HttpOnly = true;
        }

        public class CacheEntry
        {
            public FilterExpression Filter;
            public Type EntityType;
            public SortExpression Sort;

            public CacheEntry()
            {
            }
        }
    }
}
