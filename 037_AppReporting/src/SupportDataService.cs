/*
 * Serves as a server-side utility service over RPC: it queues or runs scheduled work at once,
 * backs up the database, reports the caller's connection ID, detects database changes by row
 * version, resolves operator layout sets, searches the site tree for permitted sites, repairs
 * reader card formats and records review entries. The instance holds no state. Each method opens
 * its own database or operator session in a using block and disposes it before returning, and the
 * current operator comes from the shared OperatorContext2. The row-version getters feed the
 * matching HasChanges methods, which only compare a stored value with a fresh one. The Get and Fix
 * card-format methods share the same upward search of the site tree, so one reports the modules
 * the other would change.
 */
namespace App.Reporting
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.Integriti.DbObjects.Contexts;
    using IXLAVO.Util;
    using IXLAVO.RPC;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.ORM;
    using IXLAVO.RPC.Server;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Scheduler;
    using IXLAVO.Integriti.Scheduler.Actions;
    using IXLAVO.ORM.LinqProvider;

    public sealed partial class SupportDataService : IUtilityServices, IRPCInterface
    {
        #region Constructor/Destructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public SupportDataService()
        { }
            
        #endregion Constructor/Destructor

        #region IUtilityServices implementation

            #region Scheduler

        /// <summary>
        /// Runs a task by saving a new time trigger for it rather than executing it here; nothing
        /// runs inside this call.
        /// </summary>
        public void RunScheduledTaskNow(ScheduledTask task)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // The trigger time is set one day (24 hours) before the current UTC time, so it is
                // already in the past when saved.
                DateTimeOffset triggerTime = DateTimeOffset.UtcNow.Subtract(new TimeSpan(1, 0, 0, 0));
                ScheduledTimeTrigger now = new ScheduledTimeTrigger
                {
                    Task = task,
                    TriggerTime = triggerTime
                };
                // With no operator context, OperatorToRunAsId keeps its default. With a context
                // but no current operator, it is set to 0.
                if (OperatorContext2.OperatorContext != null)
                {
                    now.OperatorToRunAsId = OperatorContext2.OperatorContext.CurrentOperator?.ID ?? 0;
                }
                session.Save(now);
            }
        }

        /// <summary>
        /// The action arrives as a serialized string. If it fails to deserialize to a TaskAction,
        /// or no scheduler instance exists, the call does nothing and reports nothing.
        /// </summary>
        public void RunTaskActionNow(string taskAction, ContextBase context)
        {
            TaskAction action = SerializeHelper.DeserializeItem<TaskAction>(taskAction);
            if (Scheduling.SchedulerService.Instance != null && action != null)
            {
                // When an operator context exists, it replaces whatever OperatorToRunAs was in the
                // serialized action.
                if (OperatorContext2.OperatorContext != null)
                {
                    action.OperatorToRunAs = OperatorContext2.OperatorContext.CurrentOperator;
                }
                Scheduling.SchedulerService.Instance.SchedulerInstance.RunTaskActionNow(action, context);
            }
        }

            #endregion


            #region Database

        public string GetDefaultDBBackupDirectory()
        {
            return ServerApplication.Current.DbManager.DriverConfiguration.Helper.GetDefaultBackupDirectory();
        }

        /// <summary>
        /// The file name and media texts are passed through unchanged to the helper for the
        /// configured database driver.
        /// </summary>
        public void BackupDatabase(string fileName, string mediaName, string mediaDescription, string setDescription)
        {
            // use the helper since each database type may do it in a different way
            ServerApplication.Current.DbManager.DriverConfiguration.Helper.BackupDatabase(fileName, true, false, mediaName, mediaDescription, setDescription);
        }

            #endregion

            #region Session

        /// <summary>
        /// Get the client's connection ID from the current host session
        /// </summary>
        /// <returns></returns>
        public Guid GetClientConnectionId()
        {
            IHostSession current = IXLAVO.RPC.Util.GetCurrentHostSession();
            // Guid.Empty is returned in place of a connection ID when there is no current host
            // session.
            if (current == null)
            {
                return Guid.Empty;
            }
            return current.SessionID;
        }

            #endregion

            #region Rowver

        /// <summary>
        /// Takes the highest row version from the session's dialect without an entity-type filter.
        /// DatabaseHasChanges compares against this value.
        /// </summary>
        public long GetMaxRowVersion()
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                var service = Singletons.ProviderExtensions.ToDialect(session);
                return service.GetMaxRowVersion(session, "");
            }
        }

        /// <summary>
        /// Get is any rowvers have changed. Pass in a row version and if anything in the database has changes since this
        /// then this method will return true
        /// </summary>
        /// <param name="knownRowVersion"></param>
        /// <returns></returns>
        public bool DatabaseHasChanges(long knownRowVersion)
        {
            // Any difference counts as a change, including a current value lower than the known
            // one.
            return GetMaxRowVersion() != knownRowVersion;
        }

        public long GetEntityTypeMaxRowVersion(EntityType type)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // The filter uses the enum's integer value, so a type with value 5 gives
                // "$aspects/?$filter=$type|matchexact '5'".
                string str = $"$aspects/?$filter=$type|matchexact '{(int)type}'";
                var service = Singletons.ProviderExtensions.ToDialect(session);
                return service.GetMaxRowVersion(session, str);
            }
        }

        public bool DatabaseEntityTypeHasChanges(long knownRowVersion, EntityType type)
        {
            return GetEntityTypeMaxRowVersion(type) != knownRowVersion;
        }

        /// <summary>
        /// Takes the highest row version across several entity types by querying each type
        /// separately and keeping the largest.
        /// </summary>
        public long GetEntityTypeMaxRowVersion(List<EntityType> types)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // -1 is both the starting value and the result for an empty list. For types whose
                // maxima are 10 and 42, the loop returns 42.
                long maxObjectIndex = -1;

                // work out which object type has the highest int id
                foreach (EntityType type in types)
                {
                    string str = $"$aspects/?$filter=$type|matchexact '{(int)type}'";
                    var service = Singletons.ProviderExtensions.ToDialect(session);
                    long maxRowversion = service.GetMaxRowVersion(session, str);

                    if (maxRowversion > maxObjectIndex)
                    {
                        maxObjectIndex = maxRowversion;
                    }
                }
                return maxObjectIndex;
            }
        }

        public bool DatabaseEntityTypeHasChanges(long knownRowVersion, List<EntityType> types)
        {
            // With an empty list, the result is true unless knownRowVersion is -1. A change in a
            // type whose maximum stays below another type's maximum is not detected.
            return GetEntityTypeMaxRowVersion(types) != knownRowVersion;
        }

            #endregion

            #region Operators

        /// <summary>
        /// Returns -1 for a null operator, when LayoutGuard reports a bypass, or when any exception
        /// occurs. Otherwise it returns an editor layout set ID.
        /// </summary>
        public int GetLayoutSetForOperator(Operator op)
        {
            if (op == null || LayoutGuard.IsBypassed())
            {
                return -1;
            }
            try
            {
                using (ISession session = ServerApplication.Current.GetDatabaseSession())
                {
                    // The operator is reloaded by ID in this session, so its operator type and
                    // editor set are read from the database rather than from the passed object.
                    Operator @operator = session.GetObject<Operator>(op.ID);
                    int keywordId;
                    if (@operator.OperatorType != null && @operator.OperatorType.EditorSet != null)
                    {
                        keywordId = @operator.OperatorType.EditorSet.ID;
                    }
                    else
                    {
                        // With no editor set on the operator type, the first set marked IsDefault
                        // is used.
                        EditorLayoutSet editorLayoutSet = (from els in session.CreateLinqQuery<EditorLayoutSet>()
                                                          where els.IsDefault
                                                          select els).FirstOrDefault<EditorLayoutSet>();
                        if (editorLayoutSet != null)
                        {
                            keywordId = editorLayoutSet.ID;
                        }
                        else
                        {
                            // When no default set exists, one is created, marked default and
                            // saved, so later calls find it instead of creating another. Its site
                            // comes from the breadth-first view-permission search, which opens its
                            // own operator session.
                            EditorLayoutSet editorLayoutSet1 = new EditorLayoutSet
                            {
                                Name = ("Default Editor Layouts"),
                                IsDefault = true,
                                Site = GetHighestSiteWithViewPermissions(typeof(EditorLayoutSet), null)
                            };
                            editorLayoutSet = editorLayoutSet1;
                            session.Save(editorLayoutSet);
                            keywordId = editorLayoutSet.ID;
                        }
                    }
                    return keywordId;
                }
            }
            catch
            {
            }
            // Reached only when the try block threw, because every path inside it returns. The
            // empty catch turns any failure into -1.
            return -1;
        }

        #region Provisioning

        public SiteKeyword GetHighestSiteWithCreatePermissions(Type type, long startAtId, object proposedID)
        {
            using (ISession session = ServerApplication.Current.OpenOperatorSession())
            {
                // Needs a non-null OperatorContext, because its Permissions are read directly.
                return PermissionQuery.GetHighestSiteWithCreatePermissions(session, OperatorContext2.OperatorContext.Permissions, type, startAtId, proposedID);
            }
        }

        public SiteKeyword GetHighestSiteWithCreatePermissions(Type type, object proposedID)
        {
            return FindHighestSiteWithPermissions(type, proposedID, true, false);
        }

        public SiteKeyword GetHighestSiteWithViewPermissions(Type type, object proposedID)
        {
            return FindHighestSiteWithPermissions(type, proposedID, false, true);
        }

        /// <summary>
        /// Breadth-first search of the site tree starting at the site with ID 1. It returns the
        /// first site, in level order, that passes the requested check. If no site passes, it
        /// returns the starting site. With both flags false, the starting site passes at once.
        /// </summary>
        private SiteKeyword FindHighestSiteWithPermissions(Type type, object proposedID, bool checkCreate, bool checkView)
        {
            using (ISession session = ServerApplication.Current.OpenOperatorSession())
            {
                Queue<SiteKeyword> queue = new Queue<SiteKeyword>();
                SiteKeyword localRootSite = session.GetObject<SiteKeyword>(1);
                queue.Enqueue(localRootSite);
                while (queue.Any())
                {
                    SiteKeyword item = queue.Dequeue();
                    bool flag = true;
                    // The create check uses HasEntityPermission, and the view check uses
                    // HasEntityPermissionDeep. If both flags are set, only the create check is
                    // applied.
                    if (checkCreate && !OperatorContext2.OperatorContext.Permissions.HasEntityPermission(item.ID, type, proposedID))
                    {
                        flag = false;
                    }
                    else if (checkView && !OperatorContext2.OperatorContext.Permissions.HasEntityPermissionDeep(item.ID, type, proposedID))
                    {
                        flag = false;
                    }
                    if (flag)
                    {
                        return item;
                    }
                    // Children are queued after their parent, so every site on one level is tested
                    // before any deeper site. If the root fails, child A fails and child B passes,
                    // B is returned before any child of A is tested.
                    foreach (SiteKeyword children in item.Children.OfType<SiteKeyword>())
                    {
                        queue.Enqueue(children);
                    }
                }
                return localRootSite;
            }
        }

        /// <summary>
        /// makes sure that all readers on these modules are programmed with their associated card type.
        /// This is typically only required for pre 7.3.1 versions of integriti that
        /// did not do this and instead sent no format when programming readers.
        ///
        /// We search up the folder tree to find the first folder with a cardformat and use this to program all readers
        /// </summary>
        public void FixModulesWithIncorrectReaderProgramming(List<long> moduleIDs)
        {
            using (ISession session = ServerApplication.Current.OpenOperatorSession())
            {
                // All sites and site properties are loaded into dictionaries keyed by ID, so
                // walking up the tree needs no further queries. ToDictionary throws if an ID is
                // repeated.
                List<SiteKeyword> list = session.CreateQuery<SiteKeyword>().List();
                Dictionary<int, SiteKeyword> siteKeywords = list.ToDictionary((SiteKeyword x) => x.ID);
                Dictionary<int, SiteProperties> siteProperties =
                    session.CreateQuery<SiteProperties>().List()
                        .ToDictionary(x => x.ID);

                // Only the modules whose IDs are in moduleIDs are loaded.
                List<LANModuleBase> lanModules = session.CreateQuery<LANModuleBase>().Where(Filter.AnyOf("ID", moduleIDs)).List();

                // Grouping by site means the card format search runs once per site, not once per
                // module.
                foreach (IGrouping<int, LANModuleBase> grouping in lanModules.GroupBy(x => x.Site.ID))
                {
                    CardFormat cardFormat = null;

                    int? siteToCheck = grouping.Key;
                    // Walks upward until a card format is found or the top is reached. A site
                    // whose properties have a null CardFormat does not stop the walk. For example,
                    // a module at site 7 with no properties, whose parent 3 has format F, gets F.
                    while (cardFormat == null && siteToCheck != null)
                    {
                        // try to get the cardformat from this site's set of siteproperties
                        if (siteProperties.ContainsKey(siteToCheck.Value))
                        {
                            cardFormat = siteProperties[siteToCheck.Value].CardFormat;
                        }

                        //otherwise move up the tree
                        siteToCheck = (siteKeywords[siteToCheck.Value].Parent != null
                            ? (int?)siteKeywords[siteToCheck.Value].ParentId
                            : null);
                    }

                    // we found one all readers in this folder/this site will get that card format
                    if (cardFormat != null)
                    {
                        // Only modules that implement IDoorAccessModule are touched, and only
                        // readers with no card format are given one. Existing formats are left as
                        // they are.
                        foreach (var lanmodule in grouping.OfType<IDoorAccessModule>())
                        {
                            bool changes = false;
                            foreach (Reader reader in lanmodule.Readers.Where(x => x.CardFormat == null))
                            {
                                reader.CardFormat = cardFormat;
                                changes = true;
                            }
                            // A module is saved only when at least one of its readers was changed.
                            if (changes)
                            {
                                session.Save(lanmodule);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only counterpart of the repair method. It reports the door access modules, under
        /// the given site or any of its descendants, that have at least one reader with no card
        /// format, counting only sites where a card format can be inherited.
        /// </summary>
        public List<long> GetModulesWithIncorrectReaderProgramming(SiteKeyword site)
        {
            using (ISession session = ServerApplication.Current.OpenOperatorSession())
            {
                List<long> errorModules = new List<long>();

                List<SiteKeyword> list = session.CreateQuery<SiteKeyword>().List();
                Dictionary<int, SiteKeyword> siteKeywords = list.ToDictionary((SiteKeyword x) => x.ID);
                Dictionary<int, SiteProperties> siteProperties =
                    session.CreateQuery<SiteProperties>().List()
                        .ToDictionary(x => x.ID);

                // The given site is included along with all of its descendants, so modules sitting
                // directly on it are checked too.
                List<SiteKeyword> sites = new List<SiteKeyword>(){site};
                sites.AddRange(site.TraverseAllChildren().OfType<SiteKeyword>());

                List<LANModuleBase> lanModules = session.CreateQuery<LANModuleBase>().Where(Filter.AnyOf(nameof(LANModuleBase.Site), sites)).List();

                foreach (IGrouping<int, LANModuleBase> grouping in lanModules.GroupBy(x => x.Site.ID))
                {
                    CardFormat cardFormat = null;

                    int? siteToCheck = grouping.Key;
                    while (cardFormat == null && siteToCheck != null)
                    {
                        // try to get the cardformat from this site's set of siteproperties
                        if (siteProperties.ContainsKey(siteToCheck.Value))
                        {
                            cardFormat = siteProperties[siteToCheck.Value].CardFormat;
                        }

                        //otherwise move up the tree
                        siteToCheck = (siteKeywords[siteToCheck.Value].Parent != null
                            ? (int?)siteKeywords[siteToCheck.Value].ParentId
                            : null);
                    }

                    // we found one all readers in this folder/this site will get that card format
                    if (cardFormat != null)
                    {
                        foreach (var module in grouping.OfType<IDoorAccessModule>())
                        {
                            if (module.Readers.Find(x => x.CardFormat == null) != null)
                            {
                                // Every module in the grouping is a LANModuleBase, so the cast
                                // back from IDoorAccessModule to read the ID holds.
                                errorModules.Add(((LANModuleBase)module).ID);
                            }
                        }
                    }
                }
                return errorModules;
            }
        }
        #endregion
        #region Review
        public void SaveReview(Review reviewMessage)
        {
            // Review types with a numeric value below 1000 are rejected with a plain Exception
            // before anything is saved.
            if ((int)reviewMessage.Type < 1000)
            {
                throw new Exception("Types up to TypeEventGroup are reserved for review events");
            }
            // An Actor_ID of 0 is treated as unset. The server instance's actor is the default,
            // replaced by the current operator's actor when the operator context, operator and
            // actor are all present.
            if (reviewMessage.Actor_ID == 0)
            {
                Actor actor = ServerApplication.Current.DbManager.ServerInstance.Actor;
                if (OperatorContext2.OperatorContext != null && OperatorContext2.OperatorContext.CurrentOperator != null && OperatorContext2.OperatorContext.CurrentOperator.Actor != null)
                {
                    actor = OperatorContext2.OperatorContext.CurrentOperator.Actor;
                }
                reviewMessage.SetActor(actor);
            }
            // A review that already has an actor is passed on unchanged.
            ServerApplication.Current.DbManager.CurrentProvider.TrackReview(reviewMessage);
        }
        public void LogReview(string sMessage, ReviewBase.Transitions transition, ReviewBase.Levels level = ReviewBase.Levels.Information)
        {
            // Uses local time rather than UTC, and passes through SaveReview, so the type check
            // and actor defaulting apply here as well.
            Review review = new Review(DateTimeOffset.Now, null, transition, level, sMessage, null);
            SaveReview(review);
        }
        #endregion
        #endregion  
        #endregion
    }
}
