/*
 * A scope that sets an entity tracker's IsLoading to true and saves the old value, which Dispose
 * puts back. Because each scope restores what it found, nested scopes unwind correctly. The
 * DBObject and IEntity constructors reduce to the tracker overload.
 */
using System;

namespace IXLAVO.ORM.Entity
{
    public class SetEntityLoading : IDisposable
    {
        public SetEntityLoading(DBObject dbObject)
            : this((App.Persistence.IEntity)dbObject)
        {
        }

        internal SetEntityLoading(App.Persistence.IEntity entity)
            : this(entity.GetChanges2())
        {
            
        }

        internal SetEntityLoading(App.Persistence.EntityTracker tracker)
        {
            _tracker = tracker;
            _wasLoading = _tracker.IsLoading;

            _tracker.IsLoading = true;
        }

        private App.Persistence.EntityTracker _tracker;
        private bool _wasLoading;

        public void Dispose()
        {
            _tracker.IsLoading = _wasLoading;
        }
    }
}
