/*
 * Keeps an in-memory list of trigger bindings loaded through ReviewTriggerLoader. For each custom
 * item passed to ProcessItem, every binding whose check matches the item becomes a new
 * ScheduledCustomItemChangedTrigger, written through a fresh session. The list is reloaded through
 * the throttle: it is registered from the constructor with false and requested again with true
 * when a data-changed message passes the ScheduledTask check. ReloadTriggers replaces the list
 * reference instead of editing the list, so a ProcessItem pass already enumerating keeps the old
 * list intact.
 */
namespace Singletons
{
  using System;
  using System.Collections.Generic;
  public class ScheduledTriggerCache : ICustomItemSubscription, System.IDisposable
  {
    private readonly DatabaseManager serverConnection;
    private readonly IXLAVO.Util.ThrottledAction reloadThrottle = new IXLAVO.Util.ThrottledAction(Delay.c6d42727a81d8ac7743b18d76d716f596(1d));
    /// <summary>
    /// Volatile so other threads see the new list reference after a reload. The code here never
    /// modifies a list after assigning it; it only replaces it.
    /// </summary>
    private volatile List<TriggerBinding<IXLAVO.Integriti.DbObjects.Scheduler.ScheduledTask, IXLAVO.Integriti.Common.Scheduler.CustomItemChangedTrigger>> triggers = new List<TriggerBinding<IXLAVO.Integriti.DbObjects.Scheduler.ScheduledTask, IXLAVO.Integriti.Common.Scheduler.CustomItemChangedTrigger>>();
    public ScheduledTriggerCache(DatabaseManager databaseManager)
    {
      serverConnection = databaseManager;
      SharedHolder83.cb0e0a2ef5edde80d05008e5d2bce0aad(InstanceHolder1336.cb0e0a2ef5edde80d05008e5d2bce0aad(serverConnection), new EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>(OnMessageReceived));
      // Hands ReloadTriggers to the throttle with false; OnMessageReceived passes the same action
      // with true.
      DefaultHolder003.cb0e0a2ef5edde80d05008e5d2bce0aad(reloadThrottle, new System.Action(ReloadTriggers), false);
    }
    public bool IsActive
    {
      get
      {
        return InstanceHolder53.cb0e0a2ef5edde80d05008e5d2bce0aad(triggers) > 0;
      }
    }
    public void ProcessItem(IXLAVO.Integriti.DbObjects.CustomItemInstance item)
    {
      // The list reference is read only once here, so a reload that swaps the field during this
      // loop does not change what is enumerated.
      List<TriggerBinding<IXLAVO.Integriti.DbObjects.Scheduler.ScheduledTask, IXLAVO.Integriti.Common.Scheduler.CustomItemChangedTrigger>>.Enumerator enumerator = TokenHolder114.cb0e0a2ef5edde80d05008e5d2bce0aad(triggers);
      try
      {
        while (ValueHolder97.c6d42727a81d8ac7743b18d76d716f596(ref enumerator))
        {
          TriggerBinding<IXLAVO.Integriti.DbObjects.Scheduler.ScheduledTask, IXLAVO.Integriti.Common.Scheduler.CustomItemChangedTrigger> binding = InstanceHolder0532.c6d42727a81d8ac7743b18d76d716f596(ref enumerator);
          if (SingletonHolder816.cb0e0a2ef5edde80d05008e5d2bce0aad(InstanceHolder67.cb0e0a2ef5edde80d05008e5d2bce0aad(binding), item))
          {
            // A session is opened and released only for bindings that match, so bindings that do
            // not match cost no session.
            IXLAVO.ORM.ISession session = InstanceHolder0618.cb0e0a2ef5edde80d05008e5d2bce0aad(serverConnection);
            try
            {
              // The new trigger gets one value derived from the item and one derived from the
              // binding before being passed with the session.
              IXLAVO.Integriti.DbObjects.Scheduler.ScheduledCustomItemChangedTrigger trigger = Holder070.c6d42727a81d8ac7743b18d76d716f596();
              TriggerItemBinder.cb0e0a2ef5edde80d05008e5d2bce0aad(trigger, SelfHolder009.cb0e0a2ef5edde80d05008e5d2bce0aad(item));
              InstanceHolder203.cb0e0a2ef5edde80d05008e5d2bce0aad(trigger, Holder58.cb0e0a2ef5edde80d05008e5d2bce0aad(binding));
              DefaultHolder059.cb0e0a2ef5edde80d05008e5d2bce0aad(session, trigger);
            }
            finally
            {
              if (session != null)
              {
                SingletonHolder595.cb0e0a2ef5edde80d05008e5d2bce0aad(session);
              }
            }
          }
        }
      }
      finally
      {
        enumerator.Dispose();
      }
    }
    private void OnMessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
    {
      IXLAVO.ORM.DataChangedMessage message = SingletonHolder1395.cb0e0a2ef5edde80d05008e5d2bce0aad(e) as IXLAVO.ORM.DataChangedMessage;
      // Any message that is not a DataChangedMessage, or that fails the ScheduledTask check,
      // returns without requesting a reload.
      if (message == null || !StateHolder071.cb0e0a2ef5edde80d05008e5d2bce0aad(InstanceHolder1017.c6d42727a81d8ac7743b18d76d716f596(typeof(IXLAVO.Integriti.DbObjects.Scheduler.ScheduledTask).TypeHandle), Holder91.cb0e0a2ef5edde80d05008e5d2bce0aad(message)))
      {
        return;
      }
      DefaultHolder003.cb0e0a2ef5edde80d05008e5d2bce0aad(reloadThrottle, new System.Action(ReloadTriggers), true);
    }
    private void ReloadTriggers()
    {
      IXLAVO.ORM.ISession session = InstanceHolder0618.cb0e0a2ef5edde80d05008e5d2bce0aad(serverConnection);
      try
      {
        // Until this first assignment the list is empty, so ProcessItem matches nothing.
        triggers = ReviewTriggerLoader.LoadTriggers<IXLAVO.Integriti.Common.Scheduler.CustomItemChangedTrigger>(session);
      }
      finally
      {
        if (session != null)
        {
          SingletonHolder595.cb0e0a2ef5edde80d05008e5d2bce0aad(session);
        }
      }
    }
    public void Dispose()
    {
      LiftHolder15.cb0e0a2ef5edde80d05008e5d2bce0aad(reloadThrottle);
      // Passes the same handler method that the constructor registered, paired with that call.
      SelfInstanceHolder107.cb0e0a2ef5edde80d05008e5d2bce0aad(InstanceHolder1336.cb0e0a2ef5edde80d05008e5d2bce0aad(serverConnection), new EventHandler<IXLAVO.ORM.MessageReceivedEventArgs>(OnMessageReceived));
    }
  }
}
