/*
 * ObservableCollection whose collection-changed events can be held back between BeginUpdate and
 * EndUpdate and then raised as one. Calls nest through a counter. While the counter is above zero,
 * the items of each change are gathered under a single action. The final EndUpdate raises one Add
 * or Remove event carrying all those items, or a Reset for any other action. Property-change
 * events are not held back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;

namespace DesignTools
{
    public class SuspendableCollection<T>
        : ObservableCollection<T>
    {
        private int updateCount;
        private NotifyCollectionChangedAction? pendingAction;
        private List<T> pendingItems = new List<T>();

        public SuspendableCollection()
        {
        }

        public SuspendableCollection(List<T> list) : base(list)
        {
        }

        public SuspendableCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Only the outermost call clears the gathered items, so nested calls add to the same
        /// batch.
        /// </summary>
        public void BeginUpdate()
        {
            if (this.updateCount == 0)
            {
                this.pendingAction = null;
                this.pendingItems.Clear();
            }
            this.updateCount++;
        }

        /// <summary>
        /// Nothing is raised if no change happened during the update.
        /// </summary>
        public void EndUpdate()
        {
            this.updateCount--;
            if (this.updateCount <= 0 && this.pendingAction.HasValue)
            {
                NotifyCollectionChangedAction action = this.pendingAction.Value;
                this.OnCollectionChanged(
                    action == NotifyCollectionChangedAction.Add || action == NotifyCollectionChangedAction.Remove
                        ? new NotifyCollectionChangedEventArgs(action, this.pendingItems)
                        : new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.updateCount <= 0)
            {
                base.OnCollectionChanged(e);
                return;
            }
            // A different kind of change while suspended throws. The collection has already been
            // modified at this point; only the event is refused.
            if (this.pendingAction.HasValue && this.pendingAction != e.Action)
            {
                throw new InvalidOperationException(
                    string.Format(
                        "Attempting to perform {0} during {1}. Mixed actions during suspended updates are not allowed.",
                        e.Action,
                        this.pendingAction));
            }
            this.pendingAction = e.Action;
            // ReSharper disable once PossibleNullReferenceException
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                this.pendingItems.AddRange(e.NewItems.OfType<T>());
                return;
            }
            // ReSharper disable once PossibleNullReferenceException
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                this.pendingItems.AddRange(e.OldItems.OfType<T>());
            }
        }
    }
}
