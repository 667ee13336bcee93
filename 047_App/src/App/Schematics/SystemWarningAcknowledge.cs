using IXLAVO.Integriti.DbObjects;
using Singletons;

namespace App.Schematics
{
    /// <summary>
    /// The operator's acknowledge of an information warning (system-warning details panel).
    /// </summary>
    public static class SystemWarningAcknowledge
    {
        /// <summary>Clears the warning: it is deleted, so it leaves every warnings list.</summary>
        public static void OperatorAcknowledgeWarning(this DbObjectGetter dataServices, SystemWarning warning)
        {
            dataServices.DeleteObject(warning);
        }
    }
}
