/*
 * Turns the permissions of one permission container into flat SimplePermission records for a
 * third-party device. BuildPermissions asks SynchronisationEngine for the container's what/when
 * pairs and drops any pair whose target falls outside the given user or user group IDs. It reduces
 * each Specific condition to a single ID. A condition listing several IDs cannot be reduced, so
 * that permission is dropped and a warning is stored in WarningCache instead.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.ServerCommon;

namespace Singletons
{
    public static class PermissionBuilder
    {
        /// <summary>
        /// Returns one SimplePermission per kept pair. A pair is kept only when it passes the ID
        /// filter and neither of its Specific conditions lists more than one ID.
        /// </summary>
        public static List<SimplePermission> BuildPermissions(IPermissionContainer p, HashSet<int> userOrUserGroupIds, IntegratedDevice device, string description, HashSet<EntityType> entityTypes)
        {
            Dictionary<WhatAction, WhenCondition> permissions = SynchronisationEngine.Instance.GetPermissions(p, entityTypes);
            List<SimplePermission> result = new List<SimplePermission>();

            foreach (KeyValuePair<WhatAction, WhenCondition> permission in permissions)
            {
                // The set is copied for each pair, so adding -1 never alters the caller's set.
                // When any requested entity type is global, the -1 entry lets permissions on
                // non-controller targets through the filter below.
                HashSet<int> ids = userOrUserGroupIds.ToHashSet();
                if (entityTypes.Any(IsGlobalEntityType))
                    ids.Add(-1);

                bool isControllerEntity = typeof(IControllerEntity).IsAssignableFrom(permission.Key.What.GetType());
                // With a non-empty ID set, a controller-entity target needs its own ID in the set,
                // while any other target needs -1. For example, with IDs {5, 7} and no global
                // type, a controller target with ID 7 is kept, one with ID 9 is skipped, and a
                // non-controller target is skipped.
                if (userOrUserGroupIds != null && userOrUserGroupIds.Any())
                {
                    if (!ids.Contains(isControllerEntity ? permission.Key.What.ID : -1))
                        continue;
                }

                permission.Value.Prepare();
                SimplePermission simplePermission = new SimplePermission();
                simplePermission.What = permission.Key.What;
                simplePermission.Action = permission.Key.Action;
                simplePermission.PrimaryConditionType = permission.Value.Primary.ConditionType;
                simplePermission.SecondaryConditionType = permission.Value.Secondary.ConditionType;

                // A Specific condition with no IDs is widened to Always, and one with exactly one
                // ID stores that ID. With more than one ID, a warning is recorded and the whole
                // permission is skipped.
                if (simplePermission.PrimaryConditionType == ConditionType.Specific)
                {
                    List<long> primaryIds = permission.Value.Primary.Ids;
                    if (primaryIds == null || !primaryIds.Any())
                    {
                        simplePermission.PrimaryConditionType = ConditionType.Always;
                    }
                    else
                    {
                        if (primaryIds.Count > 1)
                        {
                            Entity entity = EntityHelper.ToEntity(simplePermission.What);
                            IntegrationWarning warning = new IntegrationWarning(device, WarningType.MultipleConditions);
                            warning.AffectedEntity = (Entity)p;
                            warning.ErrorType = ErrorType.Permission;
                            warning.AffectedType = StringTable.ReadString(15850);
                            warning.Text = string.Format(StringTable.ReadString(17025), entity.Name);
                            warning.Resolution = Translator.Translate(StringTable.ReadString(17110));
                            WarningCache.Instance.AddOrUpdateWarning(warning);
                            continue;
                        }

                        simplePermission.PrimaryConditionId = primaryIds.FirstOrDefault();
                    }
                }

                // Handled like the primary condition, but with its own warning texts; a pair
                // already skipped by the primary check never reaches this block.
                if (simplePermission.SecondaryConditionType == ConditionType.Specific)
                {
                    List<long> secondaryIds = permission.Value.Secondary.Ids;
                    if (secondaryIds == null || !secondaryIds.Any())
                    {
                        simplePermission.SecondaryConditionType = ConditionType.Always;
                    }
                    else
                    {
                        if (secondaryIds.Count > 1)
                        {
                            Entity entity = EntityHelper.ToEntity(simplePermission.What);
                            IntegrationWarning warning = new IntegrationWarning(device, WarningType.MultipleConditions);
                            warning.AffectedEntity = (Entity)p;
                            warning.ErrorType = ErrorType.Permission;
                            warning.AffectedType = StringTable.ReadString(15850);
                            warning.Text = string.Format(StringTable.ReadString(17248), entity.Name);
                            warning.Resolution = Translator.Translate(StringTable.ReadString(17331));
                            WarningCache.Instance.AddOrUpdateWarning(warning);
                            continue;
                        }

                        simplePermission.SecondaryConditionId = secondaryIds.FirstOrDefault();
                    }
                }

                result.Add(simplePermission);
            }

            return result;
        }

        /// <summary>
        /// True when the database object type registered for the entity type is GlobalEntity or
        /// derives from it.
        /// </summary>
        private static bool IsGlobalEntityType(EntityType entityType)
        {
            return typeof(GlobalEntity).IsAssignableFrom(EntityTypeInfo.Get(entityType).DbObjectType);
        }
    }
}
