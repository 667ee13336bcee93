/*
 * Turns one entity change into a batch of third-party SHIP XML requests, one per third-party
 * record kind mapped to the entity's type. For each kind it weighs the entity against the state
 * stored for it to choose insert-or-update, delete or nothing, then wraps the change element built
 * elsewhere in a request table element. Deletes forced by a remove-from-third-party change rebuild
 * the entity and take its name from stored state. Time period changes are queued along the way,
 * and DTO conversion errors are gathered and the first one is thrown once the loop ends.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static IXLAVO.Integriti.Integration.IntegritiInterface.EntityChange;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager : CustomFieldManager
    {
        /// <summary>
        /// Returns null when no field entry produced a request. Entity types outside the five
        /// handled by GetFieldEntries get an empty list, so the loop never runs and null comes
        /// back. When an upsert wins over an expired entry the request stays InsertOrUpdate; for
        /// example, a door with stored state gets true from both checks and is upserted, not
        /// deleted.
        /// </summary>
        private SaltoEntityChange BuildEntityChange(EntityChange entityChange)
        {
            Type entityType = EntityClassFinder.GetEntityClass(entityChange.EntityId);
            CustomFieldData customFieldData = m_customFieldMap[entityType];
            Entity entity = entityChange.DBObject as Entity;
            List<FieldEntryInfo> fieldInfoList = GetFieldEntries(entityType);
            List<SaltoSHIPRequest> shipRequests = new List<SaltoSHIPRequest>();
            List<DTOConversionException> dtoExceptionList = new List<DTOConversionException>();

            foreach (FieldEntryInfo fieldInfo in fieldInfoList)
            {
                // Reset for each field entry so that only the forced-removal branch marks its
                // request that way.
                bool changeRemovedFromThirdParty = false;
                SaltoFieldInfo sFieldInfo = fieldInfo.SDKIdentifier as SaltoFieldInfo;
                SaltoSHIPRequestType requestType = SaltoSHIPRequestType.InsertOrUpdate;

                if (!entityChange.RemoveFromThirdPartySystem)
                {
                    bool hasChangeExpired = ShouldDelete(entityType, sFieldInfo.EntityType, entityChange.EntityId);
                    bool isUpsert = ShouldUpsert(entity, fieldInfo, entityChange);

                    // For a time period both checks reduce to whether a stored ID exists for this
                    // record kind: with one the period is upserted, without one it is skipped.
                    if (!hasChangeExpired && !isUpsert) continue;

                    if (isUpsert)
                    {
                        var dtoConversionException = GetConversionError(entity);
                        if (dtoConversionException != null)
                        {
                            // The failing entry is skipped but the loop goes on, so the other
                            // record kinds of the same entity can still produce requests before
                            // the error is thrown.
                            EnqueueSyncStatus(entityType, false, false);
                            dtoExceptionList.Add(dtoConversionException);
                            continue;
                        }
                        requestType = SaltoSHIPRequestType.InsertOrUpdate;
                    }
                    else if (hasChangeExpired)
                    {
                        requestType = SaltoSHIPRequestType.Delete;
                    }

                    // A permission group delete queues no time period change; every other
                    // combination queues one, flagged as not a forced removal.
                    if (requestType != SaltoSHIPRequestType.Delete || entityType != typeof(PermissionGroup))
                    {
                        QueueTimePeriodChange(entityChange, requestType, sFieldInfo.EntityType, false);
                    }
                }
                else
                {
                    Dictionary<long, SaltoEntity> saltoEntityDict = entityStateManager.GetSaltoEntityMap(entityType);
                    SaltoEntity saltoEntity;
                    // Nothing is deleted unless stored state exists and holds a non-blank ID for
                    // this record kind, so a user with no mobile ID emits no mobile delete.
                    if (!saltoEntityDict.TryGetValue(entityChange.EntityId, out saltoEntity) || string.IsNullOrWhiteSpace(saltoEntity.EntityID.GetID(sFieldInfo.EntityType))) continue;
                    // The entity is rebuilt from its natural key, replacing the DBObject from the
                    // change, and gets its name from the stored state before the delete request
                    // is built.
                    entity = (Entity)EntityManager.CreateInstance(entityChange.EntityId);
                    SHIPObjectHelper.SetNameForEntityForXml(entity, saltoEntity.Name);
                    changeRemovedFromThirdParty = true;
                    requestType = SaltoSHIPRequestType.Delete;
                    QueueTimePeriodChange(entityChange, requestType, sFieldInfo.EntityType, true);
                }

                // Null is returned when no change element could be built, and that entry then adds
                // nothing.
                var request = CreateShipRequest(entity, fieldInfo, customFieldData, requestType, sFieldInfo, entityChange, changeRemovedFromThirdParty);
                if (request != null)
                {
                    shipRequests.Add(request);
                }
            }

            // Only the first conversion error is rethrown, and only when its message is non-blank;
            // otherwise the requests built so far are still returned.
            if (dtoExceptionList.Any())
            {
                DTOConversionException exception = dtoExceptionList.First();
                if (!string.IsNullOrWhiteSpace(exception.Message)) throw exception;
            }

            if (!shipRequests.Any())
                return null;

            SaltoEntityChange saltoEntityChange = new SaltoEntityChange();
            saltoEntityChange.IntegritiType = EntityManager.GetEntityType(entityType);
            saltoEntityChange.Requests = shipRequests;

            return saltoEntityChange;
        }

        /// <summary>
        /// Maps each handled entity type to its third-party record kinds: users give two (user and
        /// mobile user), time periods give two tables, and doors, door lists and permission groups
        /// give one each. Any other type gets an empty list.
        /// </summary>
        private List<FieldEntryInfo> GetFieldEntries(System.Type entityType)
        {
            List<FieldEntryInfo> fieldInfoList = new List<FieldEntryInfo>();

            switch (EntityManager.GetEntityType(entityType))
            {
                case EntityType.User:
                    fieldInfoList.Add(new FieldEntryInfo("", "", FieldRole.Configuration, CustomFieldEditorType.ReadOnlyLabel)
                    {
                        SDKIdentifier = new SaltoFieldInfo()
                        {
                            DeleteStyle = SaltoDeleteStyle.Delete,
                            EntityType = SaltoEntityType.User
                        }
                    });
                    fieldInfoList.Add(new FieldEntryInfo("", "", FieldRole.Configuration, CustomFieldEditorType.ReadOnlyLabel)
                    {
                        SDKIdentifier = new SaltoFieldInfo()
                        {
                            DeleteStyle = SaltoDeleteStyle.Delete,
                            EntityType = SaltoEntityType.MobileUser
                        }
                    });
                    break;
                case EntityType.Door:
                    fieldInfoList.Add(new FieldEntryInfo("", "", FieldRole.Configuration, CustomFieldEditorType.ReadOnlyLabel)
                    {
                        SDKIdentifier = new SaltoFieldInfo()
                        {
                            DeleteStyle = SaltoDeleteStyle.Delete,
                            EntityType = SaltoEntityType.Door
                        }
                    });
                    break;
                case EntityType.PermissionGroup:
                    fieldInfoList.Add(new FieldEntryInfo("", "", FieldRole.Configuration, CustomFieldEditorType.ReadOnlyLabel)
                    {
                        SDKIdentifier = new SaltoFieldInfo()
                        {
                            DeleteStyle = SaltoDeleteStyle.Delete,
                            EntityType = SaltoEntityType.Group
                        }
                    });
                    break;
                case EntityType.TimePeriod:
                    fieldInfoList.Add(new FieldEntryInfo("", "", FieldRole.Configuration, CustomFieldEditorType.ReadOnlyLabel)
                    {
                        SDKIdentifier = new SaltoFieldInfo()
                        {
                            DeleteStyle = SaltoDeleteStyle.DefaultUpsert,
                            EntityType = SaltoEntityType.TimezoneTable
                        }
                    });
                    fieldInfoList.Add(new FieldEntryInfo("", "", FieldRole.Configuration, CustomFieldEditorType.ReadOnlyLabel)
                    {
                        SDKIdentifier = new SaltoFieldInfo()
                        {
                            DeleteStyle = SaltoDeleteStyle.DefaultUpsert,
                            EntityType = SaltoEntityType.TimedPeriodTable
                        }
                    });
                    break;
                case EntityType.DoorList:
                    fieldInfoList.Add(new FieldEntryInfo("", "", FieldRole.Configuration, CustomFieldEditorType.ReadOnlyLabel)
                    {
                        SDKIdentifier = new SaltoFieldInfo()
                        {
                            DeleteStyle = SaltoDeleteStyle.Delete,
                            EntityType = SaltoEntityType.Zone
                        }
                    });
                    break;
            }

            return fieldInfoList;
        }

        /// <summary>
        /// Builds the change element, reads the identifying value back out of it, and wraps the
        /// element in a table element together with an attribute element.
        /// </summary>
        private SaltoSHIPRequest CreateShipRequest(Entity entity, FieldEntryInfo fieldInfo, CustomFieldData customFieldData, SaltoSHIPRequestType requestType, SaltoFieldInfo sFieldInfo, EntityChange entityChange = null, bool changeRemovedFromThirdParty = false)
        {
            XElement field = CreateChangeElement(entity, fieldInfo, customFieldData, requestType, entityChange, changeRemovedFromThirdParty);
            if (field == null) return null;

            string entityFieldName = ReadFieldValue(field, fieldInfo);
            string requestAttributeName;
            if (sFieldInfo.DeleteStyle == SaltoDeleteStyle.DefaultUpsert)
            {
                requestAttributeName = SaltoRequestAttributeName.UPDATE;
            }
            else
            {
                requestAttributeName = requestType.ToString();
            }

            XElement tableElement = new XElement("{http://dormakaba.com/integration/ship/request/v2}table",
                new XElement("{http://dormakaba.com/integration/ship/request/v2}attribute", string.Format("Table{0}", GetEntityTypeLabel(sFieldInfo.EntityType), requestAttributeName)),
                field);

            return new SaltoSHIPRequest(tableElement, entityFieldName, entity, sFieldInfo.EntityType, requestType);
        }

        /// <summary>
        /// Doors, door lists and permission groups are always upserted, and so is the plain user
        /// entry. A mobile user entry is upserted only if the change holds at least one mobile
        /// credential that passes IsSaltoMobileCredential. Time periods are upserted only when
        /// stored state holds an ID for the table kind. Any other entity falls back to its custom
        /// field value converted to a boolean.
        /// </summary>
        private bool ShouldUpsert(Entity entity, FieldEntryInfo fieldInfo, EntityChange entityChange)
        {
            if (entity is Door || entity is IXLAVO.Integriti.DbObjects.DoorList || entity is PermissionGroup)
                return true;
            else if (entity is User)
            {
                SaltoFieldInfo sFieldInfo = fieldInfo.SDKIdentifier as SaltoFieldInfo;
                if (sFieldInfo.EntityType == SaltoEntityType.MobileUser)
                    return ((entityChange as UserChange).Credentials.OfType<MobileCredentialData>().Where(IsSaltoMobileCredential)).Any();
                else
                    return true;
            }
            else if (entity is TimePeriod)
            {
                SaltoEntity saltoEntity;
                if (!entityStateManager.GetSaltoEntityMap(typeof(TimePeriod)).TryGetValue(entity.ID, out saltoEntity))
                    return false;
                else
                {
                    SaltoFieldInfo sFieldInfo = fieldInfo.SDKIdentifier as SaltoFieldInfo;
                    return !string.IsNullOrWhiteSpace(saltoEntity.EntityID.GetID(sFieldInfo.EntityType));
                }
            }
            else
            {
                return Convert.ToBoolean(entity.CustomFieldAccessor[fieldInfo.CustomFieldKeyname]);
            }
        }

        /// <summary>
        /// False when there is no stored state for the ID. Doors, groups and zones with stored
        /// state count as deletable without checking the ID; other kinds need a non-blank stored ID
        /// of their own kind.
        /// </summary>
        private bool ShouldDelete(Type entityType, SaltoEntityType saltoEntityType, long id)
        {
            Dictionary<long, SaltoEntity> saltoEntityDict = entityStateManager.GetSaltoEntityMap(entityType);
            SaltoEntity saltoEntity;
            if (!saltoEntityDict.TryGetValue(id, out saltoEntity))
            {
                return false;
            }
            else if (saltoEntityType == SaltoEntityType.Door || saltoEntityType == SaltoEntityType.Group || saltoEntityType == SaltoEntityType.Zone)
            {
                return true;
            }
            else
            {
                return !string.IsNullOrWhiteSpace(saltoEntity.EntityID.GetID(saltoEntityType));
            }
        }

        /// <summary>
        /// Table kinds carry the element named by their label directly; other kinds have it under
        /// an attribute element. First throws when no such element exists.
        /// </summary>
        private string ReadFieldValue(XElement field, FieldEntryInfo fieldInfo)
        {
            SaltoFieldInfo sFieldInfo = fieldInfo.SDKIdentifier as SaltoFieldInfo;
            string path = string.Format("{{http://dormakaba.com/integration/ship/request/v2}}{0}",GetEntityTypeLabel(sFieldInfo.EntityType));
            if (sFieldInfo.EntityType != SaltoEntityType.TimedPeriodTable && sFieldInfo.EntityType != SaltoEntityType.TimezoneTable)
            {
                path = "{http://dormakaba.com/integration/ship/request/v2}attribute/" + path;
            }

            // Descendants takes one expanded name, so the "attribute/" prefix becomes part of the
            // local name rather than a path step.
            return field.Descendants(path).First().Value;
        }

        private string GetEntityTypeLabel(SaltoEntityType saltoEntityType)
        {
            // Mobile users are labelled "UserId"; every other kind uses its enum name as written.
            if (saltoEntityType == SaltoEntityType.MobileUser) return "UserId";

            return saltoEntityType.ToString();
        }

        /// <summary>
        /// Returns whatever the type-specific creator returns, so a null result means the entity
        /// converted without error and BuildEntityChange goes ahead with the upsert.
        /// </summary>
        private DTOConversionException GetConversionError(Entity entity)
        {
            if (entity is User) return CreateUserDTOException((User)entity);
            if (entity is Door) return CreateDoorDTOException((Door)entity);
            if (entity is DoorList) return CreateDoorListDTOException((DoorList)entity);
            if (entity is PermissionGroup) return CreatePermissionGroupDTOException((PermissionGroup)entity);
            if (entity is TimePeriod) return CreateTimePeriodDTOException((TimePeriod)entity);
            // Unhandled entity types get a ChangeUnsupported error with a null first argument.
            return new DTOConversionException(null, ErrorType.ChangeUnsupported);
        }
    }
}
