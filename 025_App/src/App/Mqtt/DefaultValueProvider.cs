using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.ORM;

namespace App.Mqtt
{
    /// <summary>
    /// Base of the record importers (CSV, XML template): reads DBObjects from a stream, resolving
    /// existing objects through an IDBObjectGetter. Each importer overrides one of each pair
    /// (ReadObjects/ProcessRecords, Initialize/SetIdentitySource); the other calls it.
    /// </summary>
    public abstract class DefaultValueProvider
    {
        /// <summary>Rows read so far by the current import.</summary>
        public int RecordsProcessed { get; private set; }

        public virtual IEnumerable<DBObject> ReadObjects(Stream s) => ProcessRecords(s);

        public virtual IEnumerable<DBObject> ProcessRecords(Stream s) => ReadObjects(s);

        public virtual void Initialize(IDBObjectGetter getter) => SetIdentitySource(getter);

        public virtual void SetIdentitySource(IDBObjectGetter getter) => Initialize(getter);

        /// <summary>Objects the import touched besides those it returns (for example rows marked for deletion).</summary>
        public virtual List<TypedIdentifier> ImportAffectedIdentities => new List<TypedIdentifier>();

        protected void TrackProgress()
        {
            RecordsProcessed++;
        }

        /// <summary>The text of an enum's zero ("none") value, or null when type is no enum.</summary>
        public static string GetEnumNone(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsEnum ? Enum.GetName(type, Enum.ToObject(type, 0)) : null;
        }

        /// <summary>The text of type's default value (null for reference types).</summary>
        public static string GetDefaultValue(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return GetEnumNone(type);
            return type.IsValueType ? Convert.ToString(Activator.CreateInstance(type), CultureInfo.InvariantCulture) : null;
        }
    }

    /// <summary>The values read for one mapped column (several for a multi-valued source) and its nested object mapping.</summary>
    public class FieldMapping
    {
        public FieldMapping(ImportColumnMapping columnMapping, List<string> values, ObjectMapping nestedMappings)
        {
            ColumnMapping = columnMapping;
            Values = values ?? new List<string>();
            NestedMappings = nestedMappings;
        }

        public ImportColumnMapping ColumnMapping { get; }
        public List<string> Values { get; }
        public ObjectMapping NestedMappings { get; }

        /// <summary>The first value, or null when there is none.</summary>
        public string Value => Values.FirstOrDefault();
    }

    /// <summary>The field mappings that build one object of TypeName.</summary>
    public class ObjectMapping
    {
        public ObjectMapping()
        {
            Mappings = new List<FieldMapping>();
        }

        public string TypeName { get; set; }
        public List<FieldMapping> Mappings { get; set; }
    }
}
