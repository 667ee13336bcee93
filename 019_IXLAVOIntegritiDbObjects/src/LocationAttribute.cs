using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a CardFormat property; nothing in the callers says more about its meaning.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LocationAttribute : Attribute
    {
    }
}
