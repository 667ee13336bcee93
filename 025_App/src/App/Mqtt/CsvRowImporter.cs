/*
 * Applies one parsed CSV row, held as an ObjectMapping of FieldMappings, onto an ORM object, and
 * returns that object with a flag for a DeleteIf request and a flag for changed properties.
 * MapObject walks the fields, converts each cell to the property's type through ConvertValue and
 * writes it. For a field with nested mappings it hands over to ApplyNestedMappings. That method
 * splits multi-value cells into per-item rows and matches each row to an existing collection item
 * through FindExistingObject. It maps each row by calling MapObject recursively, appends genuinely
 * new items and finally prunes stale ones with RemoveStaleItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.ImportExport;

namespace App.Mqtt
{
    public class CsvRowImporter
    {
        /// <summary>
        /// Supplies the SkipBlankColumns switch and the NavigationGroup used to assign sites.
        /// </summary>
        private IntegritiImportSettings settings;

        public CsvRowImporter(IntegritiImportSettings settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Returns the same instance passed as target, mutated in place, or null when target is
        /// null. A FormatException from any cell conversion propagates and aborts the whole row.
        /// </summary>
        public IXLAVO.ORM.DBObject MapObject(ObjectMapping mapping,
            IXLAVO.ORM.DBObject target, out bool delete, out bool changed)
        {
            delete = false;
            changed = false;
            // A nested row whose identity matched no existing item has no target and is skipped.
            if (target == null)
            {
                return null;
            }

            // Collects every nested item produced for this object across all nested fields, so
            // RemoveStaleItems keeps items imported by any field of this row.
            List<IXLAVO.ORM.DBObject> nestedObjects = new List<IXLAVO.ORM.DBObject>();
            IXLAVO.Integriti.DbObjects.DBObjectTypeInfo typeInfo =
                IXLAVO.Integriti.DbObjects.DBObjectTypeInfo.Get(mapping.TypeName);
            IXLAVO.ORM.DBObject result = target;
            using (List<FieldMapping>.Enumerator enumerator = mapping.Mappings.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FieldMapping field = enumerator.Current;
                    // Fields without a data source, and blank cells when blank skipping is on,
                    // leave the property untouched.
                    if (ShouldSkip(field))
                    {
                        continue;
                    }

                    if (field.ColumnMapping.Transformation != null)
                    {
                        if (field.ColumnMapping.Transformation.TransformType ==
                            IXLAVO.Integriti.Common.ImportExport.CSVImportTransformationType.DeleteIf)
                        {
                            // A DeleteIf field only sets the flag and never writes a property; if
                            // several such fields exist, the last one wins.
                            delete = (bool)field.ColumnMapping.Transformation.TransformValue(field.Value);
                            continue;
                        }
                    }

                    IXLAVO.Integriti.DbObjects.DBObjectPropertyDescriptor property =
                        typeInfo.GetPropertyDescriptor(field.ColumnMapping.PropertyName);
                    // Property names the type does not know are silently ignored, so a misspelled
                    // mapping changes nothing and leaves changed false.
                    if (property != null)
                    {
                        string value = field.Value;
                        // A cell equal to this resource keyword is replaced by the property type's
                        // default value before conversion.
                        if (ResourceStrings.GetString(10734)
                            .Equals(value, StringComparison.InvariantCultureIgnoreCase))
                        {
                            value = DefaultValueProvider.GetDefaultValue(property.TargetType);
                        }

                        if (field.NestedMappings != null)
                        {
                            ApplyNestedMappings(field, result, property, nestedObjects);
                            continue;
                        }

                        // A field with a transformation converts through it even when the cell is
                        // empty, which is how ConstantValue fields produce a value.
                        object converted = ConvertValue(field, value, property.TargetType);
                        // A null result is written only to a single, non-collection DBObject
                        // reference, which clears that reference. For a string, number or
                        // collection property, null leaves the current value as it is.
                        if (converted == null &&
                            (!property.TargetType.IsSubclassOf(typeof(IXLAVO.ORM.DBObject)) &&
                             property.TargetType != typeof(IXLAVO.ORM.DBObject) ||
                             property.ORMPropertyInfo != null && property.ORMPropertyInfo.CollectionType !=
                             IXLAVO.ORM.Mapping.CollectionType.None))
                        {
                            continue;
                        }

                        // Non-collections, nulls and already-built lists replace the property
                        // value; a single converted item is appended to an existing List-type
                        // collection instead.
                        if (property.ORMPropertyInfo == null || property.ORMPropertyInfo.CollectionType ==
                            IXLAVO.ORM.Mapping.CollectionType.None || converted == null || converted is IList)
                        {
                            property.SetValue(result, converted);
                        }
                        else if (property.ORMPropertyInfo.CollectionType == IXLAVO.ORM.Mapping.CollectionType.List)
                        {
                            ((IList)property.GetValue(result)).Add(converted);
                        }

                        changed = true;
                    }
                }
            }

            // Runs for nested items too, because ApplyNestedMappings maps each item through this
            // method.
            if (result is IXLAVO.Integriti.DbObjects.AbstractIntegritiObject integritiObject)
            {
                // An object with no site, or with site ID 1, gets the configured navigation group
                // if it is a SiteKeyword, otherwise a placeholder site with ID 1.
                if (integritiObject.Site == null || integritiObject.Site.ID == 1)
                {
                    integritiObject.Site = settings.NavigationGroup as IXLAVO.Integriti.DbObjects.SiteKeyword ??
                        IXLAVO.Integriti.DbObjects.NavigationGroup.DummySite<IXLAVO.Integriti.DbObjects.SiteKeyword>(1);
                }
            }

            return result;
        }

        /// <summary>
        /// A field is skipped in two cases. In the first it has no column, no nested columns and no
        /// ConstantValue or DeleteIf transformation, so nothing can feed it. In the second its cell
        /// is whitespace or the blank keyword, SkipBlankColumns is on, and the field is neither
        /// constant, DeleteIf nor nested.
        /// </summary>
        private bool ShouldSkip(FieldMapping field)
        {
            string value = field.Value;
            if (field.ColumnMapping.ColumnName == null && field.ColumnMapping.NestedColumns.Count == 0 &&
                (field.ColumnMapping.Transformation == null ||
                 field.ColumnMapping.Transformation.TransformType !=
                 IXLAVO.Integriti.Common.ImportExport.CSVImportTransformationType.ConstantValue &&
                 field.ColumnMapping.Transformation.TransformType !=
                 IXLAVO.Integriti.Common.ImportExport.CSVImportTransformationType.DeleteIf))
            {
                return true;
            }

            return (string.IsNullOrWhiteSpace(value) ||
                    ResourceStrings.GetString(10749)
                        .Equals(value, StringComparison.InvariantCultureIgnoreCase)) &&
                   settings.SkipBlankColumns &&
                   (field.ColumnMapping.Transformation == null ||
                    field.ColumnMapping.Transformation.TransformType !=
                    IXLAVO.Integriti.Common.ImportExport.CSVImportTransformationType.ConstantValue &&
                    field.ColumnMapping.Transformation.TransformType !=
                    IXLAVO.Integriti.Common.ImportExport.CSVImportTransformationType.DeleteIf) &&
                   field.NestedMappings == null;
        }

        /// <summary>
        /// Transformation output that is a string is parsed to the target type, while other outputs
        /// are returned as-is. Without a transformation, a null cell gives null, and a Photograph
        /// target wraps the cell's byte[] conversion, with an empty cell giving null. A
        /// FormatException is logged at debug level and rethrown to the caller.
        /// </summary>
        private static object ConvertValue(FieldMapping field,
            string value, Type targetType)
        {
            object result = null;
            try
            {
                if (field.ColumnMapping.Transformation != null)
                {
                    result = field.ColumnMapping.Transformation.TransformValue(value);
                    if (result is string)
                    {
                        result = IXLAVO.ORM.XML.DBObjectXMLSerializer.ConvertFromString((string)result, targetType);
                    }
                }
                else if (value != null)
                {
                    if (targetType == typeof(IXLAVO.Integriti.DbObjects.Photograph))
                    {
                        if (value == "")
                        {
                            result = null;
                        }
                        else
                        {
                            result = new IXLAVO.Integriti.DbObjects.Photograph
                            {
                                ImageData =
                                    IXLAVO.ORM.XML.DBObjectXMLSerializer.ConvertFromString(value, typeof(byte[])) as
                                        byte[]
                            };
                        }
                    }
                    else
                    {
                        result = IXLAVO.ORM.XML.DBObjectXMLSerializer.ConvertFromString(value, targetType);
                    }
                }
            }
            catch (FormatException)
            {
                IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Debug,
                    ResourceStrings.GetString(10762));
                throw;
            }

            return result;
        }

        /// <summary>
        /// Returns true when at least one new item was attached. The owner's collection is pruned
        /// even when no rows map, so an empty nested mapping list just removes stale items.
        /// </summary>
        private bool ApplyNestedMappings(FieldMapping field,
            IXLAVO.ORM.DBObject owner, IXLAVO.Integriti.DbObjects.DBObjectPropertyDescriptor property,
            List<IXLAVO.ORM.DBObject> nestedObjects)
        {
            // Also guards GetNestedRowCount, whose Max call would throw on an empty list.
            if (field.NestedMappings.Mappings.Count == 0)
            {
                RemoveStaleItems(property, owner, nestedObjects);
                return true;
            }

            IXLAVO.Integriti.DbObjects.DBObjectTypeInfo nestedTypeInfo =
                IXLAVO.Integriti.DbObjects.DBObjectTypeInfo.Get(
                    IXLAVO.ORM.Engine.ORMTypeInfo.Get(field.ColumnMapping.PropertyTypeName).Type);
            // This is null when the property is a single reference rather than a list, and then
            // the lookup and adding logic treat it as one slot.
            IList existingItems = property.GetValue(owner) as IList;
            bool added = false;
            for (int index = 0; index < GetNestedRowCount(field); index++)
            {
                ObjectMapping rowMapping = BuildNestedRowMapping(field, index);
                // The deleted flag from the nested row is not used here; only changed and the
                // item's own changes decide whether it is added.
                IXLAVO.ORM.DBObject nested = MapObject(rowMapping,
                    FindExistingObject(rowMapping, existingItems), out bool deleted, out bool changed);
                if (nested is IXLAVO.Integriti.DbObjects.AbstractIntegritiObject integritiObject &&
                    integritiObject.Site == null)
                {
                    // If the site is still null, it is taken from the navigation group's ID when
                    // that group is a SiteKeyword.
                    if (settings.NavigationGroup is
                        IXLAVO.Integriti.DbObjects.SiteKeyword siteKeyword)
                    {
                        integritiObject.Site = IXLAVO.Integriti.DbObjects.NavigationGroup.DummySite<
                            IXLAVO.Integriti.DbObjects.SiteKeyword>(siteKeyword.ID);
                    }
                }

                // The item is recorded before the change test, so matched existing items count as
                // imported and survive pruning even when untouched.
                nestedObjects.Add(nested);
                // IsUnchanged returns true for items already in the collection, so only new
                // instances reach AddNestedObject, which prevents duplicates.
                if (changed && !IsUnchanged(nested, existingItems, field.NestedMappings))
                {
                    switch (nested)
                    {
                        case IXLAVO.Integriti.DbObjects.UserPermission permission:
                            // Marking imported permissions and credentials sets the flag that
                            // RemoveStaleItems checks before removing permissions, cards and
                            // remotes on later imports.
                            permission.ManagedByActiveDirectory = true;
                            break;
                        case IXLAVO.Integriti.DbObjects.CredentialBase credential:
                            credential.ManagedByActiveDirectory = true;
                            break;
                    }

                    AddNestedObject(owner, property, nested, existingItems);
                    added = true;
                }
            }

            RemoveStaleItems(property, owner, nestedObjects);
            return added;
        }

        /// <summary>
        /// The row count is the largest value count among nested fields; for example, fields with
        /// 3, 1 and 2 values give 3 rows. With no values anywhere, a mapping made only of
        /// column-less fields, such as constants, still yields one row, and otherwise zero rows.
        /// </summary>
        private int GetNestedRowCount(FieldMapping field)
        {
            List<FieldMapping> mappings = field.NestedMappings.Mappings;
            Func<FieldMapping, int> valueCount =
                m => m.Values.Count;
            int count = mappings.Max(valueCount);
            if (count > 0)
            {
                return count;
            }

            return field.NestedMappings.Mappings.All(m => string.IsNullOrEmpty(m.ColumnMapping.ColumnName))
                ? 1
                : 0;
        }

        /// <summary>
        /// A field with several values takes the value at index, or an empty string past its end. A
        /// field with one value or none reuses its first value, or null, for every row. For
        /// example, ["A","B","C"] and ["X"] at index 1 give "B" and "X", and ["A","B"] at index 2
        /// gives "".
        /// </summary>
        private ObjectMapping BuildNestedRowMapping(
            FieldMapping field, int index)
        {
            ObjectMapping rowMapping = new ObjectMapping
            {
                TypeName = field.NestedMappings.TypeName
            };
            foreach (FieldMapping nestedField in field.NestedMappings.Mappings)
            {
                string value = string.Empty;
                if (nestedField.Values.Count > 1)
                {
                    if (nestedField.Values.Count > index)
                    {
                        value = nestedField.Values[index];
                    }
                }
                else
                {
                    value = nestedField.Values.FirstOrDefault();
                }

                // Deeper nested mappings are carried over unchanged, so recursion can continue
                // below this level.
                rowMapping.Mappings.Add(new FieldMapping(nestedField.ColumnMapping,
                    new List<string>
                    {
                        value
                    }, nestedField.NestedMappings));
            }

            return rowMapping;
        }

        private void RemoveStaleItems(
            IXLAVO.Integriti.DbObjects.DBObjectPropertyDescriptor property, IXLAVO.ORM.DBObject owner,
            List<IXLAVO.ORM.DBObject> importedItems)
        {
            // A non-list property, meaning a single reference, is left alone.
            IList items = property.GetValue(owner) as IList;
            if (items == null)
            {
                return;
            }

            switch (items)
            {
                case List<IXLAVO.Integriti.DbObjects.UserPermission> permissions:
                    // For these three item types, only items flagged as import-managed and absent
                    // from this import are removed; other items are kept.
                    permissions.RemoveAll(item =>
                        item.ManagedByActiveDirectory && !importedItems.Contains(item));
                    break;
                case List<IXLAVO.Integriti.DbObjects.Card> cards:
                    cards.RemoveAll(item =>
                        item.ManagedByActiveDirectory && !importedItems.Contains(item));
                    break;
                case List<IXLAVO.Integriti.DbObjects.RfRemote> remotes:
                    remotes.RemoveAll(item =>
                        item.ManagedByActiveDirectory && !importedItems.Contains(item));
                    break;
                default:
                    // Other DBObject lists are narrowed to the imported items as a new list, and
                    // non-DBObject lists are emptied entirely.
                    if (items is IEnumerable<IXLAVO.ORM.DBObject> enumerable)
                    {
                        items = enumerable.Where(importedItems.Contains).ToList();
                    }
                    else
                    {
                        items.Clear();
                    }

                    break;
            }

            // Writing back is required in the default case, where filtering built a new list
            // instead of editing the original.
            property.SetValue(owner, items);
        }

        /// <summary>
        /// Returns false only for a new item whose change set has both a relevant property change
        /// and, when any nested field holds several values, a non-null change on a property fed by
        /// such a field. For example, an item whose only change is an ignored property counts as
        /// unchanged and is not added.
        /// </summary>
        private bool IsUnchanged(IXLAVO.ORM.DBObject item, IList existingItems,
            ObjectMapping mapping)
        {
            if (item == null || existingItems != null && existingItems.Contains(item))
            {
                return true;
            }

            IXLAVO.ORM.Entity.Changes.EntityChange entityChange =
                item.GetChanges() as IXLAVO.ORM.Entity.Changes.EntityChange;
            if (entityChange == null || entityChange.Changes.Count == 0)
            {
                return true;
            }

            // Changes to these properties alone do not count as relevant. The first one is the
            // same identity key that FindExistingObject reads.
            var ignoredProperties = new[]
            {
                ResourceStrings.GetString(10972),
                ResourceStrings.GetString(11778),
                ResourceStrings.GetString(11799),
                ResourceStrings.GetString(10998),
                ResourceStrings.GetString(11655)
            };
            bool relevantChange = false;
            // When no field has multiple values, this condition is already satisfied, so any
            // relevant change decides.
            bool multiValueChange = !mapping.Mappings.Any(m => m.Values.Count > 1);
            foreach (IXLAVO.ORM.Entity.PropertyValue change in entityChange.Changes)
            {
                if (!relevantChange && Array.IndexOf(ignoredProperties, change.PropertyName) == -1)
                {
                    relevantChange = true;
                }

                if (!multiValueChange && change.Value != null && mapping.Mappings.Any(m =>
                        m.ColumnMapping.PropertyName == change.PropertyName &&
                        m.Values.Count > 1))
                {
                    multiValueChange = true;
                }

                // The non-short-circuit & has no side effects here; the loop exits as soon as both
                // conditions hold.
                if (multiValueChange & relevantChange)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Permissions are matched by What and When IDs, where two nulls match. Cards are matched
        /// by number plus template ID, or by both templates being absent, and remotes by fob hex
        /// plus template. Otherwise the identity column decides.
        /// </summary>
        public IXLAVO.ORM.DBObject FindExistingObject(ObjectMapping mapping, IList existingItems)
        {
            IXLAVO.ORM.DBObject found = null;
            switch (existingItems)
            {
                case List<IXLAVO.Integriti.DbObjects.UserPermission> permissions:
                    {
                        IXLAVO.Integriti.DbObjects.Entity what =
                            GetMappedValue<IXLAVO.Integriti.DbObjects.Entity>(mapping,
                                ResourceStrings.GetString(10904));
                        IXLAVO.Integriti.DbObjects.Entity when =
                            GetMappedValue<IXLAVO.Integriti.DbObjects.Entity>(mapping,
                                ResourceStrings.GetString(11824));
                        found = permissions.Find(p => p.What?.ID == what?.ID &&
                            p.When?.ID == when?.ID);
                        break;
                    }

                case List<IXLAVO.Integriti.DbObjects.Card> cards:
                    {
                        string cardNumber = GetMappedValue<string>(mapping,
                            ResourceStrings.GetString(10913));
                        IXLAVO.Integriti.DbObjects.CardTemplate cardTemplate =
                            GetMappedValue<IXLAVO.Integriti.DbObjects.CardTemplate>(mapping,
                                ResourceStrings.GetString(7964));
                        found = cards.Find(card => card.CardNumber == cardNumber &&
                            (card.CardType == null && cardTemplate == null ||
                             card.CardType != null && cardTemplate != null &&
                             card.CardType.ID == cardTemplate.ID));
                        break;
                    }
                case List<IXLAVO.Integriti.DbObjects.RfRemote> remotes:
                    {
                        string fobDataHex = GetMappedValue<string>(mapping,
                            ResourceStrings.GetString(10934));
                        IXLAVO.Integriti.DbObjects.FobTemplate fobTemplate =
                            GetMappedValue<IXLAVO.Integriti.DbObjects.FobTemplate>(mapping,
                                ResourceStrings.GetString(10955));
                        found = remotes.Find(remote => remote.FobDataHex == fobDataHex &&
                            (remote.Template == null && fobTemplate == null ||
                             remote.Template != null && fobTemplate != null &&
                             remote.Template.ID == fobTemplate.ID));
                        break;
                    }
            }

            if (found != null)
            {
                return found;
            }

            string identity = GetMappedValue<string>(mapping,
                ResourceStrings.GetString(10972));
            if (identity != null)
            {
                if (existingItems is IEnumerable<IXLAVO.ORM.DBObject> enumerable)
                {
                    // An identity that matches nothing in an existing list returns null, and
                    // MapObject then skips the row.
                    found = enumerable.FirstOrDefault(item => item.GetIdentity().ToString() == identity);
                }
                else
                {
                    // For a single-reference property, the identity must parse as a long, or
                    // long.Parse throws.
                    found = IXLAVO.Integriti.DbObjects.EntityManager.CreateInstance(long.Parse(identity));
                }
            }
            else
            {
                // Without an identity column, a fresh instance of the mapped type is created, so
                // the row becomes a new item.
                found = IXLAVO.ORM.Engine.ORMTypeInfo.Get(mapping.TypeName).CreateInstance();
            }

            return found;
        }

        /// <summary>
        /// Returns null when no field maps the property or when the converted value is not a T.
        /// </summary>
        public static T GetMappedValue<T>(ObjectMapping mapping, string propertyName)
            where T : class
        {
            return GetMappedValue(mapping, propertyName, typeof(T)) as T;
        }

        public static object GetMappedValue(ObjectMapping mapping,
            string propertyName, Type targetType)
        {
            // Only the first field mapped to the property is used, converted through its
            // transformation if it has one.
            FieldMapping field = mapping.Mappings.Find(m => m.ColumnMapping.PropertyName == propertyName);
            return field == null ? null : ConvertValue(field, field.Value, targetType);
        }

        /// <summary>
        /// For a list property the item is appended to the live collection; otherwise it replaces
        /// the single reference.
        /// </summary>
        private void AddNestedObject(IXLAVO.ORM.DBObject owner,
            IXLAVO.Integriti.DbObjects.DBObjectPropertyDescriptor property, IXLAVO.ORM.DBObject nested, IList existingItems)
        {
            if (existingItems != null)
            {
                existingItems.Add(nested);
                return;
            }

            property.SetValue(owner, nested);
        }
    }
}
