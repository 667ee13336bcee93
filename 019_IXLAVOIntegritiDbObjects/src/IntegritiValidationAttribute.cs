using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks an entity class whose records are validated before they are saved (SiferReader).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class IntegritiValidationAttribute : Attribute
    {
    }
}
