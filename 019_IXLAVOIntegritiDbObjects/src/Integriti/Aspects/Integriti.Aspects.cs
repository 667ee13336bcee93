namespace Integriti.Aspects
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Criteria;
    using static IXLAVO.ORM.Engine.CriteriaTransformer;
    using IXLAVO.ORM.Query;
    using IXLAVO.Util;
    using System;

    /// <summary>
    /// Shared contract for rewriting filters and sorts on custom-field properties. Returning null
    /// leaves the original element unchanged.
    /// </summary>
    abstract class BaseCriteriaInterceptor : ICriteriaInterceptor
    {
        public abstract FilterExpression? TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression propertyExpression);
        public abstract SortElement? TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement);
    }
    /// <summary>
    /// SQL Server variant. It reads typed columns of CustomFieldValue rather than one generic value
    /// column.
    /// </summary>
    class MssqlCustomFieldInterceptor : BaseCriteriaInterceptor, IMssqlInterceptor
    {
        public override FilterExpression? TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression propertyExpression)
        {
            if (DBObjectTypeInfo.TryGetCustomFieldId(propertyExpression.PropertyName, out var fieldId))
            {
                // We have a match!
                // Careful here - there may be multiple filters that are operating on said CF
                // Need a way to generate a unique and repeatable join alias for this one.
                // We need to add a filter here for the FieldDefinitionID - that's how we distinguish them.

                var joinAlias = $"_CustFieldFilterAlias{fieldId}";

                // Returned join alias for this CF ID (may have been previously set up)
                var uniqueJoinAlias = "";

                // GetJoinAlias returns true when a join for this field already exists and fills
                // uniqueJoinAlias from it. Several filters on one field then share a single join
                // rather than each adding a duplicate.
                if (!context.GetJoinAlias(joinAlias, propertyExpression.PropertyName, out uniqueJoinAlias))
                {
                    var qualifiedPrimaryKey = context.QualifiedPrimaryKey;

                    var primaryKeyProperty = string.Format("{0}.entity_ID", uniqueJoinAlias);
                    // Records with Guid keys are matched through the Alert_ID column, and all
                    // others through entity_ID.
                    if (context.PrimaryKeyType == typeof(Guid))
                        primaryKeyProperty = string.Format("{0}.Alert_ID", uniqueJoinAlias);

                    // The join condition pins both the field definition and the owning record, so
                    // each joined row holds this field's value for this record only.
                    context.Joins.Add(new JoinParameters(JoinType.LeftOuter, "CustomFieldValue",
                        Filter.And(Filter.Equal($"{uniqueJoinAlias}.FieldDefinitionID", fieldId),
                        Filter.RawSQL($"{primaryKeyProperty}={qualifiedPrimaryKey}")),
                        alias: uniqueJoinAlias));
                }

                // The copy is rewritten, so the caller's original expression keeps its property
                // name.
                var result = DeepCopy.Copy<PropertyExpression>(propertyExpression);

                var fieldDef = DBObjectTypeInfo.GetCachedCustomFieldDefinition(propertyExpression.PropertyName);

                result.PropertyName = GetCastValueMssql(uniqueJoinAlias, fieldDef);

                return result;
            }
            return null;
        }

        /// <summary>
        /// When fieldDef is null, or its type has no case below, the raw Value cast to
        /// nVarChar(max) is used.
        /// </summary>
        private static string GetCastValueMssql(string joinAlias, CustomFieldDefinition? fieldDef)
        {
            var result = "CAST(" + joinAlias + ".Value as nVarChar(max))";

            switch (fieldDef?.FieldType)
            {
                case CustomFieldEditorType.Time:
                    result = joinAlias + ".DateTimeValue"; break;
                case CustomFieldEditorType.Date:
                case CustomFieldEditorType.DateTime:
                    result = joinAlias + ".DateTimeOffsetValue"; break;
                case CustomFieldEditorType.Integer:
                case CustomFieldEditorType.Boolean:
                    // Boolean shares the integer column, so comparisons against it must use
                    // numbers, not true/false.
                    result = joinAlias + ".LongValue"; break;
                case CustomFieldEditorType.Decimal:
                case CustomFieldEditorType.Currency:
                    result = joinAlias + ".DoubleValue"; break;
                case CustomFieldEditorType.Text:
                case CustomFieldEditorType.ComboTextEdit:
                case CustomFieldEditorType.ComboTextList:
                    result = joinAlias + ".StringValue"; break;
                case CustomFieldEditorType.EmailAddress:
                case CustomFieldEditorType.TelephoneNumber:
                case CustomFieldEditorType.IndexedText:
                    result = joinAlias + ".IndexedStringValue"; break;
                case CustomFieldEditorType.UniqueIdentifier:
                    result = joinAlias + ".GuidValue"; break;
            }

            // The leading caret is kept on every returned name, so the criteria engine receives a
            // column expression here rather than a property name. For example, alias "A" and type
            // Integer give "^A.LongValue".
            return "^" + result;
        }

        public override SortElement? TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement)
        {
            // Only property sorts can name a custom field; other sort kinds are left alone.
            if (sortElement is not PropertySort propSort)
                return null;

            if (DBObjectTypeInfo.TryGetCustomFieldId(propSort.PropertyName, out var fieldId))
            {
                // We have a match!
                // Careful here - there may be multiple filters that are operating on said CF
                // Need a way to generate a unique and repeatable join alias for this one.
                // We need to add a filter here for the FieldDefinitionID - that's how we distinguish them.

                var joinAlias = $"_CustFieldFilterAlias{fieldId}";

                // Returned join alias for this CF ID (may have been previously set up)
                var uniqueJoinAlias = "";

                if (!context.GetJoinAlias(joinAlias, propSort.PropertyName, out uniqueJoinAlias))
                {
                    var qualifiedPrimaryKey = context.QualifiedPrimaryKey;

                    var primaryKeyProperty = string.Format("{0}.entity_ID", uniqueJoinAlias);
                    if (context.PrimaryKeyType == typeof(Guid))
                        primaryKeyProperty = string.Format("{0}.Alert_ID", uniqueJoinAlias);

                    context.Joins.Add(new JoinParameters(JoinType.LeftOuter, "CustomFieldValue",
                        Filter.And(Filter.Equal($"{uniqueJoinAlias}.FieldDefinitionID", fieldId),
                        Filter.RawSQL($"{primaryKeyProperty}={qualifiedPrimaryKey}")),
                        alias: uniqueJoinAlias));
                }

                // The join above is shared with filters through the same alias key, so sorting and
                // filtering on one field read the same row.
                var fieldDef = DBObjectTypeInfo.GetCachedCustomFieldDefinition(propSort.PropertyName);

                var pName = GetCastValueMssql(uniqueJoinAlias, fieldDef);

                return new PropertySort(pName, propSort.SortOrder);
            }
            return null;
        }
    }
  
    /// <summary>
    /// PostgreSQL variant. It reads one Value column through a type-tagged member access instead of
    /// separate typed columns.
    /// </summary>
    class PostgresqlCustomFieldInterceptor : BaseCriteriaInterceptor, IPostgresqlInterceptor
    {
        public override FilterExpression? TransformFilterExpression(CriteriaTransformerContext context, PropertyExpression propertyExpression)
        {
            if (DBObjectTypeInfo.TryGetCustomFieldId(propertyExpression.PropertyName, out var fieldId))
            {
                // We have a match!
                // Careful here - there may be multiple filters that are operating on said CF
                // Need a way to generate a unique and repeatable join alias for this one.
                // We need to add a filter here for the FieldDefinitionID - that's how we distinguish them.

                var joinAlias = $"_CustFieldFilterAlias{fieldId}";

                // Returned join alias for this CF ID (may have been previously set up)
                var uniqueJoinAlias = "";

                if (!context.GetJoinAlias(joinAlias, propertyExpression.PropertyName, out uniqueJoinAlias))
                {
                    var qualifiedPrimaryKey = context.QualifiedPrimaryKey;

                    var primaryKeyProperty = string.Format("{0}.entity_ID", uniqueJoinAlias);
                    if (context.PrimaryKeyType == typeof(Guid))
                        primaryKeyProperty = string.Format("{0}.Alert_ID", uniqueJoinAlias);

                    // The filter join is a left join here, as are the SQL Server filter and both
                    // sort joins.
                    context.Joins.Add(new JoinParameters(JoinType.LeftOuter, "CustomFieldValue",
                        Filter.And(Filter.Equal($"{uniqueJoinAlias}.FieldDefinitionID", fieldId),
                        Filter.RawSQL($"{primaryKeyProperty}={qualifiedPrimaryKey}")),
                        alias: uniqueJoinAlias));
                }

                var result = DeepCopy.Copy<PropertyExpression>(propertyExpression);

                var fieldDef = DBObjectTypeInfo.GetCachedCustomFieldDefinition(propertyExpression.PropertyName);

                // A field with no cached definition falls back to the string member, the same as
                // the default case.
                if (fieldDef is not null)
                {
                    switch (fieldDef.FieldType)
                    {
                        case CustomFieldEditorType.DateTime:
                        case CustomFieldEditorType.Date:
                        // Time shares the date member with Date and DateTime, unlike SQL Server,
                        // which keeps Time in its own column.
                        case CustomFieldEditorType.Time:
                            // For example, alias "A" on a Date field gives "^(A.Value).d".
                            result.PropertyName = $"^({uniqueJoinAlias}.Value).d";
                            break;
                        case CustomFieldEditorType.Decimal:
                        case CustomFieldEditorType.Currency:
                            result.PropertyName = $"^({uniqueJoinAlias}.Value).f";
                            break;
                        case CustomFieldEditorType.Integer:
                            result.PropertyName = $"^({uniqueJoinAlias}.Value).n";
                            break;
                        case CustomFieldEditorType.Image:
                            result.PropertyName = $"^({uniqueJoinAlias}.Value).i";
                            break;
                        // Boolean, Guid, text and combo types all compare as strings in this
                        // variant.
                        default:
                            result.PropertyName = $"^({uniqueJoinAlias}.Value).s";
                            break;
                    }
                }
                else
                    result.PropertyName = $"^({uniqueJoinAlias}.Value).s";
                return result;
            }
            return null;
        }

        public override SortElement? TransformSortExpression(CriteriaTransformerContext context, SortElement sortElement)
        {
            if (sortElement is not PropertySort propSort)
                return null;

            if (DBObjectTypeInfo.TryGetCustomFieldId(propSort.PropertyName, out var fieldId))
            {
                // We have a match!
                // Careful here - there may be multiple filters that are operating on said CF
                // Need a way to generate a unique and repeatable join alias for this one.
                // We need to add a filter here for the FieldDefinitionID - that's how we distinguish them.

                var joinAlias = $"_CustFieldFilterAlias{fieldId}";

                // Returned join alias for this CF ID (may have been previously set up)
                var uniqueJoinAlias = "";

                if (!context.GetJoinAlias(joinAlias, propSort.PropertyName, out uniqueJoinAlias))
                {
                    var qualifiedPrimaryKey = context.QualifiedPrimaryKey;

                    var primaryKeyProperty = string.Format("{0}.entity_ID", uniqueJoinAlias);
                    if (context.PrimaryKeyType == typeof(Guid))
                        primaryKeyProperty = string.Format("{0}.Alert_ID", uniqueJoinAlias);

                    // Spaces around the equals sign differ from the other join conditions, but the
                    // SQL condition is the same.
                    context.Joins.Add(new JoinParameters(JoinType.LeftOuter, "CustomFieldValue",
                        Filter.And(Filter.Equal($"{uniqueJoinAlias}.FieldDefinitionID", fieldId),
                        Filter.RawSQL($"{primaryKeyProperty} = {qualifiedPrimaryKey}")),
                        alias: uniqueJoinAlias));
                }

                // This value is overwritten on both branches below, so the string member is only
                // the effective fallback for unmatched or undefined fields.
                var pName = $"^({uniqueJoinAlias}.Value).s";

                var fieldDef = DBObjectTypeInfo.GetCachedCustomFieldDefinition(propSort.PropertyName);

                if (fieldDef is not null)
                {
                    switch (fieldDef.FieldType)
                    {
                        case CustomFieldEditorType.DateTime:
                        case CustomFieldEditorType.Date:
                        case CustomFieldEditorType.Time:
                            pName = $"^({uniqueJoinAlias}.Value).d";
                            break;
                        case CustomFieldEditorType.Decimal:
                        case CustomFieldEditorType.Currency:
                            pName = $"^({uniqueJoinAlias}.Value).f";
                            break;
                        case CustomFieldEditorType.Integer:
                            pName = $"^({uniqueJoinAlias}.Value).n";
                            break;
                        case CustomFieldEditorType.Image:
                            pName = $"^({uniqueJoinAlias}.Value).i";
                            break;
                        default:
                            pName = $"^({uniqueJoinAlias}.Value).s";
                            break;
                    }
                }
                else
                    pName = $"^({uniqueJoinAlias}.Value).s";

                return new PropertySort(pName, propSort.SortOrder);
            }
            return null;
        }
    }
}
