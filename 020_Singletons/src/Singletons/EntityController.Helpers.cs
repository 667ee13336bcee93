using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Controllers;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;

namespace Singletons
{
    /// <summary>
    /// The query and response helpers that EntityController.CollectionUpdates calls (entity search, collection update) and that exist
    /// nowhere else, written from those callers.
    /// </summary>
    public partial class EntityController
    {
        /// <summary>One page of entities (and of deleted entities) as the paged result XML.</summary>
        private XElement CreateEntityXmlResponse(PagedQueryRequest queryRequest, IList rows, IList deletedRows, int totalRecords, IntegritiXmlSerializer localSessionCash)
        {
            return new PagedQueryResult(queryRequest, rows.Cast<DBObject>().ToList(), deletedRows.Cast<PastAndPresentEntities>().ToList(), totalRecords).XMLSerialize(localSessionCash);
        }

        private static List<DBObject> QueryDbObjectWithFilter(ISession session, Type type, FilterExpression filter)
        {
            return session.CreateQuery(type).Where(filter).List().Cast<DBObject>().ToList();
        }

        /// <summary>Clears the list properties of a result that the request did not ask for.</summary>
        private static void RemoveListAttributesFromEntity(PagedQueryRequest queryRequest, DBObject entity)
        {
            foreach (var property in ORMTypeInfo.Get(entity.GetType()).Properties.Where(p => p.IsCollection))
            {
                if (!queryRequest.PropertiesToInclude.Contains(property.PropertyName))
                    property.SetValue(entity, null);
            }
        }

        /// <summary>The deleted entities the request asks for (IncludeDeletion), else none.</summary>
        private Task<IList> QueryPastPresentEntities(ISession session, FilterExpression filter, PagedQueryRequest queryRequest)
        {
            var deletionFilter = queryRequest.GetFilterForEntityDeletion();
            if (deletionFilter == null)
                return Task.FromResult<IList>(new List<PastAndPresentEntities>());
            return Task.FromResult<IList>(session.CreateQuery<PastAndPresentEntities>().Where(deletionFilter).List());
        }

        private static void LoadEntityListsRecursive(ISession session, DBObject dbObject, HashSet<DBObject> loaded = null)
        {
            loaded = loaded ?? new HashSet<DBObject>();
            if (dbObject == null || !loaded.Add(dbObject))
                return;
            foreach (var property in ORMTypeInfo.Get(dbObject.GetType()).Properties.Where(p => p.IsCollection))
            {
                if (session.LoadList(dbObject.GetType(), dbObject, property.PropertyName) is IList list)
                    foreach (var item in list)
                        LoadEntityListsRecursive(session, item as DBObject, loaded);
            }
        }

        /// <summary>The body of a conflict: the entity that already matches, as an add-or-update result.</summary>
        [NonAction]
        public XElement CreateEntityXmlAddOrUpdateResponse(ISession session, List<DBObject> dbObjects, Type type, UpdateCollectionQueryParams queryParams, IntegritiXmlSerializer localSessionCache)
        {
            var result = new AddOrUpdateResult { NewOrUpdatedObject = dbObjects.FirstOrDefault() };
            result.Address = (result.NewOrUpdatedObject as Entity)?.Address;
            return result.XMLSerialize(localSessionCache);
        }

        /// <summary>The object that the request body describes, read with the caller's rights.</summary>
        private DBObject GetParentListObjectFromWebQuery(DBObjectTypeInfo typeInfo, Type type, UpdateCollectionQueryParams queryParams)
        {
            var body = Request.Content.ReadAsStringAsync().Result;
            using (ISession session = new OperatorSession(ApiContext.GetSession(), Operator))
                return new IntegritiXmlSerializer(session).Deserialize(body);
        }

        /// <summary>Copies the matched properties of the requested object onto the stored one.</summary>
        private static void InitialiseCollectionPropertiesFromList(DBObject target, DBObject source, List<ORMPropertyInfo> properties)
        {
            foreach (var property in properties)
                property.SetValue(target, property.GetValue(source));
        }

