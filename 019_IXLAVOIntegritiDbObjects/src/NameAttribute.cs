using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Display name of a programming property (EMSCTProgramming).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NameAttribute : Attribute
    {
        public NameAttribute(string name) { Name = name; }

        public string Name { get; }
    }
}
