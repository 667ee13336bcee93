using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http;

namespace Singletons
{
    public partial class EntityController : ApiController
    {
        public ApiCategories.ApiCategory AccessLevel;

        private Operator currentOperator;

        private OperatorSession2 restApiSession;

        private CookieHeaderValue cookieHeader;

        /// <summary>
        /// Measured in characters of the reply string, so 10000 characters of multi-byte text can
        /// exceed 10000 bytes.
        /// </summary>
        private int compressionThreshold = 10000;

        public ApiKeyAuthorizationFilter.AllowedContentTypes ReadPermission = ApiKeyAuthorizationFilter.AllowedContentTypes.Xml;

        public ApiKeyAuthorizationFilter.AllowedContentTypes WritePermission = ApiKeyAuthorizationFilter.AllowedContentTypes.Xml;

        public Operator Operator
        {
            get
            {
                return currentOperator;
            }
            set
            {
                currentOperator = value;
            }
        }

        public OperatorSession2 RestApiSession
        {
            get
            {
                return restApiSession;
            }
            set
            {
                restApiSession = value;
            }
        }

        /// <summary>
        ///  The CookieHeaderValue to assign so that it will be returned to the client during response
        /// </summary>
        public CookieHeaderValue CookieHeaderValueToAssign
        {
            get
            {
                return cookieHeader;
            }
            set
            {
                cookieHeader = value;
            }
        }

        public DatabaseManager ApiContext
        {
            get
            {
                // Both this and ServiceSettings assume the controller runs under an
                // ApiConfiguration; any other configuration makes the cast throw.
                return ((ApiConfiguration)Configuration).HostContext;
            }
        }

        public RestApiServiceSettings ServiceSettings
        {
            get
            {
                return ((ApiConfiguration)Configuration).Settings;
            }
        }

        /// <summary>
        /// Checks whether the requested operation on the resource type is permitted for the given category
        /// </summary>
        /// <param name="resourceType">The type of object being accessed.</param>
        /// <param name="operation">The operation being performed on the resource</param>
        /// <param name="category">The category the access is checked against</param>
        /// <returns>True if the resource access has been permitted</returns>
        protected bool CheckAccess(Type resourceType, ApiCategories.AccessOperation operation, ApiCategories.ApiCategory category)
        {
            return ApiCategories.HasAccess(resourceType, category, operation);
        }
        /// <summary>
        /// Checks against this controller's own AccessLevel rather than a caller-supplied category.
        /// </summary>
        protected bool CheckAccess(Type resourceType, ApiCategories.AccessOperation operation)
        {
            return ApiCategories.HasAccess(resourceType, AccessLevel, operation);
        }

        [NonAction]
        public OperatorSession CreateApiResult()
        {
            // Opens a new database session for every call; the caller owns the returned object and
            // its session.
            return new OperatorSession(ApiContext.GetSession(), Operator);
        }

        [NonAction]
        internal static DBObject FindByAddress(ISession session, Type entityType, string address)
        {
            // Any other type must turn the address into an id through its registered translator
            // before the lookup.
            if (typeof(Entity).Equals(entityType))  // Entity is the only type with an Address data field therefore need to leverage it to find the type in an optimal manner
            {
                long id = default(long);
                // An all-digit address is treated as a numeric id and looked up directly; the
                // address query below never runs for it, even if no row has that id.
                if (long.TryParse(address, out id))
                {
                    var item = (DBObject)session.GetObject(entityType, id);
                    if (item == null)
                    {
                        throw new HttpStatusException(StringHelper.FormatInvariant(Strings.NoDBObjectExistsInDatabaseForGuid, entityType, address), HttpStatusCode.NotFound);
                    }
                    return item;
                }

                IXLAVO.ORM.LinqProvider.QueryableORMData<Entity> query = session.CreateLinqQuery<Entity>();

                // Take(2) is enough to tell zero, one and many apart without loading every match.
                // The type filter runs in memory after the fetch, so a subtype mismatch can drop a
                // row and turn a real duplicate into a single hit, or one hit into not found.
                var items = query.Where(x => x.Address == address).Take(2).ToList().Where(x => entityType.IsInstanceOfType(x)).ToList();

                if (items.Count == 0)
                {
                    throw new HttpStatusException(StringHelper.FormatInvariant(Strings.NoDBObjectExistsInDatabaseForGuid, entityType, address), HttpStatusCode.NotFound);
                }
                else if (items.Count > 1)
                {
                    // Two or more entities sharing the address is refused with Conflict rather
                    // than picking one arbitrarily.
                    throw new HttpStatusException(Strings.GuidReturnsMultipleResults, HttpStatusCode.Conflict);
                }

                return items.First();

            }
            else
            {
                // A null result, or an item that is not a DBObject, is reported as NotFound.
                DBObject item = session.GetObject(entityType, ClassProvider.GuidDataTypeEntityRedirector.GetTranslator(entityType).ConvertToId(address)) as DBObject;
                if (item == null)
                {
                    throw new HttpStatusException(StringHelper.FormatInvariant(Strings.NoDBObjectExistsInDatabaseForGuid, entityType, address), HttpStatusCode.NotFound);
                }
                return item;
            }
        }

