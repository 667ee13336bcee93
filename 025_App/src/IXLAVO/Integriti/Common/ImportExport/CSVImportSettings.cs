using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using CsvHelper;
using CsvHelper.Configuration;
using IXLAVO.Integriti.DbObjects;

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

        [XmlIgnore]
        public NavigationGroup NavigationGroup { get; set; }

        public List<CSVColumnMapping> ColumnMappings { get; set; }

        /// <summary>
        /// Reads the CSV text row by row. With headers, columns are found by name (GetOrdinal);
        /// without, by position.
        /// </summary>
        public IDataReader CreateCSVReader(TextReader reader)
        {
            var configuration = new CsvConfiguration(CultureInfo.InvariantCulture) { HasHeaderRecord = IncludeHeaders };
            return new CsvDataReader(new CsvReader(reader, configuration));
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

        public object TransformValue(string value)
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
