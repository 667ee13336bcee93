 /*
  * Blocks a caller until the reply to its request arrives, matching replies to requests by ID.
  * SendRequest and SendVoidRequest register a pending call in a shared dictionary, send the
  * request through the IObjectSender and wait on the call's monitor. TryDeliverReturn hands an
  * incoming reply to the matching call, and AbortAllCalls wakes every waiter as timed out. The
  * woken caller then returns the typed result, throws TimeoutException, or rethrows an exception
  * carried by a NetExceptionThrow reply.
  */
 using System;
using System.Collections.Generic;
using System.Threading;
using IXLAVO.RPC.Client;
using IXLAVO.RPC.Protocol;
using IXLAVO.Logging;

namespace Support
{
	internal sealed class RequestDispatcher
	{
		protected IObjectSender objectSender;
		/// <summary>
		/// Keyed by the request's NetObject.ID and matched against NetMethodReturn.RequestId; every
		/// access locks the dictionary itself.
		/// </summary>
		protected Dictionary<Guid, IPendingCall> pendingCalls = new Dictionary<Guid, IPendingCall>();

		public RequestDispatcher(IObjectSender objectSender)
		{
			this.objectSender = objectSender;
		}

		public T SendRequest<T>(NetObject netObject, int timeoutMs = PendingCallBase.DefaultTimeout)
		{
			try
			{
				using (PendingCall<T> call = new PendingCall<T>(objectSender, timeoutMs))
				{
					lock (pendingCalls)
					{
						// The call is registered before the request is sent, so a reply can always
						// find it; Add throws ArgumentException if the ID is already registered.
						pendingCalls.Add(netObject.ID, call);
					}
					return call.WaitForResult(netObject);
				}
			}
			finally
			{
				lock (pendingCalls)
				{
					// The entry is removed whatever the outcome, so a late reply finds nothing and
					// TryDeliverReturn returns false.
					pendingCalls.Remove(netObject.ID);
				}
			}
		}

		public void SendVoidRequest(NetObject netObject, int timeoutMs = PendingCallBase.DefaultTimeout)
		{
			try
			{
				using (VoidPendingCall call = new VoidPendingCall(objectSender, timeoutMs))
				{
					lock (pendingCalls)
					{
						pendingCalls.Add(netObject.ID, call);
					}
					call.SendAndWait(netObject);
				}
			}
			finally
			{
				lock (pendingCalls)
				{
					pendingCalls.Remove(netObject.ID);
				}
			}
		}

		public bool TryDeliverReturn(NetMethodReturn returnMessage)
		{
			Guid requestId = returnMessage.RequestId;
			IPendingCall call;
			lock (pendingCalls)
			{
				if (!pendingCalls.TryGetValue(requestId, out call))
				{
					return false;
				}
			}
			// The reply is delivered outside the dictionary lock; the call's own syncLock orders
			// it against the waiting thread.
			call.SetReturn(returnMessage);
			return true;
		}

		public void AbortAllCalls()
		{
			lock (pendingCalls)
			{
				// Entries stay registered here: each woken waiter throws TimeoutException and
				// removes its own entry in its finally.
				foreach (IPendingCall call in pendingCalls.Values)
				{
					call.SetTimedOut();
				}
			}
		}

		#region IPendingCall Classes

		public interface IPendingCall
		{
			void SetReturn(NetMethodReturn nmReturn);
			void SetTimedOut();
		}

		public abstract class PendingCallBase : IPendingCall, IDisposable
		{
			/// <summary>
			/// Milliseconds passed to Monitor.Wait: 500000 ms is 500 seconds.
			/// </summary>
			internal const int DefaultTimeout = 500000;

			protected AutoResetEvent responseEvent = new AutoResetEvent(false);
			protected object syncLock = new object();
			protected bool timedOut = false;
			protected IObjectSender objectSender;
			protected NetMethodReturn returnMessage = null;
			protected int timeoutMs;

			public PendingCallBase(IObjectSender objSender, int iTimeout = DefaultTimeout)
			{
				objectSender = objSender;
				timeoutMs = iTimeout;
			}

			#region IPendingCall Members

			public virtual void SetReturn(NetMethodReturn nmReturn)
			{
				lock (syncLock)
				{
					returnMessage = nmReturn;
					Monitor.Pulse(syncLock); // signal the waiting thread
				}
			}

			public virtual void SetTimedOut()
			{
				// we want to pop the sender out of the lock
				lock (syncLock)
				{
					timedOut = true;
					Monitor.PulseAll(syncLock);
				}
			}

			public void SendAndWait(NetObject netObject)
			{
				lock (syncLock)
				{
					// Post-increment on a counter shared by all calls: the old value 249 logs on
					// the 250th request, then the 500th, and so on.
					if ((s_iSyncRequests++ % 250) == 249)
					{
						Log.Write(LogLevel.VERBOSE, "DefaultRequestHandler: Sync Requests = {0}, {1}", s_iSyncRequests, netObject != null ? netObject.ToString() : null);
					}

					// The request is sent while syncLock is held, so a reply that arrives at once
					// blocks in SetReturn until Monitor.Wait releases the lock, and its pulse
					// cannot come before the wait.
					objectSender.SendObject(netObject);
					if (!Monitor.Wait(syncLock, timeoutMs))
					{
						timedOut = true;
					}

					// we got here for one of three reasons: 
					// 1. The reply handler for our method sent us a pulse
					// 2. Our connection died, so all waiting requests got a pulse
					// 3. We timed out waiting.

					// lets process depending on the reason we got pulsed.

					if (timedOut)
					{
						// we timed out or got disconnected, get out
						throw new System.TimeoutException("Time out Waiting for Sync Request.");
					}
					else if (returnMessage is NetExceptionThrow)
					{
						// we got an exception thrown from the server.
						throw ((NetExceptionThrow)returnMessage).Exception;
					}
				}
			}

			private static ulong s_iSyncRequests = 0;

			#endregion

			#region IDisposable Members

			public void Dispose()
			{
				responseEvent.Dispose();
			}

			#endregion IDisposable Members
		}

		public sealed class VoidPendingCall : PendingCallBase
		{
			public VoidPendingCall(IObjectSender objSender) : base(objSender)
			{
			}

			public VoidPendingCall(IObjectSender objSender, int iTimeout) : base(objSender, iTimeout)
			{
			}
		}
		
		public sealed class PendingCall<ReplyType> : PendingCallBase
		{
			protected ReplyType result;
			public PendingCall(IObjectSender objSender) : base(objSender)
			{
			}
			public PendingCall(IObjectSender objSender, int iTimeout)
			: base(objSender, iTimeout)
			{
			}

		    public ReplyType WaitForResult(NetObject netObject)
		    {
		        SendAndWait(netObject);
		        return result;
		    }

		    public override void SetReturn(NetMethodReturn nmReturn)
			{
				// we should only pass the result if it's of the return type we are expecting!
				if (nmReturn is NetDefaultReply)
				{
					NetDefaultReply reply = nmReturn as NetDefaultReply;
					// The result is set before base.SetReturn pulses, so the woken waiter returns
					// it; replies that are not NetDefaultReply leave result at default(ReplyType).
					result = (ReplyType)reply.Result;
				}
				base.SetReturn(nmReturn);
			}
		}
		#endregion
	}
}
