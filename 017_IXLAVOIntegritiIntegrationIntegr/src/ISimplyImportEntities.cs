/*
 * Lists importable column names grouped by type, and supplies default mapping settings for simple
 * entity imports.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public interface ISimplyImportEntities 
    {
        Dictionary<string, List<string>> RetrieveColumnNamesByType();
        List<IntegrationMappingImportSettings> GetDefaultImportSettings();
    }
}
