/*
 * Helpers for the session bound to the current task context and for releasing remote proxies.
 * GetCurrentHostSession throws NoRPCSessionException when no session is current, while
 * HasCurrentSession checks without throwing.
 */
using IXLAVO.RPC.Server;
using IXLAVO.RPC.DynamicProxy;
using Support;

namespace IXLAVO.RPC {
    public static partial class Util {
        public static IHostSession GetCurrentHostSession() {
            var session = TaskSessionContext.GetCurrentSession();
            if(session == null) {
                throw new NoRPCSessionException();
            }
            return session;
        }
        public static bool HasCurrentSession() {
            return TaskSessionContext.GetCurrentSession() != null;
        }
        public static void ReleaseRemoteObject(object o) {
            // Objects that are not BaseProxyType are ignored. A NoRPCConnectionException raised
            // during release is swallowed.
            try {
                if(o is BaseProxyType) {
                    (o as BaseProxyType)?.Release();
                }
            }
            catch(NoRPCConnectionException) {}
        }
    }
}
