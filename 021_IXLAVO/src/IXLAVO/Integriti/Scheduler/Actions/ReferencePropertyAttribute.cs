using System;

namespace IXLAVO.Integriti.Scheduler.Actions
{
    /// <summary>
    /// The kinds of record an action property can hold the id of.
    /// </summary>
    public enum ReferenceType
    {
        CommunicationService
    }

    /// <summary>
    /// Marks an action property that holds the id of a record of the given kind.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReferencePropertyAttribute : Attribute
    {
        public ReferencePropertyAttribute(ReferenceType type)
        {
            Type = type;
        }

        public ReferenceType Type { get; }
    }
}
