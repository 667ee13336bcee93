using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Stored name of a programming property, e.g. Alias("TEST") (EMSCTProgramming).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AliasAttribute : Attribute
    {
        public AliasAttribute(string alias) { Alias = alias; }

        public string Alias { get; }
    }
}
