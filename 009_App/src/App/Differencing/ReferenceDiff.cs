/*
 * Diffs the object that one reference property points to on a left and a right owner. Compare
 * resolves the referenced object on each side and picks one child-mapping strategy.
 * GetChildMappings, called afterwards, nests any resulting differences under one summary named
 * after the property.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using static IntegritiDiff.DiffManager;
using IXLAVO.ORM;

namespace App.Differencing
{
    public class ReferenceDiff : PropertyMapping
    {
        private readonly DBObject leftItem;
        private readonly DBObject rightItem;

        private List<PropertyMapping> childMappings =
            new List<PropertyMapping>();

        public ReferenceDiff(DBObject left, DBObject right,
            ExportLoader.MatchMode mode,
            PropertyInfo property, string name) : base(
            property, name, mode)
        {
            leftItem = left;
            rightItem = right;
        }

        /// <summary>
        /// Reads the property on the owner and returns the value only if it is a DBObject,
        /// otherwise null; it is virtual so that a derived type can locate the referenced object
        /// differently.
        /// </summary>
        protected virtual DBObject ResolveReference(
            DBObject item)
        {
            return propertyInfo.GetValue(item) as DBObject;
        }

        public void Compare(
            ConcurrentDictionary<string, List<PropertyInclusionExceptions>> inclusionExceptions)
        {
            // Only the right owner is null-checked; a null right owner leaves valueB null and
            // leads to the left-only branch.
            DBObject valueA = ResolveReference(leftItem);
            DBObject valueB = null;
            if (rightItem != null)
            {
                valueB = ResolveReference(rightItem);
            }

            if (valueA != null)
            {
                if (valueB != null)
                {
                    // Same runtime type: every property of the two referenced objects is diffed.
                    // Different types: only the type names are compared as a literal pair, e.g.
                    // Door against Area, without descending into either object.
                    if (valueA.GetType() == valueB.GetType())
                    {
                        childMappings.AddRange(PropertyMapping.BuildMappings(
                            valueA, valueB, matchKind,
                            inclusionExceptions));
                    }
                    else
                    {
                        childMappings.Add(new LiteralBinding(valueA.GetType().Name,valueB.GetType().Name, displayName));
                    }
                }
                else
                {
                    // The referenced object exists only on the left, so it is wrapped whole.
                    childMappings.Add(new ObjectPropertyBinding(valueA, propertyInfo, displayName));
                }
            }
            else
            {
                // The object exists only on the right, and RemovedItemDiff reports it missing on
                // the left; when both sides are null nothing is added.
                if (valueB != null)
                {
                    childMappings.Add(new RemovedItemDiff(valueB, propertyInfo,displayName));
                }
            }
        }

        public override List<DiffResult> GetChildMappings()
        {
            List<DiffResult> items = new List<DiffResult>();
            List<DiffResult> rootLevelDifferences = new List<DiffResult>();
            foreach (PropertyMapping mapping in childMappings)
            {
                var childItems = mapping.GetChildMappings();
                if (childItems.Count > 0)
                {
                    rootLevelDifferences.AddRange(childItems);
                }
            }

            // An empty result means the referenced objects showed no differences, and the parent
            // then sees no entry for this property.
            if (rootLevelDifferences.Count > 0)
            {
                DiffCollection listSummary =
                    new DiffCollection(displayName);
                listSummary.Entries.AddRange(rootLevelDifferences);
                items.Add(listSummary);
            }

            return items;
        }
    }
}