        [NonAction]
        internal static T FindByAddress<T>(ISession session, string address) where T : DBObject
        {
            return (T)FindByAddress(session, typeof(T), address);
        }

        /// <summary>
        /// Pushes the cookie to assign, if any, into the response.
        /// </summary>
        /// <param name="response">The response that receives the cookie</param>
        [NonAction]
        public void AttachSessionCookie(HttpResponseMessage response)
        {
            // Without a cookie to assign, the response is left untouched.
            if (CookieHeaderValueToAssign == null) return; // Do not touch the cookie if there is none to assign

            // The cookie is scoped to the host the client used, so it is sent back whichever name
            // the server was reached by.
            CookieHeaderValueToAssign.Domain = ControllerContext.Request.RequestUri.Host;

            // An empty path leaves the cookie path to the client's default, which is derived from
            // the request URI.
            CookieHeaderValueToAssign.Path = "";

            // Always push the cookie into the response
            response.Headers.AddCookies(new CookieHeaderValue[] { CookieHeaderValueToAssign });
        }

        [NonAction]
        protected void WriteCompressedResponse(System.Net.Http.HttpResponseMessage httpResponseMessage, string content, string mediaType)
        {
            // Compression applies only when it is enabled, the text is longer than the threshold
            // in characters (not bytes), and the request advertises gzip support; otherwise plain
            // UTF-8 text is sent.
            if (!ServiceSettings.DisableResponseCompression && content.Length > compressionThreshold && FilterBuilder.AcceptsCompression(Request))
            {
                var contentBytes = Encoding.UTF8.GetBytes(content);
                using (var outputStream = new System.IO.MemoryStream())
                {
                    using (var gZipStream = new System.IO.Compression.GZipStream(outputStream, System.IO.Compression.CompressionMode.Compress))
                    {
                        gZipStream.Write(contentBytes, 0, contentBytes.Length);
                        // Closing the gzip stream flushes the gzip footer into the memory stream;
                        // reading ToArray before this would give truncated data.
                        gZipStream.Close();
                        contentBytes = outputStream.ToArray();
                        httpResponseMessage.Content = new ByteArrayContent(contentBytes);
                        // ByteArrayContent carries no media type, so the header is removed first
                        // so that Add cannot fail on a duplicate Content-Type.
                        httpResponseMessage.Content.Headers.Remove("Content-Type");
                        httpResponseMessage.Content.Headers.Add("Content-Encoding", "gzip");
                        httpResponseMessage.Content.Headers.Add("Content-Type", mediaType);
                    }
                }
            }
            else
            {
                httpResponseMessage.Content = new StringContent(content, Encoding.UTF8, mediaType);
            }
        }

        protected HttpResponseMessage BuildResponse(string payload, string mediaType)
        {
            // Order matters: the body is written first, then the cookie header is added to the
            // same message.
            HttpResponseMessage response = Request.CreateResponse();
            WriteCompressedResponse(response, payload, mediaType);
            AttachSessionCookie(response);
            return response;
        }

        [NonAction]
        protected HttpResponseMessage BuildMessageResponse(string message)
        {
            // An empty media type is passed through to the content, so these replies carry no
            // specific content type.
            return BuildResponse(message, "");
        }

        [NonAction]
        protected HttpResponseMessage BuildStatusResponse(string path)
        {
            return BuildResponse(path, "");
        }

        /// <summary>
        /// Creates an UNAUTHORIZED response containing a AuthorizationResult with the error state AuthorizationStates.InsufficientAPIFeatureTypeLicense when the operator does not have a APIFeatureType licence required for the service
        /// </summary>
        /// <returns>An UNAUTHORIZED response containing a AuthorizationResult with the error state AuthorizationStates.InsufficientAPIFeatureTypeLicense</returns>
        [NonAction]
        public HttpResponseMessage UnauthorizedLicenseResponse()
        {
            var authenticationResult = new AuthorizationResult(AuthorizationResult.AuthorizationStates.InsufficientAPIFeatureTypeLicense, null);
            return Request.CreateResponse(HttpStatusCode.Unauthorized, authenticationResult);
        }

        /// <summary>
        /// Creates an UNAUTHORIZED response containing a AuthorizationResult with the error state AuthorizationStates.APINotConfiguredForService is the service is not configured for API use via the Integriti application
        /// </summary>
        /// <returns>An UNAUTHORIZED response containing a AuthorizationResult with the error state AuthorizationStates.APINotConfiguredForService</returns>
        [NonAction]
        public HttpResponseMessage UnauthorizedNotConfiguredResponse()
        {
            var authenticationResult = new AuthorizationResult(AuthorizationResult.AuthorizationStates.APINotConfiguredForService, null);
            return Request.CreateResponse(HttpStatusCode.Unauthorized, authenticationResult);
        }
    }
}
