/*
 * Matches outgoing RPC requests with their replies. Call and CallNoResult register a waiter under
 * the request ID in the shared pending map, send the request, block until a reply, cancellation or
 * timeout arrives, and remove the ID in a finally block. TryComplete receives incoming
 * NetMethodReturn messages and hands each one to the waiter registered under its RequestId.
 * CancelAll wakes every waiter so that it fails. Each waiter synchronises on its own monitor, and
 * ResultWaiter also pulls a typed result out of a NetDefaultReply.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using IXLAVO.RPC.Protocol;
using Microsoft.Win32.SafeHandles;

namespace App.Networking {
    internal class RpcCaller {
        protected IMessageSender sender;
        protected System.Collections.Generic.Dictionary<System.Guid, IReplyTarget> pending = new System.Collections.Generic.Dictionary<System.Guid, IReplyTarget>();

        public RpcCaller(IMessageSender sender) {
            this.sender = sender;
        }

        /// <summary>
        /// The default timeout of 500000 ms is 500 seconds.
        /// </summary>
        public TResult Call<TResult>(NetObject request,
            int timeoutMs = 500000) {
            try {
                using (var waiter = new ResultWaiter<TResult>(sender, timeoutMs)) {
                    // The waiter is registered before WaitForResult sends the request, so a fast
                    // reply can already find it. Add throws if the ID is already pending.
                    lock (pending) { pending.Add(request.ID, waiter); }

                    return waiter.WaitForResult(request);
                }
            }
            finally {
                // This runs whether the wait returned, timed out or rethrew a remote exception.
                // Afterwards, TryComplete returns false for any late reply with this ID.
                lock (pending) { var removed = pending.Remove(request.ID); }
            }
        }

        public void CallNoResult(NetObject request, int timeoutMs = 500000) {
            try {
                using (var waiter = new SyncReplyWaiter(sender, timeoutMs)) {
                    lock (pending) { pending.Add(request.ID, waiter); }

                    waiter.WaitForReply(request);
                }
            }
            finally {
                lock (pending) { pending.Remove(request.ID); }
            }
        }

        public bool TryComplete(NetMethodReturn reply) {
            var requestId = reply.RequestId;

            IReplyTarget target;
            lock (pending) {
                if (!pending.TryGetValue(requestId, out target))
                    return false;
            }

            // SetReply runs outside the pending lock and takes only the waiter's own lock.
            target.SetReply(reply);

            return true;
        }

        public void CancelAll() {
            // Entries are not removed here. Each woken waiter sees the cancelled flag and throws
            // TimeoutException, and its caller's finally block then unregisters it.
            lock (pending) { foreach (var target in pending.Values) target.Cancel(); }
        }

        public interface IReplyTarget {
            void SetReply(NetMethodReturn reply);

            void Cancel();
        }

        public abstract class ReplyWaiter : IReplyTarget, IDisposable {
            [DllImport("kernel32", EntryPoint = "WaitForSingleObject", SetLastError = true, ExactSpelling = true)]
            private static extern int WaitForSingleObject(SafeWaitHandle handle,
                int milliseconds);

            #region Constructors

            public ReplyWaiter(IMessageSender sender,
                int timeoutMs = 500000) {
                this.sender = sender;
                this.timeoutMs = timeoutMs;
            }

            #endregion

            protected AutoResetEvent signal = new AutoResetEvent(false);

            protected object waitLock = new object();

            #region Local

            internal const int DefaultTimeout = 500000;

            protected bool isCancelled;
            protected IMessageSender sender;
            protected NetMethodReturn reply;
            protected int timeoutMs;

            #endregion

            #region Methods

            public virtual void SetReply(NetMethodReturn reply) {
                lock (waitLock) {
                    this.reply = reply;

                    // Pulse wakes the one thread blocked in WaitForReply on this waiter.
                    System.Threading.Monitor.Pulse(waitLock);
                }
            }

            public virtual void Cancel() {
                lock (waitLock) {
                    isCancelled = true;

                    System.Threading.Monitor.PulseAll(waitLock);
                }
            }

            private static ulong waitCount;

            public void WaitForReply(NetObject request) {
                lock (waitLock) {
                    // The counter is shared by all waiters. If it was 249 before the increment,
                    // the check matches and the log shows 250. The same happens at every 250th
                    // wait.
                    if (waitCount++ % 250UL == 249UL)
                        IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.SEVERE,
                            StringTable.GetString(7908), waitCount,
                            request?.ToString());

                    // Sending while holding waitLock means SetReply on another thread cannot run
                    // until Monitor.Wait releases the lock. As a result, a reply cannot slip in
                    // unseen between sending and waiting.
                    sender.Send(request);

                    var signalled = System.Threading.Monitor.Wait(waitLock, timeoutMs);
                    // A wait that timed out still succeeds if a reply was stored. Cancellation
                    // fails the call even when a reply is present.
                    if (isCancelled || (!signalled && reply == null))
                        throw new TimeoutException(StringTable.GetString(7997));
                    // A NetExceptionThrow reply rethrows the remote side's exception on the
                    // calling thread.
                    if (reply is NetExceptionThrow exceptionThrow) throw exceptionThrow.Exception;
                }
            }

            public void Dispose() {
                signal.Dispose();
            }
        }

        public class SyncReplyWaiter : ReplyWaiter {
            public SyncReplyWaiter(IMessageSender sender) : base(
                sender) { }

            public SyncReplyWaiter(IMessageSender sender,
                int timeoutMs) : base(sender, timeoutMs) { }
        }

        public class ResultWaiter<TResult> : ReplyWaiter {
            protected TResult result;

            public ResultWaiter(IMessageSender sender) : base(
                sender) { }

            public ResultWaiter(IMessageSender sender,
                int timeoutMs) : base(sender, timeoutMs) { }

            public TResult WaitForResult(NetObject request) {
                WaitForReply(request);

                return result;
            }

            public override void SetReply(NetMethodReturn reply) {
                // Only a NetDefaultReply sets result. For any other reply, result keeps
                // default(TResult), and the cast throws if the value is not a TResult.
                if (reply is NetDefaultReply defaultReply)
                    result = (TResult)defaultReply.Result;

                base.SetReply(reply);
            }
        }

        #endregion
    }
}
