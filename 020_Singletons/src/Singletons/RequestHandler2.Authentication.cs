/*
 * Authenticates an incoming HTTP listener request and serves read requests for it. TryAuthenticate
 * takes one of two sign-in paths and resolves an Operator: for basic sign-in it calls a login with
 * the supplied user name and password, and for digest sign-in it looks the Operator up by a name
 * taken from the Windows identity. ProcessReadRequest builds a RequestHandler from the request and
 * hands each known request type to its own handler, falling back to an embedded resource.
 * HandlePreDefinedFilter runs a cached filter query for the current operator. Every session opened
 * here is released in a finally block.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Principal;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.LinqProvider;

namespace Singletons
{
    internal partial class RequestHandler2
    {
        /// <summary>
        /// Returns true only with a non-null operator. Each failure path sends an error response
        /// before returning false: 403 for the wrong identity type, 401 for an unknown operator or
        /// a settings mismatch, and 500 when neither sign-in mode is set.
        /// </summary>
        bool TryAuthenticate(out Operator authenticatedOperator)
        {
            // The out parameter must be assigned on every path, so it starts as null until a
            // branch resolves it.
            authenticatedOperator = null;
            // Basic sign-in is tested first, so the basic branch wins if both flags are set.
            if (UsesBasicSignIn)
            {
                // This type test guards the cast on the following line.
                if (!(InstanceHolder252.Invoke(Sentinel08.Invoke(context)) is HttpListenerBasicIdentity))
                {
                    SendError(InstanceHolder0967.Create(ResourceStrings.FromMilliseconds(144937)), HttpStatusCode.Forbidden);
                    return false;
                }
                var basicIdentity = (HttpListenerBasicIdentity)InstanceHolder252.Invoke(Sentinel08.Invoke(context));
                var userName = IdentityNameReader.Invoke(basicIdentity);
                var password = SingletonHolder08911.Invoke(basicIdentity);
                // The session is opened before the try so that the finally releases it on every
                // exit, including the early 401 return and any exception thrown by Login.
                var session = InstanceHolder0618.Invoke(serverConnection);
                try
                {
                    var loginParams = Sentinel042.Create(userName, password, default(Guid));
                    var loginResult = AclFilterBuilder.Login(session, loginParams, serverConnection, default(Guid));
                    // Only a Success result yields an operator. Any other result leaves it null
                    // and leads to the 401 below, whose message carries the user name and a value
                    // read from the login result.
                    if (SingletonHolder0452.Invoke(loginResult) == LoginResult.AuthenticationResult.Success)
                        authenticatedOperator = InstanceHolder10812.Invoke(loginResult);
                    if (authenticatedOperator == null)
                    {
                        var message = SingletonHolder14010.Create(ResourceStrings.FromMilliseconds(145028), new object[] { userName, SingletonHolder0743.Invoke(loginResult) });
                        SendError(message, HttpStatusCode.Unauthorized);
                        return false;
                    }
                    if (SingletonHolder0016.Invoke(authenticatedOperator) != null)
                    {
                        var sites = InstanceHolder0046.Invoke(SingletonHolder0016.Invoke(authenticatedOperator)).Select(x => x.Group).ToList();
                        var entities = ServiceHolder034.Invoke(SingletonHolder0016.Invoke(authenticatedOperator)).Select(x => x.View).ToList();
                    }
                }
                finally
                {
                    if (session != null)
                        SingletonHolder595.ReleaseEnumerator(session);
                }
            }
            else if (UsesDigestSignIn)
            {
                // This branch accepts only a WindowsIdentity and checks no password here, and the
                // operator is matched on UserName alone.
                if (!(InstanceHolder252.Invoke(Sentinel08.Invoke(context)) is WindowsIdentity))
                {
                    SendError(InstanceHolder0967.Create(ResourceStrings.FromMilliseconds(145192)), HttpStatusCode.Forbidden);
                    return false;
                }
                var windowsIdentity = (WindowsIdentity)InstanceHolder252.Invoke(Sentinel08.Invoke(context));
                var userName = SingletonHolder682.Create(windowsIdentity);
                var session = InstanceHolder0618.Invoke(serverConnection);
                try
                {
                    var operatorQuery = session.CreateLinqQuery<Operator>();

                    // FirstOrDefault gives null when no operator has this user name. If several
                    // share it, the first one the query returns is used.
                    authenticatedOperator = System.Linq.Queryable.FirstOrDefault(operatorQuery, x => x.UserName == userName);

                    if (authenticatedOperator == null)
                    {
                        SendError(SingletonHolder14010.Create(ResourceStrings.FromMilliseconds(145285), new object[] { userName }), HttpStatusCode.Unauthorized);
                        return false;
                    }
                    if (SingletonHolder0016.Invoke(authenticatedOperator) != null)
                    {
                        var sites = InstanceHolder0046.Invoke(SingletonHolder0016.Invoke(authenticatedOperator)).Select(x => x.Group).ToList();
                        var entities = ServiceHolder034.Invoke(SingletonHolder0016.Invoke(authenticatedOperator)).Select(x => x.View).ToList();
                    }
                }
                finally
                {
                    if (session != null)
                        SingletonHolder595.ReleaseEnumerator(session);
                }
            }
            else
            {
                SendError(InstanceHolder0967.Create(ResourceStrings.FromMilliseconds(145417)), HttpStatusCode.InternalServerError);
                return false;
            }

            // This extra check runs after either branch has succeeded. When the service settings
            // yield a non-null value, a value read from it must equal the same value read from the
            // operator. When the settings yield null, the check is skipped.
            if (SingletonHolder734.Invoke(serviceSettings) != null)
            {
                if (SingletonHolder10211.Invoke(SingletonHolder734.Invoke(serviceSettings)) != SingletonHolder10211.Invoke(authenticatedOperator))
                {
                    SendError(InstanceHolder0967.Create(ResourceStrings.FromMilliseconds(145486)), HttpStatusCode.Unauthorized);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each recognized request type returns right after its handler runs, so only unrecognized
        /// types reach the fallback below.
        /// </summary>
        void ProcessReadRequest()
        {
            var apiRequest = new RequestHandler(request);
            switch (NotifyCenter.Invoke(apiRequest))
            {
                case RequestHandler.RequestTypes.Info:
                    WriteOkResponse();
                    return;
                case RequestHandler.RequestTypes.DB:
                    ApplyReviewFilter(apiRequest);
                    return;
                case RequestHandler.RequestTypes.Review:
                    SearchReviews(apiRequest);
                    return;
                case RequestHandler.RequestTypes.Control:
                    InvokeReviewAction(apiRequest);
                    return;
                case RequestHandler.RequestTypes.CardBadge:
                    InvokeUntrustedVirtualCardRead(apiRequest);
                    return;
                case RequestHandler.RequestTypes.Documentation:
                    DispatchMessageRequest(apiRequest);
                    return;
                case RequestHandler.RequestTypes.PreDefinedFilter:
                    HandlePreDefinedFilter(apiRequest);
                    return;
            }


            // Because of short-circuiting, the embedded resource is written only if the first
            // check passes. A failed check or a false result from the write both produce a 500
            // whose message includes a value taken from the request.
            if (!Sentinel022.Invoke(Holder07.Invoke(SingletonHolder13510.Invoke(SingletonHolder0039.Invoke(request))), ResourceStrings.FromMilliseconds(145595)) ||
                !WriteEmbeddedResource(ResourceStrings.FromMilliseconds(145595), response))
            {
                SendError(
                    SingletonHolder0512.CreateConverter(
                        ResourceStrings.FromMilliseconds(145618),
                        InstanceHolder0710.Invoke(SingletonHolder0039.Invoke(request))),
                    HttpStatusCode.InternalServerError);
            }
        }

        void HandlePreDefinedFilter(RequestHandler apiRequest)
        {
            // When this test on a request parameter is true, the method throws instead of sending
            // an error response, so the exception propagates to the caller.
            if (InstanceHolder0484.Create(TokenHolder083.Invoke(SingletonHolder813.Invoke(apiRequest), ResourceStrings.FromMilliseconds(145659))))
            {
                throw InstanceHolder1339.Create(ResourceStrings.FromMilliseconds(145680));
            }

            // The session pairs a new server session with currentOperator, so the query below runs
            // under that operator.
            var session = new OperatorSession(InstanceHolder0618.Invoke(serverConnection), currentOperator);
            try
            {
                var filterEntry = GetFilterCacheEntry(apiRequest, session);
                SingletonHolder0932.Create(ResourceStrings.FromMilliseconds(145737), Holder07.Invoke(TokenHolder083.Invoke(SingletonHolder813.Invoke(apiRequest), ResourceStrings.FromMilliseconds(145746)) ?? ""));
                // When the parameter is missing, a resource string is parsed in its place.
                var filterId = SingletonHolder655.Create(TokenHolder083.Invoke(SingletonHolder813.Invoke(apiRequest), ResourceStrings.FromMilliseconds(145767)) ?? ResourceStrings.FromMilliseconds(9954));
                // A positive filterId adds a second condition. For example, filterId 5 combines
                // the cached filter with an expression built from 5, while 0 or a negative value
                // leaves the cached filter unchanged.
                var filter = filterId > 0 ? InstanceHolder68.Create(new FilterExpression[] { filterEntry.Filter, AlertBanner.Create(ResourceStrings.FromMilliseconds(145798), filterId) }) : filterEntry.Filter;

                // Entity type, filter and sort all come from the cache entry, so only the optional
                // id condition varies per request.
                var results = InstanceHolder34.Invoke(SingletonHolder1003.Invoke(session, filterEntry.EntityType, filter, filterEntry.Sort));

                // The results are passed both as DBObjects and through SingletonHolder11116,
                // together with the fixed arguments 1 and 0.
                WriteResults(
                    session,
                    apiRequest,
                    System.Linq.Enumerable.Cast<DBObject>(results),
                    SingletonHolder11116.Invoke(results), 1, 0);
            }
            finally
            {
                // The session is released even when the query or WriteResults throws.
                if (session != null)
                    SingletonHolder595.ReleaseEnumerator(session);
            }
        }
    }
}
