/*
 * Contract for a plug-in that imports entities: it receives an IEntityImporter, runs test imports,
 * and supplies column names and default import settings.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public interface ICanImportEntities
    {
        void InitiatliseEntityImporter(IEntityImporter entityImporter);

        TestIntegrationImportResult PerformTestImport(TestIntegrationImportParams testParams);

        Dictionary<string, List<string>> RetrieveColumnNamesByType();

        List<IntegrationMappingImportSettings> GetDefaultImportSettings();
    }
}
