using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a ControllerLicenseKeyData member that is read in when a licence key is imported.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ImportAttribute : Attribute
    {
    }
}
