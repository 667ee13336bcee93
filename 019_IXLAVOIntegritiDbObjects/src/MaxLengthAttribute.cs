using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Longest text a string property takes, e.g. MaxLength(150) (CustomItemChangedAlertSourceConfig).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MaxLengthAttribute : Attribute
    {
        public MaxLengthAttribute(int maxLength) { MaxLength = maxLength; }

        public int MaxLength { get; }
    }
}
