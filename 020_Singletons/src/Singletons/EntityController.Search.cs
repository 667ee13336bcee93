/*
 * Serves two REST endpoints over entity types looked up by name: a paged search that takes posted
 * query parameters, and a fetch of one entity by key. Both return the result as XML text. Each
 * endpoint resolves the type first and returns 404 if the name is unknown. It then picks the Full
 * or Basic operation from the FullObject flag and checks the caller's access for that operation
 * before any session is opened. Custom field definitions get an extra restriction tied to the
 * types the caller may reach.
 */
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.Integriti.DbObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Filters;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using System.Xml.Linq;

namespace Singletons
{
    public partial class EntityController : ApiController
    {
		[Route("Entities/{typeName}")]
        [HttpPost]
		[RestApiValidationFilter]
        public async Task<IHttpActionResult> SearchEntity(string typeName, [FromBody]PagedQueryParams queryParams)
        {
            // A null result means the name matches no known type, which is answered with 404
            // rather than an error.
            var type = DBObjectTypeInfo.Get(typeName);

            if (type == null)
            {
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.NotFound,
                    string.Format(@"The object type"" {0}"" does not exist.", typeName)));
            }

            // FullObject true asks for the whole object and needs Full access; otherwise only
            // Basic access is checked.
            var operation = queryParams.FullObject ? ApiCategories.AccessOperation.Full : ApiCategories.AccessOperation.Basic;
            FilterExpression filterExpression = null;
            if (type.Type == typeof(CustomFieldDefinition))
            {
                // Merges the types the caller's access level allows at Full with those allowed at
                // Basic, and the filter then matches on each type's Name.
                var allowedTypes = ApiCategories.GetMembers(AccessLevel, ApiCategories.AccessOperation.Full).Select(m => m.Type).ToList();
                allowedTypes.AddRange(ApiCategories.GetMembers(AccessLevel, ApiCategories.AccessOperation.Basic).Select(m => m.Type).ToList());

                filterExpression = IXLAVO.ORM.Filter.AnyOf("__type", allowedTypes.Select(t => t.Name));
            }

            // The check runs before any session is opened, so a denied caller gets the
            // unauthorized response without a query being made.
            if (!CheckAccess(type.Type, operation))
            {
                return ResponseMessage(UnauthorizedResponse(operation));
            }

            using (ISession tx = GetSession(type.Type))
            {
               // filterExpression stays null for every type except custom field definitions.
               var result = await BuildEntityXmlAsync(tx, new PagedQueryRequest(type, Request, queryParams), filterExpression);
                return ResponseMessage(BuildMessageResponse(result.ToString()));
            }
        }

        [Route("Entities/{typeName}/{entityKey}")]
        [HttpGet]
        [HttpPost]
        public async Task<IHttpActionResult> GetEntity(string typeName, string entityKey, [FromBody]GetEntityQueryParams queryParams)
        {
			var dbObjectTypeInfo = DBObjectTypeInfo.Get(typeName);
			
			if (dbObjectTypeInfo == null)
			{
				return ResponseMessage(Request.CreateResponse(HttpStatusCode.NotFound, 
					string.Format(@"The object type"" {0}"" does not exist.", typeName)));
			}

            // A GET carries no body, so queryParams may be null; defaults are substituted before
            // FullObject or OmitDefaults are read.
            queryParams = queryParams ?? new GetEntityQueryParams();
            var operation = queryParams.FullObject ? ApiCategories.AccessOperation.Full : ApiCategories.AccessOperation.Basic;
            if (!CheckAccess(dbObjectTypeInfo.Type, operation))
            {
                return ResponseMessage(UnauthorizedResponse(operation));
            }

            using (ISession tx = new OperatorSession(ApiContext.GetSession(), Operator))
            {
                DBObject entity = FindByAddress(tx, dbObjectTypeInfo.Type, entityKey);

                if (dbObjectTypeInfo.Type == typeof(CustomFieldDefinition))
                {
                    var allowedTypes = ApiCategories.GetMembers(AccessLevel, ApiCategories.AccessOperation.Full).Select(m => m.Type).ToList();
                    allowedTypes.AddRange(ApiCategories.GetMembers(AccessLevel, ApiCategories.AccessOperation.Basic).Select(m => m.Type).ToList());
                    // The loaded definition's EntityType must be among the allowed types, or the
                    // request gets 403 instead of the data.
                    if (!allowedTypes.Contains((entity as CustomFieldDefinition).EntityType))
                    {
                        return ResponseMessage(Request.CreateResponse(HttpStatusCode.Forbidden,
                            string.Format(@"User is not authorised to obtain object data for the type ""{0}""", typeName)));
                    }
                }

                var serializer = new IntegritiXmlSerializer(tx);
                serializer.ControllerMode = queryParams.FullObject;
                // Default values are written unless the caller set OmitDefaults.
                serializer.IncludeDefaults = !queryParams.OmitDefaults;
                // A Basic request serializes only the properties listed for this type's category
                // at the caller's access level.
                if (!queryParams.FullObject)
                {
                    serializer.IncludeProperties(ApiCategories.GetPropertiesForCategory(dbObjectTypeInfo.Type, AccessLevel));
                }

                XElement xml = serializer.Serialize(entity, false);
                return ResponseMessage(BuildMessageResponse(xml.ToString()));
            }
        }
    }
}
