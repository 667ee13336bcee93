/*
 * Exposes the navigation hierarchy of NavigationGroup records, deletes groups recursively with
 * their object permissions, and links or unlinks entities and devices to keyword groups. Linking
 * either sets an object's Site or saves KeywordEntityReference and KeywordDeviceReference rows,
 * while unlinking deletes those rows. The constructor subscribes to the database messaging service
 * and Dispose unsubscribes. In between, DataChangedMessage notifications about NavigationGroup or
 * OperatorType are turned into this class's two events, with the changed object loaded from a
 * fresh session. Each public operation opens its own session and does not share one with the
 * others.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.Common;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.RPC;
using IXLAVO.Util;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

// ReSharper disable PossibleMultipleEnumeration

namespace App.Reporting
{
    using OperatorType = IXLAVO.Integriti.DbObjects.Permissions.OperatorType;
	public sealed class NavigationService : INavigationServices
    {
        /// <summary>
        /// The handler is attached to the shared messaging service, so this instance keeps
        /// receiving messages until Dispose detaches it.
        /// </summary>
        public NavigationService()
        {
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived += MessagingServices_MessageReceived;
        }

        public event EventHandler<DataChangedEventArgs<NavigationGroup>> NavigationHierarchyChanged;
        public event EventHandler<DataChangedEventArgs<OperatorType>> OperatorTypeChanged;


        /// <summary>
        /// The query applies no filter, so every NavigationGroup is returned; List materialises the
        /// results before the session is disposed.
        /// </summary>
        public List<NavigationGroup> GetNavigationHierarchy(int partitionId)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                return session.CreateQuery<NavigationGroup>().List();
            }
        }

        public void DeleteNavigationItem(int navGroupID)
        {
            // Ids of 1 and below are refused; id 1 is also the record RetrieveHighestVisibleSite
            // loads, so that top record cannot be removed here.
            if(navGroupID <= 1)
	            throw new InvalidOperationException(TS.Translate("Cannot delete this navigation item (id=1)"));
            
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var group = session.GetObject<NavigationGroup>(navGroupID);
	            // DeleteGroup returns without doing anything when group is null.
	            DeleteGroup(session, group);
            }
        }

        /// <summary>
        /// Deletes depth-first: all children go before their parent, and each group's object
        /// permissions are removed before the group itself.
        /// </summary>
        private void DeleteGroup(ISession session, NavigationGroup group)
        {
            if(group == null)
                return;

			// Example: group A with child B, which has child C, is removed in the order C, B, A.
			foreach(var child in group.Children)
				DeleteGroup(session, child);

	        OperatorContext2.OperatorContext.Permissions.DeleteObjectPermissions(session, group.GetType(), group.ID);
            session.Delete(group);
        }

        public void AssociateToKeyword(int keywordID, Type type, IEnumerable entityIDs)
        {
            // An empty sequence returns before any session or transaction is opened. entityIDs is
            // enumerated several times (here, in the query filters, in the loops and in the
            // catch), so it must be re-enumerable.
            if (!entityIDs.GetEnumerator().MoveNext())
                return;

            using (var session = ServerApplication.Current.OpenOperatorSession())
            using (var transaction = session.BeginTransaction())
            {
                try
                {
                    // The group's type picks the path: Keyword or System sets the objects' Site,
                    // and Folder adds reference rows for Entity or IntegratedDevice types. Any
                    // other combination saves nothing and simply commits.
                    var navigationGroup = session.GetObject<NavigationGroup>(keywordID);

                    if (navigationGroup.NavigationGroupType == NavigationGroup.Types.Keyword
                        || navigationGroup.NavigationGroupType == NavigationGroup.Types.System)
                    {
                        DoSiteKeywordAssociation(session, keywordID, type, entityIDs);
                    }
                    else if (navigationGroup.NavigationGroupType == NavigationGroup.Types.Folder
                             && typeof(Entity).IsAssignableFrom(type))
                    {
                        DoEntityKeywordAssociation(session, keywordID, entityIDs);
                    }
                    else if (navigationGroup.NavigationGroupType == NavigationGroup.Types.Folder
                        && typeof(IntegratedDevice).IsAssignableFrom(type))
                    {
                        DoDeviceKeywordAssociation(session, keywordID, entityIDs);
                    }

                    // Commit runs only if the chosen branch finished; any exception is logged,
                    // rolled back and rethrown to the caller.
                    transaction.Commit();
                }
                catch (Exception e)
                {
                    // Builds a space-separated list for the log, e.g. IDs 5 and 9 give " 5 9".
                    string entIds = "";
                    if(entityIDs != null)
                    {
                        foreach(var id in entityIDs)
                        {
                            entIds += " " + id.ToString();
                        }
                    }
                    Log.WriteException(LogLevel.Error, e, "Navigation_AssociateToKeyword failed keywordID={0}, IDs={1}", keywordID, entIds);
                    transaction.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Loads the objects of the given type whose ID is in entityIDs; the Cast throws if that
        /// type does not implement IPermissionableObject. The keyword is loaded as a SiteKeyword
        /// under the same id as the navigation group.
        /// </summary>
        private void DoSiteKeywordAssociation(ISession session, int keywordID, Type type, IEnumerable entityIDs)
        {
            var objects = session.CreateQuery(type)
                .Where(Filter.AnyOf("ID", entityIDs))
                .List()
                .Cast<IPermissionableObject>();
            var keyword = session.GetObject<SiteKeyword>(keywordID);

            foreach (var obj in objects)
            {
                // An object whose partition would change goes to PerformPartitionChange, which
                // always throws, so the caller rolls back every Site already assigned in this
                // call.
                if (obj.ChangesPartition(keyword))
                {
                    PerformPartitionChange(session, (GlobalEntity)obj, keyword);
                }
                else
                {
                    obj.Site = keyword;
                    session.Save(obj);
                }
            }
        }

        /// <summary>
        /// Always throws a translated ApplicationException naming the object and the keyword; it
        /// changes nothing.
        /// </summary>
        private void PerformPartitionChange(ISession session, GlobalEntity objectToChange, SiteKeyword keyword)
        {
            throw new ApplicationException(TS.TranslateFS("Cannot change partition for {YellowThing} to {OrangeThing}", objectToChange.Name, keyword.Name));
        }

        /// <summary>
        /// Loads the references already linking these IDs to the keyword, sorted ascending by
        /// EntityID so BinarySearch can find them. The foreach casts each element to long, so IDs
        /// of another type throw.
        /// </summary>
        private void DoEntityKeywordAssociation(ISession session, int keywordID, IEnumerable entityIDs)
        {
            var existingReferences = session.CreateQuery<KeywordEntityReference>()
                .Where(Filter.And(
                    Filter.Equal(nameof(KeywordEntityReference.NavigationGroupID), keywordID),
                    Filter.AnyOf(nameof(KeywordEntityReference.EntityID), entityIDs)))
                .OrderBy(nameof(KeywordEntityReference.EntityID), SortOrder.Ascending)
                .List();

            // Only IDs not found are saved. With existing references [3, 7] and IDs 3 and 5, only
            // 5 is saved. existingReferences is not updated in the loop, so an unlinked ID listed
            // twice is saved twice.
            foreach (long id in entityIDs)
            {
                var aRef = new KeywordEntityReference { NavigationGroupID = keywordID, EntityID = id };

                // The comparer looks only at EntityID, matching the sort key; NavigationGroupID is
                // already fixed by the query.
                if (existingReferences.BinarySearch(aRef, new ComparerDelegateAdapter<KeywordEntityReference>((a, b) =>
                    {
                        if (a.EntityID != b.EntityID)
                            return (a.EntityID > b.EntityID) ? 1 : -1;
                        return 0;
                    })) < 0)
                {
                    session.Save(aRef);
                }
            }
        }

        /// <summary>
        /// Same as the entity path, but each element is cast to Guid and matched on DeviceID.
        /// </summary>
        private void DoDeviceKeywordAssociation(ISession session, int keywordID, IEnumerable entityIDs)
        {
	        var existingReferences = session.CreateQuery<KeywordDeviceReference>()
		        .Where(Filter.And(Filter.Equal(nameof(KeywordDeviceReference.NavigationGroupID), keywordID),
			        Filter.AnyOf(nameof(KeywordDeviceReference.DeviceID), entityIDs)))
		        .OrderBy(nameof(KeywordDeviceReference.DeviceID), SortOrder.Ascending)
		        .List();

	        foreach (Guid id in entityIDs)
	        {
		        var aRef = new KeywordDeviceReference { NavigationGroupID = keywordID, DeviceID = id };

                if (existingReferences.BinarySearch(aRef, new ComparerDelegateAdapter<KeywordDeviceReference>((a, b) =>
                {
                    // BinarySearch relies on the database's ascending DeviceID order agreeing with
                    // Guid.CompareTo.
                    if (a.DeviceID != b.DeviceID)
                        return (a.DeviceID.CompareTo(b.DeviceID) > 0) ? 1 : -1;
                    return 0;
                })) < 0)
                {
                    session.Save(aRef);
                }
            }
        }

        /// <summary>
        /// Unlike AssociateToKeyword, the group's type is not checked. A type that is neither
        /// Entity nor IntegratedDevice removes nothing. The Remove methods open their own database
        /// sessions.
        /// </summary>
        public void DisassociateFromKeyword(int keywordID, Type type, IEnumerable ids)
        {
            if (!ids.GetEnumerator().MoveNext())
                return;

            using (var session = ServerApplication.Current.OpenOperatorSession())
            {
                if (typeof(Entity).IsAssignableFrom(type))
                {
                    RemoveKeywordEntityReferences(keywordID, ids);
                }
                else if (typeof(IntegratedDevice).IsAssignableFrom(type))
                {
                    RemoveKeywordDeviceReferences(keywordID, ids);
                }
            }
        }

        /// <summary>
        /// Deletes every reference between keywordID and any listed EntityID; IDs with no reference
        /// are ignored.
        /// </summary>
        public void RemoveKeywordEntityReferences(int keywordID, IEnumerable entityIDs)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
	            foreach (var existingRef in session.CreateQuery<KeywordEntityReference>()
		                         .Where(Filter.And(Filter.Equal(nameof(KeywordEntityReference.NavigationGroupID), keywordID),
			                         Filter.AnyOf(nameof(KeywordEntityReference.EntityID), entityIDs))).List())
		            session.Delete(existingRef);
            }
        }

        /// <summary>
        /// Deletes every reference between keywordID and any listed DeviceID; IDs with no reference
        /// are ignored.
        /// </summary>
        public void RemoveKeywordDeviceReferences(int keywordID, IEnumerable deviceIDs)
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
	            foreach (var existingRef in session.CreateQuery<KeywordDeviceReference>()
		                         .Where(Filter.And(Filter.Equal(nameof(KeywordDeviceReference.NavigationGroupID), keywordID),
			                         Filter.AnyOf(nameof(KeywordDeviceReference.DeviceID), deviceIDs))).List())
		            session.Delete(existingRef);
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Internal

        private void MessagingServices_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            // Messages other than DataChangedMessage are ignored.
            if (!(e.Message is DataChangedMessage message))
                return;

			// Both checks run independently, and each identity in the message raises its own
			// notification.
			if(typeof(NavigationGroup).IsAssignableFrom(message.EntityType))
				message.Identities.ForEach(id => NavigationHierarchyChanged_Notify(message.ChangeType, message.EntityType, id));

			if(typeof(OperatorType).IsAssignableFrom(message.EntityType))
				message.Identities.ForEach(id => OperatorTypeChanged_Notify(message.ChangeType, id));
        }

        private void OperatorTypeChanged_Notify(ChangeType changeType, object identity)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot cause a null invocation; with no subscribers the database lookup is skipped.
            var evt = OperatorTypeChanged;
            if (evt == null)
                return;

            // Handlers run inside the using block, so the loaded OperatorType's session is still
            // open while they execute.
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                var type = session.GetObject<OperatorType>(identity);
                evt(this, new DataChangedEventArgs<OperatorType>(changeType, type));
            }
        }

        private void NavigationHierarchyChanged_Notify(ChangeType changeType, Type entityType, object identity)
        {
            var evt = NavigationHierarchyChanged;
            if (evt == null)
                return;

            // Updated and Deleted load the group from the database, and Created builds an instance
            // instead. Any other change type raises nothing.
            switch (changeType)
            {
	            case ChangeType.Updated:
	            case ChangeType.Deleted:
	            {
		            using (var session = ServerApplication.Current.GetDatabaseSession())
		            {
			            var group = session.GetObject<NavigationGroup>(identity);
			            evt(this, new DataChangedEventArgs<NavigationGroup>(changeType, group));
			            break;
		            }
	            }
	            case ChangeType.Created:
	            {
		            // A new instance of the concrete entityType is built with its parameterless
		            // constructor and only ID set. The identity must be a boxed int or the cast
		            // throws.
		            var group = (NavigationGroup)Activator.CreateInstance(entityType);
                    group.ID = (int)identity;
                    evt(this, new DataChangedEventArgs<NavigationGroup>(changeType, group));
		            break;
	            }
            }
        }

        #endregion

        /// <summary>
        /// Loads the SiteKeyword with id 1, the same id DeleteNavigationItem refuses to delete.
        /// </summary>
        public SiteKeyword RetrieveHighestVisibleSite()
        {
            using (var session = ServerApplication.Current.GetDatabaseSession())
                return session.GetObject<SiteKeyword>(1);
        }


        /// <summary>
        /// Detaches the message handler; after this, neither event is raised by incoming messages.
        /// </summary>
        public void Dispose()
        {
	        ServerApplication.Current.DbManager.MessagingServices.MessageReceived -= MessagingServices_MessageReceived;
        }
    }
}
