/*
 * Pairs an action with an event that is set once the action has run, so one thread can queue work
 * and wait while another thread executes it.
 */
using IXLAVO.Logging;
using System;
using System.Threading;

namespace IXLAVO.Util
{
   public class ActionResult<T>
   {
      private Action<T> _action;

      private ManualResetEvent _completionEvent;

      public ActionResult()
      {
         CompletionEvent = new ManualResetEvent(false);
      }
      public Action<T> Action { get => _action; set => _action = value; }

      public ManualResetEvent CompletionEvent { get => _completionEvent; set => _completionEvent = value; }

      public void Run(T connection)
      {
         try
         {
            Action(connection);
         }
         catch (Exception ex)
         {
            Log.WriteException(LogLevel.Error, ex, "NamedPipeService queued action failed.");
         }
         // This is set after the catch, so a waiter is released even when the action threw.
         CompletionEvent.Set();
      }
   }
}
