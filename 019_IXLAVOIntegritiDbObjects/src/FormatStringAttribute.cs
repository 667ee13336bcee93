using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// A string property holding a format string; FormatType is the context type whose properties it may name.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class FormatStringAttribute : Attribute
    {
        public Type FormatType { get; set; }
    }
}
