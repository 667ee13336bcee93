/*
 * Keeps system warnings in the database in step with the server by handling them on one background
 * thread. AddOrUpdateWarning and ClearWarnings put work on a queue, and the worker drains it in
 * order. A stored warning either replaces the matching stored row's resolution details or is saved
 * as new. A cleared warning gets its matching stored IDs marked in parentage. Warning groups,
 * opened with CreateWarningGroup and closed with ReleaseWarningGroup, record every warning stored
 * while open. A throttled Cleanup deletes marked IDs that no open group holds and broadcasts the
 * delete. The FindWarningIds family builds filter queries that return warning IDs for callers that
 * hold their own session.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;
using IXLAVO.Logging;

namespace Singletons
{
  /// <summary>
  /// Implements IWarningsSaver. One shared instance per server is made through Initialize, but the
  /// public constructor also lets callers build separate instances, each with its own worker
  /// thread.
  /// </summary>
  public class WarningCache : IWarningsSaver
  {
    private const string DeleteWarningsQuery = "DELETE FROM SystemWarning WHERE ID IN (@0)";

    /// <summary>
    /// Set only by Initialize; it is null until Initialize has been called.
    /// </summary>
    public static WarningCache Instance { get; private set; }
    private readonly DatabaseManager serverConnection;
    private readonly Thread workerThread;
    /// <summary>
    /// Each item pairs a warning with a flag: false means store or update it, true means clear the
    /// stored warnings that match it.
    /// </summary>
    private readonly WaitableQueue<(SystemWarning, bool)> toWrite;
    /// <summary>
    /// Maps the ID of a stored warning marked for deletion to the set of group IDs that still hold
    /// it. A null set counts as held by no group, and every entry added in this class carries null.
    /// </summary>
    private ConcurrentDictionary<Guid, HashSet<Guid>> parentage = new ConcurrentDictionary<Guid, HashSet<Guid>>();
    /// <summary>
    /// Shared by the worker and both ReleaseWarningGroup overloads, so the cleanup requests they
    /// make are throttled together.
    /// </summary>
    private ThrottledAction cleanup = new ThrottledAction(TimeSpan.FromSeconds(10));

    /// <summary>
    /// Maps each open group ID to the IDs of warnings stored while that group was open.
    /// StoreWarning adds to every open group, and IsOrphaned reads the keys to decide whether a
    /// marked warning is still held.
    /// </summary>
    public ConcurrentDictionary<Guid, HashSet<Guid>> warningGroups = new ConcurrentDictionary<Guid, HashSet<Guid>>();


    public WarningCache(DatabaseManager serverConnection)
    {
      // The queue must exist before the thread starts, because Worker reads toWrite as soon as it
      // runs.
      this.serverConnection = serverConnection;
      toWrite = new WaitableQueue<(SystemWarning, bool)>();
      workerThread = new Thread(Worker);
      // A background thread does not keep the process alive, so warnings still queued at shutdown
      // are not written.
      workerThread.IsBackground = true;
      workerThread.Name = $"{nameof(WarningCache)} Worker Thread";
      workerThread.Start();
    }

    #region Instanciation
    /// <summary>
    /// Creates the shared instance for this server
    /// </summary>
    /// <param name="dbConnection"></param>
    public static void Initialize(DatabaseManager dbConnection)
    {
      // Each call builds a new instance with its own worker thread and replaces the one Instance
      // points to.
      Instance = new WarningCache(dbConnection);
    }
    #endregion

    /// <summary>
    /// The number of system warnings not yet written.
    /// </summary>
    public int QueuedCount => toWrite.Count();

    /// <summary>
    /// Works through the queued warnings: stores added or updated warnings and marks cleared ones for cleanup,
    /// then schedules the cleanup of warnings no longer held by any group.
    /// </summary>
    private void Worker()
    {
      // WaitOne blocks until an enqueue or LoadWarningsForEntity signals the event. The loop never
      // ends, so the thread lives as long as the process.
      while (toWrite.EnqueuedEvent.WaitOne())
      {
        try
        {
          // One session serves the whole batch drained after a single signal.
          using (var session = serverConnection.GetSession())
          {
            // Draining until the queue is empty also picks up items enqueued while this batch is
            // being processed.
            while (toWrite.Count() > 0)
            {
              var item = toWrite.Dequeue();
              if (item.Item2)
              {
                // A clear marks every stored warning that matches this one, not only a row with
                // the same ID.
                QueueForCleanup(session, new List<SystemWarning> { item.Item1 });
              }
              else
              {
                StoreWarning(session, item.Item1);
              }
            }
            // Cleanup is requested only when something is marked. Entries still held by an open
            // group survive Cleanup and are tried again on a later request.
            if (parentage.Any())
            {
              cleanup.DebounceWithNagles(Cleanup, 1000 * 60);
            }
          }

        }
        catch (Exception e)
        {
          // After an exception the rest of the batch is abandoned and the session disposed. The
          // one-second pause keeps a repeating failure from spinning the loop.
          Log.WriteException(LogLevel.Error, e, e.Message);
          Thread.Sleep(1000);
        }
      }
    }



    /// <summary>
    /// Fills in derived site and key fields, then looks for a stored warning of the same runtime
    /// type that matches the new one's identifying fields. If it finds one, it updates and saves
    /// that row instead of inserting a duplicate. Finally it records the saved ID in every open
    /// group.
    /// </summary>
    private void StoreWarning(ISession session, SystemWarning warning)
    {
      HashSet<Guid> addedto;

      // Only the four known subtypes get derived details. Any other SystemWarning is saved as
      // given.
      if (warning is HardwareWarning hw)
      {
        ApplyAffectedDetails(session, hw);
      }
      else if (warning is SystemHealthWarning shw)
      {
        ApplyAffectedDetails(session, shw);
      }
      else if (warning is IntegrationWarning iw)
      {
        ApplyAffectedDetails(session, iw);
      }
      else if (warning is SystemSecurityWarning ssw)
      {
        ApplyAffectedDetails(session, ssw);
      }

      var query = session.CreateQuery(warning.GetType());

      // FirstResult cast with 'as' yields null when nothing matches, which sends the warning down
      // the insert path.
      var newW = query.Where(DiagnosticErrorTypesFilter(session, new List<SystemWarning> { warning })).FirstResult() as SystemWarning;

      if (newW != null)
      {
        // Only the resolution fields and Site are copied. Every other field of the stored row
        // keeps its stored value.
        newW.ResolvedAt = warning.ResolvedAt;
        newW.ResolvedAtTime = warning.ResolvedAtTime;
        newW.Site = warning.Site;
        newW.ResolvedAtTimeZoneOffset = warning.ResolvedAtTimeZoneOffset;

        warning = newW;
        // Taking the ID out of parentage cancels a pending deletion, so a warning cleared and then
        // raised again is kept.
        var removed = parentage.TryRemove(warning.ID, out addedto);
      }

      // At this point warning is either the stored row just updated or the new warning.
      session.Save(warning);

      // Every open group receives the saved ID. The add branch runs only if a group was removed
      // between enumeration and the update, and then it recreates that group with just this ID.
      foreach (var item in warningGroups)
      {
        var history = warningGroups.AddOrUpdate(item.Key, (x) =>
        {
          var ret = new HashSet<Guid>();
          ret.Add(warning.ID);
          return ret;
        }, (x, y) => { y.Add(warning.ID); return y; });
      }
    }

    /// <summary>
    /// Derives Site from the affected entity first. Failing that, it takes the controller's site,
    /// but only when Site is still null.
    /// </summary>
    private void ApplyAffectedDetails(ISession session, HardwareWarning warning)
    {
      if (warning.AffectedEntity != null)
      {
        warning.Site = warning.AffectedEntity.Site;
        // For entity warnings the key combines the entity and the controller; this dereferences
        // Controller, which must therefore be set whenever AffectedEntity is.
        warning.AffectedKey = EntityKey.Create(warning.AffectedEntity.ID, warning.Controller.ID);
        warning.AffectedEntity.AcceptChanges();
      }

      if (warning.Site == null)
      {
        if (warning.Controller != null)
        {
          warning.Site = warning.Controller.Site;
        }
      }
    }

    /// <summary>
    /// Takes the site of the affected server, otherwise of the workstation. If neither has a site,
    /// the existing Site value is left as it is.
    /// </summary>
    private void ApplyAffectedDetails(ISession session, SystemHealthWarning warning)
    {
      if (warning.AffectedServer?.Site != null)
      {
        warning.Site = warning.AffectedServer.Site;
        return;
      }

      if (warning.AffectedWorkstation?.Site != null)
      {
        warning.Site = warning.AffectedWorkstation.Site;
      }
    }

    /// <summary>
    /// The first of entity, operator and communication handler that has a site wins, in that order.
    /// The key and the entity are left untouched.
    /// </summary>
    private void ApplyAffectedDetails(ISession session, SystemSecurityWarning warning)
    {
      if (warning.AffectedEntity?.Site != null)
      {
        warning.Site = warning.AffectedEntity.Site;
        return;
      }

      if (warning.AffectedOperator?.Site != null)
      {
        warning.Site = warning.AffectedOperator.Site;
        return;
      }

      if (warning.AffectedCommunicationHandler?.Site != null)
      {
        warning.Site = warning.AffectedCommunicationHandler.Site;
      }
    }

    /// <summary>
    /// Tries the entity (which also sets the key), then the device, then the communication handler.
    /// Each later source is used only while Site is still null.
    /// </summary>
    private void ApplyAffectedDetails(ISession session, IntegrationWarning warning)
    {
      if (warning.AffectedEntity != null)
      {
        warning.Site = warning.AffectedEntity.Site;
        warning.AffectedKey = EntityKey.Create(warning.AffectedEntity.ID);
        warning.AffectedEntity.AcceptChanges();
      }

      if (warning.Site == null)
      {
        if (warning.AffectedDevice != null)
        {
          warning.Site = warning.AffectedDevice.Site;
        }
      }

      if (warning.Site == null)
      {
        if (warning.AffectedCommunicationHandler != null)
        {
          warning.Site = warning.AffectedCommunicationHandler.Site;
        }
      }
    }



    /// <summary>
    /// Takes warnings that may not be stored rows and marks the IDs of every stored row matching
    /// any of them. Grouping by runtime type is needed because CreateQuery works on one concrete
    /// type at a time. An empty list marks nothing.
    /// </summary>
    private void QueueForCleanup(ISession session, List<SystemWarning> allOnObject)
    {
      var deletable = new List<Guid>();

      foreach (var group in allOnObject.GroupBy(x => x.GetType()))
      {
        deletable.AddRange(session.CreateQuery(group.Key).Where(DiagnosticErrorTypesFilter(session, group)).Project("ID").OfType<Guid>().ToList());
      }

      foreach (var item in deletable)
      {
        // TryAdd leaves an ID that is already marked, and its group set, unchanged.
        var ok = parentage.TryAdd(item, null);
      }
    }

    /// <summary>
    /// Deletes every marked warning that no open group holds, then tells other listeners which
    /// affected entities lost warnings. It opens its own session because it runs from the throttle,
    /// not from the worker's session.
    /// </summary>
    private void Cleanup()
    {
      using (var session = serverConnection.GetSession())
      {
        HashSet<Guid> removed;
        int deleted = 0;
        var ids = new List<Guid>();
        // The candidates are collected into a list first, so parentage is not changed while it is
        // being filtered.
        CollectOrphans(ids);
        if (!ids.Any())
        {
          return;
        }

        foreach (var id in ids)
        {
          // Entries are removed before the delete, so a failing delete leaves these IDs unmarked.
          var ok = parentage.TryRemove(id, out removed);
        }

        // Affected entity IDs must be read before the delete removes the rows. Zero is excluded as
        // meaning no entity, and Distinct removes repeats.
        var entityIds = session.CreateLinqQuery<SystemWarningSlim>()
          .Where(x => ids.Contains(x.ID) && x.AffectedEntity_ID != 0L)
          .Select(x => x.AffectedEntity_ID)
          .ToList()
          .Distinct();

        // With 1,200 IDs this runs three deletes of 500, 500 and 200 IDs.
        foreach (var chunk in Misc.SplitEnumerable(ids, 500))
        {
          var batch = chunk.ToList();
          deleted += session.ExecuteNonQuery(DeleteWarningsQuery, new object[] { batch });
        }

        // The message carries affected entity IDs, not the deleted warning IDs.
        serverConnection.MessagingServices.BroadcastMessage(new DataChangedMessage(IXLAVO.ORM.ChangeType.Delete, typeof(SystemWarning).Name, entityIds.Cast<object>()));
      }
    }

    private void CollectOrphans(List<Guid> ids)
    {
      foreach (var item in parentage.Where(IsOrphaned))
      {
        ids.Add(item.Key);
      }
    }

    /// <summary>
    /// A marked warning is orphaned when no group still holds it. For example, with a set of {G1,
    /// G2}, it is orphaned only once neither G1 nor G2 is a key of warningGroups.
    /// </summary>
    private bool IsOrphaned(KeyValuePair<Guid, HashSet<Guid>> item)
    {
      if (item.Value != null)
      {
        return !item.Value.Any(warningGroups.ContainsKey);
      }
      return true;
    }

    /// <summary>Marks the stored warnings raised against the given object for cleanup.</summary>
    /// <param name="session">The session.</param>
    /// <param name="entityType">The type of the affected object.</param>
    /// <param name="id">The ID of the affected object.</param>
    internal void LoadWarningsForEntity(ISession session, Type entityType, object id)
    {
      // Finds the stored warnings raised against one object, marks them for cleanup and wakes the
      // worker. The boxed id must match the key type of the branch taken: long for Entity and
      // Operator, Guid for the others. A mismatch throws InvalidCastException.
      var warnings = new List<SystemWarning>();
      // The branches are checked in order and only the first matching base type is queried. An
      // unmatched type leaves the list empty, so nothing is marked.
      if (typeof(Entity).IsAssignableFrom(entityType))
      {
        warnings.AddRange(session.CreateLinqQuery<SystemWarning>().Where(x => x.AffectedEntity.ID == (long)id).ToList());
      }
      else if (typeof(ServerInstance).IsAssignableFrom(entityType))
      {
        warnings.AddRange(session.CreateLinqQuery<SystemHealthWarning>().Where(x => x.AffectedServer.ID == (Guid)id).ToList());
      }
      else if (typeof(Workstation).IsAssignableFrom(entityType))
      {
        warnings.AddRange(session.CreateLinqQuery<SystemHealthWarning>().Where(x => x.AffectedWorkstation.ID == (Guid)id).ToList());
      }
      else if (typeof(Operator).IsAssignableFrom(entityType))
      {
        warnings.AddRange(session.CreateLinqQuery<SystemSecurityWarning>().Where(x => x.AffectedOperator.ID == (long)id).ToList());
      }
      else if (typeof(CommunicationService).IsAssignableFrom(entityType))
      {
        warnings.AddRange(session.CreateLinqQuery<SystemSecurityWarning>().Where(x => x.AffectedCommunicationHandler.ID == (Guid)id).ToList());
      }
      else if (typeof(IntegratedDevice).IsAssignableFrom(entityType))
      {
        warnings.AddRange(session.CreateLinqQuery<IntegrationWarning>().Where(x => x.AffectedDevice.ID == (Guid)id).ToList());
      }

      // This uses the caller's session, so marking happens on the caller's thread, not the
      // worker's.
      QueueForCleanup(session, warnings);
      // Setting the event with an empty queue still makes the worker run its loop, and that loop
      // requests Cleanup whenever parentage holds entries.
      var signalled = toWrite.EnqueuedEvent.Set();
    }

    /// <summary>Builds a filter matching any of the given warnings.</summary>
    /// <param name="session">The session.</param>
    /// <param name="warnings">The warnings.</param>
    /// <returns>The combined filter.</returns>
    private FilterExpression DiagnosticErrorTypesFilter(ISession session, IEnumerable<SystemWarning> warnings)
    {
      var collection = new List<FilterExpression>();
      foreach (var item in warnings)
      {
        FilterExpression filterExpression = null;

        switch (item)
        {
          case HardwareWarning hw:
            filterExpression = DiagnosticErrorTypesFilter(session, hw);
            break;
          case SystemHealthWarning shw:
            filterExpression = DiagnosticErrorTypesFilter(session, shw);
            break;
          case SystemSecurityWarning ssw:
            filterExpression = DiagnosticErrorTypesFilter(session, ssw);
            break;
          case IntegrationWarning iw:
            filterExpression = DiagnosticErrorTypesFilter(session, iw);
            break;
        }

        if (filterExpression != null)
        {
          collection.Add(filterExpression);
        }


      }

      return ExpressionUtils.Or(collection);
    }

    /// <summary>
    /// Each per-type filter always requires WarningType and ANDs in only the identifying fields
    /// that are set. A warning with fewer fields set therefore matches more stored rows. For
    /// example, a HardwareWarning with no controller matches that type on every controller.
    /// </summary>
    private FilterExpression DiagnosticErrorTypesFilter(ISession session, HardwareWarning item)
    {
      var filters = new List<FilterExpression>();

      filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.WarningType), item.WarningType));

      if (!string.IsNullOrEmpty(item.AffectedType))
      {
        filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.AffectedType), item.AffectedType));
      }

      if (item.Controller != null)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(HardwareWarning.Controller), item.Controller));
      }

      if (item.AffectedEntity != null)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.AffectedEntity), item.AffectedEntity));
      }

      // SyncError left at its default value is treated as unset and does not narrow the match.
      if (item.SyncError != default)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(HardwareWarning.SyncError), item.SyncError));
      }

      return ExpressionUtils.And(filters);
    }

    private FilterExpression DiagnosticErrorTypesFilter(ISession session, SystemHealthWarning item)
    {
      var filters = new List<FilterExpression>();

      filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.WarningType), item.WarningType));

      if (!string.IsNullOrEmpty(item.AffectedType))
      {
        filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.AffectedType), item.AffectedType));
      }

      if (item.AffectedServer != null)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(SystemHealthWarning.AffectedServer), item.AffectedServer));
      }

      if (item.AffectedWorkstation != null)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(SystemHealthWarning.AffectedWorkstation), item.AffectedWorkstation));
      }

      return ExpressionUtils.And(filters);
    }

    private FilterExpression DiagnosticErrorTypesFilter(ISession session, SystemSecurityWarning item)
    {
      var filters = new List<FilterExpression>();

      filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.WarningType), item.WarningType));

      if (!string.IsNullOrEmpty(item.AffectedType))
      {
        filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.AffectedType), item.AffectedType));
      }

      if (item.AffectedEntity != null)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(SystemSecurityWarning.AffectedEntity), item.AffectedEntity));
      }

      if (item.AffectedOperator != null)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(SystemSecurityWarning.AffectedOperator), item.AffectedOperator));
      }

      if (item.AffectedCommunicationHandler != null)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(SystemSecurityWarning.AffectedCommunicationHandler), item.AffectedCommunicationHandler));
      }


      return ExpressionUtils.And(filters);
    }

    private FilterExpression DiagnosticErrorTypesFilter(ISession session, IntegrationWarning item)
    {
      var filters = new List<FilterExpression>();

      filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.WarningType), item.WarningType));

      if (!string.IsNullOrEmpty(item.AffectedType))
      {
        filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.AffectedType), item.AffectedType));
      }

      if (item.AffectedDevice != null)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(IntegrationWarning.AffectedDevice), item.AffectedDevice));
      }

      if (item.AffectedCommunicationHandler != null)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(IntegrationWarning.AffectedCommunicationHandler), item.AffectedCommunicationHandler));
      }

      if (item.AffectedEntity != null)
      {
        filters.Add(ExpressionUtils.WithValue(nameof(IntegrationWarning.AffectedEntity), item.AffectedEntity));
      }

      return ExpressionUtils.And(filters);
    }

    /// <summary>Gets the IDs of the warnings of the given type raised against the given controller.</summary>
    /// <param name="session"></param>
    /// <param name="systemid"></param>
    /// <param name="warningType"></param>
    /// <param name="idtocount"></param>
    /// <returns>The warning IDs.</returns>
    public ICollection<Guid> FindWarningIds(ISession session, Guid systemid, WarningType warningType, int idtocount)
    {
      var filters = new List<FilterExpression>();

      filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.WarningType), warningType));

      filters.Add(ExpressionUtils.And(new FilterExpression[]{
        ExpressionUtils.WithValue(nameof(HardwareWarning.Controller), idtocount)
      }));

      var results = GetSystemWarningsbyIds(session, filters);

      return results;
    }

    /// <summary>Gets the IDs of the warnings of the given type raised against the given entities, keyed by controller.</summary>
    /// <param name="systemid"></param>
    /// <param name="warningType">The warning type.</param>
    /// <param name="affected"></param>
    /// <returns>The warning IDs.</returns>
    public ICollection<Guid> FindWarningIds(Guid systemid, WarningType warningType, Dictionary<int, HashSet<long>> affected)
    {
      // Opens and disposes its own session for callers that have none.
      using (var session = serverConnection.GetSession())
      {
        return FindWarningIds(session, systemid, warningType, affected);
      }
    }


    /// <summary>Gets the IDs of the warnings of the given type raised against the given entities, keyed by controller.</summary>
    /// <param name="session">The session.</param>
    /// <param name="systemid"></param>
    /// <param name="warningType">The warning type.</param>
    /// <param name="affected"></param>
    /// <returns>The warning IDs.</returns>
    public ICollection<Guid> FindWarningIds(ISession session, Guid systemid, WarningType warningType, Dictionary<int, HashSet<long>> affected)
    {
      // Queries 50 controllers at a time and joins the results. For example, 120 controllers means
      // three queries of 50, 50 and 20. An empty dictionary runs no query and returns an empty
      // list.
      var results = new List<Guid>();

      foreach (var chunk in Chunk(affected, 50))
      {
        var filters = WarningFilters(systemid, warningType, chunk) ;

        var res = GetSystemWarningsbyIds(session, filters);
        if (res.Any())
        {
          results.AddRange(res);
        }


      }

      return results;
    }

    /// <summary>
    /// Builds WarningType AND (one clause per controller, ORed). For example, {3: {10, 11}, 4:
    /// {12}} gives type AND ((Controller = 3 AND AffectedEntity in {10, 11}) OR (Controller = 4 AND
    /// AffectedEntity in {12})).
    /// </summary>
    private ICollection<FilterExpression> WarningFilters(Guid systemid, WarningType warningType, Dictionary<int, HashSet<long>> affected)
    {
      var filters = new List<FilterExpression>();

      filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.WarningType), warningType));

      var affectedFitlers = new List<FilterExpression>();
      foreach (var item in affected)
      {
        var aggFilter = ExpressionUtils.And(new FilterExpression[]{ExpressionUtils.WithValue(nameof(HardwareWarning.Controller), item.Key),
        ExpressionUtils.In(nameof(SystemWarning.AffectedEntity), item.Value)});
        affectedFitlers.Add(aggFilter);
      }
      filters.Add(ExpressionUtils.Or(affectedFitlers));
      return filters;
    }


    /// <summary>Gets the IDs of the warnings of the given type raised against the given entities, keyed by device.</summary>
    /// <param name="session">The session.</param>
    /// <param name="systemid"></param>
    /// <param name="warningType">The warning type.</param>
    /// <param name="affectedtype">The affectedtype.</param>
    /// <param name="affected">The affected.</param>
    /// <returns>The warning IDs.</returns>
    public ICollection<Guid> FindWarningIdsByGroup(ISession session, Guid systemid, WarningType warningType, string affectedtype, Dictionary<Guid, HashSet<long>> affected)
    {
      var results = new List<Guid>();

      foreach (var chunk in Chunk(affected, 50))
      {
        var filters = WarningFilters(systemid, warningType, affectedtype, chunk);

        var res = GetSystemWarningsbyIds(session, filters);
        if (res.Any())
        {
          results.AddRange(res);
        }

      }

      return results;
    }

    /// <summary>
    /// Each device clause is (AffectedDevice = key AND AffectedType = affectedtype AND
    /// AffectedEntity in set). The clauses are ORed and then ANDed with the warning type.
    /// </summary>
    private ICollection<FilterExpression> WarningFilters(Guid systemid, WarningType warningType, string affectedtype, Dictionary<Guid, HashSet<long>> affected)
    {
      var filters = new List<FilterExpression>();

      filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.WarningType), warningType));

      var affectedFitlers = new List<FilterExpression>();

      foreach (var item in affected)
      {
        var aggFilter = ExpressionUtils.And(new FilterExpression[]{ExpressionUtils.WithValue(nameof(IntegrationWarning.AffectedDevice), item.Key),
        ExpressionUtils.WithValue(nameof(SystemWarning.AffectedType), affectedtype),
        ExpressionUtils.In(nameof(SystemWarning.AffectedEntity), item.Value)});
        affectedFitlers.Add(aggFilter);
      }
      filters.Add(ExpressionUtils.Or(affectedFitlers));
      return filters;
    }

    /// <summary>Gets the IDs of the warnings of the given type with the given affected type.</summary>
    /// <param name="session">The session.</param>
    /// <param name="systemid"></param>
    /// <param name="warningType">The warning type.</param>
    /// <param name="affectedtype">The affectedtype.</param>
    /// <returns>The warning IDs.</returns>
    public ICollection<Guid> FindWarningIdsByFilter(ISession session, Guid systemid, WarningType warningType, string affectedtype)
    {
      var filters = new List<FilterExpression>();

      filters.Add(ExpressionUtils.WithValue(nameof(SystemWarning.WarningType), warningType));
      filters.Add(ExpressionUtils.And(new FilterExpression[]{
        ExpressionUtils.WithValue(nameof(SystemWarning.AffectedType), affectedtype)
      }));

      var results = GetSystemWarningsbyIds(session, filters);

      return results;
    }

    /// <summary>
    /// Splits the dictionary into consecutive dictionaries of count entries each, in enumeration
    /// order. With 120 entries and a count of 50, the chunks close after entries 50 and 100, and
    /// the last 20 form a third chunk. A count of zero throws DivideByZeroException on the first
    /// entry.
    /// </summary>
    private List<Dictionary<T1, HashSet<T2>>> Chunk<T1,T2>(Dictionary<T1, HashSet<T2>> affected, int count)
    {
      var chunkDicts = new List<Dictionary<T1, HashSet<T2>>>();
      var cretenForLoop = new Dictionary<T1, HashSet<T2>>();
      int count1 = 0;
      foreach (KeyValuePair<T1, HashSet<T2>> keyValuePair in affected)
      {
        cretenForLoop.Add(keyValuePair.Key, keyValuePair.Value);
        ++count1;
        if (count1 % count == 0)
        {
          chunkDicts.Add(cretenForLoop);
          cretenForLoop = new Dictionary<T1, HashSet<T2>>();
        }
      }
      // This keeps the final partial chunk and avoids adding an empty one when the total is an
      // exact multiple of count.
      if (cretenForLoop.Count > 0)
        chunkDicts.Add(cretenForLoop);
      return chunkDicts;
    }


    private ICollection<Guid> GetSystemWarningsbyIds(ISession session, ICollection<FilterExpression> filters)
    {
      // Queries the SystemWarning base type, so rows of every subtype are candidates. OfType keeps
      // only the projected values that are Guids.
      return session.CreateQuery<SystemWarning>().Where(ExpressionUtils.And(filters)).Project("ID").OfType<Guid>().ToList();
    }

    /// <summary>Adds the or update warning.</summary>
    /// <param name="warning">The warning.</param>
    public void AddOrUpdateWarning(SystemWarning warning)
    {
      // Returns at once. The worker stores the warning later, in queue order relative to clears.
      toWrite.Enqueue((warning, false));
    }
    /// <summary>Clears the warnings.</summary>
    /// <param name="toClear">To clear.</param>
    public void ClearWarnings(SystemWarning toClear)
    {
      // Returns at once. The worker later marks every stored warning matching toClear.
      toWrite.Enqueue((toClear, true));
    }


    /// <summary>
    /// Creates a group that collects every warning stored while it is open. Warnings held by an open group are
    /// not cleaned up.
    /// </summary>
    /// <returns></returns>
    public Guid CreateWarningGroup()
    {
      try
      {
        // A fresh GUID makes a clash practically impossible, so the update branch only returns the
        // existing set unchanged.
        var key = Guid.NewGuid();

        var item = warningGroups.AddOrUpdate(key, (x) =>
        {
          var ret = new HashSet<Guid>();
          return ret;
        }, (x, y) => y);

        return key;


      }
      catch (Exception e)
      {
        Log.WriteException(LogLevel.Error, e, e.Message);
        // Returns Guid.Empty after logging, instead of throwing to the caller.
        return Guid.Empty;
      }
    }

    /// <summary>
    /// Closes the group, so that the warnings it collected may be cleaned up.
    /// </summary>
    /// <param name="snapshot"></param>
    public void ReleaseWarningGroup(Guid snapshot)
    {
      // Closing the group is what frees its warnings, because IsOrphaned only counts groups that
      // are still keys of warningGroups. An unknown or empty group changes nothing and requests no
      // cleanup.
      HashSet<Guid> toRemove;
      try
      {
        if (!warningGroups.TryRemove(snapshot, out toRemove))
        {
          return;
        }
        if (!toRemove.Any())
        {
          return;
        }

        HashSet<Guid> parentstoRemove;

        foreach (var item in toRemove)
        {
          if (parentage.TryGetValue(item, out parentstoRemove))
          {
            // The null-conditional guards entries marked with a null set, which hold no group IDs
            // to remove.
            var removed = parentstoRemove?.Remove(snapshot);
          }


        }
        // long running worker task might be doing our work here, but just in case.
        cleanup.DebounceWithNagles(Cleanup, 1000 * 60);
      }
      catch (Exception e)
      {
        Log.WriteException(LogLevel.Error, e, e.Message);
      }

    }

    /// <summary>
    /// Closes the group and marks the given warnings that the group did not collect for cleanup.
    /// </summary>
    /// <param name="snapshot"></param>
    /// <param name="excludeAdding"></param>
    public void ReleaseWarningGroup(Guid snapshot, ICollection<Guid> excludeAdding)
    {
      // Like ReleaseWarningGroup, but it also marks the IDs in excludeAdding that the group did
      // not collect. For example, if the group collected {A, B} and excludeAdding is {B, C}, only
      // C is marked and deleted at the next cleanup.
      HashSet<Guid> toRemove;
      try
      {
        if (!warningGroups.TryRemove(snapshot, out toRemove))
        {
          return;
        }
        // Returns only when both sets are empty. A group that collected nothing still marks the
        // given IDs.
        if (!toRemove.Any() && !excludeAdding.Any())
        {
          return;
        }

        foreach (var item in excludeAdding.Except(toRemove))
        {
          var ok = parentage.TryAdd(item, null);
        }
        // long running worker task might be doing our work here, but just in case.
        cleanup.DebounceWithNagles(Cleanup, 1000 * 60);
      }
      catch (Exception e)
      {
        Log.WriteException(LogLevel.Error, e, e.Message);
      }
    }

  }
}
