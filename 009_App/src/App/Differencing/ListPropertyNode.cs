/*
 * Compares two lists held by one property and reports their differences as diff results.
 * BuildChildren picks a differ from the list's element type and stores it, and GetChildMappings
 * later gathers that differ's results. GetChildMappings therefore returns an empty list until
 * BuildChildren has run.
 */
using static IXLAVO.Util.Extensions;
using static IntegritiDiff.DiffManager;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace App.Differencing
{
    public sealed class ListPropertyNode : PropertyMapping
    {
        private readonly IList leftItems;
        private readonly IList rightItems;
        /// <summary>
        /// Each BuildChildren call appends at most one differ, so calling it twice repeats the
        /// results.
        /// </summary>
        private List<PropertyMapping> children = new List<PropertyMapping>();

        public ListPropertyNode(IList leftItems, IList rightItems, ExportLoader.MatchMode matchMode, PropertyInfo propertyInfo, string displayName)
            : base(propertyInfo, displayName, matchMode)
        {
            this.leftItems = leftItems;
            this.rightItems = rightItems;
        }

        public void BuildChildren(ConcurrentDictionary<string, List<PropertyInclusionExceptions>> exceptions)
        {
            // The property type must have a generic argument. Entity is tested first, and an
            // element type deriving from neither base adds no child.
            if (propertyInfo.PropertyType.GenericTypeArguments[0].IsSubclassOf(typeof(Entity)))
            {
                children.Add(new ListPropertyDiffer(leftItems, rightItems, matchKind, propertyInfo, displayName));
            }
            else
            {
                if (propertyInfo.PropertyType.GenericTypeArguments[0].IsSubclassOf(typeof(DBObject)))
                {
                    var collectionDiff = new KeyedCollectionDiff(leftItems, rightItems, propertyInfo, displayName, matchKind);
                    // Compare runs with the exclusion table before the differ is stored.
                    collectionDiff.Compare(exceptions);
                    children.Add(collectionDiff);
                }
            }
        }

        public override List<DiffResult> GetChildMappings()
        {
            var list = new List<DiffResult>();
            var list2 = new List<DiffResult>();
            foreach (var item in children)
            {
                var list3 = item.GetChildMappings();
                if (list3.Count <= 0)
                {
                    continue;
                }

                list2.AddRange(list3);
            }
            // A single result is returned unwrapped; children yielding 1 and 2 results give one
            // collection of 3 entries named after the property.
            if (list2.Count == 1)
            {
                list.AddRange(list2);
            }
            else if (list2.Count > 0)
            {
                var collection = new DiffCollection(displayName);
                collection.Entries.AddRange(list2);
                list.Add(collection);
            }
            return list;
        }
    }
}
