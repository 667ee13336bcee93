using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CsvHelper;
using CsvHelper.Configuration;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Common.ImportExport
{
    /// <summary>
    /// Settings of a CSV import: the entity type each row becomes, how columns map to its
    /// properties, and what to do with blank values, failed rows and collections.
    /// </summary>
    public class CSVImportSettings : ImportSettings
    {
        public CSVImportSettings()
        {
            ColumnMappings = new List<CSVColumnMapping>();
            IncludeHeaders = true;
        }

        [XmlIgnore]
        public override ImportTypes ImportType => ImportTypes.CSVData;

        public string TypeName { get; set; }

        /// <summary>True when the first line holds the column names.</summary>
        public bool IncludeHeaders { get; set; }

        public bool SkipBlankColumns { get; set; }

        public RecordImportFailureBehaviour RecordImportFailureBehaviour { get; set; }

        public CollectionUpdateMode CollectionUpdateMode { get; set; }

        /// <summary>What to do with rows that do or do not match an existing object.</summary>
        public TypeImportBehaviour UpdateMode { get; set; }

        /// <summary>Existing objects are looked up in every site, not just NavigationGroup.</summary>
        public bool AllSites { get; set; }

        /// <summary>Objects of NavigationGroup that are not in the file are deleted.</summary>
        public bool ReSynchroniseNavigationGroup { get; set; }

        /// <summary>Sample text of the file, kept when the file itself is not at hand.</summary>
        public string FileSnippet { get; set; }

        /// <summary>Password of an encrypted file.</summary>
        public string Password { get; set; }

        NavigationGroup _navigationGroup;

        /// <summary>The serialized form of NavigationGroup, kept in step by its setter.</summary>
        public TypedIdentifier NavigationGroupSerialized { get; set; }

        [XmlIgnore]
        public NavigationGroup NavigationGroup
        {
            get { return _navigationGroup; }
            set
            {
                _navigationGroup = value;
                NavigationGroupSerialized = _navigationGroup == null ? null : new TypedIdentifier(_navigationGroup.GetType(), _navigationGroup.GetIdentity());
            }
        }

        public List<CSVColumnMapping> ColumnMappings { get; set; }

        /// <summary>The properties an existing object is matched on: those of the key columns.</summary>
        [XmlIgnore]
        public List<string> MatchOn => ColumnMappings.Where(c => c.KeyLookupSet).Select(c => c.PropertyName).ToList();

        /// <summary>
        /// Reads the CSV text row by row. With headers, columns are found by name (GetOrdinal);
        /// without, by position.
        /// </summary>
        public IDataReader CreateCSVReader(TextReader reader)
        {
            var configuration = new CsvConfiguration(CultureInfo.InvariantCulture) { HasHeaderRecord = IncludeHeaders };
            return new CsvDataReader(new CsvReader(reader, configuration));
        }

        /// <summary>
        /// The distinct values of one column: by name with headers, else by the digits of the name
        /// as the importer reads it ("Column3" is ordinal 3).
        /// </summary>
        public SortedSet<string> GetCSVValues(string columnName, IDataReader csv)
        {
            var values = new SortedSet<string>();
            while (csv.Read())
            {
                int ordinal = IncludeHeaders ? csv.GetOrdinal(columnName) : Convert.ToInt32(new string(columnName.Where(char.IsDigit).ToArray()));
                if (ordinal >= 0 && ordinal < csv.FieldCount && !csv.IsDBNull(ordinal))
                    values.Add(Convert.ToString(csv.GetValue(ordinal)));
            }
            return values;
        }
    }

    /// <summary>
    /// One CSV column (or a constant/transform) mapped to a property; NestedColumns fill the
    /// properties of a referenced or listed object of type PropertyTypeName.
    /// </summary>
    public class CSVColumnMapping
    {
        public CSVColumnMapping()
        {
            NestedColumns = new List<CSVColumnMapping>();
        }

        public string ColumnName { get; set; }
        public string ParentTypeName { get; set; }
        public string PropertyName { get; set; }
        public string PropertyTypeName { get; set; }
        public CSVImportTransform Transformation { get; set; }
        public List<CSVColumnMapping> NestedColumns { get; set; }

        /// <summary>True when this property is used to find the existing object.</summary>
        public bool KeyLookupSet { get; set; }
    }

    /// <summary>
    /// Turns a column's text into the value to import. Value is the constant (ConstantValue) or
    /// the text that marks a row for deletion (DeleteIf); MapFrom/MapTo pair up the strings of a
    /// MapStringToString. Other kinds pass the text on for the importer to convert.
    /// </summary>
    [XmlInclude(typeof(CSVTransformMapStringToString))]
    [XmlInclude(typeof(CSVTransformMapStringToEntity))]
    [XmlInclude(typeof(CSVTransformNameLookup))]
    [XmlInclude(typeof(CSVTransformDeleteIf))]
    [XmlInclude(typeof(CSVTransformGenericCard))]
    public class CSVImportTransform
    {
        public CSVImportTransform()
        {
            MapFrom = new List<string>();
            MapTo = new List<string>();
        }

        public CSVImportTransformationType TransformType { get; set; }
        public string Value { get; set; }
        public List<string> MapFrom { get; set; }
        public List<string> MapTo { get; set; }

        /// <summary>A new transform of the kind; null for None.</summary>
        public static CSVImportTransform CreateInstance(CSVImportTransformationType type)
        {
            switch (type)
            {
                case CSVImportTransformationType.None:
                    return null;
                case CSVImportTransformationType.MapStringToString:
                    return new CSVTransformMapStringToString();
                case CSVImportTransformationType.MapStringToEntity:
                    return new CSVTransformMapStringToEntity();
                case CSVImportTransformationType.NameLookup:
                    return new CSVTransformNameLookup();
                case CSVImportTransformationType.DeleteIf:
                    return new CSVTransformDeleteIf();
                case CSVImportTransformationType.GenericCard:
                    return new CSVTransformGenericCard();
                default:
                    return new CSVImportTransform { TransformType = type };
            }
        }

        /// <summary>A copy made through the XML form, so the copy shares no lists (loaded records are not copied).</summary>
        public CSVImportTransform Clone()
        {
            return SerializeHelper.DeserializeItem<CSVImportTransform>(SerializeHelper.SerializeItem(this));
        }

        /// <summary>Readies the transform once the records it refers to are loaded (before the first row).</summary>
        public virtual void Initialise()
        {
        }

        public virtual object TransformValue(string value)
        {
            switch (TransformType)
            {
                case CSVImportTransformationType.ConstantValue:
                    return Value;
                case CSVImportTransformationType.DeleteIf:
                    return string.Equals((value ?? "").Trim(), Value ?? "", System.StringComparison.InvariantCultureIgnoreCase);
                case CSVImportTransformationType.MapStringToString:
                    int index = MapFrom.FindIndex(m => string.Equals(m, value, System.StringComparison.InvariantCultureIgnoreCase));
                    return index >= 0 && index < MapTo.Count ? MapTo[index] : value;
                default:
                    return value;
            }
        }
    }
}
