/*
 * Answers HTTP requests about reviews: it searches them with date or key-based filters, dispatches
 * an action built from request parameters to the server, hands a filtered listing to ListPage, and
 * opens a data session for an object type. SearchReviews, InvokeReviewAction and ApplyReviewFilter
 * first require a licence feature, then read request parameters and turn them into filter
 * expressions with FilterBuilder and helper calls. SearchReviews and InvokeReviewAction do their
 * database work inside an OperatorSession built from serverConnection and currentOperator, which
 * is disposed when the handler ends.
 */
namespace Singletons
{
    using IXLAVO.Integriti.Common.Licensing;
    using IXLAVO.Integriti.DbObjects;
    using System;
    using System.Collections;
    using System.Linq;
    using System.Net;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM;

    internal partial class RequestHandler2
    {
        /// <summary>
        /// Builds one of two queries over Review, depending on whether the request carries two
        /// date-style parameter names, then returns the matching reviews as one XML document with
        /// status OK.
        /// </summary>
        private void SearchReviews(RequestHandler request)
        {
            var dateFilter = new DateFormatFilter();
            LicenseManager2.Instance.RequireFeature(FeatureType.AuditTrail);
            // Each pattern is the first request parameter name that passes its own predicate, or
            // null when no name does; the two predicates differ, so the names are chosen
            // independently.
            dateFilter.FormatPattern = TokenHolder035.Invoke(SingletonHolder813.Invoke(request)).FirstOrDefault(DelegateCache.Instance.IsValidName);
            dateFilter.AltFormatPattern = TokenHolder035.Invoke(SingletonHolder813.Invoke(request)).FirstOrDefault(DelegateCache.Instance.IsReservedName);
            // The row limit comes from a named parameter, or from a fixed default string when that
            // parameter is absent.
            int limit = IronMarker.Call(TokenHolder083.Invoke(SingletonHolder813.Invoke(request), ResourceStrings.FromMilliseconds(148751)) ?? ResourceStrings.FromMilliseconds(148762));

            string dateCol = null;
            string visibleCol = null;
            var otype = InstanceHolder11210.Call(InstanceHolder1017.Call(typeof(Review).TypeHandle));
            FilterExpression filter;
            QParams query;
            // The date branch runs only when both names were found; if either is missing, the
            // second branch below runs instead.
            if (dateFilter.FormatPattern != null && dateFilter.AltFormatPattern != null)
            {
                DateTime startDate = SingletonHolder1432.Call(TokenHolder083.Invoke(SingletonHolder813.Invoke(request), dateFilter.FormatPattern));
                DateTime endDate = SingletonHolder1432.Call(TokenHolder083.Invoke(SingletonHolder813.Invoke(request), dateFilter.AltFormatPattern));

                // Each name is cut from index 0 to the length of a fixed string, and the cut names
                // then pick out Review properties in the two lookups below.
                dateFilter.FormatPattern = InstanceHolder04.Invoke(dateFilter.FormatPattern, 0, StringLength.Call(ResourceStrings.FromMilliseconds(148767)));
                dateFilter.AltFormatPattern = InstanceHolder04.Invoke(dateFilter.AltFormatPattern, 0, StringLength.Call(ResourceStrings.FromMilliseconds(54416)));

                // Either column can be null when no property of Review matches its pattern.
                dateCol = InstanceHolder0462.Invoke(otype).Where(dateFilter.MatchesDatePattern).Select(DelegateCache.Instance.GetPropertyDisplayName).FirstOrDefault();
                visibleCol = InstanceHolder0462.Invoke(otype).Where(dateFilter.MatchesAltDatePattern).Select(DelegateCache.Instance.GetPropertyValueText).FirstOrDefault();

                var specGroup = FilterBuilder.BuildFilter(InstanceHolder11210.Call(InstanceHolder1017.Call(typeof(Review).TypeHandle)), SingletonHolder813.Invoke(request), new string[] {
                    dateCol,
                    visibleCol,
                }, false);

                // The start date is tested against the first column and the end date against the
                // second, and the two tests are combined into one expression.
                var visibleAndDate = InstanceHolder68.Call(new FilterExpression[] {
                    MarkerBx.Call(dateCol, startDate),
                    TokenHolder013.Call(visibleCol, endDate)
                });

                filter = InstanceHolder98.Call(visibleAndDate, specGroup);

                // Results are limited to limit rows and ordered by the date column, then by a
                // fixed second column, both ascending.
                query = SelfHolder126.Invoke(
                    SingletonHolder1235.Invoke(
                        InstanceHolder13510.Call(
                            InstanceHolder0144.Call(InstanceHolder1017.Call(typeof(Review).TypeHandle)),
                            filter
                        ),
                        limit
                    ),
                    InstanceHolder13214.Invoke(InstanceHolder13214.Call(SingletonHolder0398.Call(), dateCol, SortOrder.Ascending),
                    ResourceStrings.FromMilliseconds(3385),
                    SortOrder.Ascending));
            }
            else
            {
                // In this branch the allowed sort columns are the Review properties that pass
                // IsUnpersistedDateProperty.
                var nameFilter = new AllowedNameFilter();
                nameFilter.AllowedNames = InstanceHolder0462.Invoke(otype).Where(DelegateCache.Instance.IsUnpersistedDateProperty).Select(DelegateCache.Instance.GetPropertyName);
                // Falls back to a fixed column name when none of the request parameter names is an
                // allowed column.
                var validSortColumn = TokenHolder035.Invoke(SingletonHolder813.Invoke(request)).FirstOrDefault(nameFilter.ContainsAllowedName) ?? ResourceStrings.FromMilliseconds(33330);

                var sort = TokenHolder083.Invoke(SingletonHolder813.Invoke(request), validSortColumn);
                var tvf = TokenHolder083.Invoke(SingletonHolder813.Invoke(request), ResourceStrings.FromMilliseconds(92245));

                // When the check on the column's value holds, the request fails with a message
                // that lists every allowed column name, joined by JoinText.
                if (InstanceHolder0484.Call(sort))
                {
                    var allowedNames = nameFilter.AllowedNames.Select(DelegateCache.Instance.FormatValue).Aggregate(DelegateCache.Instance.JoinText);
                    throw InstanceHolder1339.Call(SingletonHolder14010.Call(ResourceStrings.FromMilliseconds(148778), new object[] { allowedNames }));
                }

                var tvfStart = SingletonHolder1432.Call(sort);
                // A missing parameter gives Guid.Empty, while text that is not a valid Guid makes
                // the constructor throw a FormatException.
                var tvfEnd = tvf != null ? new Guid(tvf) : Guid.Empty;
                // The filter matches rows where the first condition holds on the column, or where
                // a second condition on the same column holds together with a condition of the
                // fixed second column against the Guid.
                filter = OrFilterHolder.Call(new FilterExpression[] {
                    AlertBanner.Call(validSortColumn, tvfStart),
                    InstanceHolder68.Call(new FilterExpression[] {
                        LiftHolder16.Call(validSortColumn, tvfStart),
                        AlertBanner.Call(ResourceStrings.FromMilliseconds(3385), tvfEnd)
                    })
                });

                filter = InstanceHolder98.Call(filter, FilterBuilder.BuildFilter(InstanceHolder11210.Call(InstanceHolder1017.Call(typeof(Review).TypeHandle)), SingletonHolder813.Invoke(request), new string[] {
                    validSortColumn
                }, false));

                // The sort keys are the chosen column and the same fixed column used in the Guid
                // condition, so the ordering and the filter use the same pair of columns.
                query = SelfHolder126.Invoke(
                    SingletonHolder1235.Invoke(
                        InstanceHolder13510.Call(
                            InstanceHolder0144.Call(InstanceHolder1017.Call(typeof(Review).TypeHandle)),
                            filter
                        ),
                        limit
                    ),
                    InstanceHolder13214.Invoke(InstanceHolder13214.Call(SingletonHolder0398.Call(), validSortColumn, SortOrder.Ascending),
                    ResourceStrings.FromMilliseconds(3385),
                    SortOrder.Ascending));
            }

            // The session is disposed when the block ends, after the response has been sent.
            using (var session = new OperatorSession(InstanceHolder0618.Invoke(serverConnection), currentOperator))
            {
                var reviews = InstanceHolder34.Invoke(InstanceHolder1029.Invoke(session, typeof(Review), query));
                var db = new DbObjectXmlReader(session);
                var doc = TokenHolder008.Call(SingletonHolder04111.Call(ResourceStrings.FromMilliseconds(148891)));
                // Reviews are added to the document in the order the query returns them.
                foreach (Review r in reviews)
                {
                    Holder1273.Invoke(doc, SingletonHolder0948.Invoke(db, r, false));
                }

                SendResponse(HttpStatusCode.OK, doc);
            }
        }

