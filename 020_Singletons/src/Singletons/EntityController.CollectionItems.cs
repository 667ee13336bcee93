/*
 * Handles an HTTP request that adds an object to, or removes matching objects from, an array or
 * list property of a stored object found by its address. The request is checked in order: object
 * type, modify access, property, list shape and a non-empty body. The body is then used twice: to
 * work out which properties decide a match, and to deserialize the candidate item. Add mode
 * appends the item only when no current element matches it. Remove mode drops every matching
 * element. The result is serialized to XML and can include the updated owner.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using ORMPropertyInfo = IXLAVO.ORM.Engine.ORMPropertyInfo;
using DBObjectTypeInfo = IXLAVO.Integriti.DbObjects.DBObjectTypeInfo;

namespace Singletons
{
    /// <summary>
    ///     Controller for updating items in a dbobject collection
    /// </summary>
    public partial class EntityController : ApiController
    {
        /// <summary>
        ///     Action for adding an item to, or removing matching items from, a dbobject array or collection
        /// </summary>
        /// <param name="objectTypeName">The type name of the parent object</param>
        /// <param name="propertyName">The name of the property on the parent object which is the collection</param>
        /// <param name="contextName">The address of the parent object</param>
        /// <param name="addMode">True to add the item from the request body, false to remove the matching items</param>
        /// <param name="queryParams">Update parameters</param>
        /// <returns></returns>
        public async Task<IHttpActionResult> UpdateCollectionItem
        (
            string objectTypeName,
            string propertyName,
            string contextName,
            bool addMode,
            UpdateCollectionQueryParams queryParams
        )
        {
            // An unknown type name is reported as a bad request, not as not found.
            var typeInfo = DBObjectTypeInfo.Get(objectTypeName);
            if (typeInfo == null)
            {
                var message = Strings.ObjectTypeNotFoundException.Translate(objectTypeName);
                throw new HttpStatusException(message, HttpStatusCode.BadRequest);
            }

            // Access is checked before any property lookup, and a denied request gets an
            // unauthorized response instead of an exception.
            if (!CheckAccess(typeInfo.Type, ApiCategories.AccessOperation.Modify))
            {
                return ResponseMessage(UnauthorizedResponse(ApiCategories.AccessOperation.Modify));
            }

            ORMPropertyInfo property = typeInfo.ORMTypeInfo.GetPropertyInfo(propertyName);
            if (property == null)
            {
                var message = Strings.ObjectTypeDoesNotContainPropertyException.Translate(propertyName, objectTypeName);
                throw new HttpStatusException(message, HttpStatusCode.BadRequest);
            }

            // The property passes if its declared type is an array; otherwise its ORM collection
            // type must be List.
            if (!property.PropertyInfo.PropertyType.IsArray)
            {
                if (property.CollectionType != CollectionType.List)
                {
                    var message = Strings.ObjectTypePropertyNotAnArrayOrACollectionException.Translate(propertyName, objectTypeName);
                    throw new HttpStatusException(message, HttpStatusCode.BadRequest);
                }
            }

            // The body is read once as a string, because it is parsed twice below.
            var body = await Request.Content.ReadAsStringAsync();

            // An empty or missing body is rejected with a bad request before any session is
            // opened.
            if (string.IsNullOrEmpty(body))
            {
                throw new HttpStatusException(Strings.DatabaseSpecifiedFromUrlCannotBeUsedForInterfaceException, HttpStatusCode.BadRequest);
            }

            // These are the properties of the target type found in the body; their values decide
            // which existing elements count as the same item.
            List<ORMPropertyInfo> matchProperties = await GetPropertyInfosAsync(body, property.TargetType);

            // All lookups and saves run inside this session, which is disposed when the block
            // ends.
            using (ISession session = new OperatorSession(ApiContext.GetSession(), Operator))
            {
                // The contextName from the URL is resolved to the owning object within this
                // session.
                var owner = FindByAddress(session, typeInfo.Type, contextName);
                IList propertyValues = (IList)property.GetValue(owner);
                // The list read from the owner is set straight back. A collection is then changed
                // in place; an array is changed through a copy that is set on the owner before saving.
                property.SetValue(owner, propertyValues);
                if (property.PropertyInfo.PropertyType.IsArray)
                {
                    // Arrays are fixed size, so IList.Add or Remove on them would throw; the
                    // ArrayList copy can grow and shrink while the owner keeps its old array.
                    propertyValues = new ArrayList(propertyValues);
                }

                DBObject item = new IntegritiXmlSerializer(session).Deserialize(body);
                // The filter compares each existing element against the values the deserialized
                // item holds for the match properties.
                FilterExpression filterExpression = BuildFilterExpression(matchProperties, item);

                var matches = new List<DBObject>();
                foreach (object value in propertyValues)
                {
                    if (TruthEvaluator.IsMatch(value, filterExpression))
                    {
                        matches.Add((DBObject)value);
                    }
                }

                UpdateCollectionResult result;
                if (addMode)
                {
                    result = new AddToCollectionResult();
                    // Any match blocks the add, so a repeat request changes nothing and returns
                    // only a message, with NumberOfItemsAdded not set.
                    if (matches.Count == 0)
                    {
                        propertyValues.Add(item);
                        if (property.PropertyInfo.PropertyType.IsArray)
                        {
                            // The copy becomes a new array of the owner's current element type, so
                            // an array of three with one item added is replaced by one of four.
                            property.SetValue(owner, ((ArrayList)propertyValues).ToArray(property.GetValue(owner).GetType().GetElementType()));
                        }
                        if (!property.PropertyInfo.PropertyType.IsArray)
                        {
                            // For a list property the new item is saved on its own before the
                            // owner; for an array only the owner is saved.
                            session.Save(item);
                        }
                        session.Save(owner);
                        result.Message = string.Format(ResourceStrings.FromMilliseconds(295382), property.TargetType.Name, item.ToString(), propertyName, objectTypeName, contextName);
                        ((AddToCollectionResult)result).NumberOfItemsAdded = 1;
                    }
                    else
                    {
                        // This message is assembled from parts and names the target type twice.
                        result.Message = string.Concat(
                            property.TargetType.Name,
                            ResourceStrings.FromMilliseconds(295481),
                            property.TargetType.Name,
                            ResourceStrings.FromMilliseconds(295540),
                            propertyName,
                            ResourceStrings.FromMilliseconds(254617),
                            objectTypeName,
                            ResourceStrings.FromMilliseconds(295561),
                            contextName);
                    }
                }
                else
                {
                    result = new RemoveFromCollectionResult();
                    // With no matches the owner is not saved, and the result reports zero items
                    // removed.
                    if (matches.Count > 0)
                    {
                        foreach (var match in matches)
                        {
                            // Each match was taken from this same list, so every Remove call finds
                            // an element to drop.
                            propertyValues.Remove(match);
                        }
                        if (property.PropertyInfo.PropertyType.IsArray)
                        {
                            property.SetValue(owner, ((ArrayList)propertyValues).ToArray(property.GetValue(owner).GetType().GetElementType()));
                        }
                        session.Save(owner);
                    }
                    // The count reported is the number of matches found, which is also the number
                    // removed above.
                    result.Message = string.Format(ResourceStrings.FromMilliseconds(295580), matches.Count, property.TargetType.Name, objectTypeName, contextName);
                    ((RemoveFromCollectionResult)result).NumberOfItemsRemoved = matches.Count;
                }

                // The serializer stays null unless the caller asked for the object, in which case
                // the owner is attached and serialized in controller mode.
                IntegritiXmlSerializer serializer = null;
                if (queryParams.IncludeObjectInResult)
                {
                    result.UpdatedDBObject = owner;
                    serializer = new IntegritiXmlSerializer(session);
                    serializer.ControllerMode = true;
                }

                HttpResponseMessage response = BuildMessageResponse(result.XMLSerialize(serializer).ToString());
                return ResponseMessage(response);
            }
        }
    }
}
