/*
 * Lets a caller add or update a system warning and clear a given warning.
 */
using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.SharedTypes
{
    public interface IWarningsSaver
    {
        void AddOrUpdateWarning(SystemWarning warning);
        void ClearWarnings(SystemWarning toClear);
    }
}
