/*
 * Base class that gives an entity change tracking through an EntitySnapshot it owns. AcceptChanges
 * makes the current state the baseline. It then passes that on to owned or new child entities,
 * whether they sit directly in tracked properties or inside lists and dictionaries. GetChanges
 * asks the snapshot for a change token against that baseline. The snapshot is not serialized, so
 * after deserialization a fresh one is made and the state is accepted again. Subclasses supply
 * GetIdentity and may override IsPropertyChangeTracked to leave properties out.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using App.Persistence;

namespace IXLAVO.ORM.Entity.Changes
{
    [Serializable]
    public abstract class ChangeTrackedObject : IChangeTrackable, IDeserializationCallback
    {
        /// <summary>
        /// Not serialized; OnDeserialization rebuilds it.
        /// </summary>
        [NonSerialized]
        private EntitySnapshot m_changeTracker;
        public abstract Object GetIdentity();
        protected ChangeTrackedObject()
        {
            m_changeTracker = new EntitySnapshot();
        }

        public ChangeToken GetChanges()
        {
            // Each call starts from a new SurrogateIdentityManager.
            return ((IChangeTrackable)this).GetChange(new SurrogateIdentityManager());
        }


        public virtual bool IsNew()
        {
            // True only while a snapshot exists and that snapshot reports no changes.
            return m_changeTracker != null && !m_changeTracker.HasChanges();
        }

        public virtual void AcceptChanges()
        {
            // The snapshot first creates and then updates its memento from this object, before any
            // child entities are processed.
            m_changeTracker.CreateMemento(this);
            m_changeTracker.UpdateMemento(this);
            var properties = IXLAVO.Util.ReflectionHelper.GetNonHiddenPropertyInfos(
                GetType(),
                BindingFlags.Instance | BindingFlags.Public );
            foreach (PropertyInfo p in properties)
            {
                if (((IChangeTrackable)this).IsPropertyChangeTracked(p))
                {
                    var pval = p.GetValue(this, null);
                    // Composition is checked without inherited attributes.
                    bool isComposition = IXLAVO.Util.AttributeHelper.HasCustomAttribute<CompositionAttribute>(p, false);
                    if (pval is IEntity)
                    {
                        // A child entity that is owned or new accepts its own changes. A
                        // referenced entity that is not new is left alone, so its pending changes
                        // remain.
                        if (isComposition || ((IEntity)pval).IsNew())
                        {
                            ((IEntity)pval).AcceptChanges();
                            continue;
                        }
                    }
                    // Collection items follow the same rule one by one; a dictionary's keys are
                    // never visited.
                    if (pval is System.Collections.IList)
                    {
                        System.Collections.IList list = (System.Collections.IList)pval;
                        foreach (var item in list)
                        {
                            if (item is IEntity)
                            {
                                if (isComposition || ((IEntity)item).IsNew())
                                {
                                    ((IEntity)item).AcceptChanges();
                                }
                            }
                        }
                    }
                    else if (pval is System.Collections.IDictionary)
                    {
                        System.Collections.IDictionary dict = (System.Collections.IDictionary)pval;
                        foreach (var item in dict.Values)
                        {
                            if (item is IEntity)
                            {
                                if (isComposition || ((IEntity)item).IsNew())
                                {
                                    ((IEntity)item).AcceptChanges();
                                }
                            }
                        }
                    }
                }
            }
        }

        void IChangeTrackable.ValidateBeforeSave() { }

        EntityChange IChangeTrackable.GetChange(SurrogateIdentityManager tracker)
        {
            return GetChange(tracker);
        }

        internal EntityChange GetChange(SurrogateIdentityManager tracker)
        {
            // The snapshot's token must be an EntityChange, or the cast throws
            // InvalidCastException.
            return (EntityChange)m_changeTracker.GetChangeToken(this, tracker);
        }

        public void OnDeserialization(Object sender)
        {
            m_changeTracker = new EntitySnapshot();
            // Takes the deserialized state as the new baseline.
            AcceptChanges();
        }

        bool IChangeTrackable.IsPropertyChangeTracked(PropertyInfo pi)
        {
            return IsPropertyChangeTracked(pi);
        }

        /// <summary>
        /// Every public instance property is tracked unless a subclass overrides this.
        /// </summary>
        protected virtual bool IsPropertyChangeTracked(PropertyInfo pi) { return true; }
    }


    /// <summary>
    /// Decorate a ChangeTracked property with this to denote composition.
    /// </summary>
    public class CompositionAttribute : Attribute
    { }
}
