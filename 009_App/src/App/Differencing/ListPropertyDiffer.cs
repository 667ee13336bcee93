/*
 * Finds which entities in one list property exist on only one side of a comparison. If either list
 * is null, the whole property is reported missing, with the other list's item count as its value.
 * Otherwise each item is looked up on the other side with MatchesEntity, and the unmatched items
 * are grouped into one DiffCollection named after the property.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;

namespace App.Differencing
{
    public sealed class ListPropertyDiffer : PropertyMapping
    {
        private IList leftItems;

        private IList rightItems;

        private readonly List<PropertyMapping> childMappings = new List<PropertyMapping>();

        public ListPropertyDiffer(IList left, IList right, ExportLoader.MatchMode matchMode, PropertyInfo property, string name)
            : base(property, name, matchMode)
        {
            leftItems = left;
            rightItems = right;
        }

        public override List<DiffResult> GetChildMappings()
        {
            var list = new List<DiffResult>();
            if (leftItems == null)
            {
                if (rightItems == null)
                {
                    return list;
                }

                // Only the right list exists, so the value is its count, for example "3" for three
                // items.
                list.Add(new MissingOnLeftDifference(displayName, rightItems.Count.ToString()));
            }
            else if (rightItems == null)
            {
                list.Add(new MissingOnRightDifference(displayName, leftItems.Count.ToString()));
            }
            else
            {
                var list2 = new List<DiffResult>();
                // Each element is cast to Entity, so a list holding other types throws
                // InvalidCastException here. Items are not paired one to one: two equal left items
                // both count as found against a single right item.
                foreach (Entity leftItem in leftItems)
                {
                    var foundOnRight = false;
                    foreach (Entity rightItem in rightItems)
                    {
                        if (MatchesEntity(leftItem, rightItem))
                        {
                            foundOnRight = true;
                            break;
                        }
                    }

                    if (!foundOnRight)
                    {
                        // The label is the name of the property type's first generic argument. The
                        // item is shown by its Name, or by its Address when Name is blank.
                        list2.Add(new MissingOnRightDifference(propertyInfo.PropertyType.GenericTypeArguments[0].Name, string.IsNullOrWhiteSpace(leftItem.Name) ? leftItem.Address : leftItem.Name));
                    }
                }

                foreach (Entity rightItem in rightItems)
                {
                    var foundOnLeft = false;
                    foreach (Entity leftItem in leftItems)
                    {
                        if (MatchesEntity(leftItem, rightItem))
                        {
                            foundOnLeft = true;
                            break;
                        }
                    }

                    if (!foundOnLeft)
                    {
                        list2.Add(new MissingOnLeftDifference(propertyInfo.PropertyType.GenericTypeArguments[0].Name, string.IsNullOrWhiteSpace(rightItem.Name) ? rightItem.Address : rightItem.Name));
                    }
                }

                // When both lists are present and every item matched, the result is empty and no
                // empty collection is added.
                if (list2.Count != 0)
                {
                    var collection = new DiffCollection(displayName);
                    collection.Entries.AddRange(list2);
                    list.Add(collection);
                }
            }

            return list;
        }
    }
}
