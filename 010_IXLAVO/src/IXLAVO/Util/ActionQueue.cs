/*
 * Passes ActionResult items from producers to a waiting consumer. Enqueue adds an item and signals
 * the event, and WaitAndDequeue blocks until an item can be taken or the cancellation event is
 * set.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace IXLAVO.Util
{
   public class ActionQueue<T> : IDisposable
   {
      private ConcurrentQueue<ActionResult<T>> _actions = new ConcurrentQueue<ActionResult<T>>();

      private AutoResetEvent _actionEvent = new AutoResetEvent(false);

      public ActionQueue()
      {
      }

      public void Enqueue(ActionResult<T> action)
      {
         _actions.Enqueue(action);
         _actionEvent.Set();
      }

      public ActionResult<T> WaitAndDequeue(ManualResetEvent cancellationEvent)
      {
         ActionResult<T> action;
         // Queued items are drained before cancellation is checked. One event signal can cover
         // several enqueues because the loop retries TryDequeue.
         while (!_actions.TryDequeue(out action))
         {
            if (WaitHandle.WaitAny(new WaitHandle[] { cancellationEvent, _actionEvent }) == 0)
            {
               return null;
            }
         }
         return action;
      }

      public void Dispose()
      {
         if (_actionEvent == null)
         {
            return;
         }
         _actionEvent.Dispose();
         _actionEvent = null;
      }
   }
}