        /// <summary>
        /// Builds an action of the request's action type, applies the parsed predicate and a delay,
        /// sends it to the server as XML, waits for the reply and returns that reply.
        /// </summary>
        private void InvokeReviewAction(RequestHandler request)
        {
            LicenseManager2.Instance.RequireFeature(FeatureType.IntegritiPlatform);

            var actionPredicate = ActionCommands.ParseActionPredicate(Holder07.Invoke(TokenHolder083.Invoke(SingletonHolder813.Invoke(request), ResourceStrings.FromMilliseconds(148906))), ActionTypeHolder.Invoke(request));

            var otype = InstanceHolder11210.Call(InstanceHolder0855.Invoke(request));
            SingletonHolder1298.Invoke(SingletonHolder813.Invoke(request), ResourceStrings.FromMilliseconds(148906));
            var filter = FilterBuilder.BuildFilter(otype, SingletonHolder813.Invoke(request), null, false);
            using (var session = new OperatorSession(InstanceHolder0618.Invoke(serverConnection), currentOperator))
            {
                var query = (DBObject)SingletonHolder566.Invoke(SingletonHolder092.Invoke(SingletonHolder383.Invoke(session, SingletonHolder0458.Get(otype)), filter));
                var action = PathResolver.Call(ActionTypeHolder.Invoke(request));
                var hasUpdated = Holder075.Invoke(action, query);
                TokenHolder016.Invoke(action, actionPredicate);
                LiftHolder01.Invoke(action, ActionPredicate.NoChange);
                Sentinel77.Invoke(action, Delay.Call(LiftHolder55.Invoke(request)));
                if (action is TriggerInputAction triggerInputAction)
                {
                    // A missing parameter becomes an empty string, so TryParse fails and the
                    // trigger input keeps whatever state it already had.
                    if (Enum.TryParse<GlobalState>(SingletonHolder1086.Invoke(SingletonHolder813.Invoke(request), ResourceStrings.FromMilliseconds(148919)) ?? "", out var state))
                    {
                        SingletonHolder1209.Invoke(triggerInputAction, state);

                    }
                }

                var messageId = Sentinel04.Call();
                var serializer = ServiceHolder083.Invoke(session);
                SelfHolder015.Invoke(action);
                var actionXml = SentinelHolder068.Invoke(serializer, action);
                // With no current operator, the message is sent without operator XML.
                var operatorXml = currentOperator != null ? StateHolder079.Invoke(serializer, Holder0553.Invoke(currentOperator)) : null;
                var message = InstanceHolder0317.Call(messageId, actionXml, operatorXml, ActionEdgeType.None);
                var response = TokenHolder008.Call(SingletonHolder04111.Call(ResourceStrings.FromMilliseconds(148153)));
                bool sent = ActionCommands.SendXmlActionAndWait(serverConnection, message, Delay.Call(5d), response, null);
                SendResponse(HttpStatusCode.OK, response);
            }
        }

        /// <summary>
        /// Builds a filter from every request parameter, with no columns passed, and leaves paging
        /// and the response to ListPage.
        /// </summary>
        private void ApplyReviewFilter(RequestHandler request)
        {
            LicenseManager2.Instance.RequireFeature(FeatureType.AuditTrail);

            var otype = InstanceHolder11210.Call(InstanceHolder0855.Invoke(request));
            var filter = FilterBuilder.BuildFilter(otype, SingletonHolder813.Invoke(request), null, false);

            ListPage(request, otype, filter);
        }

        /// <summary>
        /// Types that pass the check against ReviewBase read from the provider's review source;
        /// every other type gets a new OperatorSession for the current operator.
        /// </summary>
        private ISession CreateSession(Type objectType)
        {
            if (StateHolder071.Invoke(InstanceHolder1017.Call(typeof(ReviewBase).TypeHandle), objectType))
            {
                return serverConnection.CurrentProvider.GetReviewSource();
            }

            return new OperatorSession(InstanceHolder0618.Invoke(serverConnection), currentOperator);
        }
    }
}
