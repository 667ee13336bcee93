/*
 * Wraps a navigation service for one client connection and limits what that connection sees to
 * what the current operator may access. The constructor subscribes to the wrapped service's two
 * change events. The handlers reload the operator's permissions from a fresh database session and
 * then re-raise the event to this wrapper's own subscribers, but only when it concerns this
 * operator. Hierarchy reads are filtered by the same permission check and returned as clones whose
 * parent is re-pointed to the nearest permitted group, while the other calls pass straight
 * through. Dispose removes the constructor's subscriptions, without which the wrapped service
 * keeps referencing and calling this wrapper.
 */
namespace App.Reporting
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Permissions;
    using IXLAVO.Integriti.SharedTypes;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.ORM;
    using IXLAVO.RPC;
    using IXLAVO.Util;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public sealed class NavigationServiceWrapper : INavigationServices, IRPCInterface, IRemoteDisposable, IDisposable
    {
        /// <summary>
        /// Read once when the wrapper is built, so every permission check and reload below uses the
        /// operator context that was current at construction.
        /// </summary>
        private OperatorContext2 operatorContext = OperatorContext2.OperatorContext;
        private INavigationServices navigationServices;
        /// <summary>Instantiate from the RPC server, passing in the service instace to wrap</summary>
        /// <param name="serverInterface">Common interface to wrap</param>
        public NavigationServiceWrapper(INavigationServices serverInterface)
        {
            this.navigationServices = serverInterface;
            // From here on the wrapped service holds delegates pointing at this instance, until
            // Dispose removes them.
            this.navigationServices.NavigationHierarchyChanged += new EventHandler<DataChangedEventArgs<NavigationGroup>>(this.OnNavigationHierarchyChanged);
            this.navigationServices.OperatorTypeChanged += new EventHandler<DataChangedEventArgs<OperatorType>>(this.OnOperatorTypeChanged);
        }

        private EventHandler<DataChangedEventArgs<NavigationGroup>> navigationHierarchyChanged;
        /// <inheritdoc/>
        public event EventHandler<DataChangedEventArgs<NavigationGroup>> NavigationHierarchyChanged
        {
            // Lock-free subscribe: it combines the new handler with a snapshot, and
            // CompareExchange publishes the result only if the field still equals that snapshot.
            // Otherwise it retries with the newer list, so concurrent subscriptions are never
            // lost.
            add
            {
                EventHandler<DataChangedEventArgs<NavigationGroup>> previous;
                EventHandler<DataChangedEventArgs<NavigationGroup>> current = this.navigationHierarchyChanged;
                do
                {
                    previous = current;
                    EventHandler<DataChangedEventArgs<NavigationGroup>> combined = (EventHandler<DataChangedEventArgs<NavigationGroup>>)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<DataChangedEventArgs<NavigationGroup>>>(ref this.navigationHierarchyChanged, (EventHandler<DataChangedEventArgs<NavigationGroup>>)combined, previous);
                } while ((object)current != (object)previous);
            }
            // Same retry loop using Delegate.Remove. Removing a handler that was never added
            // leaves the list as it was.
            remove
            {
                EventHandler<DataChangedEventArgs<NavigationGroup>> previous;
                EventHandler<DataChangedEventArgs<NavigationGroup>> current = this.navigationHierarchyChanged;
                do
                {
                    previous = current;
                    EventHandler<DataChangedEventArgs<NavigationGroup>> combined = (EventHandler<DataChangedEventArgs<NavigationGroup>>)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<DataChangedEventArgs<NavigationGroup>>>(ref this.navigationHierarchyChanged, (EventHandler<DataChangedEventArgs<NavigationGroup>>)combined, previous);
                } while ((object)current != (object)previous);
            }
        }

        private EventHandler<DataChangedEventArgs<OperatorType>> operatorTypeChanged;
        /// <inheritdoc/>
        public event EventHandler<DataChangedEventArgs<OperatorType>> OperatorTypeChanged
        {
            // Same compare-and-swap subscribe loop as the hierarchy event, applied to the operator
            // type event's own field.
            add
            {
                EventHandler<DataChangedEventArgs<OperatorType>> previous;
                EventHandler<DataChangedEventArgs<OperatorType>> current = this.operatorTypeChanged;
                do
                {
                    previous = current;
                    EventHandler<DataChangedEventArgs<OperatorType>> combined = (EventHandler<DataChangedEventArgs<OperatorType>>)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<DataChangedEventArgs<OperatorType>>>(ref this.operatorTypeChanged, (EventHandler<DataChangedEventArgs<OperatorType>>)combined, previous);
                } while ((object)current != (object)previous);
            }
            remove
            {
                EventHandler<DataChangedEventArgs<OperatorType>> previous;
                EventHandler<DataChangedEventArgs<OperatorType>> current = this.operatorTypeChanged;
                do
                {
                    previous = current;
                    EventHandler<DataChangedEventArgs<OperatorType>> combined = (EventHandler<DataChangedEventArgs<OperatorType>>)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler<DataChangedEventArgs<OperatorType>>>(ref this.operatorTypeChanged, (EventHandler<DataChangedEventArgs<OperatorType>>)combined, previous);
                } while ((object)current != (object)previous);
            }
        }

        private void OnOperatorTypeChanged(object sender, DataChangedEventArgs<OperatorType> e)
        {
            // Events that carry no item are dropped without reloading or forwarding.
            if (e.Item == null)
            {
                return;
            }
            // Only a change to the current operator's own type matters. If the operator has no
            // type, or has type ID 5 while the event is for ID 7, nothing is reloaded or
            // forwarded.
            if (this.operatorContext.CurrentOperator.OperatorType == null || e.Item.ID != this.operatorContext.CurrentOperator.OperatorType.ID)
            {
                return;
            }
            EventHandler<DataChangedEventArgs<OperatorType>> handler;
            using (IXLAVO.ORM.ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // The new type is stored first, so LoadForOperator is handed an operator that
                // already carries the changed type.
                this.operatorContext.CurrentOperator.OperatorType = e.Item;
                this.operatorContext.Permissions.LoadForOperator(session, this.operatorContext.CurrentOperator);
            }
            // Copied to a local so an unsubscribe on another thread between the null check and the
            // call cannot leave a null delegate to invoke.
            handler = this.operatorTypeChanged;
            if(handler!=null)
            {
                // Subscribers see this wrapper as the sender, with the original change type and
                // item.
                handler(this, new DataChangedEventArgs<OperatorType>(e.ChangeType, e.Item));
            }
        }

        private void OnNavigationHierarchyChanged(object sender, DataChangedEventArgs<NavigationGroup> e)
        {
            // Permissions are reloaded on every hierarchy change, before the access check below,
            // so that check runs against freshly loaded rights.
            using (IXLAVO.ORM.ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                this.operatorContext.Permissions.LoadForOperator(session, this.operatorContext.CurrentOperator);
            }
            EventHandler<DataChangedEventArgs<NavigationGroup>> handler = this.navigationHierarchyChanged;
            if (handler != null)//we now want to determine if this update should be passed on to the current client connection or not
            {
                bool result = false;
                // Add and Modify are forwarded only when the operator can access the group. Delete
                // is always forwarded without an access check. Any other change type leaves result
                // false, so it is not forwarded.
                switch (e.ChangeType)  //special lagic handling for changes
                {
                    case ChangeType.Add:
                    case ChangeType.Modify:
                        result = this.operatorContext.Permissions.HasAccessToGroup(e.Item);
                        break;
                    case ChangeType.Delete:
                        result = true;
                        break;
                }

                if (result)
                {
                    handler(this, new DataChangedEventArgs<NavigationGroup>(e.ChangeType, e.Item));
                }

            }
        }

        /// <inheritdoc/>
        public List<NavigationGroup> GetNavigationHierarchy(int partitionID)
        {
            List<NavigationGroup> groups = new List<NavigationGroup>();
            // Only groups passing IsVisible are kept, and each one is cloned, so callers never
            // receive the wrapped service's own objects.
            foreach (NavigationGroup group in navigationServices.GetNavigationHierarchy(partitionID).Where(new Func<NavigationGroup, bool>(this.IsVisible)))
            {
                NavigationGroup clone = this.CloneForClient(group);
                groups.Add(clone);
            }
            return groups;
        }

        private NavigationGroup CloneForClient(NavigationGroup source)
        {
            // ID is copied explicitly after Clone. Children is assigned the source's collection
            // reference, so clone and source share it.
            NavigationGroup clone = (NavigationGroup)source.Clone();
            clone.ID = source.ID;
            clone.Children = source.Children;        
            // The source's own parent is not used; the parent becomes whatever
            // GetNearestPermittedGroup returns for the source.
            clone.Parent = this.operatorContext.Permissions.GetNearestPermittedGroup(source);
            // Runs after every assignment above, so it covers all of them.
            clone.AcceptChanges();
            return clone;
        }

        /// <inheritdoc/>
        public void DeleteNavigationItem(int keywordId)
        {
            // This and the following members pass through to the wrapped service with no
            // permission filtering.
            this.navigationServices.DeleteNavigationItem(keywordId);
        }

        /// <inheritdoc/>
        public void AssociateToKeyword(int navItemID, Type type, IEnumerable ids)
        {
            this.navigationServices.AssociateToKeyword(navItemID, type, ids);
        }

        /// <inheritdoc/>
        public void DisassociateFromKeyword(int navItemID, Type type, IEnumerable ids)
        {
            this.navigationServices.DisassociateFromKeyword(navItemID, type, ids);
        }

        /// <inheritdoc/>
        public SiteKeyword RetrieveHighestVisibleSite()
        {
            // Returned as given by the wrapped service, with no IsVisible check or cloning.
            return this.navigationServices.RetrieveHighestVisibleSite();
        }



        /// <summary>Dispose shared object, object is cleaned up starting with the servercommon and working down, the risk is that
        /// a client could potentially call a method after the shared object has been disposed, but before the track event releases
        /// its reference.</summary>
        public void Dispose()
        {
            // Delegates for the same method and target compare equal, so these fresh instances
            // remove the ones added in the constructor. Only those subscriptions are affected;
            // this wrapper's own subscribers stay attached.
            this.navigationServices.NavigationHierarchyChanged -= new EventHandler<DataChangedEventArgs<NavigationGroup>>(this.OnNavigationHierarchyChanged);
            this.navigationServices.OperatorTypeChanged -= new EventHandler<DataChangedEventArgs<OperatorType>>(this.OnOperatorTypeChanged);
        }

        private bool IsVisible(NavigationGroup group)
        {
            // The same HasAccessToGroup test that filters forwarded Add and Modify events, so
            // reads and notifications follow one rule.
            return this.operatorContext.Permissions.HasAccessToGroup(group);
        }
    }
}
