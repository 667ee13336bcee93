using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a property that is shown when the record is browsed (BmsCTProgramming).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class BrowserDisplayAttribute : Attribute
    {
    }
}
