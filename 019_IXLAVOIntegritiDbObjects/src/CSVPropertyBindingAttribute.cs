using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a property that belongs to the CSV IP settings of an alarm reporting comms task.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CSVPropertyBindingAttribute : Attribute
    {
    }
}
