/*
 * Answers list requests for a database object type as paged XML, or as a single long-poll review
 * result. ListPage reads the paging and sort settings from the query string and fetches enough
 * sorted rows to cover the requested page. It trims them to one page, works out a total, and hands
 * the rows to WriteResults. For review types with a "long" parameter, it hands off instead to
 * RespondWithReview, which uses the time-parsing helpers. Both paths end in SendResponse, which
 * writes to the response and context fields shared by the partial class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    internal partial class RequestHandler2
    {
        /// <summary>
        /// Reads a required whole-second timeout; only values 1 to 45 are accepted, so "0", "46" or
        /// "abc" all throw.
        /// </summary>
        private TimeSpan ParseTimeSpan(RequestHandler request, string name)
        {
            var val = request.QueryString[name];
            if (val == null)
            {
                throw new Exception($"'{name}' is a mandatory parameter");
            }

            if (!int.TryParse(val, out var v) || v < 1 || v > 45)
            {
                throw new Exception(
                    $"Invalid format for the '{name}' tlcParameter (value was '{val}'. Parameter '{name}' must be an integer from 0 to 45.");
            }

            return TimeSpan.FromSeconds(v);
        }

        private void ListPage(RequestHandler request, DBObjectTypeInfo dbo, FilterExpression queryFilter)
        {
            // Review types asked with a "long" parameter skip paging entirely and wait for one new
            // review.
            if (typeof(ReviewBase).IsAssignableFrom(dbo.Type) && request.QueryString["long"] != null)
            {
                RespondWithReview(request, queryFilter);
                return;
            }

            var pageLengthStr = request.QueryString["tlcpagelength"];
            var pageNumberStr = request.QueryString["tlcpagenumber"];
            // Non-numeric values make Convert.ToInt32 throw; zero or negative values fall back to
            // the defaults. pageLength acts as the 1-based page index and pageNumber as the rows
            // per page.
            int pageLength = Convert.ToInt32(pageLengthStr ?? "1");
            if (pageLength <= 0) pageLength = 1;
            int pageNumber = Convert.ToInt32(pageNumberStr ?? "25");
            if (pageNumber <= 0) pageNumber = 25;
            // Example: pageLength 3 and pageNumber 25 give startIndex 50, so the query below asks
            // for the top 76 rows.
            int startIndex = (pageLength - 1) * pageNumber;


            var keyProperty = dbo.ORMTypeInfo.PrimaryKey.PropertyName;
            SortExpression sorting = BuildSortExpression(request, dbo);
            
            using (var session = CreateSession(dbo.Type))
            {
                // The ORM's queries take no offset, so the leading rows of earlier pages are
                // fetched with this one and dropped here; the sort keeps the pages apart.
                // One row beyond the page size is fetched only to learn whether more rows follow;
                // it is never returned to the caller.
                IList res = session.CreateQuery(dbo.Type).Where(queryFilter).OrderBy(sorting).Top(startIndex + pageNumber + 1).List();
                // The res.Count check stops the loop once the list is empty, when fewer rows exist
                // than the pages being skipped.
                for (int skipped = 0; skipped < startIndex && res.Count > 0; skipped++)
                    res.RemoveAt(0);

                int total;
                // A full extra row means later rows exist, so the total needs a separate count
                // query. The extra row is then dropped to keep the page at pageNumber rows.
                if (res.Count == pageNumber + 1)
                {
                    total = session.CreateQuery(dbo.Type).Where(queryFilter).Count();
                    res.RemoveAt(res.Count - 1);
                }
                else if (res.Count == 0)
                {
                    total = session.CreateQuery(dbo.Type).Where(queryFilter).Count();
                }
                else
                {
                    // A short page is the last one, so the total follows without a query. Example:
                    // startIndex 50 and 10 rows left give 60.
                    total = startIndex + res.Count;
                }

                // When the query session can resolve objects itself, it serializes the rows.
                // Otherwise a separate operator session is opened for serialization while the
                // query session stays open.
                if (session is IDBObjectGetter)
                {
                    WriteResults(session, request, res.Cast<DBObject>(), total, pageLength, pageNumber);
                    return;
                }

                using (var searcherSession = new OperatorSession(serverConnection.GetSession(), currentOperator))
                {
                    WriteResults(searcherSession, request, res.Cast<DBObject>(), total, pageLength, pageNumber);
                }
            }
        }

        /// <summary>
        /// Returns defaultTime when the parameter is absent. A whole number from 0 to maxSeconds
        /// means that many seconds before now, so "30" gives now minus 30 s. Any other value,
        /// including a larger number, is tried as a date string before the method throws.
        /// </summary>
        private DateTime ParseDateSetting(RequestHandler request, string name, int maxSeconds, DateTime defaultTime)
        {
            var val = request.QueryString[name];

            if (val == null)
            {
                return defaultTime;
            }

            if (int.TryParse(val, out var v) && v >= 0 && v <= maxSeconds)
            {
                var now = DateTime.Now;
                return now.AddSeconds(-1 * v);
            }

            if (DateTime.TryParse(val, out var timeFrom))
            {
                return timeFrom;
            }

            throw new Exception(
                $"Invalid format for the '{name}' tlcParameter (value was '{val}'. Parameter '{name}' must be an integer between 0 and {maxSeconds} or a valid date time string.");
        }

        private SortExpression BuildSortExpression(RequestHandler request, DBObjectTypeInfo dbo)
        {
            SortExpression sort = new SortExpression();
            SortOrder sortOrder = SortOrder.Ascending;
            // ToLower makes "DESC" and "desc" equal; any other value, including an unknown one,
            // leaves the order ascending.
            string sortorder = request.QueryString["dir"]?.ToLower();
            if (sortorder != null)
            {
                if (sortorder == "desc")
                {
                    sortOrder = SortOrder.Descending;
                }
            }
            string sortProperty = request.QueryString["tlcsort"];
            // With no tlcsort given, review types sort by DateTime and both audit types by ID. All
            // other types sort by their primary key, so the order always rests on a single named
            // property.
            if (sortProperty == null)
            {
                if (typeof(ReviewBase).IsAssignableFrom(dbo.Type))
                {
                    sortProperty = "DateTime";
                }
                else if (typeof(AuditRecord).IsAssignableFrom(dbo.Type))
                {
                    sortProperty = "ID";
                }
                else if (typeof(AuditEntry).IsAssignableFrom(dbo.Type))
                {
                    sortProperty = "ID";
                }
                else
                {
                    sortProperty = dbo.ORMTypeInfo.PrimaryKey.PropertyName;
                }
            }
            sort.Add(sortProperty, sortOrder);
            return sort;
        }

        private void WriteResults(ISession session, RequestHandler request, IEnumerable<DBObject> results, int startIndex, int pageLength, int pageNumber)
        {
            // Divides startIndex by pageNumber and rounds up; for example, 51 and 25 give 3.
            int currentPage = (int)Math.Ceiling((double)startIndex / pageNumber);
            int count = results.Count();
            XElement el = new XElement("IntegritiResponse");
            el.SetAttributeValue("startIndex", startIndex);
            el.SetAttributeValue("pageLength", pageLength);
            el.SetAttributeValue("pageNumber", pageNumber);
            el.SetAttributeValue("currentPage", currentPage);
            el.SetAttributeValue("count", count);
            DbObjectXmlReader searcher = new DbObjectXmlReader(session);
            if (request.GetWithoutImages)
            {
                // Photographs are then written as references rather than embedded image data.
                searcher.ForcePhotographsToBeReferences = true;
            }
            foreach (var res in results)
            {
                el.Add(searcher.Serialize(res, false));
            }
            SendResponse(HttpStatusCode.OK, el);
        }

        private void RespondWithReview(RequestHandler request, FilterExpression queryFilter)
        {
            var timeout = ParseTimeSpan(request, "long");
            // The "from" point defaults to three seconds ago and "since" to now. Both accept at
            // most 300 seconds back.
            var timeFrom = "from";
            var maxInterval = 300;
            var lastPoll = ParseDateSetting(request, timeFrom, maxInterval, DateTime.Now.AddSeconds(-3));
            var since = ParseDateSetting(request, "since", 300, DateTime.Now);

            using (var session = (ISession)serverConnection.CurrentProvider.GetReviewSource())
            {
                var result = ActionCommands.FindReviewSince(session, lastPoll, timeout, queryFilter, since);
                // No matching review within the timeout still answers 200, with an empty Review
                // element.
                if (result == null)
                {
                    SendResponse(HttpStatusCode.OK, new XElement("Review", ""));
                    return;
                }

                var xml = new XElement("IntegritiResponse");
                // The review source session is kept only for the search; serialization uses a
                // separate operator session for the current operator.
                using (var searcherSession = new OperatorSession(serverConnection.GetSession(), currentOperator))
                {
                    var reviewXml = new DbObjectXmlReader(searcherSession);
                    xml.Add(reviewXml.Serialize(result, false));
                }

                SendResponse(HttpStatusCode.OK, xml);
            }
        }

        private void SendResponse(HttpStatusCode status, XElement xml)
        {
            HttpListenerExtensions.SetStatusCode(response, status);
            // Response compression stays on unless the service settings disable it.
            FilterBuilder.WriteResponse(context, xml, !serviceSettings.DisableResponseCompression);
        }

        private void SendError(string message, HttpStatusCode status = HttpStatusCode.InternalServerError)
        {
            // Unlike SendResponse, this passes autoLog and defaults the status to 500.
            FilterBuilder.WriteErrorResponse(context, autoLog, message, status);
        }
    }
}
