/*
 * Turns a REST paged query into ORM sort and filter expressions for one DB object type. The
 * constructor adjusts the supplied PagedQueryParams in place. It fills a default sort property,
 * parses the generated-time string, and decides whether long polling stays on, which then fixes
 * page size, poll duration and whether deleted rows are included. GetSortExpression,
 * GetFilterExpression and GetFilterForEntityDeletion read those adjusted values, so they rely on
 * the parameterised constructor having run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.Http;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    public class PagedQueryRequest
    {
        public HttpRequestMessage Request;
        public DBObjectTypeInfo TypeInfo;
        public NameValueCollection FilterParams;
        public TimeSpan LongPollS;
        public DateTime UTCTimeGenerated;
        public const string UTCTimeGeneratedPropertyName = nameof(PagedQueryParams.UTCTimeGenerated);
        public List<string> PropertiesToInclude;
        public bool IsOfTypeReview;

        private const string m_rowVersionPropertyName = "RowVersion";

        public PagedQueryParams QueryParams;

        /// <summary>
        /// Sets the defaults: an empty include list, a zero poll span and MinValue, which the rest
        /// of the class treats as "no time given". The other constructor chains here first, so
        /// these hold unless it overwrites them.
        /// </summary>
        public PagedQueryRequest()
        {
            PropertiesToInclude = new List<string>();
            LongPollS = TimeSpan.Zero;
            UTCTimeGenerated = DateTime.MinValue;
        }

        public PagedQueryRequest(DBObjectTypeInfo typeInfo, HttpRequestMessage request, PagedQueryParams queryParams) : this()
        {
            QueryParams = queryParams;
            TypeInfo = typeInfo;
            IsOfTypeReview = typeof(ReviewBase).IsAssignableFrom(typeInfo.Type);

            Request = request;

            if (!string.IsNullOrEmpty(QueryParams.AdditionalProperties))
            {
                // Splits on commas and trims each part, so "Name, Site " becomes ["Name", "Site"];
                // a doubled comma leaves an empty string in the list.
                PropertiesToInclude = QueryParams.AdditionalProperties.Split(new char[] { ',' }).Select(p => p.Trim()).ToList();
            }
            // The default sort is chosen by type, tested in this order: ReviewBase, then
            // AuditRecord, then AuditEntry, and otherwise the primary key property.
            if (string.IsNullOrEmpty(QueryParams.SortProperty))
            {
                if (typeof(ReviewBase).IsAssignableFrom(typeInfo.Type))
                {
                    QueryParams.SortProperty = "ReviewSortColumn";
                }
                else if (typeof(AuditRecord).IsAssignableFrom(typeInfo.Type))
                {
                    QueryParams.SortProperty = "AuditRecordSortColumn";
                }
                else if (typeof(AuditEntry).IsAssignableFrom(typeInfo.Type))
                {
                    QueryParams.SortProperty = "AuditEntrySortColumn";
                }
                else
                {
                    QueryParams.SortProperty = typeInfo.ORMTypeInfo.PrimaryKey.PropertyName;
                }
            }
            // An empty string gives MinValue; text that does not parse throws
            // InvalidOperationException before any long-poll setup.
            UTCTimeGenerated = GetValidUTC(QueryParams.UTCTimeGenerated, nameof(QueryParams.UTCTimeGenerated));

            if (QueryParams.LongPoll)
            {
                if (!IsOfTypeReview) //longpolling on lastevent works because we double roundtrip until nothing is returned. For reviews, we just check against the date of the request. Might be a little wasteful.
                {
                    // Non-review long polling needs a RowVersion property. Clamping a negative
                    // value to 0 guarantees that GetFilterExpression adds a "RowVersion > n"
                    // filter; types without the property fall back to a normal query.
                    if (TypeInfo.ORMTypeInfo.HasProperty(nameof(PastAndPresentEntities.RowVersion)))
                    {
                        QueryParams.SortProperty = nameof(PastAndPresentEntities.RowVersion);
                        if (QueryParams.RowVersion < 0)
                        {
                            QueryParams.RowVersion = 0; //Apparently controllers can be reused per session so we need to make sure that this value is always set.
                        }
                    }
                    else
                    {
                        QueryParams.LongPoll = false;
                    }
                }
                else
                {
                    // Reviews poll against a baseline time: once a time is supplied, results are
                    // sorted by it and deletion rows are dropped.
                    if (UTCTimeGenerated != DateTime.MinValue)
                    {
                        QueryParams.SortProperty = nameof(QueryParams.UTCTimeGenerated);
                        QueryParams.IncludeDeletion = false;
                    }
                    else //We are requesting the first round trip from a longpoll. This is so that we can set a baseline date.
                    {
                        QueryParams.LongPoll = false;
                    }
                }
            }

            if (QueryParams.LongPoll)
            {//It is assumed that this is done in another thread.
                QueryParams.PageSize = 1; //Short circuit if there is more than one row. Pointless waiting for the others.
                // LongPollTime is read as seconds, so a value of 30 gives a 30-second span.
                LongPollS = TimeSpan.FromSeconds(QueryParams.LongPollTime);
            }
            else
            {
                // Deletion rows are only ever requested while long polling.
                QueryParams.IncludeDeletion = false;
            }

            if (!typeof(Entity).IsAssignableFrom(TypeInfo.Type))
            {
                QueryParams.IncludeDeletion = false; //Filtering by delete state is a request on whether the dbobject is still there.
            }
        }

        /// <summary>
        /// Parses with DateTime.TryParse using the current culture. The error text puts the
        /// parameter name before the value.
        /// </summary>
        private DateTime GetValidUTC(string dateString, string paramName)
        {
            if (string.IsNullOrEmpty(dateString))
            {
                return DateTime.MinValue;
            }

            DateTime utc;
            if (DateTime.TryParse(dateString, out utc))
            {
                return utc;
            }

            throw new InvalidOperationException(string.Format("Poorly formed DateTime: {1} = {0}", dateString, paramName));
        }

        /// <summary>
        /// Builds a single sort key, ascending unless Descending was requested.
        /// </summary>
        public SortExpression GetSortExpression()
        {
            var sort = new SortExpression();
            var sortOrder = ORM.SortOrder.Ascending;
            if (QueryParams.SortOrder == PagedQueryParams.SortOrders.Descending)
            {
                sortOrder = ORM.SortOrder.Descending;
            }

            _ = sort.Add(QueryParams.SortProperty, sortOrder);

            return sort;
        }

        public FilterExpression GetFilterExpression()
        {
            // These paging and control parameters are excluded so that BuildFilter does not treat
            // them as property filters.
            var exceptionPropertyNames = new[] { nameof(QueryParams.SortProperty), nameof(QueryParams.FullObject), nameof(QueryParams.Page), nameof(QueryParams.LongPoll), nameof(QueryParams.PageSize), nameof(QueryParams.RowVersion), nameof(QueryParams.UTCTimeGenerated), nameof(QueryParams.SortOrder), nameof(QueryParams.LongPollTime) };
            // FilterParams is rebuilt from the request URI's query string on each call.
            FilterParams = new NameValueCollection(Request.RequestUri.ParseQueryString());
            //The strongly typed parameters we made earlier should also be handled by the inner filter.
            FilterExpression filter = FilterBuilder.BuildFilter(TypeInfo, FilterParams, exceptionPropertyNames, true);

            if (IsOfTypeReview)
            {
                if (UTCTimeGenerated != DateTime.MinValue)
                {
                    filter = IXLAVO.ORM.Filter.And(filter, new PropertyExpression(nameof(QueryParams.UTCTimeGenerated), OperatorType.Greater, UTCTimeGenerated));
                }
            }
            else
            {
                // For example, RowVersion 120 adds "RowVersion > 120". A negative value adds
                // nothing, which is only possible without long polling, because the constructor
                // clamps it to 0 when long polling.
                if (QueryParams.RowVersion >= 0)
                {
                    filter = IXLAVO.ORM.Filter.And(filter, new PropertyExpression(nameof(QueryParams.RowVersion), OperatorType.Greater, QueryParams.RowVersion));
                }
            }

            return filter;
        }

        /// <summary>
        /// Returns null unless IncludeDeletion survived the constructor, which requires a long poll
        /// on a non-review Entity type that has RowVersion. Otherwise it matches deleted rows with
        /// exactly this RowVersion and this entity type id.
        /// </summary>
        public FilterExpression GetFilterForEntityDeletion()
        {
            if (!QueryParams.IncludeDeletion)
            {
                return null;
            }
            return IXLAVO.ORM.Filter.And(new FilterExpression[] { IXLAVO.ORM.Filter.Equal(nameof(QueryParams.RowVersion), QueryParams.RowVersion), IXLAVO.ORM.Filter.Equal(nameof(PastAndPresentEntities.IsDeleted), true), IXLAVO.ORM.Filter.Equal(nameof(PastAndPresentEntities.TypeId), TypeInfo.EntityInfo.EntityType) });
        }
    }
}
