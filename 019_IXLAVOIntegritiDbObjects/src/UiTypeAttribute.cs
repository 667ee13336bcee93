using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Editor kind numbers of a programming property, e.g. UiType(8, 1) (EMSCTProgramming).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UiTypeAttribute : Attribute
    {
        public UiTypeAttribute(params int[] values) { Values = values; }

        public int[] Values { get; }
    }
}
