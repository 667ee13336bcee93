/*
 * Remote import run: ImportData takes XML settings and byte data, possibly encrypted, reporting
 * through ImportProgress; GetImportSummary and Abort follow.
 */
using System;
using IXLAVO.RPC;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IDataImportContext : IRPCInterface
    {
        event EventHandler<ProgressEventArgs> ImportProgress;

        void ImportData(string importSettingsXML, byte[] importData, bool bEncrypted);
        ImportOperationSummary GetImportSummary();

        void Abort();
    }
}
