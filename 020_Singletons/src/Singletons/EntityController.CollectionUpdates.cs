/*
 * Handles entity deletion and collection-property updates for an API controller, and builds XML
 * responses for entity queries. Both entry points, DeleteEntityByName and UpdateCollectionAsync,
 * follow the same steps. They resolve the type by name and return 404 if it is unknown. They check
 * the operator's access for the operation and return 401 through UnauthorizedResponse if it is
 * denied. They then open an OperatorSession that a finally block disposes. An update compares the
 * target's values for a comma-separated property list against stored entities using an AND of
 * equality filters, and reaches AddOrUpdateEntity only when nothing matches. The query helpers
 * fetch filtered entities plus past/present data and pass them, with a serializer or session
 * cache, to CreateEntityXmlResponse.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Xml.Linq;

namespace Singletons
{
    public partial class EntityController : ApiController
    {
        /// <summary>
        /// Builds a 401 response whose body names the denied operation; NonAction keeps Web API
        /// from routing requests to this public helper.
        /// </summary>
        [NonAction]
        public HttpResponseMessage UnauthorizedResponse(ApiCategories.AccessOperation permissionType)
        {
            // ReadEntityNotAllowed is the fallback state, so any operation other than ReadSummary,
            // WriteEntity or DeleteEntity is reported as a denied entity read.
            AuthorizationResult result = new AuthorizationResult(AuthorizationResult.AuthorizationStates.ReadEntityNotAllowed);
            if(permissionType == ApiCategories.AccessOperation.ReadSummary)
            {
                result = new AuthorizationResult(AuthorizationResult.AuthorizationStates.ReadSummaryNotAllowed);
            }
            if (permissionType == ApiCategories.AccessOperation.WriteEntity)
            {
                result = new AuthorizationResult(AuthorizationResult.AuthorizationStates.WriteEntityNotAllowed);
            }
            if (permissionType == ApiCategories.AccessOperation.DeleteEntity)
            {
                result = new AuthorizationResult(AuthorizationResult.AuthorizationStates.DeleteEntityNotAllowed);
            }
            return this.Request.CreateResponse(HttpStatusCode.Unauthorized, result);
        }

        [NonAction]
        public HttpResponseMessage AddResponseHeaders(HttpResponseMessage response)
        {
            // Adds the endpoint version header to the response it was given and returns that same
            // object, so calls can be chained.
            response.Headers.Add(RestApiHeaders.EndpointVersion, RestApiHeaders.APIVersion);
            return response;
        }

        /// <summary>
        /// Deletes: it checks delete permission, then removes the entity
        /// found at the given address. An unknown type name gives 404 before any session is opened.
        /// </summary>
        protected IHttpActionResult DeleteEntityByName(string typename, string id)
        {
            var typeinfo = DBObjectTypeInfo.Get(typename);
            if (typeinfo == null)
            {
                var messageErrorData = this.Request.CreateResponse(HttpStatusCode.NotFound, string.Format("Unable to delete typename '{0}'. Typename not found" ,typename));
                return ResponseMessage(messageErrorData);
            }
            else
            {
                if (!CheckAccess(typeinfo.Type, ApiCategories.AccessOperation.DeleteEntity))
                {
                    return ResponseMessage(UnauthorizedResponse(ApiCategories.AccessOperation.DeleteEntity));
                }
                // The session is bound to the current operator, and the finally block disposes it
                // on every exit, including the 500 exception thrown below.
                ISession ORMSession = new OperatorSession(ApiContext.GetSession(), Operator);
                try
                {
                    // The id is treated as an address that FindByAddress resolves within this
                    // session; its result goes straight to Delete.
                    var dbobject = FindByAddress(ORMSession, typeinfo.Type, id);
                    if (ORMSession.Delete(dbobject))
                    {
                        return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.OK));
                    }
                    else
                    {
                        // A false result from Delete becomes an HttpStatusException carrying 500
                        // instead of a normal response, so it propagates to the caller.
                        throw new HttpStatusException(string.Format("Failed to delete entity of type '{0}' and id '{1}'", typename, id), HttpStatusCode.InternalServerError);
                    }
                }
                finally
                {
                    if(ORMSession != null)
                    {
                        ORMSession.Dispose();
                    }
                }              
            }
        }

        [NonAction]
        private async Task<XElement> BuildEntityXmlAsync(ISession session, PagedQueryRequest queryRequest, FilterExpression filter)
        {
            var listAndPast = await QueryEntitiesAsync(session, filter, queryRequest);
            // The total record count passed here is the size of the returned list itself, so the
            // response reports the number of rows fetched, not a separate total.
            return CreateEntityXmlResponse(queryRequest, listAndPast.Item1, listAndPast.Item2, listAndPast.Item1.Count, localSessionCash: session.GetLocalSessionCache());
        }

        [NonAction]
        private XElement BuildEntityXml(ISession ormSession, IEnumerable<DBObject> entityInstances, IEnumerable<PastAndPresentEntities> pastAndPresentEntities, int totalRecors, PagedQueryRequest queryRequest)
        {
            // Despite its name, this variable is an XML serializer bound to the session; it is
            // handed to CreateEntityXmlResponse in the slot used for the session cache.
            var localSessionCash = new IntegritiXmlSerializer(ormSession);
            localSessionCash.IncludedProperties = DbObjectTypeUtility.TypeNameFromKnownType(queryRequest.PropertiesToInclude);
            // Controller mode is on only when the request URI has no query string. With a query
            // string, the serializer also includes the category properties allowed at the caller's
            // AccessLevel.
            localSessionCash.ControllerMode = string.IsNullOrEmpty(queryRequest.Request.RequestUri.Query);
            if (!string.IsNullOrEmpty(queryRequest.Request.RequestUri.Query))
            {
                localSessionCash.IncludeProperties(ApiCategories.GetPropertiesForCategory(queryRequest.TypeInfo.Type, AccessLevel));
            }
            localSessionCash.ResolveType = true;
            // Both sequences are materialised into lists here, so they are enumerated only once,
            // before serialization starts.
            return CreateEntityXmlResponse(queryRequest, entityInstances.ToList(), pastAndPresentEntities.ToList(), totalRecors, localSessionCash);
        }

        [NonAction]
        private async Task<(IList, IList)> QueryEntitiesAsync(ISession session, FilterExpression filter, PagedQueryRequest queryRequest)
        {
            // The filtered entities are queried first and stripped of list attributes in place.
            // The past/present query runs only after that, and both results return together as a
            // tuple.
            var resultList = QueryDbObjectWithFilter(session, queryRequest.TypeInfo.Type, filter);
            foreach (var entityObject in resultList)
            {
                RemoveListAttributesFromEntity(queryRequest, entityObject);
            }
            return (resultList, await QueryPastPresentEntities(session, filter, queryRequest));
        }

        /// <summary>
        /// Looks for an existing entity whose listed properties all equal those of the target
        /// entity. Any match ends the request: 400 in update mode, 200 when the target itself is
        /// the only match, 409 with another matching entity's XML otherwise. Only zero matches
        /// fall through to the update.
        /// </summary>
        [NonAction]
        protected async Task<IHttpActionResult> UpdateCollectionAsync(string objectTypeName, string contextName, string propertyName, bool addMode, UpdateCollectionQueryParams queryParams)
        {
            var typeinfo = DBObjectTypeInfo.Get(objectTypeName);
            if (typeinfo == null)
            {
                var messageErrorData = this.Request.CreateResponse(HttpStatusCode.NotFound, string.Format("Unable to update typename '{0}'. Typename not found", objectTypeName));
                return ResponseMessage(messageErrorData);
            }
            else
            {
                if (!CheckAccess(typeinfo.Type, ApiCategories.AccessOperation.WriteEntity))
                {
                    return ResponseMessage(UnauthorizedResponse(ApiCategories.AccessOperation.WriteEntity));
                }
                ISession ORMSession = new OperatorSession(ApiContext.GetSession(), Operator);
                try
                {
                    // contextName is the address of the entity being updated; a miss falls through
                    // to the not-found response at the end.
                    var dbobject = FindByAddress(ORMSession, typeinfo.Type, contextName);
                    if (dbobject != null)
                    {
                        var localSessionCache = ORMSession.GetLocalSessionCache();
                        //load parent child list
                        if (propertyName != string.Empty && propertyName != null)
                        {
                            ORMSession.LoadList(typeinfo.Type, dbobject, propertyName);
                        }
                        var props = await GetPropertyInfosAsync(queryParams.PropertyList, typeinfo.Type);
                        // The filter ANDs one equality test per listed property, using the
                        // target's own current values. For example, the list "Name,Site" yields
                        // Name == target.Name AND Site == target.Site.
                        var uniqueConstraintsFilter = BuildFilterExpression(props, dbobject);
                        List<DBObject> matchedList = QueryDbObjectWithFilter(ORMSession, typeinfo.Type, uniqueConstraintsFilter);
                        // Any match blocks the update. Of two or more, one that is not the target
                        // is taken, so stored duplicates are reported as a conflict.
                        if (matchedList.Count > 0)
                        {
                            // The comparison is by reference. Matches [target, X] pick X, which
                            // gives 409 in add mode. Matches [target] alone fall back to the
                            // target, which gives 200 in add mode.
                            var existingDbObject = matchedList.Find(m => m != dbobject) ?? matchedList[0];
                            if (!addMode)
                            {
                                // In update mode (addMode false), any match at all is rejected
                                // with 400, whichever entity matched.
                                var response = this.Request.CreateResponse(HttpStatusCode.BadRequest, new ApiResponseMessage(string.Format("Cannot update entity of type '{0}' with id '{1}'. Entity is not updatable", objectTypeName, contextName)));
                                return ResponseMessage(response);
                            }
                            else if (existingDbObject == dbobject)
                            {
                                var response = this.Request.CreateResponse(HttpStatusCode.OK, new ApiResponseMessage(string.Format("Entity of type '{0}' with id '{1}' is already in a matching state A.", objectTypeName, contextName)));
                                return ResponseMessage(response);
                            }
                            else
                            {
                                // The matching entity's lists are loaded recursively before
                                // serialization, so the 409 body shows its child collections as
                                // well.
                                LoadEntityListsRecursive(ORMSession, existingDbObject);
                                var existingEntityXml = this.CreateEntityXmlAddOrUpdateResponse(ORMSession, new List<DBObject>() { existingDbObject }, typeinfo.Type, queryParams, localSessionCache);
                                var response = this.Request.CreateResponse(HttpStatusCode.Conflict, existingEntityXml);
                                return ResponseMessage(response);
                            }
                        }
                        else
                        {
                            // No stored entity matches. The target's collection properties are
                            // filled from the parent list object built from the web query, limited
                            // to the listed properties. The save then uses the same session and
                            // cache.
                            InitialiseCollectionPropertiesFromList(dbobject, GetParentListObjectFromWebQuery(typeinfo, typeinfo.Type, queryParams), props);
                            return await AddOrUpdateEntity(typeinfo.Type, dbobject, queryParams, ormSession: ORMSession, localSessionCache: localSessionCache);
                        }
                    }
                    else
                    {
                        return EntityNotFoundResponse(string.Format("Entity was not found for typename '{0}' and id '{1}'", objectTypeName, contextName));
                    }
                }
                finally
                {
                    if(ORMSession != null)
                    {
                        ORMSession.Dispose();
                    }                   
                }
            }
        }

        /// <summary>
        /// Keeps the entities whose values for every listed property equal filterDbObject's,
        /// compared with object.Equals. An empty property list keeps every entity, and every kept
        /// element is cast to DBObject.
        /// </summary>
        [NonAction]
        private List<DBObject> FilterMatchingObjects(List<ORMPropertyInfo> propertiesList, IList list, DBObject filterDbObject)
        {
            var result = new List<DBObject>();
            foreach (var entity in list)
            {
                var match = true;
                foreach(var prop in propertiesList)
                {
                    var filterValue = prop.GetValue(filterDbObject);
                    var entityValue = prop.GetValue(entity);
                    // A single mismatch clears the flag, and the loop still checks the remaining
                    // properties without stopping early.
                    if(!Equals(filterValue, entityValue))
                    {
                        match = false;
                    }
                }
                if (match)
                {
                    result.Add((DBObject)entity);
                }
            }
            return result;
        }

        /// <summary>
        /// Contains no await, so it completes synchronously. xmlText must not be null, because
        /// Split is called on it directly.
        /// </summary>
        [NonAction]
        private async Task<List<ORMPropertyInfo>> GetPropertyInfosAsync(string xmlText, Type expectedType)
        {
            // Empty pieces are dropped but pieces are not trimmed: "Name,,Site" gives
            // ["Name","Site"], while "Name, Site" passes " Site" with its leading space to
            // GetPropertyInfo.
            var strings =  xmlText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var result = new List<ORMPropertyInfo>();
            foreach(var s in strings)
            {
                if(s != string.Empty)
                {
                    // Each name is looked up on the ORM type info of expectedType, and the results
                    // keep the order of the input list.
                    result.Add(ORMTypeInfo.Get(expectedType).GetPropertyInfo(s));
                }
            }
            return result;
        }

        [NonAction]
        private FilterExpression BuildFilterExpression(List<ORMPropertyInfo> propertyList, DBObject instance)
        {
            List<FilterExpression> filtersCriteria = new List<FilterExpression>();
            foreach (var property in propertyList)
            {
                var value = property.GetValue(instance);
                // Each value is read from the given instance, so the filter describes that
                // instance's current state.
                filtersCriteria.Add(IXLAVO.ORM.Filter.Equal(property.PropertyName, value));
            }
            return IXLAVO.ORM.Filter.And(filtersCriteria);
        }

        private void SaveEntity(ISession session, Entity entity)
        {
            if(entity != null)
            {
                // A non-null entity with no Site gets a placeholder site from
                // NavigationGroup.DummySite before saving; a null entity is still passed to Save.
                if(entity.Site == null)
                {
                    entity.Site = NavigationGroup.DummySite<SiteKeyword>(1);
                }
            }
            session.Save(entity);
        }
    }
}
