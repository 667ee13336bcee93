using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks an id property that refers to a record of the given type (EMSCTProgramming).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ActorForeignKeyAttribute : Attribute
    {
        public ActorForeignKeyAttribute(Type actorType) { ActorType = actorType; }

        public Type ActorType { get; }
    }
}
