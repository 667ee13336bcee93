/*
 * Translates mapping settings and mapping trees between this integration's own types and the
 * Common.ImportExport types, in both directions. Each direction copies the top-level options,
 * casting the enums by their underlying numeric values, then rebuilds every list. Column mappings,
 * their NestedColumns, and entity mappings whose column values carry NestedMappings are walked
 * recursively, so a whole tree is converted in one call. A null node at any level becomes a null
 * entry rather than stopping the conversion.
 */
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Common.ImportExport;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public static class IntegrationEntityImportHelper
    {
        /// <summary>
        /// TypeName and the navigation group are not copied, so the result keeps its constructor
        /// defaults for them.
        /// </summary>
        public static IntegrationMappingImportSettings ConvertToIntegrationMappingSettings(IntegritiMappingSettings importSettings)
        {
            // The enum casts only work if the two enums share numeric values; a value with no
            // matching member is still carried over as its number.
            IntegrationMappingImportSettings result = new IntegrationMappingImportSettings()
            {
                CredentialClashBehaviour = (CredentialClashBehaviour)importSettings.CredentialClashBehaviour,
                ExistingEntityLookupMode = (IntegrationExistingEntityLookupMode)importSettings.ExistingEntityLookupMode,
                ResynchroniseNavigationGroup = importSettings.ResynchroniseNavigationGroup,
                SkipBlankColumns = importSettings.SkipBlankColumns,
                ColumnMappings = new List<IntegrationImportColumnMapping>()
            };

            // Each mapping is converted recursively with its nested columns, and the original
            // order is kept.
            foreach (ImportColumnMapping mapping in importSettings.ColumnMappings)
            {
                result.ColumnMappings.Add(ConvertToIntegrationColumnMapping(mapping));
            }

            return result;
        }
        /// <summary>
        /// The result is built as IntegritiImportSettings and returned as its
        /// IntegritiMappingSettings form.
        /// </summary>
        public static IntegritiMappingSettings ConvertToIntegritiMappingSettings(IntegrationMappingImportSettings importSettings)
        {
            IntegritiImportSettings result = new IntegritiImportSettings()
            {
                CredentialClashBehaviour = (IXLAVO.Integriti.Common.ImportExport.CredentialClashBehaviour)importSettings.CredentialClashBehaviour,
                ExistingEntityLookupMode = (IXLAVO.Integriti.Common.ImportExport.ExistingEntityLookupMode)importSettings.ExistingEntityLookupMode,
                ResynchroniseNavigationGroup = importSettings.ResynchroniseNavigationGroup,
                SkipBlankColumns = importSettings.SkipBlankColumns,
            };
            // The list is filled before it is assigned to the result, so the result only ever sees
            // the finished list.
            List<ImportColumnMapping> columnMappings = new List<ImportColumnMapping>();
            foreach (IntegrationImportColumnMapping mapping in importSettings.ColumnMappings)
            {
                columnMappings.Add(ConvertToIntegritiColumnMapping(mapping));
            }
            result.ColumnMappings = columnMappings;
            return result;
        }
        /// <summary>
        /// A null list gives null here, while ConvertToIntegrationImportMappings gives an empty
        /// list for null input, so callers of each direction must handle a different empty case.
        /// </summary>
        public static List<IntegritiEntityPropertyMapping> ConvertToIntegritiImportMappings(List<IntegrationEntityPropertyMappings> toImport)
        {
            List<IntegritiEntityPropertyMapping> result = new List<IntegritiEntityPropertyMapping>();
            if (toImport == null)
            {
                return null;
            }
            // Null elements are passed through and come back as null entries, so the output has
            // the same count and order as the input.
            foreach (IntegrationEntityPropertyMappings import in toImport)
            {
                result.Add(ConvertToIntegritiImportMapping(import));
            }
            return result;
        }
        /// <summary>
        /// ConvertToIntegritiColumnValueMapping calls this method again for each value's
        /// NestedMappings, which lets entity mappings nest to any depth.
        /// </summary>
        private static IntegritiEntityPropertyMapping ConvertToIntegritiImportMapping(IntegrationEntityPropertyMappings import)
        {
            if (import == null)
            {
                return null;
            }
            // ThirdPartyID is copied in this direction. The reverse conversion leaves it unset.
            IntegritiEntityPropertyMapping result = new IntegritiEntityPropertyMapping()
            {
                ThirdPartyID = import.ThirdPartyID,
                TypeName = import.TypeName,
                Mappings = new List<IntegritiColumnValueMapping>()
            };

            foreach (IntegrationColumnToValueMapping mapping in import.Mappings)
            {
                result.Mappings.Add(ConvertToIntegritiColumnValueMapping(mapping));
            }
            return result;
        }
        private static IntegritiColumnValueMapping ConvertToIntegritiColumnValueMapping(IntegrationColumnToValueMapping mapping)
        {
            if (mapping == null)
            {
                return null;
            }
            // ToList gives the result its own copy of the values, so later edits to either list do
            // not reach the other.
            IntegritiColumnValueMapping result = new IntegritiColumnValueMapping()
            {
                Values = mapping.Values.ToList(),
                mapping = ConvertToIntegritiColumnMapping(mapping.ColumnMapping),
                NestedMappings = ConvertToIntegritiImportMapping(mapping.NestedMappings),
            };
            return result;
        }
        private static ImportColumnMapping ConvertToIntegritiColumnMapping(IntegrationImportColumnMapping columnMapping)
        {
            if (columnMapping == null)
            {
                return null;
            }
            // NestedColumns starts as a new empty list and is then filled by recursion, so the
            // tree is copied node by node rather than shared.
            ImportColumnMapping result = new ImportColumnMapping()
            {
                ParentTypeName = columnMapping.ParentTypeName,
                PropertyTypeName = columnMapping.PropertyTypeName,
                PropertyName = columnMapping.PropertyName,
                ColumnName = columnMapping.ColumnName,
                Transformation = columnMapping.Transformation,
                NestedColumns = new List<ImportColumnMapping>(),
                KeyLookupSet = columnMapping.KeyLookupSet,
                

            };
            // A null child in NestedColumns turns into a null child in the result, because of the
            // early return at the top of this method.
            foreach (IntegrationImportColumnMapping mapping in columnMapping.NestedColumns)
            {
                result.NestedColumns.Add(ConvertToIntegritiColumnMapping(mapping));
            }
            return result;
        }
        /// <summary>
        /// Null input returns the empty list created above rather than null.
        /// </summary>
        public static List<IntegrationEntityPropertyMappings> ConvertToIntegrationImportMappings(List<IntegritiEntityPropertyMapping> toImport)
        {
            List<IntegrationEntityPropertyMappings> result = new List<IntegrationEntityPropertyMappings>();
            if (toImport == null)
            {
                return result;
            }
            foreach (IntegritiEntityPropertyMapping import in toImport)
            {
                result.Add(ConvertToIntegrationImportMapping(import));
            }
            return result;
        }
        /// <summary>
        /// Only TypeName and the mappings are copied, so ThirdPartyID on the result is left null
        /// after a round trip.
        /// </summary>
        private static IntegrationEntityPropertyMappings ConvertToIntegrationImportMapping(IntegritiPropertyMappingEntry import)
        {
            if (import == null)
            {
                return null;
            }
            IntegrationEntityPropertyMappings result = new IntegrationEntityPropertyMappings()
            {
                TypeName = import.TypeName,
                Mappings = new List<IntegrationColumnToValueMapping>()
            };

            foreach (IntegritiColumnValueMapping mapping in import.Mappings)
            {
                result.Mappings.Add(ConvertToIntegrationColumnValueMapping(mapping));
            }

            return result;
        }
        /// <summary>
        /// Mirrors ConvertToIntegritiColumnValueMapping: the values are copied, and the column
        /// mapping and nested entity mappings are converted recursively.
        /// </summary>
        private static IntegrationColumnToValueMapping ConvertToIntegrationColumnValueMapping(IntegritiColumnValueMapping mapping)
        {
            if (mapping == null)
            {
                return null;
            }
            IntegrationColumnToValueMapping result = new IntegrationColumnToValueMapping()
            {
                Values = mapping.Values.ToList(),
                ColumnMapping = ConvertToIntegrationColumnMapping(mapping.mapping),
                NestedMappings = ConvertToIntegrationImportMapping(mapping.NestedMappings),

            };

            return result;
        }
        /// <summary>
        /// Copies the same seven fields as ConvertToIntegritiColumnMapping in the other direction,
        /// so a column tree can be converted back and forth without losing those fields.
        /// </summary>
        private static IntegrationImportColumnMapping ConvertToIntegrationColumnMapping(ImportColumnMapping columnMapping)
        {
            if (columnMapping == null)
            {
                return null;
            }
            IntegrationImportColumnMapping result = new IntegrationImportColumnMapping()
            {
                ParentTypeName = columnMapping.ParentTypeName,
                PropertyTypeName = columnMapping.PropertyTypeName,
                PropertyName = columnMapping.PropertyName,
                ColumnName = columnMapping.ColumnName,
                Transformation = columnMapping.Transformation,
                NestedColumns = new List<IntegrationImportColumnMapping>(),
                KeyLookupSet = columnMapping.KeyLookupSet

            };
            foreach (ImportColumnMapping mapping in columnMapping.NestedColumns)
            {
                result.NestedColumns.Add(ConvertToIntegrationColumnMapping(mapping));
            }
            return result;
        }
    }

}
