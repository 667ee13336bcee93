using System;
using System.Collections;
using System.Linq;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.XML;

namespace Singletons
{
    /// <summary>
    /// Reads the values of an import record (ImportColumn) through their column mappings and writes
    /// them onto an object, as CsvDbObjectImporter does for a CSV row (ImportRecordProcessor).
    /// </summary>
    public class ValueAccessor
    {
        private readonly IntegritiMappingSettings _settings;

        public ValueAccessor(IntegritiMappingSettings settings)
        {
            _settings = settings;
        }

        public T GetValue<T>(ImportColumn column, string propertyName) where T : class
        {
            return GetValue(column, propertyName, typeof(T)) as T;
        }

        /// <summary>The value of the record's node for the property, transformed and of the type; null without one.</summary>
        public object GetValue(ImportColumn column, string propertyName, Type type)
        {
            MappingNode node = column.Nodes.FirstOrDefault(n => n.Mapping.PropertyName == propertyName);
            return node == null || node.Value == null ? null : Transform(node.Mapping, node.Value, type);
        }

        /// <summary>
        /// Writes each mapped value onto target; a child record is added to the target's list of
        /// that property. A DeleteIf column that matches sets skip, a changed value sets modified;
        /// blank values are left out when the settings skip blank columns.
        /// </summary>
        public DBObject Apply(ImportColumn column, DBObject target, ref bool skip, ref bool modified)
        {
            if (target == null)
                return null;

            DBObjectTypeInfo typeInfo = DBObjectTypeInfo.Get(target.GetType());
            foreach (MappingNode node in column.Nodes)
            {
                ImportColumnMapping mapping = node.Mapping;
                CSVImportTransformationType transformType = mapping.Transformation?.TransformType ?? CSVImportTransformationType.None;
                if (transformType == CSVImportTransformationType.DeleteIf)
                {
                    skip |= Equals(mapping.Transformation.TransformValue(node.Value), true);
                    continue;
                }

                DBObjectPropertyDescriptor descriptor = typeInfo.GetPropertyDescriptor(mapping.PropertyName);
                if (descriptor == null || descriptor.IsReadOnly)
                    continue;

                if (node.ChildGroup != null && node.ChildGroup.Nodes.Count > 0)
                {
                    if (descriptor.GetValue(target) is IList list && DBObjectTypeInfo.Get(node.ChildGroup.TableName)?.Type is Type childType)
                    {
                        DBObject child = Apply(node.ChildGroup, (DBObject)Activator.CreateInstance(childType), ref skip, ref modified);
                        list.Add(child);
                        modified = true;
                    }
                    continue;
                }

                if (_settings.SkipBlankColumns && string.IsNullOrWhiteSpace(node.Value) && transformType != CSVImportTransformationType.ConstantValue)
                    continue;

                object value = Transform(mapping, node.Value, descriptor.PropertyType);
                if (!Equals(descriptor.GetValue(target), value))
                {
                    descriptor.SetValue(target, value);
                    modified = true;
                }
            }
            return target;
        }

        private static object Transform(ImportColumnMapping mapping, string text, Type type)
        {
            object value = mapping.Transformation != null ? mapping.Transformation.TransformValue(text) : text;
            return value is string str ? DBObjectXMLSerializer.ConvertFromString(str, type) : value;
        }
    }
}
