/*
 * Serves paged entity queries as XML, either as one page chosen by page number or as a long poll
 * that reruns the query until rows appear or a time limit passes. BuildPagedBatchPayload merges
 * the request's filter into the caller's, gets rows from one path or the other, works out a total
 * count and passes both to BuildEntityXml. For the length of the wait, the long poll path
 * subscribes a PagingState handler to the messaging service and guards that state's Handled flag
 * with a lock.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Xml.Linq;
using System.Threading.Tasks;
namespace Singletons
{
    public partial class EntityController : ApiController
    {
        /// <summary>
        /// Returns the main rows and, when deletions are requested, rows from
        /// PastAndPresentEntities. Both lists are empty if nothing is found before the deadline.
        /// The main query takes PageSize + 1 rows so the caller can tell whether more rows exist.
        /// </summary>
        private async Task<(IList, IList)> QueryEntitiesLongPollAsync(ISession session, FilterExpression filter, PagedQueryRequest queryRequest)
        {
            var pagingState = new PagingState();
            pagingState.Request = queryRequest;
            // State serves only as the lock object for Handled.
            pagingState.State = new object();
            // Starting as true makes the first pass query at once.
            pagingState.Handled = true;

            var sort = pagingState.Request.GetSortExpression();

            IList items = new List<DBObject>();
            IList pagedItems = new List<PastAndPresentEntities>();
            // Despite its name, this is the wait in milliseconds between polls.
            var totalCount = 1000;

            EventHandler<MessageReceivedEventArgs> messageReceived = pagingState.OnMessageReceived;
            // The handler is detached in the finally block, so it is removed even if a query
            // throws.
            ApiContext.MessagingServices.MessageReceived += messageReceived;

            try
            {
                FilterExpression secondaryFilter = null;
                if (pagingState.Request.QueryParams.IncludeDeletion)
                {
                    secondaryFilter = pagingState.Request.GetFilterForEntityDeletion();
                }

                var now = DateTime.UtcNow;
                // This is a deadline, not a start time: a LongPollS of 30 seconds allows about 30
                // one-second rounds.
                var startedAt = now.Add(pagingState.Request.LongPollS);

                while (now < startedAt && items.Count == 0 && pagedItems.Count == 0)
                {
                    var handled = false;
                    // now we are going to try to not execute two threads at the same time in this block of code
                    // to make sure no object is considered for firing multiple times
                    lock (pagingState.State)
                    {
                        // Reading and clearing the flag in one step means a later pass queries
                        // again only if Handled was set true after this check.
                        handled = pagingState.Handled;
                        pagingState.Handled = false;
                    }

                    if (handled)
                    {
                        items = session
                            .CreateQuery(pagingState.Request.TypeInfo.Type)
                            .Where(filter)
                            .OrderBy(sort)
                            .Top(pagingState.Request.QueryParams.PageSize + 1)
                            .List();

                        // The deletion query takes exactly PageSize rows, with no extra row for
                        // detecting more.
                        if (pagingState.Request.QueryParams.IncludeDeletion && secondaryFilter != null)
                        {
                            pagedItems = session
                                .CreateQuery<PastAndPresentEntities>()
                                .Where(secondaryFilter)
                                .OrderBy(sort)
                                .Top(pagingState.Request.QueryParams.PageSize)
                                .List();
                        }
                    }

                    if (items.Count != 0 || pagedItems.Count != 0)
                    {
                        break;
                    }

                    await Task.Delay(totalCount);
                    now = DateTime.UtcNow;
                }
            }
            finally
            {
                ApiContext.MessagingServices.MessageReceived -= messageReceived;
            }
            return (items, pagedItems);
        }
        private async Task<XElement> BuildPagedBatchPayload(ISession session, FilterExpression filter, PagedQueryRequest queryRequest)
        {
            // The page query and both total counts use this combined filter.
            filter = IXLAVO.ORM.Filter.And(filter, queryRequest.GetFilterExpression());
            var pageFilter = filter;

            var keyProperty = queryRequest.TypeInfo.ORMTypeInfo.PrimaryKey.PropertyName;

            var sortExpression = queryRequest.GetSortExpression();

            // On the long poll path this stays 0, so the total below is just the row count.
            var pageOffset = 0;

            IList latestNewData;
            IList loadedTypes = new List<PastAndPresentEntities>();

            if (queryRequest.QueryParams.LongPoll)
            {
                (latestNewData, loadedTypes) = await QueryEntitiesLongPollAsync(session, filter, queryRequest);
            }
            else
            {
                var multiplier = queryRequest.QueryParams.Page - 1;
                var pageSize = queryRequest.QueryParams.PageSize;

                // Page is 1-based, so page 3 with a page size of 20 gives an offset of 40.
                pageOffset = multiplier * pageSize;

                if (pageOffset > 0)
                {
                    // Earlier pages are skipped by excluding the keys of the first pageOffset rows
                    // under the same filter and sort.
                    pageFilter = IXLAVO.ORM.Filter.And(filter, IXLAVO.ORM.Filter.NoneOf(keyProperty,
                        IXLAVO.ORM.Filter.Subquery(queryRequest.TypeInfo.Type, keyProperty)
                            .Where(filter)
                            .OrderBy(sortExpression)
                            .Top(pageOffset)));
                }

                latestNewData = session
                    .CreateQuery(queryRequest.TypeInfo.Type)
                    .Where(pageFilter)
                    .OrderBy(sortExpression)
                    .Top(queryRequest.QueryParams.PageSize + 1)
                    .List();
            }

            int totalCount;
            // An extra row means more pages follow, so the full count is queried and the extra row
            // is dropped before the XML is built.
            if (latestNewData.Count == queryRequest.QueryParams.PageSize + 1)
            {
                totalCount = session
                    .CreateQuery(queryRequest.TypeInfo.Type)
                    .Where(filter)
                    .Count();
                latestNewData.RemoveAt(latestNewData.Count - 1);
            }
            else if (queryRequest.QueryParams.Page > 1 && latestNewData.Count == 0)
            {
                // A page past the end returns no rows, so the real count is queried because the
                // offset alone would give a wrong total.
                totalCount = session
                    .CreateQuery(queryRequest.TypeInfo.Type)
                    .Where(filter)
                    .Count();
            }
            else
            {
                // Here this page is the last one: page 3 of size 20 with 7 rows gives 40 + 7 = 47.
                totalCount = pageOffset + latestNewData.Count;
            }

            // A session that is already an IDBObjectGetter is used as is. Otherwise an
            // OperatorSession for the current Operator is opened and then disposed once the XML is
            // built.
            if (session is IDBObjectGetter)
            {
                return BuildEntityXml(session, latestNewData.Cast<DBObject>(), loadedTypes.Cast<PastAndPresentEntities>(), totalCount, queryRequest);
            }

            using (var operatorSession = new OperatorSession(ApiContext.GetSession(), Operator))
            {
                return BuildEntityXml(operatorSession, latestNewData.Cast<DBObject>(), loadedTypes.Cast<PastAndPresentEntities>(), totalCount, queryRequest);
            }
        }
    }
}
