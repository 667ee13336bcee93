/*
 * Runs a listener that hands each incoming connection to a ReviewSenderWorker and reports the
 * service's running state. Start stores the review settings, which TryStart then uses to build the
 * listener, attach four handlers and start it. Reset stops the listener and detaches the same
 * handlers, and TryStart calls it first so a restart begins from a stopped listener. The handlers
 * start workers, log errors and record review transitions, and both starting and stopping raise
 * state changes built from the shared settings.
 */
using System;
using IXLAVO.Logging;

namespace Singletons
{
public class ReviewSenderService : CommunicationServiceBase
{
  /// <summary>
  /// Created in TryStart; before that it stays unset and Reset exits early, so it is never
  /// dereferenced.
  /// </summary>
  private ConnectionListenerBase<ReviewSenderWorker> listener;
  private IXLAVO.Integriti.Common.Communication.ReviewSenderServiceSettings reviewSettings;
  
  /// <summary>
  /// Throws on the cast if the base settings are not ReviewSenderServiceSettings.
  /// </summary>
  public override void Start(
    IXLAVO.Integriti.Common.Communication.CommunicationServiceSettings serviceSettings,
    DatabaseManager databaseManager)
  {
    base.Start(serviceSettings, databaseManager);
    // Reads settings only after base.Start has run, so the order of these two lines matters.
    this.reviewSettings = (IXLAVO.Integriti.Common.Communication.ReviewSenderServiceSettings)settings;
  }
  
  /// <summary>
  /// Returns false instead of throwing, having already logged the exception and raised a Faulted
  /// state.
  /// </summary>
  protected override bool TryStart()
  {
    try
    {
      // Reset first, so a repeated TryStart does not leave the earlier listener running or its
      // handlers attached.
      Reset();
      currentState2 = Level2.On;
      this.listener = CreateConnection<ReviewSenderWorker>(
          SharedInstanceHolderE.Get(reviewSettings));
      // Each of the four events goes through Singleton012.Invoke with a handler, and the result is
      // assigned back; Reset passes the same four handlers to ValueHolder108.Invoke.
      this.listener.Connected = 
          (EventHandler<ConnectionEventArgs>)Singleton012.Invoke(
          this.listener.Connected,
          new EventHandler<ConnectionEventArgs>(this.OnConnected));
      this.listener.Disconnected = 
          (EventHandler<ConnectionEventArgs>)Singleton012.Invoke(
          this.listener.Disconnected,
          new EventHandler<ConnectionEventArgs>(this.OnDisconnected));
      this.listener.Error = 
          (EventHandler<ErrorEventArgs>)Singleton012.Invoke(
          this.listener.Error,
          new EventHandler<ErrorEventArgs>(this.OnError));
      this.listener.ConnectionChanged = 
          (EventHandler<IXLAVO.Util.EventArgs<ReviewSenderWorker>>)Singleton012.Invoke(
          this.listener.ConnectionChanged,
          new EventHandler<IXLAVO.Util.EventArgs<ReviewSenderWorker>>(this.OnConnectionChanged));
      // Starts only after every handler is attached, so an early connection still reaches
      // OnConnected.
      listener.Start();
      RaiseStateChanged(new ServiceStateEventArgs(
              SingletonHolder0746.Get(settings), 
          IXLAVO.Integriti.DbObjects.Communication.RunningStates.Running, 
          listener.ServiceName), true);
      return true;
    }
    catch (Exception exception)
    {
      // The state moves from On to Maximum here, so a later Reset no longer sees the default
      // state.
      currentState2 = Level2.Maximum;
      SingletonHolder01312.Invoke(LogLevel.Warning, exception, 
          ResourceStrings.FromMilliseconds(151979),
          NameResolver.Get(settings));
      RaiseStateChanged(new ServiceStateEventArgs(
              SingletonHolder0746.Get(settings), 
          IXLAVO.Integriti.DbObjects.Communication.RunningStates.Faulted, 
          InstanceHolder04210.Get(exception)), true);
      return false;
    }
  }
  
