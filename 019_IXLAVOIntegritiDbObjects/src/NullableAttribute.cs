using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a programming reference that may be unset (EMSCTProgramming).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NullableAttribute : Attribute
    {
    }
}
