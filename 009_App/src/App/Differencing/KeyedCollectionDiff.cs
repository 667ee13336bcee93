/*
 * Pairs up the elements of two collections so that each pair can be diffed field by field, then
 * gathers every resulting difference under one summary named after the property. In the first pass
 * of Compare, each left element looks for a right partner, first by a non-blank Name and otherwise
 * by the value of a PrimaryKeyAttribute property. Each match becomes a ReferenceBinding that is
 * compared at once. The second pass repeats the search from the right side and uses labels
 * recorded by the first pass to avoid building the same pairing twice. Elements with no partner
 * fall back to a type-only CollectionDiff, and GetChildMappings must follow Compare.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static IntegritiDiff.DiffManager;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace App.Differencing
{
    /// <summary>
    /// Items will have primary keys that can on be matched on but not be matched directly by an equals
    /// </summary>
    public sealed class KeyedCollectionDiff : PropertyMapping
    {
        /// <summary>
        /// The collections are enumerated as DBObject, so every element must be one.
        /// </summary>
        private readonly IList leftItems;
        private readonly IList rightItems;

        /// <summary>
        /// Compare fills this in order: first the left-pass bindings and fallbacks, then the
        /// right-pass ones.
        /// </summary>
        private List<PropertyMapping> childMappings =
            new List<PropertyMapping>();

        public KeyedCollectionDiff(IList left, IList right,
            PropertyInfo property, string name,
            ExportLoader.MatchMode mode) : base(
            property, name, mode)
        {
            leftItems = left;
            rightItems = right;
        }

        public void Compare(
            ConcurrentDictionary<string, List<PropertyInclusionExceptions>> inclusionExceptions)
        {
            // Collects the labels (names or key strings) of pairs formed in the left pass; the
            // right pass skips building a binding for any match whose label appears here.
            List<string> humanReadables = new List<string>();
            
            // Do a primary key based comparison
            foreach (DBObject item in leftItems)
            {
                // Flag to find these later
                bool found = false;

                // Name matching takes precedence: a left element with a non-blank Name is paired
                // only by name, never by key, even if it has a key. string.Equals on two strings
                // is ordinal and case-sensitive.
                if (item is AbstractIntegritiObject leftNamed && !string.IsNullOrWhiteSpace(leftNamed.Name))
                {
                    foreach (object candidate in rightItems)
                    {
                        AbstractIntegritiObject rightNamed = candidate as AbstractIntegritiObject;
                        // The first right element with the same Name wins; any later duplicates
                        // are not considered for this element.
                        if (string.Equals(leftNamed.Name, rightNamed.Name))
                        {
                            humanReadables.Add(leftNamed.Name);
                            ReferenceBinding binding = new ReferenceBinding(item, rightNamed,
                                matchKind, propertyInfo, leftNamed.Name);
                            binding.Compare(inclusionExceptions);
                            childMappings.Add(binding);
                            found = true;
                            break;
                        } 
                    }
                }
                else if (HasPrimaryKey(item))
                {
                    object idOne = GetPrimaryKeyValue(item);
                    foreach (DBObject rightItem in rightItems)
                    {
                        // Keys are compared with object.Equals on the boxed values, so an int 5
                        // matches another int 5 but not a long 5.
                        if (GetPrimaryKeyValue(rightItem).Equals(idOne))
                        {
                            humanReadables.Add(idOne.ToString());
                            ReferenceBinding binding;
                            // When both elements are QPair, the label comes from the left pair's
                            // What: its Name, else its Address, else "null" if What is unset. In
                            // every other case the key's text is the label.
                            if (rightItem is QPair)
                            {
                                if (item is QPair pair)
                                {
                                    binding =
                                        new ReferenceBinding(item,
                                            rightItem,
                                            matchKind, propertyInfo,
                                            pair.What == null
                                                ? "null"
                                                : (string.IsNullOrWhiteSpace(pair.What.Name)
                                                    ? pair.What.Address
                                                    : pair.What.Name));
                                }
                                else
                                {
                                    binding =
                                        new ReferenceBinding(item,
                                            rightItem, matchKind, propertyInfo,
                                            idOne.ToString());
                                }
                            }
                            else
                            {
                                binding =
                                    new ReferenceBinding(item,
                                        rightItem, matchKind, propertyInfo,
                                        idOne.ToString());
                            }

                            binding.Compare(inclusionExceptions);
                            childMappings.Add(binding);
                            found = true;
                            break;
                        }
                    }
                }

                // An element with neither a name match nor a key match is compared by type against
                // the whole right collection. It is flagged as left-side, so a missing partner is
                // reported as missing on the right.
                if (!found)
                {
                    var detailedCompare = new CollectionDiff(item,
                        rightItems, true, propertyInfo, displayName, matchKind);
                    detailedCompare.Compare(inclusionExceptions);
                    childMappings.Add(detailedCompare);
                }
            }

            // Do a primary key based comparison
            foreach (DBObject item in rightItems)
            {
                // Flag to find these later
                bool found = false;

                // Mirrors the left pass. Example: left holds "Door1" and an unnamed element with
                // key 5, and right holds "Door1", key 5 and key 7. The left pass binds the first
                // two and records "Door1" and "5". Here "Door1" and 5 are found but skipped, and
                // key 7 finds no partner.
                if (item is AbstractIntegritiObject rightNamed && !string.IsNullOrWhiteSpace(rightNamed.Name))
                {
                    foreach (DBObject leftItem in leftItems)
                    {
                        var leftNamed = leftItem as AbstractIntegritiObject;
                        if (string.Equals(rightNamed.Name, leftNamed.Name))
                        {
                            // We already compared so ignore this
                            if (!humanReadables.Contains(rightNamed.Name))
                            {
                                ReferenceBinding binding = new ReferenceBinding(leftItem, item,
                                    matchKind, propertyInfo, rightNamed.Name);
                                binding.Compare(inclusionExceptions);
                                childMappings.Add(binding);
                            }
                            // found is set even when building the binding was skipped, so a right
                            // element that is already bound never gets a CollectionDiff fallback.
                            found = true;
                            break;
                        }
                    }
                }
                else if (HasPrimaryKey(item))
                {
                    object idOne = GetPrimaryKeyValue(item);
                    foreach (DBObject leftItem in leftItems)
                    {
                        if (GetPrimaryKeyValue(leftItem).Equals(idOne))
                        {
                            if (!humanReadables.Contains(idOne.ToString()))
                            {
                                ReferenceBinding binding=null;
                                // Unlike the left pass, the label comes from the right element's
                                // What whenever it is a QPair, whatever the type of the left
                                // element.
                                if (item is QPair pair)
                                {
                                   binding =
                                        new ReferenceBinding(leftItem, item,
                                            matchKind, propertyInfo,
                                            pair.What == null ? "null" : (string.IsNullOrWhiteSpace(pair.What.Name) ? pair.What.Address : pair.What.Name));
                                }
                                else
                                {
                                    binding =
                                        new ReferenceBinding(leftItem, item, matchKind, propertyInfo,
                                            idOne.ToString());
                                }

                                binding.Compare(inclusionExceptions);
                                childMappings.Add(binding);
                            }
                            found = true;
                            break;
                        }
                    }
                }

                // Fallback for right-only elements; the element is flagged as right-side, so its
                // absence is reported as missing on the left.
                if (!found)
                {
                    var detailedCompare = new CollectionDiff(item,
                        leftItems, false, propertyInfo, displayName, matchKind);
                    detailedCompare.Compare(inclusionExceptions);
                    childMappings.Add(detailedCompare);
                }
            }
        }

        /// <summary>
        /// Returns true when any public property of the runtime type carries PrimaryKeyAttribute,
        /// counting attributes inherited from overridden members.
        /// </summary>
        private bool HasPrimaryKey(DBObject item)
        {
            foreach (PropertyInfo property in item.GetType().GetProperties())
            {
                if (property.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).FirstOrDefault() as
                    PrimaryKeyAttribute != null)
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Returns the value of the first keyed property that GetProperties yields; when a type has
        /// several keyed properties, that order decides which one is used.
        /// </summary>
        private object GetPrimaryKeyValue(DBObject item)
        {
            foreach (PropertyInfo property in item.GetType().GetProperties())
            {
                if (property.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).FirstOrDefault() as
                    PrimaryKeyAttribute != null)
                {
                    return property.GetValue(item);
                }
            }
            
            // Reached only for types that have no keyed property.
            throw new Exception("No primary key attribute");
        }

        /// <summary>
        /// Flattens the results of every child into one DiffCollection labelled with the property
        /// name; when no child reports anything the list stays empty, so an unchanged collection
        /// contributes nothing.
        /// </summary>
        public override List<DiffResult> GetChildMappings()
        {
            List<DiffResult> items = new List<DiffResult>();

            List<DiffResult> items2 = new List<DiffResult>();
            foreach (PropertyMapping mapping in childMappings)
            {
                var items3 = mapping.GetChildMappings();
                if (items3.Count > 0)
                {
                    items2.AddRange(items3);
                }
            }

            if (items2.Count > 0)
            {
                DiffCollection listSummary = new DiffCollection(displayName);
                listSummary.Entries.AddRange(items2);
                items.Add(listSummary);
            }
            
            return items;
        }
    }
}
