/*
 * Runs a delegate on a thread-pool thread without waiting for it. FireAndForget wraps the delegate
 * and its arguments in a DelegateCall, and the shared DoWork callback unpacks and invokes it.
 */
using System;

namespace IXLAVO.Util;

public class AsyncInvoke
{
    private static System.Threading.WaitCallback ASYNCACTIONWORKER = new System.Threading.WaitCallback(DoWork);

    private class DelegateCall
    {
        internal readonly System.Delegate Target;
        internal readonly object[] Arguments;

        internal DelegateCall(System.Delegate d, object[] args)
        {
            this.Target = d;
            this.Arguments = args;
        }
    }

    public static void FireAndForget(Delegate d, params object[] args)
    {
        System.Threading.ThreadPool.QueueUserWorkItem(ASYNCACTIONWORKER, new DelegateCall(d, args));
    }

    private static void DoWork(object cb)
    {
        var wcd = (DelegateCall)cb;
        try
        {
            // The result is discarded and exceptions never reach FireAndForget's caller. Only the
            // message is logged, and when the delegate throws, DynamicInvoke wraps the exception,
            // so the wrapper's message is logged.
            var res = wcd.Target.DynamicInvoke(wcd.Arguments);
        }
        catch (Exception e)
        {
            Logging.Log.Write(Logging.LogLevel.Error, e.Message);
        }
        return;
    }
}