  /// <summary>
  /// Exits without raising Stopped when currentState2 still holds the default value.
  /// </summary>
  public override void Reset()
  {
    if (currentState2 == default(Level2))
      return;
    currentState2 = Level2.Off;
    // A failure partway through is only logged: the handlers after the failing step stay attached,
    // yet Stopped is still raised below.
    try
    {
      this.listener.Stop();
      this.listener.Connected = 
          (EventHandler<ConnectionEventArgs>)ValueHolder108.Invoke(
          this.listener.Connected,
          new EventHandler<ConnectionEventArgs>(this.OnConnected));
      this.listener.Disconnected = 
          (EventHandler<ConnectionEventArgs>)ValueHolder108.Invoke(
          this.listener.Disconnected,
          new EventHandler<ConnectionEventArgs>(this.OnDisconnected));
      this.listener.Error = 
          (EventHandler<ErrorEventArgs>)ValueHolder108.Invoke(
          this.listener.Error,
          new EventHandler<ErrorEventArgs>(this.OnError));
      this.listener.ConnectionChanged = 
          (EventHandler<IXLAVO.Util.EventArgs<ReviewSenderWorker>>)ValueHolder108.Invoke(
          this.listener.ConnectionChanged,
          new EventHandler<IXLAVO.Util.EventArgs<ReviewSenderWorker>>(this.OnConnectionChanged));
    }
    catch (Exception exception)
    {
      SingletonHolder01312.Invoke(LogLevel.Warning, exception, 
          ResourceStrings.FromMilliseconds(152082),
          NameResolver.Get(settings));
    }
    // Stopped carries null as its last argument, where Running passes the listener's service name.
    RaiseStateChanged(new ServiceStateEventArgs(
            SingletonHolder0746.Get(settings), 
        IXLAVO.Integriti.DbObjects.Communication.RunningStates.Stopped, null), true);
  }
  
  private void OnConnected(
    object sender,
    ConnectionEventArgs e)
  {
    // If the event does not yield a ReviewSenderWorker, the connection is ignored without a log
    // entry.
    ReviewSenderWorker worker = SharedHolder1192.Get(e) as ReviewSenderWorker;
    if (worker != null)
    {
      try
      {
        worker.Start(SingletonHolder10816.Get(e),
            this.context, this.reviewSettings);
        this.RecordTransition(SingletonHolder14010.Invoke(
                ResourceStrings.FromMilliseconds(132934), 
            EndpointHolder.Get(worker)),
            IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.ReviewSender,
            IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Information);
      }
      catch (Exception exception)
      {
        SingletonHolder01312.Invoke(LogLevel.Error, exception, 
            ResourceStrings.FromMilliseconds(152185),
            NameResolver.Get(SingletonHolder302.Get(worker)),
            EndpointHolder.Get(worker));
        // Rethrows after logging, so the listener that raised Connected receives the exception.
        throw;
      }
    }
  }
  
  private void OnDisconnected(object sender,
      ConnectionEventArgs e)
  {
    // Reports Running again only when the configured connection type is not the default
    // EConnectionType; with the default type a disconnect raises nothing.
    if (InstanceHolder07810.Get(SharedInstanceHolderE.Get(reviewSettings)) !=
        default(IXLAVO.Integriti.Common.Communication.Interfaces.EConnectionType))
    {
      RaiseStateChanged(new ServiceStateEventArgs(
              SingletonHolder0746.Get(settings), 
          IXLAVO.Integriti.DbObjects.Communication.RunningStates.Running, 
          listener.ServiceName), false);
    }
  }
  
  private void OnError(object sender,
      ErrorEventArgs e)
  {
    // Logs the error and records it as an Information transition, so the same text goes both to
    // the log and to the review record.
    SingletonHolder01312.Invoke(LogLevel.Warning, 
        TokenHolder015.Get(e),
        SingletonHolder24.Invoke(ResourceStrings.FromMilliseconds(152290), 
            SharedHolder1052.Get(e)));
    this.RecordTransition(SharedHolder1052.Get(e), 
        IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.ReviewSender, 
        IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Information);
  }
  
  private void OnConnectionChanged(object sender,
      IXLAVO.Util.EventArgs<ReviewSenderWorker> e)
  {
    ReviewSenderWorker worker = SentinelHolder134.Get(e);
    // A null worker skips both the transition and the state change.
    if (worker != null)
    {
      this.RecordTransition(SingletonHolder14010.Invoke(
              ResourceStrings.FromMilliseconds(133034), 
          EndpointHolder.Get(worker)),
          IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.ReviewSender,
          IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Information);
      // The same connection-type check as OnDisconnected, again raising with false where TryStart
      // and Reset pass true.
      if (InstanceHolder07810.Get(SharedInstanceHolderE.Get(reviewSettings)) != 
          default(IXLAVO.Integriti.Common.Communication.Interfaces.EConnectionType))
      {
        RaiseStateChanged(new ServiceStateEventArgs(
                SingletonHolder0746.Get(this.settings), 
            IXLAVO.Integriti.DbObjects.Communication.RunningStates.Running, 
            listener.ServiceName), false);
      }
    }
  }
}
}
