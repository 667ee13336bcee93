/*
 * Builds filter and sort cache entries from query-string parameters, and runs a virtual card read
 * whose outcome is sent back as XML. GetFilterCacheEntry composes a key from the request
 * parameters and returns any matching entry in filterCache. Otherwise it loads the named saved
 * filter, can rewrite the filter to target the first generic argument of the entity type, and
 * stores the entry when asked. InvokeUntrustedVirtualCardRead prepares the message in one session
 * and then sends it, waiting up to a parsed timeout. When a Timeout parameter was given, it also
 * looks up a matching review and adds its ID and text to the reply.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Singletons
{
    internal partial class RequestHandler2
    {
        private OperatorSession2.CacheEntry GetFilterCacheEntry(RequestHandler request, ISession session)
        {
            string filterName = request.QueryString.Get(ResourceStrings.FromMilliseconds(145659)) ?? "";
            // The parameter is lowered and a missing one becomes "", so descending is false unless
            // the value matches exactly.
            bool descending = ResourceStrings.FromMilliseconds(145819) == (request.QueryString.Get(ResourceStrings.FromMilliseconds(145828)) ?? "").ToLower();
            // The default sort field is the same field name used for the subquery in the
            // inner-type rewrite below.
            string sortField = request.QueryString.Get(ResourceStrings.FromMilliseconds(145857)) ?? ResourceStrings.FromMilliseconds(3385);
            bool useInnerType = ResourceStrings.FromMilliseconds(145737) == (request.QueryString.Get(ResourceStrings.FromMilliseconds(145746)) ?? "").ToLower();
            bool storeInCache = string.Equals(ResourceStrings.FromMilliseconds(145737), (request.QueryString.Get(ResourceStrings.FromMilliseconds(145884)) ?? "").ToLower());

            // An empty or missing filter name throws before the cache or the database is touched.
            if (string.IsNullOrEmpty(filterName))
            {
                throw new Exception(ResourceStrings.FromMilliseconds(145680));
            }

            // The same filter with a different sort or inner-type flag gets its own key, but the
            // storeInCache flag is not part of the key.
            string cacheKey = string.Format(
                ResourceStrings.FromMilliseconds(145913),
                filterName,
                sortField,
                descending ? ResourceStrings.FromMilliseconds(145951) : ResourceStrings.FromMilliseconds(145944),
                useInnerType ? ResourceStrings.FromMilliseconds(145973) : ResourceStrings.FromMilliseconds(145960));

            OperatorSession2.CacheEntry cachedEntry;
            // A cached entry is returned as it is, even when this request did not ask for caching.
            if (filterCache.Entries.TryGetValue(cacheKey, out cachedEntry))
            {
                return cachedEntry;
            }

            // If several saved filters share the name, only the first one returned is used.
            DBObjectFilter savedFilter = session.CreateLinqQuery<DBObjectFilter>().Where(x => x.Name == filterName).FirstOrDefault();
            if (savedFilter == null)
            {
                throw new Exception(ResourceStrings.FromMilliseconds(145984));
            }

            OperatorSession2.CacheEntry entry = new OperatorSession2.CacheEntry
            {
                EntityType = savedFilter.TargetType,
                Filter = savedFilter.FilterExpression,
                Sort = new SortExpression(sortField, descending ? SortOrder.Descending : SortOrder.Ascending)
            };

            // The subquery is built from the original entity type and filter before EntityType is
            // replaced. The new filter keeps inner-type records whose key field is any value
            // selected by the old filter.
            if (useInnerType)
            {
                // A non-generic entity type has no generic arguments, so this is null and the
                // request throws.
                Type innerType = entry.EntityType.GetGenericArguments().FirstOrDefault();
                if (innerType == null)
                {
                    throw new Exception(string.Format(ResourceStrings.FromMilliseconds(146017), entry.EntityType.Name));
                }

                entry.Filter = IXLAVO.ORM.Filter.AnyOf(
                    ResourceStrings.FromMilliseconds(3385),
                    IXLAVO.ORM.Filter.Subquery(entry.EntityType, ResourceStrings.FromMilliseconds(3385)).Where(entry.Filter));
                entry.EntityType = innerType;
            }

            if (storeInCache)
            {
                // AddOrUpdate overwrites an entry that another request stored under the same key.
                filterCache.Entries.AddOrUpdate(cacheKey, key => entry, (key, existing) => entry);
            }

            return entry;
        }

        private void InvokeUntrustedVirtualCardRead(RequestHandler Payload)
        {
            InvokeVirtualCardReadMessage VirtualCardReadMsg = new InvokeVirtualCardReadMessage();
            XElement ResponseElement = new XElement("Response");
            long SequenceNumber;

            // SequenceNumber comes out of LinkReaderToModule, and this session is disposed before
            // the wait begins.
            using (ISession DBSession = new OperatorSession(serverConnection.GetSession(), currentOperator))
            {
                ProcessVirtualCardRead(Payload, VirtualCardReadMsg, DBSession);
                LinkReaderToModule(Payload, VirtualCardReadMsg, DBSession, out SequenceNumber);
            }
            // Timeout takes precedence over TimeoutInSeconds, and its raw text is kept for
            // insertion into the message.
            string TimeoutNumberText = Payload.QueryString.Get("Timeout");

            if (TimeoutNumberText == null)
            {
                TimeoutNumberText = Payload.QueryString.Get("TimeoutInSeconds");
            }

            // The timeout stays zero when neither parameter is present.
            TimeSpan UserResponseTimeout = TimeSpan.Zero;
            string UserResponseMessage = string.Format(@"{{""IntegritiMessageType"": 6,""SequenceNumber"": {0}, ""UserResponseTimeout"": {1},""SessionID"": ""{3}"" }}", VirtualCardReadMsg.SequenceNumber, VirtualCardReadMsg.UserResponseTimeout.TimeTimespan.TotalMilliseconds, VirtualCardReadMsg.UserResponseTimeout.TimeUnit, VirtualCardReadMsg.SessionID);

            if (Payload.QueryString.Get("Timeout") != null)
            {
                UserResponseTimeout = ParseTimeSpan(Payload, "Timeout");
            }
            else if (Payload.QueryString.Get("TimeoutInSeconds") != null)
            {
                UserResponseTimeout = ParseTimeSpan(Payload, "TimeoutInSeconds");
            }

            // The raw timeout text is substituted only when the parsed value is positive.
            if (UserResponseTimeout > TimeSpan.Zero)
            {
                UserResponseMessage = UserResponseMessage.Replace(ResourceStrings.FromMilliseconds(146292), TimeoutNumberText);
            }

            // The time is taken before sending, so reviews written during the wait are later than
            // it.
            DateTime UltimateDate = DateTime.Now;

            if (ActionCommands.SendXmlActionAndWait(serverConnection, VirtualCardReadMsg, UserResponseTimeout, ResponseElement, UserResponseMessage))
            {
                // The review lookup runs only for the Timeout parameter, not for TimeoutInSeconds.
                if (Payload.QueryString.Get("Timeout") != null)
                {
                    using (ISession DBSession = serverConnection.CurrentProvider.GetReviewSource())
                    {
                        // Either a granted or a denied transition counts as a result.
                        List<ReviewBase.Transitions> ResultTransitions = ReviewBase.GrantedTransitions.Union(ReviewBase.DeniedTransitions).ToList();

                        AggregateExpression Filter = IXLAVO.ORM.Filter.And(new FilterExpression[]
                        {
                            IXLAVO.ORM.Filter.AnyOf(ResourceStrings.FromMilliseconds(27300), ResultTransitions),
                            IXLAVO.ORM.Filter.Greater(ResourceStrings.FromMilliseconds(33330), UltimateDate),
                            IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(146311), VirtualCardReadMsg.UserResponseTimeout.ID),
                            IXLAVO.ORM.Filter.Equal(ResourceStrings.FromMilliseconds(146334), SequenceNumber)
                        });

                        // The search window starts three seconds before the send time.
                        Review FoundReview = ActionCommands.FindReviewSince(DBSession, UltimateDate.AddSeconds(-3d), UserResponseTimeout, Filter, UltimateDate);

                        // When no review is found, both child elements hold empty strings.
                        ResponseElement.Add(new XElement(ResourceStrings.FromMilliseconds(146357), new object[]
                        {
                            new XElement(ResourceStrings.FromMilliseconds(92245), FoundReview == null ? "" : FoundReview.ID.ToString()),
                            new XElement(ResourceStrings.FromMilliseconds(49949), FoundReview == null ? "" : FoundReview.Text)
                        }));
                    }
                }
            }

            // The reply always has OK status, whether or not the send and wait succeeded.
            SendResponse(HttpStatusCode.OK, ResponseElement);
        }
    }
}
