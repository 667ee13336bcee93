using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace Singletons
{
#pragma warning disable 169
public sealed class ForwarderManager : IDisposable
{
   /// <summary> Delay, in milliseconds, before the forwarders are checked after a status change. </summary>
   private const int StatusChangeDelayMs = 1000;

   /// <summary> True if the multi-forwarder should be forwarding packets. </summary>
   private bool _isRunning;

   /// <summary> Set by initialisation. </summary>
   private readonly INotifier _notifier;

   /// <summary> Checks the sub-forwarders for disconnections and reconnects. </summary>
   private readonly NonReEntrantTimer _checkTimer;

   /// <summary> The skytunnel session. </summary>
   private readonly ISkytunnelSession _session;

   /// <summary> A summary of the multi-cloud forwarding status. </summary>
   private string _statusSummary;

   /// <summary> The registered forwarders. </summary>
   private readonly List<IStatusProvider> _forwarders = new List<IStatusProvider>();

   /// <summary> Interval, in milliseconds, between forwarder checks. </summary>
   public int PollIntervalMs = 10000;

   /// <summary> Initializes a new instance of the ForwarderManager class. </summary>
   /// <param name="notifier"> The notifier. </param>
   /// <param name="session"> The skytunnel session. </param>
   public ForwarderManager(INotifier notifier, ISkytunnelSession session)
   {
      this._notifier = notifier;
      _checkTimer = new NonReEntrantTimer(this.OnCheckTimer, "TELVETIX.Integriti.Integration.SkyCommand.cde6f89098745d449a31721c11c0c11fd.c9239495594a0092ab75c1dff80d8d6bc", null, -1);
      this._session = session;
   }

   /// <summary> A summary of the multi-cloud forwarding status. </summary>
   public string StatusSummary
   {
      get { return _statusSummary; }
      set { _statusSummary = value; }
   }

   /// <summary> Builds the status summary. </summary>
   /// <returns> The status summary. </returns>
   private string BuildStatusSummary()
   {
      return string.Format("Cloud connections: {0}", _forwarders.Select(forwarder => forwarder.StatusText).Where(text => !string.IsNullOrWhiteSpace(text)));
   }

   /// <summary> Event handler. Called by the check timer. </summary>
   /// <param name="state"> The timer state. </param>
   private void OnCheckTimer(object state)
   {
      // When more than one forwarder is at Level.Three, the notifier is initialised and this tick
      // does nothing else: no reset, no summary rebuild and no connection check.
      if (_forwarders.Count(forwarder => forwarder.Status == Level.Three) > 1)
      {
         _notifier.Initialize();
         return;
      }
      foreach (var forwarder in _forwarders)
      {
         //  Retry.
         if (IsFaulted(forwarder))
         {
            // Reset detaches the session handlers and sets Level.Zero; Refresh then reattaches
            // them. Without the reset, Refresh would attach a second copy of each handler, because
            // it only returns early at Level.One.
            forwarder.Reset();
            forwarder.RetryFailureCount = 0;               //  Resets the RetryFailureCount.
            // Refresh sets the forwarder back to Level.One, so it stays out of the fault path
            // until it is disconnected again.
            forwarder.Refresh();
         }
      }

      //  Rebuild the status summary and notify if it changed.
      if (_isRunning)
      {
         // The summary is compared as a string, so the notifier is released only when the visible
         // text changes, not on every tick.
         var previousSummary = StatusSummary;
         StatusSummary = BuildStatusSummary();
         if (previousSummary != StatusSummary)
         {
            _notifier.Release();
         }
      }
      // This runs on every tick, even after Stop. It blocks the timer thread until ConnectAsync
      // completes.
      CheckConnection();
   }

   /// <summary> Queries whether the forwarder has faulted. </summary>
   /// <param name="forwarder"> The forwarder. </param>
   /// <returns> True if the forwarder has faulted, false if not. </returns>
   private bool IsFaulted(IStatusProvider forwarder)
   {
      if (forwarder != null
         && forwarder.Status == Level.Three)
      {
         return true;
      }
      return false;
   }

   /// <summary> Connects the skytunnel session. </summary>
   private void CheckConnection()
   {
      try
      {
         var connectTask = _session.ConnectAsync();
         // Reading Result waits on the task, so a failed connect comes back as an
         // AggregateException and is logged below. The timer is never stopped by it.
         var connection = connectTask.Result;
      }
      catch (Exception ex)
      {
         Log.WriteException(LogLevel.Warning, ex, "c260dd090d4427125547c7c4ff74e64f4");
      }
   }

   /// <summary> Registers a forwarder. </summary>
   /// <param name="forwarder"> The forwarder. </param>
   public void Register(IStatusProvider forwarder)
   {
      // Subscribe before adding, so a status change raised by a forwarder that is already in the
      // list always reaches the manager.
      forwarder.StatusChanged += OnForwarderStatusChanged;
      _forwarders.Add(forwarder);
   }

   /// <summary> Event handler. Called by a forwarder for status changed events. </summary>
   /// <param name="sender"> Source of the event. </param>
   /// <param name="e"> Event information to send to registered event handlers. </param>
   private void OnForwarderStatusChanged(object sender, EventArgs e)
   {
      if (!(sender is IStatusProvider))
      {
         return;
      }
      // A status change brings the next check forward to about one second, so a fault is handled
      // without waiting for the poll interval.
      _checkTimer.EnsureWillRunWithin(TimeSpan.FromMilliseconds(StatusChangeDelayMs));
   }

   /// <summary> Starts this object. </summary>
   public void Start()
   {
      if (_isRunning)
      {
         return;
      }
      // The flag is set before the forwarders are refreshed, so a check fired by their status
      // changes already rebuilds the summary.
      _isRunning = true;
      foreach (var forwarder in _forwarders)
      {
         forwarder.Refresh();
      }

      //  Start the timer.
      _checkTimer.Change(30000, PollIntervalMs);
   }

   /// <summary> Puts a stop on forwarding the messages. </summary>
   public void Stop()
   {
      // Clearing the flag first stops checks that are still running from rebuilding the summary or
      // releasing the notifier.
      _isRunning = false;
      foreach (var forwarder in _forwarders)
      {
         forwarder.Reset();
      }
      //  Stop the timer.
      _checkTimer.Change(-1, -1);
   }

   /// <summary>   Releases resources being used by this object. </summary>
   public void Dispose()
   {
      Stop();
      foreach (var forwarder in _forwarders)
      {
         // Unsubscribe before disposing, so a forwarder raising events while it is torn down does
         // not reach this manager.
         forwarder.StatusChanged -= OnForwarderStatusChanged;
         var disposable = forwarder as IDisposable;
         if (disposable != null)
            disposable.Dispose();
      }
      _forwarders.Clear();
      _session.Dispose();
      // The timer is disposed last because the Stop above already used it to halt the checks.
      _checkTimer?.Dispose();
   }
}
#pragma warning restore 169
}