        private Task<IHttpActionResult> AddOrUpdateEntity(Type type, DBObject dbObject, UpdateCollectionQueryParams queryParams, ISession ormSession, IntegritiXmlSerializer localSessionCache)
        {
            ormSession.Save(dbObject);
            var result = new AddOrUpdateResult { Address = (dbObject as Entity)?.Address };
            if (queryParams.IncludeObjectInResult)
            {
                result.NewOrUpdatedObject = dbObject;
                localSessionCache.ControllerMode = true;
            }
            return Task.FromResult<IHttpActionResult>(ResponseMessage(BuildMessageResponse(result.XMLSerialize(localSessionCache).ToString())));
        }

        /// <summary>One entity of a type by id or address (the read endpoints of the derived controllers).</summary>
        protected Task<IHttpActionResult> GetEntityAsync(string typeName, string entityKey, GetEntityQueryParams queryParams) => GetEntity(typeName, entityKey, queryParams);

        /// <summary>A page of the entities of a type (the read endpoints of the derived controllers).</summary>
        protected Task<IHttpActionResult> GetEntityListAsync(string typeName, PagedQueryParams queryParams) => SearchEntity(typeName, queryParams);

        /// <summary>A page of the entities that a stored filter (DBObjectFilter, by id) selects.</summary>
        protected async Task<IHttpActionResult> GetEntityRelatedAsync(string filterId, PagedQueryParams queryParams)
        {
            DBObjectFilter storedFilter;
            using (ISession session = new OperatorSession(ApiContext.GetSession(), Operator))
                storedFilter = FindByAddress<DBObjectFilter>(session, filterId);
            return await QueryEntityPageAsync(DBObjectTypeInfo.Get(storedFilter.TargetType), storedFilter.FilterExpression, queryParams);
        }

        /// <summary>A page of the entities of a type that the filter XML in the request body selects.</summary>
        protected async Task<IHttpActionResult> GetEntityCollectionAsync(string typeName, PagedQueryParams queryParams)
        {
            var typeInfo = DBObjectTypeInfo.Get(typeName);
            if (typeInfo == null)
                return EntityNotFoundResponse(string.Format("The object type \"{0}\" does not exist.", typeName));
            var filter = IXLAVO.Util.SerializeHelper.DeserializeItem<FilterExpression>(await Request.Content.ReadAsStringAsync());
            return await QueryEntityPageAsync(typeInfo, filter, queryParams);
        }

        private async Task<IHttpActionResult> QueryEntityPageAsync(DBObjectTypeInfo typeInfo, FilterExpression filter, PagedQueryParams queryParams)
        {
            var operation = queryParams.FullObject ? ApiCategories.AccessOperation.Full : ApiCategories.AccessOperation.Basic;
            if (!CheckAccess(typeInfo.Type, operation))
                return ResponseMessage(UnauthorizedResponse(operation));
            using (ISession session = GetSession(typeInfo.Type))
            {
                var result = await BuildEntityXmlAsync(session, new PagedQueryRequest(typeInfo, Request, queryParams), filter);
                return ResponseMessage(BuildMessageResponse(result.ToString()));
            }
        }

        private IHttpActionResult EntityNotFoundResponse(string message)
        {
            return ResponseMessage(Request.CreateResponse(HttpStatusCode.NotFound, message));
        }
    }

    internal static class EntityControllerSessionExtensions
    {
        /// <summary>The serializer that resolves references through this session.</summary>
        internal static IntegritiXmlSerializer GetLocalSessionCache(this ISession session) => new IntegritiXmlSerializer(session);

        /// <summary>Reads (and so loads) a list property of an object.</summary>
        internal static object LoadList(this ISession session, Type type, object dbObject, string propertyName) => ORMTypeInfo.Get(type).GetPropertyInfo(propertyName).GetValue(dbObject);
    }

    /// <summary>The requested property names as the serializer's list of included properties.</summary>
    internal static class DbObjectTypeUtility
    {
        internal static string[] TypeNameFromKnownType(List<string> propertyNames) => propertyNames?.ToArray();
    }

    /// <summary>Headers the REST API adds to its responses (EntityController.AddResponseHeaders).</summary>
    internal static class RestApiHeaders
    {
        internal const string EndpointVersion = "EndpointVersion";
        internal static string APIVersion => ApiVersionController.CURRENT_API_VERSION;
    }
}

namespace IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models
{
    /// <summary>A plain text reply of the REST API (EntityController.UpdateCollectionAsync).</summary>
    public class ApiResponseMessage
    {
        public ApiResponseMessage(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }
}
