/*
 * Pairs one column mapping with the raw string values read for it, plus an optional nested set of
 * entity mappings for properties that are themselves entities.
 */
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public class IntegrationColumnToValueMapping
    {
        public IntegrationColumnToValueMapping()
        {
            Values = new List<string>();
        }
        public IntegrationColumnToValueMapping(IntegrationImportColumnMapping columnMapping, List<string> values, IntegrationEntityPropertyMappings nestedMappings)
        {
            ColumnMapping = columnMapping;
            Values = values;
            NestedMappings = nestedMappings;
        }
        public IntegrationImportColumnMapping ColumnMapping { get; set; }
        public List<string> Values { get; set; }
        /// <summary>
        /// Joins the values with commas and no spaces, so ["a", "b"] gives "a,b" and an empty list
        /// gives an empty string.
        /// </summary>
        public string CombinedValues
        {
            get
            {
                return string.Join(",", Values);
            }
        }
        public IntegrationEntityPropertyMappings NestedMappings { get; set; }
    }
}
