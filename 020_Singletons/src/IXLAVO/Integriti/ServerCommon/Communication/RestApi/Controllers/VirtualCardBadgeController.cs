/*
 * Exposes version 2.0 REST endpoints under VirtualCardBadge. Four read actions pass their route
 * values and query parameters unchanged to inherited EntityController helpers, and one POST action
 * virtually badges a card. Every action requires an API key in the Read category and uses
 * ApiExceptionFilter. The badge action reads BadgeCardOptions from the request body and builds a
 * VirtualCardBadger with the query parameters. It then initializes and runs the badger inside a
 * per-request operator session and returns the serialized result.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.ContentGenerator;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM;
using IXLAVO.SchemaManager.Common.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Microsoft.Owin;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Web.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.UI;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers
{
    /// <summary>
    /// The prefix carries the API version segment, so a path looks like
    /// v2.0/VirtualCardBadge/{type}. The version must be one declared by ApiVersion.
    /// </summary>
    [RoutePrefix("v{version:apiVersion}/VirtualCardBadge")]
    [ApiVersion("2.0")]
    public class VirtualCardBadgeController : EntityController
    {
        /// <summary>
        /// These are const rather than static fields because C# attribute arguments must be
        /// compile-time constants. The NamedDoc texts below concatenate them, and the overview link
        /// resolves to #/p/virtualcardbadge/overview.
        /// </summary>
        public const string DOC_MAIN_PAGE_LINK_TO = "virtualcardbadge";
        public const string DOC_MAIN_PAGE_LINK_TEXT = "Virtual Card Badge";
        public const string DOC_OVERVIEW_PAGE_LINK_TO = "overview";
        public const string DOC_OVERVIEW_PAGE_LINK_TEXT = "Overview";
        public const string DOC_OVERVIEW_PAGE_LINK = "<a href=#/p/" + DOC_MAIN_PAGE_LINK_TO + "/" + DOC_OVERVIEW_PAGE_LINK_TO + ">" + DOC_OVERVIEW_PAGE_LINK_TEXT + "</a>";
        public const string DOC_QUERYABLE_TYPES = "List of Queryable Types can be found at the " + DOC_OVERVIEW_PAGE_LINK + " page.";
        public const string DOC_WRITE_PERMISSION_NOTE = "Note: The request will only be performed for Queryable Types that have Write Permission enabled. " + DOC_QUERYABLE_TYPES;
        public const string DOC_READ_PERMISSION_NOTE= "Note: The request will only be performed for Queryable Types that have Read or Read Summary Permission enabled. " + DOC_QUERYABLE_TYPES;

        /// <summary>
        /// GET {type}/{id}. The type is documented as numeric, and qParams is bound from the query
        /// string. The lookup itself is done by the inherited GetEntityAsync.
        /// </summary>
        [HttpGet]
        [Route("{type}/{id}")]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Read)]
        [ApiExceptionFilter]
        [Version(1)]
        [ModelType(Type = typeof(GetEntityQueryParams))]
        [QueryParam("type", "The type of the DB Entity to get.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [QueryParam("id", "The Id/Address of the DB Entity to get.")]
        [ResponseDoc(null, "Contains the requested entity if found")]
        [NamedDoc("Retrieve Specified DB Entity", "Get Entity for the requested Type and Id.<br>" + DOC_READ_PERMISSION_NOTE)]
        public async Task<IHttpActionResult> GetEntity(string type, string id, [FromUri]GetEntityQueryParams qParams)
        {
            return await GetEntityAsync(type, id, qParams);
        }

        /// <summary>
        /// GET {type} returns one page of entities. Paging options bound from the query string go
        /// to GetEntityListAsync unchanged.
        /// </summary>
        [HttpGet]
        [Route("{type}")]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Read)]
        [ApiExceptionFilter]
        [Version(1)]
        [ModelType(Type = typeof(PagedQueryParams))]
        [QueryParam("type", "The type of the DB Entity to get.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [NamedDoc("Retrieve Paged DB Entities", "Get paged result of entities for the requested Type.<br>" + DOC_READ_PERMISSION_NOTE)]
        public async Task<IHttpActionResult> GetEntities(string type, [FromUri]PagedQueryParams pagedQParams)
        {
            return await GetEntityListAsync(type, pagedQParams);
        }

        /// <summary>
        /// Web API attribute routing ranks literal segments above parameters. So PredefinedFilter/5
        /// reaches this action rather than GetEntity with type "PredefinedFilter" and id 5.
        /// </summary>
        [HttpGet]
        [Route("PredefinedFilter/{filterId}")]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Read)]
        [ApiExceptionFilter]
        [Version(1)]
        [ModelType(Type = typeof(PagedQueryParams))]
        [QueryParam("filterId", "The id of the Filter to use.")]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [NamedDoc("Retrieve Paged DB Entities Using Predefined Filter", "Get paged result of entities based on the requested Filter Id. <br>You can discover the Id fo the Filter by opening the desired Filter in System Designer --> Home --> Filters. Alternatively, you can do a paged query of 'DBObjectFilter' and retrive the Id from the result set.<br>Note: Filter will only be performed for the available Queryable Types that have Read or Read Summary permissions enabled.<br>" + DOC_READ_PERMISSION_NOTE)]
        public async Task<IHttpActionResult> PredefinedFilter(string filterId, [FromUri]PagedQueryParams pagedQParams)
        {
            // The filter id is passed where the other actions pass a type.
            return await GetEntityRelatedAsync(filterId, pagedQParams);
        }

        /// <summary>
        /// This is a POST so that the filter XML described by RequestDoc can travel in the body. No
        /// parameter binds that body, so it stays on the request rather than being model-bound.
        /// </summary>
        [HttpPost]
        [Route("GetFilteredEntities/{type}")]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Read)]
        [ApiExceptionFilter]
        [Version(1)]
        [ModelType(Type = typeof(PagedQueryParams))]
        [QueryParam("type", "The DB entity type.", AllowedParamType = QueryParamAttribute.ParamKind.Number)]
        [RequestDoc(null, "You can discover the XML to use to perform your desired filtering by opening 'System Designer' --> Home --> Filters --> Add New:<br>Configure the filter you want to have, and view the XML by pressing the 'Generate REST Filter' button at the bottom of the screen.")]
        [ResponseDoc(typeof(PagedQueryResult), null)]
        [NamedDoc("Retrieve Paged DB Entities Using Provided Filter", "Get paged result of Entities based on the provided filter query and Type.<br>" + DOC_READ_PERMISSION_NOTE)]
        public async Task<IHttpActionResult> GetFilteredEntities(string type, [FromUri]PagedQueryParams pagedQParams)
        {
            return await GetEntityCollectionAsync(type, pagedQParams);
        }
        
        /// <summary>
        /// Options arrive in the request body and credential parameters in the query string.
        /// VirtualCardBadger receives both.
        /// </summary>
        [HttpPost]
        [Route("BadgeCard")]
        [ApiKeyAuthorizationFilter(ApiCatagory = ApiCategories.ApiCategory.Read)]
        [ApiExceptionFilter]
        [Version(1)]
        [ModelType(Type = typeof(BadgeCardQueryParams))]
        [IRDescriptionHtml("Badge Card")]
        [ResponseDoc(typeof(BadgeCardResult), null)]
        [RequestDoc(typeof(BadgeCardOptions), null)]
        [NamedDoc("Badge Card", "Virtually Badge Card with the given credential")]
        public async Task<IHttpActionResult> BadgeCard([FromUri]BadgeCardQueryParams qParams)
        {
            // The body is read and the badger is built before the session opens, so a failed body
            // read never creates a session.
            var badger = new VirtualCardBadger(await ApiUtilities.ReadResponseAsync<BadgeCardOptions>(Request, true), qParams);

            // Each request gets its own operator session; the using block disposes it even
            // when badging throws.
            using (var session = new OperatorSession(ApiContext.GetSession(), Operator))
            {
                // The card, reader and door lookups run first; then the read is sent, and the
                // result holds the command's progress (and the access review waited for).
                badger.Initialize(session);
                // BadgeCard receives ApiContext, not the session. Serializing and building the
                // reply stay inside the using block, so both finish before the session is
                // disposed.
                var result = badger.BadgeCard(ApiContext);
                // ControllerCommand is passed as a known type so that serialization can handle the
                // command instances held in the result.
                var serializedControllerCommands = SerializeHelper.SerializeItem(result, 
                    new[] { typeof(ControllerCommand) });
                // The serializer writes XML, so the text is sent as it is, as the other action
                // replies are (BasicStatusAndControlController).
                return ResponseMessage(BuildMessageResponse(serializedControllerCommands));
            }
        }
    }
}
