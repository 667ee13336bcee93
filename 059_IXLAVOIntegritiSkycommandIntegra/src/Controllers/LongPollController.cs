/*
 * Serves a long-poll endpoint that holds a request open until data the client watches has changed,
 * then returns every enabled kind of update in one response. Update builds one DelayedDataFetcher
 * per enabled parameter block, each made by a private Update* method from a fetch delegate, a
 * message predicate and a noDelay flag. Each fetch delegate appends into a list that Update owns,
 * and the response is composed only after every fetch task has finished. Before a fetcher is
 * created, database pre-checks can set noDelay when matching data already exists past the client's
 * cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using IXLAVO.Integriti.DbObjectDtos.Dto;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Common.DTOs;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Filters;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Services;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils;
using Microsoft.Extensions.Options;
using DtoEnumExtensions = IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Utils.DtoEnumExtensions;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using System.Data.SqlTypes;
using System.Collections.Concurrent;
using EntityType = IXLAVO.Integriti.DbObjects.EntityType;
using ChangeType = IXLAVO.ORM.ChangeType;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server.Controllers;

[ExceptionLoggingFilter]
[RoutePrefix("api/LongPoll")]
public class LongPollController : ApiInfoController
{
  private readonly IDelayedDataFetcherFactory _delayedDataFetcherFactory;
  private readonly ISessionProvider _sessionProvider;
  private readonly IReviewManager _reviewManager;
  private readonly IUserPermissionOracle _userPermissionOracle;
  /// <summary>
  /// Holds the bound options value; ReviewPageSize caps how many reviews one poll returns.
  /// </summary>
  private readonly LongPollConfig _config;


  public LongPollController(IDelayedDataFetcherFactory ff, ISessionProvider dbm, IReviewManager rm, IUserPermissionOracle permOracle, IOptions<LongPollConfig> config)
  {
    _delayedDataFetcherFactory = ff;
    _sessionProvider = dbm;
    _reviewManager = rm;
    _userPermissionOracle = permOracle;
    _config = config.Value;
  }

  [HttpPost]
  [Route("Update")]
  [Authorize]
  public async Task<LongPollResponse> Update(LongPollRequest request)
  {
    var reviews = new List<ReviewDto>();
    var actionStatuses = new List<SkycommandActionStatusMessageDto>();
    var entityStates = new List<EntityStateDto>();
    var entityChanges = new List<EntityChange>();

    // The first fetcher does nothing and matches no message, so the list is never empty even when
    // every parameter block is disabled or null; Task.WhenAny throws on an empty collection.
    var fetchers =
      new[]
        {
          _delayedDataFetcherFactory.CreateDelayedDataFetcher(_ => Task.CompletedTask, _ => false, false)
        }.Concat(request.ReviewParams?.Enabled ?? false
                   ? new[] { UpdateReviews(request, reviews) }
                   : Array.Empty<DelayedDataFetcher>()).Concat(
        request.ActionStatusParams?.Enabled ?? false
          ? new[] { UpdateActionStatuses(request, actionStatuses) }
          : Array.Empty<DelayedDataFetcher>()).Concat(
        request.EntityStateParams?.Enabled ?? false
          ? new[] { UpdateEntityStates(request, entityStates) }
          : Array.Empty<DelayedDataFetcher>()).Concat(
        request.EntityChangeParams?.Enabled ?? false
          ? new[] { UpdateEntityChanges(request, entityChanges) }
          : Array.Empty<DelayedDataFetcher>()).ToList();

    // Every fetcher's task is started here, before any await, so each one can begin watching at
    // once.
    var fetchingTasks = fetchers.Select(x => x.FetchData()).ToList();

    // Await any one task of those generating the fetchingTasks
    await Task.WhenAny(fetchingTasks);
    // If one returns (some data has changed), signal all to run, allowing all to bundle up their Task into the reponse
    fetchers.ForEach(x => x.SignalToRun(null));
    // Now await everything to complete before composing the response
    await Task.WhenAll(fetchingTasks);

    // Each list was filled by its fetch delegate, and the response is built only after WhenAll;
    // OfType also narrows the element type to ReviewBaseDto.
    return new LongPollResponse()
    {
      Reviews = reviews.OfType<ReviewBaseDto>().ToList(),
      InvokeActionStatusMessages = actionStatuses.ToList(),
      EntityStates = entityStates.ToList(),
      EntityChanges = entityChanges.ToList()
    };
  }

  private DelayedDataFetcher UpdateReviews(LongPollRequest request, List<ReviewDto> reviews)
  {
    var queryParams = request.ReviewParams;

    // This writes the defaults back into the request object, and both the pre-check and the fetch
    // read these values. A default DateTime.MinValue is raised to SqlDateTime.MinValue so the
    // comparison stays within the SQL datetime range.
    queryParams.IdsExcluded ??= [];
    queryParams.InsertedAfterUtc = queryParams.InsertedAfterUtc < SqlDateTime.MinValue.Value
                           ? SqlDateTime.MinValue.Value
                           : queryParams.InsertedAfterUtc;

    var noDelay = request.NoDelay;

    // If a review inserted since the cursor and not excluded already exists, the fetcher is
    // created with noDelay even when the request did not ask for it.
    using (var rSession = _reviewManager.GetReviewSession())
      if (rSession.CreateLinqQuery<Review>()
          .Any(x => x.UTCTimeInserted >= queryParams.InsertedAfterUtc &&
                    !queryParams.IdsExcluded.Contains(x.ID))) noDelay = true; //we have found an event we want to send to the client

    IDelayedDataFetcherFactory unitOfWorkFactory = _delayedDataFetcherFactory;
    Func<Message, Task> fetch = m =>
    {
      List<Guid> ReviewIds;
      List<ReviewDto> reviewDtoList;

      using (var rSession = _reviewManager.GetReviewSession())
      {
        // Only IDs are taken here: at most ReviewPageSize reviews, oldest generation time first.
        // ToList runs the query before the ID projection.
        ReviewIds = rSession.CreateLinqQuery<Review>()
          .Where(x => x.UTCTimeInserted >= queryParams.InsertedAfterUtc && !queryParams.IdsExcluded.Contains(x.ID))
          .OrderBy(x => x.UTCTimeGenerated).Take(_config.ReviewPageSize).ToList().Select(x => x.ID).ToList();
      }

      using (var session = _sessionProvider.GetSession())
      {
        // this is in a separate block because the Review Session and the (normal) Session can't work at the same time.
        reviewDtoList = session.CreateLinqQuery<Review>().Where(x => ReviewIds.Contains(x.ID))
          .OrderBy(x => x.UTCTimeGenerated).ToList().Select(x => x.ToDto()).ToList();
      }

      reviews.AddRange(reviewDtoList);

      return Task.CompletedTask;
    };

    // Only ReviewInsertedMessage triggers this fetcher; other messages return false.
    return unitOfWorkFactory.CreateDelayedDataFetcher(fetch,
      m => m is ReviewInsertedMessage,
      noDelay);
  }


  private DelayedDataFetcher UpdateActionStatuses(LongPollRequest request, List<SkycommandActionStatusMessageDto> actionStatuses)
  {
    var queryParams = request.ActionStatusParams;

    // The predicate below fills this queue as messages arrive, and the fetch delegate copies it
    // into the response list. Enumerating a ConcurrentQueue reads a snapshot without dequeuing, so
    // entries stay in the queue.
    var statusQueue = new ConcurrentQueue<SkycommandActionStatusMessageDto>();

    IDelayedDataFetcherFactory unitOfWorkFactory = _delayedDataFetcherFactory;
    Func<Message, Task> fetch = m =>
    {
      actionStatuses.AddRange(statusQueue);
      if (m is SkycommandActionStatusMessage)
      {
        // When the triggering message is a SkycommandActionStatusMessage, the fetch task finishes
        // after a 50 ms delay instead of at once.
        return Task.Delay(50);
      }

      return Task.CompletedTask;
    };

    return unitOfWorkFactory.CreateDelayedDataFetcher(fetch,
      m =>
      {
        // Status messages from other originators are ignored. Every matching status is queued, but
        // the fetcher is triggered only when the state is a complete state, so intermediate states
        // are sent together with the final one.
        var msg = m as InvokeActionStatusMessage;
        if (msg != null && msg.OriginatorID == queryParams.OriginatorId)
        {
          var p = ConvertInvokeActionMessageState(msg);
          statusQueue.Enqueue(p.ToDto());
          return msg.State.IsCompleteState();
        }
        var pMsg = m as SkycommandActionStatusMessage;
        if (pMsg != null && pMsg.OriginatorID == queryParams.OriginatorId)
        {
          statusQueue.Enqueue(pMsg.ToDto());
          return pMsg.State.IsCompleteState();
        }

        return false;
      }, request.NoDelay);
  }


  /// <summary>
  /// Copies matching properties, then maps Error to Result: OK gives OK, NoPermission gives
  /// Fail_No_Permission, and any other value gives Fail_UnknownReason.
  /// </summary>
  private SkycommandActionStatusMessage ConvertInvokeActionMessageState(InvokeActionStatusMessage invokeActionStatusMessage)
  {
    var result = PropertyCopy<SkycommandActionStatusMessage>.CopyFrom(invokeActionStatusMessage);
    switch (invokeActionStatusMessage.Error)
    {
      case InvokeActionStatusMessage.ActionErrors.OK:
        result.Result = SkycommandActionStatusMessage.Results.OK;
        break;
      case InvokeActionStatusMessage.ActionErrors.NoPermission:
        result.Result = SkycommandActionStatusMessage.Results.Fail_No_Permission;
        break;
      default:
        result.Result = SkycommandActionStatusMessage.Results.Fail_UnknownReason;
        break;
    }

    return result;
  }

  private DelayedDataFetcher UpdateEntityStates(LongPollRequest request, List<EntityStateDto> stateDtos)
  {
    var evp = request.EntityStateParams;

    var entityIdSet = evp.EntityIds.ToHashSet();
    // seenIds collects the SenseEntity1 IDs of the requested NamedActions, so the predicate also
    // reacts to state changes on those sensed entities.
    var seenIds = new HashSet<long>();
    // Only IDs whose natural key decodes to EntityType.NamedAction go into this list.
    var entityIdList = evp.EntityIds.Where(x => NaturalKey.GetEntityType(x) == EntityType.NamedAction).ToList();

    var noDelay = request.NoDelay;
    var rowVersion = evp.EntityStateRowVersion;

    using (var session = _sessionProvider.GetSession())
    {
      if (entityIdList.Any())
      {
        var senseEntityIds = session.CreateLinqQuery<NamedAction>()
          .Where(x => entityIdList.Contains(x.ID) && x.SenseEntity1 != null)
          .Select(x => x.SenseEntity1)
          .ToList()
          .Select(x => x.ID);

        foreach (var id in senseEntityIds)
        {
          seenIds.Add(id);
        }
      }

      // With a cursor of 0 no pre-check runs, and the fetch then returns every state of the listed
      // entities, since any positive RowVersion passes the filter.
      if (rowVersion > 0)
      {
        if (session.CreateLinqQuery<EntityState>()
            .Any(x => entityIdSet.Contains(x.Entity.ID) && x.RowVersion > rowVersion)) noDelay = true;
      }
    }

    Func<Message, Task> fetch = m =>
    {
      using (var session = _sessionProvider.GetSession())
      {
        // Process EntityStates
        var entityStates = session.CreateLinqQuery<EntityState>().Where(x => entityIdSet.Contains(x.Entity.ID) && x.RowVersion > rowVersion)
          .ToList();
        var stateObjects = entityStates
          .Select(x =>
          {
            // The DTO type is chosen by name: the runtime type name plus a string-table suffix.
            // Single requires exactly one type with that name in the EntityStateDto assembly.
            var typeName = x.GetType().Name + StringTable.GetString(191);
            var dto = Activator.CreateInstance(typeof(EntityStateDto).Assembly.GetTypes().Single(t => t.Name == typeName)) as EntityStateDto;
            DtoExtensions.CopyPropertiesToDto<EntityState, EntityStateDto>(new Dictionary<DBObject, DBObjectDto>(), x, dto);
            return dto;
          }).ToList();

        stateDtos.AddRange(stateObjects);

        // Process NamedActions and their derived EntityStates from SenseEntity1.
        if (entityIdList.Any())
        {

          // For each NamedAction whose sensed entity's state has moved past the cursor, that
          // state's DTO is reported with ID and Entity replaced by the action's own ID and DTO, so
          // the client sees it keyed by the action.
          var namedActionStateObjects = session.CreateLinqQuery<NamedAction>().Where(x => entityIdList.Contains(x.ID) && x.SenseEntity1 != null && x.SenseEntity1.State.RowVersion > rowVersion)
            .ToList()
            .Select(x =>
            {
              ActionInfo.GetActionPredicates(x.Action.ActionType);

              var state = x.SenseEntity1?.State?.ToDto();
              state.ID = x.ID;
              state.Entity = x.ToDto();
              return state;

            })
            .Where(x => x != null)
            .ToList();

          stateDtos.AddRange(namedActionStateObjects);
        }
      }

      return Task.CompletedTask;
    };

    return _delayedDataFetcherFactory.CreateDelayedDataFetcher(fetch,
      m =>
      {
        var msg = m as IXLAVO.ORM.DataChangedMessage;
        // Triggers on a DataChangedMessage for an EntityState type when any long identity is a
        // requested entity or a sensed entity found above.
        if (msg != null && typeof(EntityState).IsAssignableFrom(msg.EntityType) && msg.Identities.OfType<long>().Any(id => entityIdSet.Contains(id) || seenIds.Contains(id)))
        {
          return true;
        }

        return false;
      }, noDelay);
  }


  private DelayedDataFetcher UpdateEntityChanges(LongPollRequest request, List<EntityChange> changes)
  {
    var evp = request.EntityChangeParams;

    var noDelay = request.NoDelay;
    var rowVersion = evp.EntityRowVersion;

    HashSet<long> entityIds;

    using (var session = _sessionProvider.GetSession())
    {
      // ListedOnly watches just the IDs in the request, and a null list becomes an empty set. Any
      // other scope watches every entity of MyEntitiesController.SupportedEntityTypes that the
      // current database user can control.
      if (evp.WatchFor == EntityQueryParameters.Scope.ListedOnly)
      {
        entityIds = evp.EntityIds?.ToHashSet() ?? new HashSet<long>();
      }
      else
      {
        var user = this.GetDbUser(session);
        entityIds = _userPermissionOracle.GetControllableEntities(user, MyEntitiesController.SupportedEntityTypes);
      }

      // As with entity states, a cursor of 0 skips the pre-check, and the fetch returns every
      // watched entity.
      if (rowVersion > 0)
      {
        if (session.CreateLinqQuery<Entity>()
            .Any(x => entityIds.Contains(x.ID) && x.RowVersion > rowVersion)) noDelay = true;
      }
    }

    Func<Message, Task> fetch = m =>
    {
      using (var session = _sessionProvider.GetSession())
      {
        List<Entity> entityList = session.CreateLinqQuery<Entity>()
          .Where(x => entityIds.Contains(x.ID) && x.RowVersion > rowVersion)
          .ToList();

        // Each entity past the cursor is reported as an Update change carrying its full DTO,
        // whatever kind of change raised its RowVersion.
        changes.AddRange(entityList
          .Select(x => new EntityChange()
            { Id = x.ID, ChangeType = ChangeType.Update.ToDto(), Item = x.ToDto() })
          .ToList());
      }

      return Task.CompletedTask;
    };

    return _delayedDataFetcherFactory.CreateDelayedDataFetcher(fetch,
      m =>
      {
        var msg = m as DataChangedMessage;
        // Triggers on a DataChangedMessage for an Entity type whose long identities include a
        // watched ID. The set is fixed when the fetcher is built, so entities that become
        // controllable later are not watched in this poll.
        if (msg != null && typeof(Entity).IsAssignableFrom(msg.EntityType) && msg.Identities.OfType<long>().Any(entityChange => entityIds.Contains(entityChange)))
        {
          return true;
        }

        return false;
      }, noDelay);
  }
}
