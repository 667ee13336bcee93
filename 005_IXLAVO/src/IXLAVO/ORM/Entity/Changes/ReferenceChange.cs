/*
 * Marks a reference to another entity by its type and identity; it always reports a change and
 * dispatches to the visitor's VisitReferenceChange.
 */
using System;
using App.Persistence;

namespace IXLAVO.ORM.Entity.Changes
{
    [Serializable]
    public class ReferenceChange : EntityChangeBase
    {
        /// <summary>
        /// Takes the type and identity from the tracked object itself.
        /// </summary>
        internal ReferenceChange(IChangeTrackable obj)
            : base(obj.GetType(), obj.GetIdentity())
        { }

        public ReferenceChange(Type entityType, object identity)
            : base(entityType, identity)
        {}

        public override bool HasChanges
        {
            get { return true; }
        }

        public override object Accept(IChangeTokenVisitor visitor)
        {
            return visitor.VisitReferenceChange(this);
        }
    }
}
