/*
 * Decides whether a Web API request may reach its EntityController action, and writes an error
 * response into the action context whenever a check fails. It first records the request and Accept
 * media types on the controller and rejects types the endpoint does not allow. It then finds the
 * calling operator: from an active session cookie, from API credentials in the Authorization
 * header, or from the operator configured for the API. Next it checks the API-KEY header against
 * licensing and the endpoint's category against the API settings. Each check returns as soon as it
 * has set a response, so base.OnAuthorization and the session handoff to the controller run only
 * when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using System.Net;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.Logging;
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Communication.RestApiKeys;

namespace Singletons
{
    /// <summary>
    /// ApiKeyAuthorizationFilter
    /// </summary>
    public class ApiKeyAuthorizationFilter : AuthorizationFilterAttribute
    {
        /// <summary>
        /// Request header read by CheckLicenses; its first value must decode through
        /// PageIdCodec.TryDecodeId to an integer, or the request is refused.
        /// </summary>
        private const string APIKEYNAME = "API-KEY";

        /// <summary>
        /// CreateNewSession
        /// </summary>
        public bool CreateNewSession = false;

        /// <summary>
        /// ApiCatagory
        /// </summary>
        public ApiCategories.ApiCategory ApiCatagory = ApiCategories.ApiCategory.None;

        /// <summary>
        /// A value indiciating whether an Api Key must be supplied with the connection or not.
        /// </summary>
        public bool IsApiKeyRequired = true;

        /// <summary>
        /// AllowedContentType
        /// </summary>
        public AllowedContentTypes AllowedContentType = AllowedContentTypes.Xml;

        /// <summary>
        /// AllowMultiple
        /// </summary>
        public override bool AllowMultiple => base.AllowMultiple;

        /// <summary>
        /// OnAuthorization
        /// </summary>
        /// <param name="actionContext"></param>
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            // Need to check Content-Type & Accept before parsing request content.
            CheckContentTypeAndAccept(actionContext);

            // Response has already been set.
            if (!CheckContentType(actionContext))
            {
                // The 415 response is already on actionContext, so returning here without calling
                // the base filter stops the action from running.
                return;
            }

            // Both casts assume the filter sits on EntityController actions hosted under an
            // ApiConfiguration; any other pairing throws InvalidCastException.
            ApiConfiguration apiConfig = (ApiConfiguration)actionContext.ControllerContext.Configuration;

            EntityController controller = (EntityController)actionContext.ControllerContext.Controller;
            controller.AccessLevel = ApiCatagory;

            // Stays empty when CreateNewSession is set, so an existing session cookie is ignored.
            // Otherwise it is the cookie value, or null when GetCookieValue finds no cookie.
            string authKey = "";
            if (!CreateNewSession)
            {
                authKey = GetCookieValue(actionContext.Request, OperatorSession2.CookieName);
            }

            OperatorSession2 operatorSession = OperatorSession2.GetOrCreate(authKey);

            // Found a session - set the operator.
            if (operatorSession.IsActive)
            {
                // An active session supplies the operator directly, so credentials in the
                // Authorization header are neither read nor checked.
                controller.Operator = operatorSession.CurrentOperator;
            }
            else if (apiConfig.Settings.UseSecurity)
            {
                Operator op;
                // Credentials are demanded only when no session is active and security is on. With
                // security off the operator stays null here and the configured-operator fallback
                // below applies.
                if (!CheckRestApiKey(actionContext, out op))
                {
                    // Response has been set
                    return;
                }

                controller.Operator = op;
            }

            // Check the license.
            if (!CheckLicenses(actionContext, operatorSession))
            {
                // The license check runs after operator resolution, so it also applies to requests
                // carried by an active session.
                return;
            }

            // Check if user has access to API catagory.
            if (!CheckIfHasAccessToCatagory(actionContext))
            {
                return;
            }

            #region If no operator has been found, use the operator configured for the API.
            // Reached with a null operator when security is off and no session was active, or when
            // the session's CurrentOperator was null.
            if (controller.Operator == null)
            {
                if (apiConfig.Settings.Operator != null)
                {
                    using (var session = apiConfig.HostContext.GetSession())
                    {
                        // Reloads the configured operator by ID through a fresh ORM session
                        // instead of using the settings object itself. If no row matches,
                        // FirstOrDefault yields null and the controller operator stays null.
                        var actualOperator = session.CreateLinqQuery<Operator>().FirstOrDefault(x => x.ID == apiConfig.Settings.Operator.ID);

                        if (actualOperator?.OperatorType != null)
                        {
                            var acl = actualOperator.OperatorType;
                            List<NavigationGroup> siteNavGroup = acl.SiteACL.Select(x => x.Group).ToList();
                            List<bool> deviceNavGroup = acl.EntityACL.Select(x => x.View).ToList();
                        }

                        controller.Operator = actualOperator;
                    }
                }
            }
            #endregion

            // One minute is added to the configured expiry: SessionExpiryMins 20 gives (20 + 1) *
            // 60 = 1260 seconds for the cookie lifetime.
            var timeoutSecs = (apiConfig.Settings.SessionExpiryMins + 1) * 60;
            // The cookie header is only stored on the controller here; it is built even when the
            // operator is still null.
            controller.CookieHeaderValueToAssign = operatorSession.CreateCookieHeader(controller.Operator, TimeSpan.FromSeconds(timeoutSecs));
            controller.RestApiSession = operatorSession;

            base.OnAuthorization(actionContext);
        }

        /// <summary>
        /// Sets ReadPermission to Json only when Content-Type is exactly application/json, and
        /// WritePermission to Json when any Accept entry is. The comparison is an ordinal string
        /// match. In every other case the controller's existing values are left as they are, so XML
        /// or absent headers change nothing.
        /// </summary>
        private void CheckContentTypeAndAccept(HttpActionContext actionContext)
        {
            var controller = (EntityController)actionContext.ControllerContext.Controller;

            var contentType = actionContext.Request.Content.Headers.ContentType;

            if (contentType != null)
            {
                if (contentType.MediaType == @"application/json")
                {
                    controller.ReadPermission = AllowedContentTypes.Json;
                }
            }

            var acceptTypes = actionContext.Request.Headers.Accept;

            // Any matching Accept entry counts, whatever its position or quality value.
            if (acceptTypes.FirstOrDefault(x => x.MediaType == @"application/json") != null)
            {
                controller.WritePermission = AllowedContentTypes.Json;
            }
        }

        /// <summary>
        /// The request type is tested only for POST, while the response type is tested for every
        /// method. Example: with AllowedContentType Xml (1) and an Accept of application/json,
        /// WritePermission becomes Json (2). Xml.HasFlag(Json) is false, so the request gets 415.
        /// XmlOrJson (3) contains both flags and accepts either.
        /// </summary>
        private bool CheckContentType(HttpActionContext actionContext)
        {
            var controller = (EntityController)actionContext.ControllerContext.Controller;

            bool valid = true;
            if (actionContext.Request.Method == HttpMethod.Post)
            {
                if (!AllowedContentType.HasFlag(controller.ReadPermission))
                {
                    valid = false;
                }
            }

            if (!AllowedContentType.HasFlag(controller.WritePermission))
            {
                valid = false;
            }

            if (!valid)
            {
                // The message names the allowed value through the enum's ToString, for example
                // "XmlOrJson".
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.UnsupportedMediaType, "Unsupported media type. Supported types: " + AllowedContentType.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true without reading any header when IsApiKeyRequired is false. Otherwise a
        /// missing header gives 401 RestApiKeyRequired, an undecodable key gives 401
        /// InvalidRestApiKey, and a LicensingException is logged and gives 401
        /// InsufficientUnlockIntegrationLicense.
        /// </summary>
        private bool CheckLicenses(HttpActionContext actionContext, OperatorSession2 operatorSession)
        {
            if (!IsApiKeyRequired)
            {
                return true;
            }

            #region Check for API Keys
            //Before anything we are required to have a valid api key.
            IEnumerable<string> apiKeyHeaderValues = null;
            int intApiKey;
            if (!actionContext.Request.Headers.TryGetValues(APIKEYNAME, out apiKeyHeaderValues))
            {
                var keyRequired = new AuthorizationResult(AuthorizationResult.AuthorizationStates.RestApiKeyRequired, null);
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized, keyRequired);
                return false;
            }

            #region Check if the api key is valid
            // When the header is repeated, only its first value is decoded.
            if (!PageIdCodec.TryDecodeId(apiKeyHeaderValues.FirstOrDefault(), out intApiKey))
            {
                var invalidKey = new AuthorizationResult(AuthorizationResult.AuthorizationStates.InvalidRestApiKey, null);
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized, invalidKey);
                return false;
            }
            #endregion

            #region Catch LicensingExceptions
            // Check if there is enough licenses for the key
            try
            {
                // The decoded key is passed as the limit argument for the UnlockIntegrationLicense
                // feature. Only LicensingException is caught here; any other exception propagates
                // out of the filter.
                LicenseManager2.Instance.RequireFeatureLimit(FeatureType.UnlockIntegrationLicense, intApiKey);
            }
            catch (LicensingException e)
            {
                Log.WriteException(LogLevel.ERROR, e, "API - insufficent Unlock Integration licensing available");
                var insufficientLicense = new AuthorizationResult(AuthorizationResult.AuthorizationStates.InsufficientUnlockIntegrationLicense, null);
                actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized, insufficientLicense);
                return false;
            }
            #endregion

            #endregion
            return true;
        }

        /// <summary>
        /// Maps the endpoint's category to the API setting that enables it. Example: a Database
        /// endpoint called with POST while user management is on and entity deletion is off ends
        /// with categoryEnabled false and the not-configured response. Status and Control share one
        /// switch. Any category outside the switch other than None counts as unknown and gets the
        /// license response.
        /// </summary>
        private bool CheckIfHasAccessToCatagory(HttpActionContext actionContext)
        {
            // Only proceed to check if we have to access controller
            if (ApiCatagory == ApiCategories.ApiCategory.None)
            {
                return true;
            }

            ApiConfiguration apiConfig = (ApiConfiguration)actionContext.ControllerContext.Configuration;

            bool categoryKnown = false;
            bool categoryEnabled = false;
            switch (ApiCatagory)
            {
                case ApiCategories.ApiCategory.Database:
                    categoryKnown = true;
                    categoryEnabled = apiConfig.Settings.EnableUserManagement;
                    if (categoryEnabled)
                    {
                        // For Database, every method other than GET also needs
                        // EnableEntityDeletion on top of EnableUserManagement.
                        if (actionContext.Request.Method != HttpMethod.Get)
                        {
                            categoryEnabled = apiConfig.Settings.EnableEntityDeletion;
                        }
                    }
                    break;
                case ApiCategories.ApiCategory.Review:
                    categoryKnown = true;
                    categoryEnabled = apiConfig.Settings.EnableReviewIO;
                    break;
                case ApiCategories.ApiCategory.Status:
                    categoryKnown = true;
                    categoryEnabled = apiConfig.Settings.EnableStatusAndControl;
                    break;
                case ApiCategories.ApiCategory.Control:
                    categoryKnown = true;
                    categoryEnabled = apiConfig.Settings.EnableStatusAndControl;
                    break;
            }

            if (!categoryKnown)
            {
                var controller = (EntityController)actionContext.ControllerContext.Controller;
                actionContext.Response = controller.UnauthorizedLicenseResponse();
                return false;
            }

            if (!categoryEnabled)
            {
                var controller = (EntityController)actionContext.ControllerContext.Controller;
                actionContext.Response = controller.UnauthorizedNotConfiguredResponse();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Succeeds only when the configuration allows anonymous access, the Authorization header
        /// uses RestApiKeyAuthenticationHandler.SCHEME, and the login succeeds. Otherwise it sets a
        /// 401 response and returns false. If the settings name an operator, the authenticated
        /// operator must also have the same ID.
        /// </summary>
        private bool CheckRestApiKey(HttpActionContext actionContext, out Operator authenticatedOperator)
        {
            ApiConfiguration apiConfig = (ApiConfiguration)actionContext.ControllerContext.Configuration;

            // Assigned first so the out value is defined on every return path; it remains null on
            // any failure.
            authenticatedOperator = null;

            if (apiConfig.AllowsAnonymous)
            {
                var authenticationHeaderValue = actionContext.Request.Headers.Authorization;
                if (authenticationHeaderValue == null || authenticationHeaderValue.Scheme != RestApiKeyAuthenticationHandler.SCHEME)
                {
                    var authorisationResult = new AuthorizationResult(AuthorizationResult.AuthorizationStates.UseBasicAuth, null);

                    var respmess = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized, authorisationResult);

                    actionContext.Response = respmess;
                    return false;
                }

                // The key and secret come from the header parameter and are handed on to
                // AclFilterBuilder.Login with default Guid values.
                GetApiKey(authenticationHeaderValue, out string apiKey, out string secretKey);

                using (ISession session = apiConfig.HostContext.GetSession())
                {
                    var loginparams = new LoginParameters(apiKey, secretKey, default(Guid));
                    var authResult = AclFilterBuilder.Login(session, loginparams, apiConfig.HostContext, default(Guid));

                    if (authResult.Result == LoginResult.AuthenticationResult.Success)
                    {
                        authenticatedOperator = authResult.MatchingOperator;
                    }

                    // 401
                    if (authenticatedOperator == null)
                    {
                        // The body carries the login result itself, so the client sees why
                        // authentication failed.
                        var expectedResult = new AuthorizationResult(authResult.Result);

                        var expectedResp = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized, expectedResult);

                        actionContext.Response = expectedResp;
                        return false;
                    }

                    if (authenticatedOperator.OperatorType != null)
                    {
                        var acl = authenticatedOperator.OperatorType;
                        List<NavigationGroup> siteNavGroup = acl.SiteACL.Select(x => x.Group).ToList();
                        List<bool> deviceNavGroup = acl.EntityACL.Select(x => x.View).ToList();
                    }
                }
            }
            else
            {
                // When anonymous access is off, this method always refuses. Token-auth setups get
                // the same state as other setups, plus a note appended to the message.
                if (apiConfig.UsesTokenAuth)
                {
                    var unsupported = new AuthorizationResult(AuthorizationResult.AuthorizationStates.UnsupportedAuthenticationMethod, null);
                    unsupported.Message = unsupported.Message + " (token authentication is enabled)";
                    actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized, unsupported);
                    return false;
                }

                var forbidden = new AuthorizationResult(AuthorizationResult.AuthorizationStates.UnsupportedAuthenticationMethod, null);
                var forbiddenResp = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized, forbidden);

                actionContext.Response = forbiddenResp;
                return false;
            }

            // Check operator API Authority.
            if (apiConfig.Settings.Operator != null)
            {
                // Reached only from the anonymous branch after a successful login, so
                // authenticatedOperator is non-null here.
                if (apiConfig.Settings.Operator.ID != authenticatedOperator.ID)
                {
                    var forbidden = new AuthorizationResult(AuthorizationResult.AuthorizationStates.InsufficientOperatorApiPermission, null);
                    var forbiddenResp = actionContext.Request.CreateResponse(HttpStatusCode.Unauthorized, forbidden);
                    actionContext.Response = forbiddenResp;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The header parameter is Base64 text that decodes as UTF-8 to "key:secret". It is split
        /// at every colon and only the first two pieces are kept, so anything after a second colon
        /// is dropped.
        /// </summary>
        private void GetApiKey(AuthenticationHeaderValue authenticationHeaderValue, out string apiKey, out string secretKey)
        {
            string encoded = authenticationHeaderValue.Parameter;
            string[] values = Encoding.UTF8.GetString(Convert.FromBase64String(encoded)).Split(new char[] { ':' });

            apiKey = values[0];
            secretKey = values[1];
        }

        /// <summary>
        /// GetCookieValue
        /// </summary>
        /// <param name="myRequest"></param>
        /// <param name="cookieName"></param>
        /// <returns></returns>
        public static string GetCookieValue(HttpRequestMessage myRequest, string cookieName)
        {
            // GetCookies returns the cookie headers that contain the name, and the indexer picks
            // that cookie's state. Null is returned when no header carries it.
            var cookie = myRequest.Headers.GetCookies(cookieName).FirstOrDefault();

            if (cookie != null)
            {
                return cookie[cookieName].Value;
            }

            return null;
        }

        /// <summary>
        /// AllowedContentTypes
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        [Flags]
        public enum AllowedContentTypes : int
        {
            /// <summary>
            /// Xml
            /// </summary>
            [IRDescription("application/xml")]
            Xml = 1,

            /// <summary>
            /// Json
            /// </summary>
            [IRDescription("application/json")]
            Json = 2,

            /// <summary>
            /// XmlOrJson
            /// </summary>
            [IRDescription("'application/xml' or 'application/json'")]
            XmlOrJson = 3,
        }
    }
}
