using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a programming property whose value is always stored (EMSCTProgramming).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NotNullAttribute : Attribute
    {
    }
}
