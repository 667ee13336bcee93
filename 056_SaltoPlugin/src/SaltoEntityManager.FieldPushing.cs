/*
 * Builds the XML custom-field elements that push doors, permission groups and time periods to the
 * external access-control system, as part of the partial SaltoEntityManager class. The door and
 * group handlers resolve each entity's external ID with GetEntityValue, fall back to a prefixed
 * local ID when none is stored, and append fixed sets of child elements to the supplied
 * customFields element. For groups, AddGroupPermissions turns matched allow/deny permission pairs
 * into PeriodRecords. It queues them as time period changes and then writes door and zone
 * permission lists. Rejected permissions are logged, and their messages are kept in the shared
 * entityAssociations dictionary.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Permissions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using LogLevel = IXLAVO.Logging.LogLevel;
namespace SaltoPlugin
{
    /// <summary>
    /// this thing provides all the metadata for entities
    /// </summary>
    public partial class SaltoEntityManager : CustomFieldManager
    {
        #region Field Pushing Functions

        private void AddDoorElement(Door entity, XElement customFields, FieldEntryInfo fieldEntry, EntityChange entityChange)
        {
            // An `as` cast, so a door whose configuration is another type gives null here rather
            // than throwing at the cast.
            var saltoConfig = entity.Configuration as SaltoDoorConfiguration;

            var groupId = GetEntityValue(entity, SaltoEntityType.Door);
            if (string.IsNullOrWhiteSpace(groupId))
            {
                // The fallback ID is written back to the change record so later steps see the same
                // "Nodes-<id>" value, e.g. door 15 becomes "Nodes-15".
                entityChange.ThirdPartyId = groupId = "Nodes-"+entity.ID.ToString();
            }

            string timeBlockConfigId = null;

            if (saltoConfig.TimedPeriodsTable != null)
            {
                // A throwaway TimePeriod carrying only the table's ID is enough for GetEntityValue
                // to find the stored external value for that table.
                var tp = new TimePeriod();
                tp.ID = saltoConfig.TimedPeriodsTable.ID;
                timeBlockConfigId = GetEntityValue(tp, SaltoEntityType.TimedPeriodTable);
            }

            // Children are appended in this order. Durations are sent as TimeSpan.TotalSeconds,
            // booleans as 1/0, and empty or missing references fall back to
            // ThirdPartyCache.UnknownId. A LockoutDisable of 0 is sent as 1, while any other value
            // passes through unchanged.
            customFields.Add(new[]
            {
                new XElement(string.Format("update-item-{0}", GetEntityTypeLabel((fieldEntry.SDKIdentifier as SaltoFieldInfo).EntityType)), groupId),
                new XElement("item-name",Uuid.RetreiveStoredUUID(entity.ID,32)),
                new XElement("lockout", saltoConfig.PostLockoutDelaySecondsEn.TotalSeconds),
                new XElement("unlock-time", saltoConfig.UnlockDurationSecondsEn.TotalSeconds),
                new XElement("propped-open-time", "1"),
                new XElement("extended-held-open-time", (int)saltoConfig.DoorInputHeldOpenTimerSecondsEn),
                new XElement("lock-option", saltoConfig.LockoutCycleApplyEn?1:0),
                new XElement("alarm-type", (int)saltoConfig.AlarmSeveritiesEn),
                new XElement("escort-relock-type", string.IsNullOrWhiteSpace(saltoConfig.PrefixBuildingEn)? ThirdPartyCache.UnknownId: saltoConfig.PrefixBuildingEn),
                new XElement("zone-id", timeBlockConfigId ?? ThirdPartyCache.UnknownId),
                new XElement("lock-time",(saltoConfig.LockoutDisable==0)? 1:saltoConfig.LockoutDisable),
            });
        }

        private void AddPermissionGroupElement(PermissionGroup entity, XElement customFields, FieldEntryInfo fieldEntry,
            PermissionGroupChange entityChange)
        {
            var groupId = GetEntityValue(entity, SaltoEntityType.Group);
            if (string.IsNullOrWhiteSpace(groupId))
            {
                // Unlike the door handler, this fallback ID is used only in the XML and is not
                // stored on entityChange.
                groupId = "Group-" + entity.ID.ToString();
            }
            customFields.Add(new[]
            {
                new XElement("item-name", Uuid.RetreiveStoredUUID(entity.ID, 32)),
                new XElement("zone-id", groupId),
            });

            // Must run after the name and zone elements so the permission lists follow them inside
            // customFields.
            AddGroupPermissions(entity, customFields, entityChange);
        }

        private void AddGroupPermissions(PermissionGroup entity, XElement customFields,
            PermissionGroupChange entityChange)
        {
            // Create XML structures
            var doorPermissions = new XElement("door-permissions");
            var timezonePermissions = new XElement("timezone-permissions");
            List<PeriodRecord> permissionMapList = new List<PeriodRecord>();

            // Gather permissions based off their relevant entities
            var relevantPermissions = entityChange.RelevantPermissions;
            // Grouping by WhatID yields at most one PeriodRecord per target entity, even when
            // several permissions point at it.
            foreach (var permissionGroup in relevantPermissions.GroupBy(simplePermission => simplePermission.WhatID))
            {
                var entityType = NaturalKey.GetEntityType(permissionGroup.Key);
                var typeName = EntityClassFinder.GetEntityClass(permissionGroup.Key);
                var saltoEntityType = GetEntityType(entityType);

                SaltoEntity relevantEntity;
                // Targets not present in the state manager's map for their class are skipped
                // silently, without an error record.
                if (!entityStateManager.GetSaltoEntityMap(typeName).TryGetValue(permissionGroup.Key, out relevantEntity))
                    continue;

                // Get the related entity's ID, skipping if unknown
                var relevantEntityId = GetEntityValue(typeName, permissionGroup.Key, saltoEntityType);
                if (relevantEntityId == null)
                {
                    continue;
                }

                // Collate a dictionary of permissions for the given entity based off their have/deny conditions
                var allowPermission = permissionGroup.FirstOrDefault(
                    innerPermission =>
                        innerPermission.WhenAllowCondition == ConditionType.SpecifiedTimePeriodTrue &&
                        innerPermission.WhenDenyCondition != ConditionType.DefinedTimeOff);
                // FirstOrDefault keeps only the first match, so any extra allow or deny
                // permissions on the same target are ignored.
                var denyPermission = permissionGroup.FirstOrDefault(
                    innerPermission =>
                        innerPermission.WhenAllowCondition == ConditionType.SpecifiedTimePeriodFalse &&
                        innerPermission.WhenDenyCondition == ConditionType.SpecifiedTimePeriodTrue);
                // Both halves of the pair are required; a target with only an allow or only a deny
                // permission is dropped silently.
                if (allowPermission == null || denyPermission == null)
                    continue;

                long allowTimePeriodEntityId, denyTimePeriodEntityId;
                try
                {
                    allowTimePeriodEntityId = GetPermissionId(allowPermission);
                }
                catch (Exception e)
                {
                    // Both IDs in the error key are the group's ID, so errors for one group
                    // accumulate under a single key.
                    LogAndRecordError(
                        $"An Entity of type {typeName} ({relevantEntity.Name}) has an unsupported Time Period Allow Condition set. Ignoring. ({e.Message})",
                        entity.ID, entity.ID);
                    continue;
                }

                try
                {
                    denyTimePeriodEntityId = GetPermissionId(denyPermission);
                }
                catch (Exception e)
                {
                    LogAndRecordError(
                        $"An Entity of type {typeName} ({relevantEntity.Name}) has an unsupported Time Period Deny Condition set. Ignoring. ({e.Message})",
                        entity.ID, entity.ID);
                    continue;
                }

                // The pair must name one time period. For example, an allow ID of 7 with a deny ID
                // of 9 is logged and the target is skipped.
                if (allowTimePeriodEntityId != denyTimePeriodEntityId)
                {
                    LogAndRecordError(
                        $"An Entity of type {typeName} ({relevantEntity.Name}) does not have the same Time Period Allow and Deny Conditions. Ignoring.",
                        entity.ID, entity.ID);
                    continue;
                }

                // Populate SHIP object
                PeriodRecord permObj = new PeriodRecord();
                permObj.Type = entityType;
                permObj.SaltoWhatID = relevantEntityId;
                permObj.TimePeriodID = allowTimePeriodEntityId;

                permissionMapList.Add(permObj);
            }

            // Finish up
            QueueTimePeriodChanges(SaltoSHIPRequestType.InsertOrUpdate, entityChange.EntityId, permissionMapList);

            foreach (var permissionMap in permissionMapList)
            {
                var saltoTimePeriodId = permissionMap.TimePeriodID;
                // 0 and -1 are sent as-is (GetPermissionId uses -1 for "always"). Any other local
                // period ID is swapped for its stored timezone-table value, which must parse as a
                // long or the exception escapes this method.
                if (saltoTimePeriodId != 0 && saltoTimePeriodId != -1)
                {
                    saltoTimePeriodId = long.Parse(
                        GetEntityValue(typeof(TimePeriod), saltoTimePeriodId,
                            SaltoEntityType.TimezoneTable));
                }

                // Only Door and DoorList targets produce XML. Records of any other type are queued
                // above but never appear in either list.
                switch (permissionMap.Type)
                {
                    case EntityType.Door:
                        doorPermissions.Add(new XElement("item", new XElement("a-door", permissionMap.SaltoWhatID),
                            new XElement("a-flexible-timeblock", saltoTimePeriodId)));
                        break;
                    case EntityType.DoorList:
                        timezonePermissions.Add(new XElement("item",
                            new XElement("a-zone", permissionMap.SaltoWhatID),
                            new XElement("a-flexible-timeblock", saltoTimePeriodId)));
                        break;
                }
            }

            // Both list elements are always appended, even when empty.
            customFields.Add(new[] { doorPermissions, timezonePermissions });
        }


        /// <summary>
        /// Writes a warning and appends the message to a per-key list in entityAssociations,
        /// creating the list on first use so repeated errors for one key accumulate.
        /// </summary>
        void LogAndRecordError(string message, long groupId, long entityId)
        {
            logger.WriteToLog(LogLevel.Warning, message);
            var key = new ValueTuple<long, long>(groupId, entityId);
            List<string> errors;
            if (!entityAssociations.TryGetValue(key, out errors))
            {
                errors = new List<string>();
                entityAssociations[key] = errors;
            }

            errors.Add(message);
        }

        /// <summary>
        /// Returns the ID of the SHIP entity linked to the entity. Returns -1 for Always.
        /// Throws an exception if the ID can't be determined, or is unsupported.
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        private long GetPermissionId(SimplePermission permission)
        {
            // Checked first, so a controller-based deny is rejected before any AllTime case is
            // considered.
            if (permission.WhenDenyCondition == ConditionType.SpecifiedTimePeriodController)
            {
                throw new Exception("a door controller is our master, this is not supported");
            }

            if (permission.WhenAllowCondition == ConditionType.AllTime)
            {
                // The only combination that maps to -1: allowed at all times, with the deny side
                // set to DefinedTimeOff.
                if (permission.WhenDenyCondition == ConditionType.DefinedTimeOff)
                    return -1;
                throw new Exception($"AllTime is not supported for deny");
            }

            if (permission.WhenDenyCondition == ConditionType.AllTime)
            {
                // An allow condition paired with an AllTime deny resolves to the allow side's time
                // period ID.
                return permission.WhenAllowID;
            }

            throw new Exception($"Unavailable time permission configuration");
        }

        private void AssignQualifiedEntity(ExpiringPermissionQpair permission, List<QualEntity> saltoEntity)
        {
            // Evaluated lazily, so it is only enumerated if no supergroup path is found below.
            var singleEntity = saltoEntity.Select(s => s.EntityAtPath).Where(s => s != null);

            // A supergroup anywhere on any path takes precedence: the single entity is cleared and
            // the permission covers the whole supergroup.
            if (saltoEntity.Any(s => s.Path.Any(t => t.Entity is SupergroupBase)))
            {
                permission.EntityAtPath = null;
                permission.AllInSupergroup = true;
                return;
            }

            // With no supergroup and no non-null entity, the permission is left unchanged.
            if (singleEntity.Any())
            {
                permission.EntityAtPath = singleEntity.First();
            }
        }

        private bool TryAddTimePeriodField(TimePeriod entity, XElement customFields, FieldEntryInfo fieldEntry,
            EntityChange entityChange)
        {
            // Dispatches on the field's declared entity type. Timezone and timed-period tables
            // each have their own appender, whose result is passed straight back.
            switch ((fieldEntry.SDKIdentifier as SaltoFieldInfo).EntityType)
            {
                case SaltoEntityType.TimezoneTable:
                    return AppendTimezoneTable(entity, customFields, entityChange);
                case SaltoEntityType.TimedPeriodTable:
                    return AppendTimedPeriodTable(entity, customFields, entityChange);
            }

            // Any other entity type adds nothing and reports false to the caller.
            return false;
        }

        #endregion Field Pushing Functions
    }
}
