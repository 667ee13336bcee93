using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a programming property that is saved with its record (EMSCTProgramming).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SavedAttribute : Attribute
    {
    }
}
