using System;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using static IXLAVO.Util.Extensions;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public interface IEntityImporter
    {
        /// <summary>
        /// Triggers the import of any pending import data or any unresolved import data configured in the
        /// import mappings.
        /// </summary>
        Guid ImportEntities(IntegrationEntityImport entityImport);

        /// <summary>
        /// Closes the importer.  Any remaining unimported data is lost.
        /// </summary>
        void CloseImporter(DeviceInfo callingDevice);

        /// <summary>
        /// Raised when the importer completes processing.
        /// </summary>
        event EventHandler<ImportResult> ImportCompleted;
    }
}
