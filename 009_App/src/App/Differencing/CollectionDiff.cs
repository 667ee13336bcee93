/*
 * Matches one collection element against the other side's elements purely by runtime type, for
 * collections whose elements carry no key to match on. Compare must run before GetChildMappings.
 * Compare fills candidateMappings with one property-mapping list per same-type candidate, or with
 * a single wrapper list when the other side is empty. GetChildMappings treats any candidate list
 * that yields no differences as a match and reports nothing. Otherwise it reports the element as
 * missing from the other side.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using static IntegritiDiff.DiffManager;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace App.Differencing
{
    /// <summary>
    /// Some arrays do not have primary keys to match on so we'll just match the object type
    /// </summary>
    public sealed class CollectionDiff : PropertyMapping
    {
        /// <summary>
        /// The element being placed; it comes from the left collection when isLeftItem is true,
        /// otherwise from the right.
        /// </summary>
        private DBObject item;
        private IList candidates;

        /// <summary>
        /// Holds one entry per same-type candidate, each with the mappings built between item and
        /// that candidate; it stays empty if no candidate shares item's type.
        /// </summary>
        private List<List<PropertyMapping>> candidateMappings =
            new List<List<PropertyMapping>>();

        private readonly bool isLeftItem;

        public CollectionDiff(DBObject sourceItem,
            IList otherItems, bool fromLeft,
            PropertyInfo property, string name,
            ExportLoader.MatchMode mode) : base(
            property, name, mode)
        {
            item = sourceItem;
            candidates = otherItems;
            isLeftItem = fromLeft;
        }

        public void Compare(
            ConcurrentDictionary<string, List<PropertyInclusionExceptions>> inclusionExceptions)
        {
            // With nothing to compare against, the element is wrapped whole: ObjectPropertyBinding
            // for a left-side element, RemovedItemDiff (which reports missing on the left) for a
            // right-side element.
            if (candidates.Count == 0)
            {
                List<PropertyMapping> items = new List<PropertyMapping>();
                                
                if (isLeftItem)
                {
                    items.Add(new ObjectPropertyBinding(item, propertyInfo, displayName));
                }
                else
                {
                    items.Add(new RemovedItemDiff(item, propertyInfo, displayName));
                }

                candidateMappings.Add(items);
                return;
            }

            // 1:1 comparison
            foreach (DBObject candidate in candidates)
            {
                // Uses exact runtime type equality, so a subclass instance does not pair with an
                // instance of its base type.
                if (item.GetType() == candidate.GetType())
                {
                    candidateMappings.Add(PropertyMapping.BuildMappings(
                        item, candidate, matchKind,
                        inclusionExceptions));
                }
            }
        }

        public override List<DiffResult> GetChildMappings()
        {
            List<DiffResult> items = new List<DiffResult>();

            foreach (List<PropertyMapping> mappings in candidateMappings)
            {
                List<DiffResult> items2 = new List<DiffResult>();
                foreach (PropertyMapping mapping in mappings)
                {
                    List<DiffResult> items3 = mapping.GetChildMappings();
                    if (items3.Count > 0)
                    {
                        items2.AddRange(items3);
                    }
                }

                // A candidate whose mappings produce no differences counts as an identical twin,
                // so the element is present and nothing is reported; with three candidates where
                // only the second matches, the method returns the empty list there.
                if (items2.Count == 0)
                {
                    return items;
                }
            }

            // Reached when every candidate differed or none shared the type; the label is the
            // collection property's first generic argument name, e.g. Foo for a List<Foo>.
            string refStr = propertyInfo.PropertyType.GenericTypeArguments[0].Name;
            if (isLeftItem)
            {
                items.Add(new MissingOnRightDifference(refStr,DescribeObject(item)));
            }
            else
            {
                items.Add(new MissingOnLeftDifference(refStr, DescribeObject(item)));
            }
            
            return items;
        }
    }
}
