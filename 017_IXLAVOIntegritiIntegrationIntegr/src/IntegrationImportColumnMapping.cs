/*
 * Describes how one source column maps to a property on a parent type, with an optional
 * transformation. NestedColumns holds child mappings for properties that are themselves objects,
 * and KeyLookupSet marks the property as one used to find existing entities.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public class IntegrationImportColumnMapping
    {
        public IntegrationImportColumnMapping()
        {
            NestedColumns = new List<IntegrationImportColumnMapping>();
            //default KeyLookupSet to false
            KeyLookupSet = false;
        }
        /// <summary>
        /// Chaining to this() creates NestedColumns first. Transformation is not a parameter, so it
        /// keeps its default value.
        /// </summary>
        public IntegrationImportColumnMapping(string columnName, string propertyName, string parentTypeName, string propertyTypeName, bool keyLookupSet)
            : this()
        {
            ColumnName = columnName;
            PropertyName = propertyName;
            ParentTypeName = parentTypeName;
            PropertyTypeName = propertyTypeName;
            KeyLookupSet = keyLookupSet;
        }
        public string ParentTypeName { get; set; }
        public string PropertyTypeName { get; set; }
        public string PropertyName { get; set; }
        public string ColumnName { get; set; }
        public Integriti.Common.ImportExport.CSVImportTransform Transformation { get; set; }
        public List<IntegrationImportColumnMapping> NestedColumns { get; set; }
        public bool KeyLookupSet { get; set; }
    }
}
