/*
 * FIFO queue whose AutoResetEvent is set by Enqueue and Signal, so a consumer can wait on
 * EnqueuedEvent. Every operation takes one lock, which subclasses reach through Lock. The
 * OnEnqueue and OnDequeue hooks run inside that lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace IXLAVO.Util
{
	public class WaitableQueue<T> : IDisposable
	{
		public WaitableQueue()
		{
		}

		void IDisposable.Dispose()
		{
            AutoResetEvent autoResetEvent = Event;
			if (autoResetEvent == null)
			{
				return;
			}
			autoResetEvent.Dispose();
		}

		protected object Lock => sync;

        protected T Peek()
		{
			return queue.Peek();
		}

		public EventWaitHandle EnqueuedEvent => Event;

		protected virtual void OnEnqueue(T item)
		{
		}

		protected virtual void OnDequeue(T item)
		{
		}

		/// <summary>
		/// Returns the count after adding. Sets coalesce until a waiter is released, so one wake
		/// can stand for several items, and a consumer should drain the queue.
		/// </summary>
		public int Enqueue(T item)
		{
			object obj = Lock;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				OnEnqueue(item);
				queue.Enqueue(item);
				Event.Set();
				return queue.Count;
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// On an empty queue, Peek throws before OnDequeue runs.
		/// </summary>
		public T Dequeue()
		{
			object obj = Lock;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				T item = queue.Peek();
				OnDequeue(item);
				return queue.Dequeue();
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		/// <summary>
		/// Calling Dequeue inside the lock works because Monitor is reentrant. An empty queue and a
		/// rejected head both return default(T).
		/// </summary>
		public T DequeueIf(Predicate<T> test)
		{
			T result;
			lock (Lock)
			{
				if (queue.Count == 0)
				{
					result = default(T);
				}
				else
				{
					T arg = queue.Peek();
					if (!test(arg))
					{
						result = default(T);
					}
					else
					{
						result = Dequeue();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the queue in its original order. Every item gets OnDequeue and each kept item
		/// gets OnEnqueue again, so the hooks stay balanced. Returns the number removed.
		/// </summary>
		public int PurgeIf(Predicate<T> test)
		{
			int num = 0;
			lock (Lock)
			{
				Queue<T> queue = this.queue;
				this.queue = new Queue<T>();
				while (queue.Count > 0)
				{
					T item = queue.Dequeue();
					OnDequeue(item);
					if (test(item))
					{
						num++;
					}
					else
					{
						OnEnqueue(item);
						this.queue.Enqueue(item);
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Wakes a waiter without adding an item.
		/// </summary>
		public void Signal()
		{
			object obj = Lock;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				Event.Set();
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public int Count()
		{
			object obj = Lock;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				return queue.Count;
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		private Queue<T> queue = new Queue<T>();

		private AutoResetEvent Event = new AutoResetEvent(false);

		private readonly object sync = new object();
	}
}
