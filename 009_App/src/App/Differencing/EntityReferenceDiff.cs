/*
 * Compares one entity-valued property between a left and a right owner object and yields at most
 * one difference entry. The property is read by reflection on each owner, and a value that is not
 * an Entity counts as null. Each entity is labelled by its Name, or by its Address when the Name
 * is blank. A null owner produces a missing-on-left or missing-on-right entry.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using static IntegritiDiff.DiffManager;
using IXLAVO.ORM;

namespace App.Differencing
{
    public sealed class EntityReferenceDiff : PropertyMapping
    {
        private DBObject leftItem;

        private DBObject rightItem;

        /// <summary>
        /// Takes both owners from the DbObject of the group's left and right items; the second
        /// constructor accepts the owners directly.
        /// </summary>
        public EntityReferenceDiff(DiffGroup group,
            ExportLoader.MatchMode mode,
            PropertyInfo property, string name) : base(
            property, name, mode)
        {
            leftItem = group.LeftItem
                .DbObject;
            rightItem = group.RightItem
                .DbObject;
        }

        public EntityReferenceDiff(DBObject left,
            DBObject right,
            ExportLoader.MatchMode mode,
            PropertyInfo property, string name) : base(
            property, name, mode)
        {
            leftItem = left;
            rightItem = right;
        }

        public override List<DiffResult> GetChildMappings()
        {
            List<DiffResult> results = new List<DiffResult>();
            IXLAVO.Integriti.DbObjects.Entity leftEntity = null;
            IXLAVO.Integriti.DbObjects.Entity rightEntity = null;
            // A null owner means the object is absent on that side; when both owners are null
            // there is nothing to report.
            if (leftItem == null)
            {
                if (rightItem == null)
                {
                    return results;
                }

                rightEntity = propertyInfo
                    .GetValue(rightItem) as IXLAVO.Integriti.DbObjects.Entity;
                // The label falls back to "null" when the surviving owner's property holds no
                // entity, so an absent owner is reported even when its reference was empty.
                results.Add(new MissingOnLeftDifference(displayName,
                    rightEntity == null
                        ? "null"
                        : (string.IsNullOrWhiteSpace(rightEntity.Name) ? rightEntity.Address : rightEntity.Name)));
            }
            else if (rightItem == null)
            {
                leftEntity = propertyInfo
                    .GetValue(leftItem) as IXLAVO.Integriti.DbObjects.Entity;
                results.Add(new MissingOnRightDifference(displayName,
                    leftEntity == null
                        ? "null"
                        : (string.IsNullOrWhiteSpace(leftEntity.Name) ? leftEntity.Address : leftEntity.Name)));
            }
            else
            {
                leftEntity = propertyInfo
                    .GetValue(leftItem) as IXLAVO.Integriti.DbObjects.Entity;
                rightEntity = propertyInfo
                    .GetValue(rightItem) as IXLAVO.Integriti.DbObjects.Entity;
                // With both owners present, two empty references count as equal and give nothing;
                // a reference set on only one side is reported as missing on the other side.
                if (leftEntity == null)
                {
                    if (rightEntity == null)
                    {
                        return results;
                    }

                    results.Add(new MissingOnLeftDifference(displayName,
                        string.IsNullOrWhiteSpace(rightEntity.Name) ? rightEntity.Address : rightEntity.Name));
                }
                else if (rightEntity == null)
                {
                    results.Add(new MissingOnRightDifference(displayName,
                        string.IsNullOrWhiteSpace(leftEntity.Name) ? leftEntity.Address : leftEntity.Name));
                }
                else if (!MatchesEntity(leftEntity, rightEntity))
                {
                    results.Add(new DataDifference(displayName,
                        leftEntity != null ? string.IsNullOrWhiteSpace(leftEntity.Name) ? leftEntity.Address : leftEntity.Name : "null",
                        rightEntity != null ? string.IsNullOrWhiteSpace(rightEntity.Name) ? rightEntity.Address : rightEntity.Name : "null"));
                }
            }

            return results;
        }
    }
}
