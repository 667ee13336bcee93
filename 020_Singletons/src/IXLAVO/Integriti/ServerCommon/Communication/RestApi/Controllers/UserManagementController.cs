/*
 * Exposes a versioned REST controller under the User route prefix that reads, filters, deletes and
 * adds or updates database entities, changes their collection properties, and generates PINs for
 * users. Most actions are one-line wrappers that pass their route and query values unchanged to
 * helpers inherited from EntityController, so the real work happens there. Every public action
 * carries the same API-key authorization filter for the user-management category and the same
 * exception filter. Each also carries documentation attributes assembled from the constant strings
 * declared at the top of the class. The two PIN actions share one private helper that looks up the
 * user, fills in the PIN, saves the user and returns the result as JSON.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.SchemaManager;
using IXLAVO.Util;
using Microsoft.Web.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using System.Web.Http;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    /// <summary>
    /// Every route template below is appended to this prefix. The versioning library matches the
    /// version segment against the ApiVersion declared here, so GetEntities, for example, answers a
    /// GET to v2.0/User/{type}.
    /// </summary>
    [RoutePrefix("v{version:apiVersion}/User")]
    [ApiVersion("2.0")]
    public class UserManagementController : EntityController
    {

        /// <summary>
        /// Has no work of its own and only runs the EntityController constructor.
        /// </summary>
        public UserManagementController() : base() { }

        /// <summary>
        /// These page and link-text pairs feed the anchor built below, so renaming a documentation
        /// page needs both the path constant and the text constant kept in step.
        /// </summary>
        public const string DOC_MAIN_PAGE_LINK_TO = "usermanagement";
        public const string DOC_MAIN_PAGE_LINK_TEXT = "User Management";

        public const string DOC_OVERVIEW_PAGE_LINK_TO = "overview";
        public const string DOC_OVERVIEW_PAGE_LINK_TEXT = "Overview";

        /// <summary>
        /// Joins the main-page and overview-page segments into a hash-route anchor for the
        /// documentation site. Because every part is const, the whole string is folded at compile
        /// time.
        /// </summary>
        public const string DOC_OVERVIEW_PAGE_LINK = "<a href=#/p/" + DOC_MAIN_PAGE_LINK_TO + "/" + DOC_OVERVIEW_PAGE_LINK_TO + ">" + DOC_OVERVIEW_PAGE_LINK_TEXT + "</a>";

        /// <summary>
        /// These notes must stay const, because C# allows only constant expressions as attribute
        /// arguments, and the NamedDoc attributes below concatenate them.
        /// </summary>
        public const string DOC_QUERYABLE_TYPES = "List of Queryable Types can be found at the " + DOC_OVERVIEW_PAGE_LINK + " page.";

        public const string DOC_WRITE_PERMISSION_NOTE = "Note: The request will only be performed for Queryable Types that have Write Permission enabled. " + DOC_QUERYABLE_TYPES;

        public const string DOC_READ_PERMISSION_NOTE = "Note: The request will only be performed for Queryable Types that have Read or Read Summary Permission enabled. " + DOC_QUERYABLE_TYPES;

        public const string DOC_DELETE_PERMISSION_NOTE = "Note: The request will only be performed for Queryable Types that have Delete Permission enabled. " + DOC_QUERYABLE_TYPES;

        /// <summary>
        /// Joins pieces of documentation text in the attribute strings, which are rendered as HTML.
        /// </summary>
        public const string BR = "<br>";


        #region Get

        /// <summary>
        /// Shares the {type}/{id} template with DeleteEntity, and the two are told apart only by
        /// the HTTP verb. The bound GetEntityQueryParams are passed through untouched, so any
        /// option they carry is interpreted in GetEntityAsync.
        /// </summary>
        [HttpGet]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Retrieve Specified DB Entity", "Get Entity for the requested Type and Id/Address." + BR + DOC_READ_PERMISSION_NOTE)]
        [Route("{type}/{id}")]
        [ResponseDoc(null, "Contains the requested entity if found")]
        [ModelType(Type = typeof(GetEntityQueryParams))]
        [QueryParam("type", "The Type of the DB Entity to get.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [QueryParam("id", "The Id/Address of the DB Entity to get.")]
        [VersionAttribute(1)]
        public async Task<IHttpActionResult> GetEntity(string type, string id, [FromUri] GetEntityQueryParams qParams) => await GetEntityAsync(type, id, qParams);


        /// <summary>
        /// The single-segment {type} template cannot collide with the two-segment routes in this
        /// class. Paging values arrive in PagedQueryParams and are handed to GetEntityListAsync as
        /// is.
        /// </summary>
        [HttpGet]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Retrieve Paged DB Entities", "Get paged result of entities for the requested Type." + BR + DOC_READ_PERMISSION_NOTE)]
        [Route("{type}")]
        [QueryParam("type", "The Type of the DB Entity to get.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [ModelType(Type = typeof(PagedQueryParams))]
        [VersionAttribute(1)]
        public async Task<IHttpActionResult> GetEntities(string type, [FromUri] PagedQueryParams pagedQParams) => await GetEntityListAsync(type, pagedQParams);


        /// <summary>
        /// A GET to PredefinedFilter/5 also fits the {type}/{id} template of GetEntity. Web API
        /// attribute routing ranks a literal segment ahead of a parameter, so this action is
        /// picked. The filter id goes to GetEntityRelatedAsync as a string without being parsed
        /// here.
        /// </summary>
        [HttpGet]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Retrieve Paged DB Entities Using Predefined Filter",
            "Get paged result of entities based on the requested Filter Id. " + BR +
            "You can discover the Id fo the Filter by opening the desired Filter in System Designer --> Home --> Filters. " +
            "Alternatively, you can do a paged query of 'DBObjectFilter' and retrive the Id from the result set. " + BR +
            DOC_READ_PERMISSION_NOTE)]
        [Route("PredefinedFilter/{filterId}")]
        [QueryParam("filterId", "The id of the Filter to use.")]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [ModelType(Type = typeof(PagedQueryParams))]
        [VersionAttribute(1)]
        public async Task<IHttpActionResult> PredefinedFilter(string filterId, [FromUri] PagedQueryParams pagedQParams) => await GetEntityRelatedAsync(filterId, pagedQParams);


        /// <summary>
        /// Although the documentation describes a filter XML body, this method binds no body
        /// parameter. Only the type and the paging values are passed to GetEntityCollectionAsync.
        /// </summary>
        [HttpPost]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Retrieve Paged DB Entities Using Provided Filter", "Get paged result of Entities based on the provided filter query and Type." + BR + DOC_READ_PERMISSION_NOTE)]
        [Route("GetFilteredEntities/{type}")]
        [QueryParam("type", "The DB entity type.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [RequestDoc(null, "You can discover the XML to use to perform your desired filtering by opening 'System Designer' --> Home " +
            "--> Filters --> Add New:" + BR + "Configure the filter you want to have, and view the XML by pressing the 'Generate REST Filter' button at the bottom of the screen.")]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [ModelType(Type = typeof(PagedQueryParams))]
        [VersionAttribute(1)]
        public async Task<IHttpActionResult> GetFilteredEntities(string type, [FromUri] PagedQueryParams pagedQParams) => await GetEntityCollectionAsync(type, pagedQParams);


        #endregion

        #region Delete

        /// <summary>
        /// Unlike the other actions this one is synchronous, and its VersionAttribute is 4 rather
        /// than 1. The type and id strings go to DeleteEntityByName unchanged.
        /// </summary>
        [HttpDelete]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Delete Specified DB Entity", "Delete Entity for the requested Type and Id/Address." + BR + DOC_DELETE_PERMISSION_NOTE)]
        [Route("{type}/{id}")]
        [ResponseDoc(null, "Returns a 200 OK Response on success.")]
        [QueryParam("type", "The Type of the DB Entity to remove.", AllowedParamType = QueryParamAttribute.ParamKind.Boolean)]
        [QueryParam("id", "The Id/Address of the DB Entity to remove.")]
        [VersionAttribute(4)]
        public IHttpActionResult DeleteEntity(string type, string id) => DeleteEntityByName(type, id);


        #endregion

        #region Patch

        /// <summary>
        /// Add and remove share UpdateCollectionAsync and differ only in the boolean passed to it.
        /// That value is true on this addToCollection route and false on the removeFromCollection
        /// route below, so any change to the collection logic affects both.
        /// </summary>
        [HttpPatch]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Add To Collection", "Add the specified item to the specified property name for DB Entity specified by type and id." + BR + DOC_WRITE_PERMISSION_NOTE)]
        [Route("{type}/{id}/{propertyName}/addToCollection")]
        [ResponseDoc(typeof(AddToCollectionResult), null)]
        [SampleRequestDoc(null, null)]
        [QueryParam("type", "The type of the DB Entity.", AllowedParamType = QueryParamAttribute.ParamKind.Select)]
        [QueryParam("id", "The ID/Address of the DB Entity.")]
        [QueryParam("propertyName", "The name of the collection type property to add item to.")]
        [ModelType(Type = typeof(UpdateCollectionQueryParams))]
        [VersionAttribute(1)]
        public async Task<IHttpActionResult> AddItemToList(string type, string id, string propertyName, [FromUri] UpdateCollectionQueryParams qParams) => await UpdateCollectionAsync(type, id, propertyName, true, qParams);


        /// <summary>
        /// Same parameters and helper as AddItemToList, but false is passed, so
        /// UpdateCollectionAsync takes its remove path.
        /// </summary>
        [HttpPatch]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Remove From Collection", "Remove matched specified item from the specified property name for DB Entity specified by type name and id." + BR + DOC_WRITE_PERMISSION_NOTE)]
        [Route("{type}/{id}/{propertyName}/removeFromCollection")]
        [ResponseDoc(typeof(RemoveFromCollectionResult), null)]
        [TemplateRequestDoc(null, null)]
        [QueryParam("type", "The type of the DB Entity.", AllowedParamType = QueryParamAttribute.ParamKind.Select)]
        [QueryParam("id", "The ID/Address of the DB Entity.")]
        [QueryParam("propertyName", "The name of the collection type property to remove item/s from.")]
        [ModelType(Type = typeof(UpdateCollectionQueryParams))]
        [VersionAttribute(1)]
        public async Task<IHttpActionResult> RemoveItemFromList(string type, string id, string propertyName, [FromUri] UpdateCollectionQueryParams qParams) => await UpdateCollectionAsync(type, id, propertyName, false, qParams);


        #endregion

        #region Post

        /// <summary>
        /// Only the query parameters are bound here, and the entity XML described in the RequestDoc
        /// is left for AddOrUpdate to handle. The sample XML in that documentation escapes each
        /// opening angle bracket as &amp;lt; so it shows as text, not markup, on the HTML
        /// documentation page.
        /// </summary>
        [HttpPost]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Add Or Update DB Entity", "Create new database entities or modify existing ones.")]
        [Route("AddOrUpdate")]
        [ResponseDoc(typeof(AddOrUpdateResult), null)]
        [RequestDoc(null, "Should contain a valid XML representation of an Integriti database object either to update or to create a new one." + BR +
            "Entities can be identified for creation / update by any field (including custom fields)" +
            BR + BR +
            "For example, the following XML will create a new user:" +
            "<div class='quote'><pre style='margin:0px'><code class='xml'>&lt;User><br>" +
            "   &lt;FirstName>John&lt;/FirstName><br>" +
            "   &lt;SecondName>Citizen&lt;/SecondName><br>" +
            "&lt;/User></code></pre></div> " +
            "To Edit U35 (creating it if it does not exist):" +
            "<div class='quote'><pre style='margin:0px'><code class='xml'>&lt;User Address=\"U35\"><br>" +
            "   &lt;Name>Mrs 35&lt;/Name><br>" +
            "&lt;/User></code></pre></div> " +
            "Assuming the system has a custom field on user called cf_PayrollID, Users can be created / edited using the external ID as the key:" +
            "<div class='quote'><pre style='margin:0px'><code class='xml'>&lt;User cf_PayrollID=\"Cont777\"><br>" +
            "   &lt;Name>Mr Contractor&lt;/Name><br>" +
            "&lt;/User></code></pre></div> " +
            "The following XML will update user 5 and add a credential referencing the second card template:" +
            "<div class='quote'><pre style='margin:0px'><code class='xml'>&lt;User Address=\"U5\"><br>" +
            "   &lt;FirstName>Jim&lt;/FirstName><br>" +
            "   &lt;SecondName>Taylor&lt;/SecondName><br>" +
            "   &lt;Cards><br>" +
            "      &lt;Card><br>" +
            "         &lt;CardType><br>" +
            "            &lt;Ref Type=\"CardTemplate\" ID=\"TM2\"/><br>" +
            "         &lt;/CardType><br>" +
            "         &lt;CardNumber>1234&lt;/CardNumber><br>" +
            "      &lt;/Card><br>" +
            "   &lt;/Cards><br>" +
            "&lt;/User></code></pre></div> " +
            "A good way of discovering the structure used for various database entities in the Integriti system is to read exported .XML files produced by the Integriti system designer. " +
            "This functionality can also help 3rd parties become familiar with the structure of the Integriti database entities." + BR +
            "Note: The request will only be performed for Queryable Types that have Write Permission enabled. " + DOC_QUERYABLE_TYPES + BR + BR +
            "<b>Protocol Version 2:</b> Added support for updating User Photo and Image type Custom Fields" + BR +
            " The following XML will update User 5 Photo and a Custom Image Field called 'cf_CustomImage'" +
            "<div class='quote'><pre style='margin:0px'><code class='xml'>&lt;User Address=\"U5\"><br>" +
            "   &lt;Photo><br>" +
            "      &lt;Photograph><br>" +
            "         &lt;ImageData><br>" +
            "            Base64 encoded image data with padding<br>" +
            "         &lt;/ImageData><br>" +
            "      &lt;/Photograph><br>" +
            "   &lt;/Photo><br>" +
            "   &lt;cf_CustomImage><br>" +
            "      &lt;Photograph><br>" +
            "         &lt;ImageData><br>" +
            "            Base64 encoded image data with padding<br>" +
            "         &lt;/ImageData><br>" +
            "      &lt;/Photograph><br>" +
            "   &lt;/cf_CustomImage><br>" +
            "&lt;/User></code></pre></div> " +
            "To Delete User Photo and Custom Image Fields use the following xml" +
            "<div class='quote'><pre style='margin:0px'><code class='xml'>&lt;User Address=\"U5\"><br>" +
            "   &lt;Photo><br>" +
            "   &lt;/Photo><br>" +
            "   &lt;cf_CustomImage><br>" +
            "   &lt;/cf_CustomImage><br>" +
            "&lt;/User></code></pre></div> " +
            BR + "<b>Protocol Version 4:</b> Fixed issues with updating Cards." +
            BR + "In order to update a credential you need to add the 'CardNumber' attribute." + BR +
            "The following XML will update credential 1234 changing the Card State:" +
            "<div class='quote'><pre style='margin:0px'><code class='xml'>&lt;User Address=\"U5\"><br>" +
            "   &lt;Cards><br>" +
            "      &lt;Card CardNumber=\"1234\"><br>" +
            "         &lt;State>Lost&lt;/State><br>" +
            "      &lt;/Card><br>" +
            "   &lt;/Cards><br>" +
            "&lt;/User></code></pre></div> "
            )]
        [ModelType(Type = typeof(AddOrUpdateQueryParams))]
        [VersionAttribute(1)]
        public async Task<IHttpActionResult> UpdateEntity([FromUri] AddOrUpdateQueryParams qParams) => await AddOrUpdate(qParams);


        #endregion

        #region Patch

        #region GeneratePIN

        /// <summary>
        /// Passes false to the shared helper, which then writes SecurityPin and returns a
        /// GenerateSecurityPINResult.
        /// </summary>
        [HttpPatch]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Generate Security PIN", "Generate Security PIN for User with the given UserId")]
        [Route("GenerateSecurityPIN/{userId}")]
        [ResponseDoc(typeof(GenerateSecurityPINResult), null)]
        [QueryParam("userId", "The id of the User to generate Security PIN.")]
        [VersionAttribute(1)]
        public IHttpActionResult GenerateSecurityPIN(string userId) => ResponseMessage(ProcessGeneratePinRequest(userId, false));


        /// <summary>
        /// Passes true to the shared helper, which then writes QualifyPin and returns a
        /// GenerateQualifyPINResult.
        /// </summary>
        [HttpPatch]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Generate Qualify PIN", "Generate Qualify PIN for User with the given UserId")]
        [Route("GenerateQualifyPIN/{userId}")]
        [ResponseDoc(typeof(GenerateQualifyPINResult), null)]
        [QueryParam("userId", "The id of the User to generate Qualify PIN.")]
        [VersionAttribute(1)]
        public IHttpActionResult GenerateQualifyPIN(string userId) => ResponseMessage(ProcessGeneratePinRequest(userId, true));

        /// <summary>
        /// Marked NonAction, so Web API never routes to it even if its visibility changes. It
        /// returns a raw HttpResponseMessage, which the two public actions wrap with
        /// ResponseMessage.
        /// </summary>
        [NonAction]
        private HttpResponseMessage ProcessGeneratePinRequest(string userId, bool isQualifyPin)
        {
            // Wraps a new session from ApiContext in an OperatorSession bound to the controller's
            // Operator. This session is used both to find the user and to save the change.
            using (ISession owInternalSession = new OperatorSession(ApiContext.GetSession(), Operator))
            {
                // A second, separate session from ApiContext is used only by PinGenerator. Both
                // using blocks dispose their sessions when the method returns or throws.
                using (var integritiSession = ApiContext.GetSession())
                {
                    // Resolves the user from the userId route value through the operator session.
                    // The user's ID, not the address string, is what the generator receives.
                    var user = FindByAddress<User>(owInternalSession, userId);
                    // The qualify flag is forwarded, so the generator knows which kind of PIN it
                    // is producing for this user.
                    var random = PinGenerator.GeneratePin(integritiSession, user.ID, isQualifyPin);
                    String jsonResult;
                    // Builds the user reference by placing the incoming userId between two
                    // resource strings. It is the same value the caller sent, not one read back
                    // from the user.
                    var userReference = string.Concat(ResourceStrings.Get(242016), userId, ResourceStrings.Get(242043));
                    // The flag decides both which property is written and which result type is
                    // serialized, so the JSON shape always matches the PIN that was set.
                    if (isQualifyPin)
                    {
                        user.QualifyPin = random;
                        jsonResult = SerializeHelper.SerializeItem<GenerateQualifyPINResult>(new GenerateQualifyPINResult(random, userReference), null, true);
                    }
                    else //Generate Security Pin
                    {
                        user.SecurityPin = random;
                        jsonResult = SerializeHelper.SerializeItem<GenerateSecurityPINResult>(new GenerateSecurityPINResult(random, userReference), null, true);
                    }
                    // A single Save after the branch covers either PIN kind. The JSON was already
                    // built, so if Save throws, that string is dropped and the exception leaves
                    // through both using blocks.
                    owInternalSession.Save(user);
                    // Serializing and wrapping happen inside the using blocks, so the response is
                    // complete before the sessions are disposed.
                    return BuildMessageResponse(jsonResult);
                }
            }
        }


        #endregion
        #region IssueMobileCredential
        [NonAction]
        [HttpPost]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.UserManagement)]
        [ApiExceptionFilter]
        [NamedDoc("Issue Mobile Credential", "Issue Mobile Credential")]
        [Route("IssueMobileCredential")]
        [VersionAttribute(2)]
        public async Task<IHttpActionResult> IssueMobileCredential()
        {
            // Reads the request body into CloudCredentialRequestDetails. Its
            // CommunicationHandlerId selects the service and the whole object is passed on to the
            // gateway.
            CloudCredentialRequestDetails param = await ApiUtilities.ReadResponseAsync<CloudCredentialRequestDetails>(Request, true);

            // All lookups for the credential go through an OperatorSession bound to the calling
            // Operator, and the session is disposed on every return path.
            using (ISession integritiPriviledgedSession = new OperatorSession(ApiContext.GetSession(), Operator))
            {
                // Loads the CommunicationService whose id came in the request body.
                var service = integritiPriviledgedSession.GetObject<CommunicationService>(param.CommunicationHandlerId);

                // A missing service ends the request with 404 Not Found, and the message names the
                // id that was not found, before the gateway is called.
                if (service == null)
                    return ResponseMessage(Request.CreateErrorResponse(HttpStatusCode.NotFound, $"CommunicationService {param.CommunicationHandlerId} not found"));

                // CloudCredentialGateway.AssignCard receives the found service and the full
                // request details. Its result is serialized the same way as the PIN results and
                // returned in the response.
                var serializedResult = SerializeHelper.SerializeItem(CloudCredentialGateway.AssignCard(service, param), null, true);
                return ResponseMessage(BuildMessageResponse(serializedResult));
            }
        }

        #endregion
        #endregion

    }
}
