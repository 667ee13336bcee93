using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a programming property whose changes are tracked (GsmCTProgramming).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ChangesAttribute : Attribute
    {
    }
}
