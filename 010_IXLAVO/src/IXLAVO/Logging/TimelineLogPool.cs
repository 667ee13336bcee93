/*
 * Shares one compressed TimelineLog among many callers and replaces it after a set number of uses
 * or a period of inactivity. GetOrCreate hands out the current plot under a lock and stops the
 * idle timer. StartIdlePeriod arms that timer once; if no GetOrCreate arrives within the idle
 * period, the timer disposes the plot, which writes it to the log.
 */
using System;
using System.Threading;

namespace IXLAVO.Logging
{
   public class TimelineLogPool : IDisposable
   {
      private readonly string _id;
      private readonly Action<TimelineLog> _builder;
      private readonly int _iterationLimit;
      private readonly TimeSpan _idlePeriod;
      private readonly object _lock = new object();

      private int i = 0;
      
      private TimelineLog _plot;

      private readonly Timer _resetTimer;

      public TimelineLogPool(string plotId, Action<TimelineLog> builder, 
         int iterationLimit = 100, TimeSpan? idlePeriod = null)
      {
         _id = plotId;
         _builder = builder;
         _iterationLimit = iterationLimit;
         _idlePeriod = idlePeriod ?? TimeSpan.FromSeconds(5);
         _resetTimer = new Timer(resetPlot, null, Timeout.Infinite, Timeout.Infinite);
      }

      public void StartIdlePeriod()
      {
         _resetTimer?.Change((int)_idlePeriod.TotalMilliseconds, Timeout.Infinite);
      }

      private void resetPlot(object _)
      {
         try
         {
            lock (_lock)
            {
               _plot?.Dispose();
               _plot = null;
            }
         }
         catch
         { }
      }

      private TimelineLog createPlot()
      {
         var latest = new TimelineLog(_id).SetCompress();
         _builder?.Invoke(latest);
         i = 1;
         return latest;
      }

      public TimelineLog GetOrCreate()
      {
         lock(_lock)
         {
            try
            {
               if (_plot == null)
                  return _plot = createPlot();

               // With the default limit of 100, the call that creates a plot sets i to 1 and the
               // next 99 calls raise it to 100. The 101st call then logs that plot and starts a
               // new one.
               if (i >= _iterationLimit)
               {
                  _plot.Dispose();
                  return _plot = createPlot();
               }

               i++;
               return _plot;
            }
            finally
            {
               _resetTimer?.Change(Timeout.Infinite, Timeout.Infinite);
            }
         }
      }


      public void Dispose()
      {
         _resetTimer?.Dispose();
         _plot?.Dispose();
         _plot = null;
      }
   }
}
