using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks the SIFER reader serial number property (SiferReader, DiscoveredSiferReader).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SiferSerialAttribute : Attribute
    {
    }
}
