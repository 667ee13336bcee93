/*
 * Keeps an ordered, size-capped list of widget contexts and tracks one of them as the current
 * context. SetContext replaces a stored context that is equal to the new one, or appends the new
 * one and evicts the oldest when the cap would be exceeded. PartialUpdateContext replaces the
 * first stored context that matches a challenge response. Each change is reported through
 * ContextChanged. When nobody subscribes to that event, the cache sets CurrentContext to the
 * changed context itself, which in turn raises CurrentContextChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;

namespace App.Schematics
{
    public class WidgetContextCache : ContextCacheBase
    {
        /// <summary>
        /// Backing field for CurrentContext, assigned only through its setter so the change event
        /// stays in step.
        /// </summary>
        private WidgetContextBase m_currentContext;

        /// <summary>
        /// Kept oldest first, because SetContext evicts from the front.
        /// </summary>
        private List<WidgetContextBase> m_allContexts = new List<WidgetContextBase>();

        public Type ContextType { get; set; }

        public WidgetContextBase CurrentContext
        {
            get => m_currentContext;
            set
            {
                // Assigning the context that is already current raises no event.
                if (m_currentContext != value)
                {
                    m_currentContext = value;
                    RaiseCurrentContextChanged(m_currentContext);
                }
            }
        }

        public ReadOnlyCollection<WidgetContextBase> Contexts => m_allContexts.AsReadOnly();

        /// <summary>
        /// Subclasses may override this cap. With 100, adding a 101st distinct context first
        /// removes the oldest one.
        /// </summary>
        protected virtual int GetMaxContexts() => 100;

        public void PartialUpdateContext(ChallengeResponse response, WidgetContextBase updatedContext)
        {
            // Only the first match is replaced. With no match the cache is left unchanged and no
            // event fires.
            var indexOfContextToUpdate = m_allContexts
                .FindIndex(context => context.IsPartialMatch(response));
            if (indexOfContextToUpdate < 0)
            {
                return;
            }
            var previousContext = m_allContexts[indexOfContextToUpdate];

            // The incoming context takes state from the one it replaces, then takes its slot, so
            // its position in eviction order is kept.
            updatedContext.PartialUpdate(previousContext);

            m_allContexts[indexOfContextToUpdate] = updatedContext;

            var raiseToParent = RaiseContextChanged(new ContextChangeArgs(updatedContext, ContextChangeType.Updated));

            // False means there is no ContextChanged subscriber, so the cache selects the updated
            // context itself.
            if (!raiseToParent)
            {
                CurrentContext = updatedContext;
            }
        }

        public void SetContext(WidgetContextBase toAdd)
        {
            // Matching uses Equals, so an equal but separate instance takes the stored one's
            // place.
            var existIndex = m_allContexts.FindIndex(existing =>
                existing.Equals(toAdd));

            if (existIndex >= 0)
            {
                var previousContext = m_allContexts[existIndex];

                toAdd.UpdateFromContext(previousContext);

                m_allContexts[existIndex] = toAdd;

                var raiseToParent = RaiseContextChanged(new ContextChangeArgs(toAdd, ContextChangeType.Updated));

                if (!raiseToParent)
                {
                    CurrentContext = toAdd;
                }
            }
            else
            {
                // Example: with the default cap and 100 stored, 101 > 100, so the first entry is
                // removed and Removed is raised before Added.
                if (m_allContexts.Count + 1 > GetMaxContexts())
                {
                    var contextToRemove = m_allContexts.First();
                    m_allContexts.Remove(contextToRemove);
                    RaiseContextChanged(new ContextChangeArgs(contextToRemove, ContextChangeType.Removed));
                }

                m_allContexts.Add(toAdd);

                var fireToParent = RaiseContextChanged(new ContextChangeArgs(toAdd, ContextChangeType.Added));

                if (!fireToParent)
                {
                    CurrentContext = toAdd;
                }
            }
        }

        public void RemoveContext(WidgetContextBase toRemove)
        {
            // Contexts that are not stored are ignored and raise no event.
            if (m_allContexts.Contains(toRemove))
            {
                m_allContexts.Remove(toRemove);

                RaiseContextChanged(new ContextChangeArgs(toRemove, ContextChangeType.Removed));
            }
        }

        public event EventHandler<EventArgs<WidgetContextBase>> CurrentContextChanged;

        public event EventHandler<EventArgs<ContextChangeArgs>> ContextChanged;

        internal void RaiseCurrentContextChanged(WidgetContextBase context)
        {
            EventHandler<EventArgs<WidgetContextBase>> handler = this.CurrentContextChanged;
            if (handler != null)
                handler(this, new EventArgs<WidgetContextBase>(context));
        }

        internal bool RaiseContextChanged(ContextChangeArgs context)
        {
            EventHandler<EventArgs<ContextChangeArgs>> handler = this.ContextChanged;
            if (handler != null)
                handler(this, new EventArgs<ContextChangeArgs>(context));
            // Tells callers whether any handler received the event. PartialUpdateContext and
            // SetContext fall back to setting CurrentContext when it is false.
            return handler != null;
        }
    }
}
