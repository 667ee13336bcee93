/*
 * Answers whether a data type may be used with a given access verb under a REST API category, and
 * lists the grants registered for a category. The grants live in lazily built static tables: one
 * dictionary per verb, mapping a type to its entry for each category, plus a map of extra property
 * names kept for some Post grants. EnsureInitialized fills these once under a lock, and every
 * public method calls it before reading. HasAccess sends each verb to its own check, and the Post
 * check also passes whenever a Get grant exists for the same type and category. GetMembers
 * flattens one verb's table and filters it by category, and GetPropertiesForCategory returns the
 * stored property names.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Qualifications;
using static IXLAVO.Util.Misc;
using IXLAVO.Util.Translation;
using System.Collections.Generic;
using System.Linq;

namespace App.Mqtt
{
    public static partial class PermissionRegistry
    {
        private static object syncRoot = new object();//Lock

        /// <summary>
        /// Shape shared by the four verb tables: the outer key is the data type, and the inner
        /// dictionary maps each category granted for that type to its entry. A type therefore holds
        /// at most one entry per category in each verb's table.
        /// </summary>
        private static System.Collections.Generic.Dictionary<System.Type,
            System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>> putEntries;
        private static System.Collections.Generic.Dictionary<System.Type,System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>> getEntries;
        private static System.Collections.Generic.Dictionary<System.Type,System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>> postEntries;
        private static System.Collections.Generic.Dictionary<System.Type,System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>> deleteEntries;
        /// <summary>
        /// Property names keyed by the pair (type, category). AddPermission fills this only for
        /// Post grants that pass at least one trailing name, so most pairs have no entry here.
        /// </summary>
        private static System.Collections.Generic.Dictionary<System.ValueTuple<System.Type,PermissionRegistry.ApiCategory>,System.Collections.Generic.List<System.String>> dependentProperties;

        /// <summary>
        /// Set to true only after every registration in EnsureInitialized has finished. Readers use
        /// it to skip the lock once the tables are complete.
        /// </summary>
        private static bool initialized;

        public static System.Collections.Generic.List<PermissionRegistry.PermissionEntry> GetMembers(PermissionRegistry.ApiCategory category, PermissionRegistry.AccessOperation permissionType)
        {                        
            // Builds the tables on the first call from any public method. Without it, the tables
            // below would still be null and the dictionary reads would throw.
            EnsureInitialized();

            System.Collections.Generic.Dictionary<System.Type,System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>> selected = null;
            // Picks one verb table. Delete, Put and Post have their own tables. Get and every
            // other AccessOperation member, such as Patch or Basic, fall through the default
            // branch to the Get table, so GetMembers never returns an empty result just because
            // the verb has no table. HasAccess does not do this and returns false for those
            // members.
            switch (permissionType)
            {
                case PermissionRegistry.AccessOperation.Delete:
                    selected = deleteEntries;
                    break;
                case PermissionRegistry.AccessOperation.Put:
                    selected = putEntries;
                    break;
                case PermissionRegistry.AccessOperation.Post:
                    selected = postEntries;
                    break;
                case PermissionRegistry.AccessOperation.Get:
                default:
                    selected = getEntries;
                    break;
            }

            System.Collections.Generic.Dictionary<System.Type,
                System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,
                PermissionRegistry.PermissionEntry>>
            source = selected;                     
            // Projection used to flatten the table. Each outer pair yields all entries in its
            // inner dictionary, giving every entry for this verb across all types and categories.
            System.Func<System.Collections.Generic.KeyValuePair<System.Type,
                System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory, PermissionRegistry.PermissionEntry>>,
                System.Collections.Generic.IEnumerable<PermissionRegistry.PermissionEntry>> selectValues = 
                (System.Func<System.Collections.Generic.KeyValuePair<System.Type,
                    System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory, PermissionRegistry.PermissionEntry>>,
                    System.Collections.Generic.IEnumerable<PermissionRegistry.PermissionEntry>>)
                    (pair => pair.Value.Values);

            // Lazy flattening of the selected table. A Dictionary always implements the enumerable
            // interface named in the cast, so the cast yields the table itself rather than null.
            System.Collections.Generic.IEnumerable<PermissionRegistry.PermissionEntry>
                entries = System.Linq.Enumerable.SelectMany<System.Collections.Generic.KeyValuePair<System.Type,System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory, PermissionRegistry.PermissionEntry>>,PermissionRegistry.PermissionEntry>
            (source as System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<System.Type,System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>>>, selectValues);

            // Keeps only entries whose stored category matches the request. Because each inner
            // dictionary is keyed by category, each type contributes at most one entry here. For
            // example, GetMembers(AlertManagement, Get) keeps the four entries for Alert,
            // AlertGroup, AlertDefinition and Operator.
            System.Collections.Generic.IEnumerable<PermissionRegistry.PermissionEntry>
                matches = 
                System.Linq.Enumerable.Where<PermissionRegistry.PermissionEntry>
                    (entries, new System.Func<PermissionRegistry.PermissionEntry,System.Boolean>(entry => entry.ApiCatagory == category));

            // Builds a new list on every call, in dictionary enumeration order. Entries of every
            // protocol version are included, since no filter reads ProtocolVersion.
            return System.Linq.Enumerable.ToList<PermissionRegistry.PermissionEntry>(matches);

        }

        /// <summary>
        /// Returns the extra property names stored with a Post grant for this type and category.
        /// For example, (CardTemplate, UserManagement) gives "CardType" and "CardLogicalType".
        /// </summary>
        public static System.Collections.Generic.List<System.String> GetPropertiesForCategory(System.Type type, PermissionRegistry.ApiCategory category)
        {
            PermissionRegistry.EnsureInitialized();

            System.Collections.Generic.List<System.String> properties;
            // A missing pair gives a new empty list, so callers never get null. When the pair is
            // found, the registry's own stored list is returned rather than a copy, so changes a
            // caller makes to it remain in the registry.
            if (!dependentProperties.TryGetValue(new System.ValueTuple<System.Type, PermissionRegistry.ApiCategory>(type, category), out properties))
                return new System.Collections.Generic.List<System.String>();
            return properties;
        }

        /// <summary>
        /// Checks whether the specified type included in the collection based on the Api catagory and Permission type
        /// </summary>
        /// <param name="type">The backing type to check for</param>
        /// <param name="category">The apiCatagory that is is checking</param>
        /// <param name="permissionType">The user permission type</param>
        public  static bool HasAccess(System.Type type, PermissionRegistry.ApiCategory category, PermissionRegistry.AccessOperation permissionType)
        {
            // Makes sure the tables exist before the private checks read them, because those
            // checks do not initialize anything themselves.
            EnsureInitialized();
            if (permissionType == PermissionRegistry.AccessOperation.Get)
                return HasGetPermission(type, category);
            if (permissionType == PermissionRegistry.AccessOperation.Post)
                return HasPostPermission(type, category);
            if (permissionType == PermissionRegistry.AccessOperation.Put)
                return HasPutPermission(type, category);
            if (permissionType == PermissionRegistry.AccessOperation.Delete)
                return HasDeletePermission(type, category);

            // Reached for every AccessOperation member other than the four verbs, such as Patch or
            // Full. These are never granted here.
            return false;


        }
        /// <summary>
        /// A Put check reads only the Put table and has no fallback. User in UserManagement passes
        /// because it is registered for Put. Door in UserManagement fails, because it is registered
        /// only for Get.
        /// </summary>
        private static bool HasPutPermission(System.Type type, PermissionRegistry.ApiCategory category)
        {
            System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory, 
                PermissionRegistry.PermissionEntry> byCategory;

            return
                putEntries.TryGetValue(type, out byCategory)
                && byCategory.ContainsKey(category);
        }

        /// <summary>
        /// Post is the only verb that accepts a weaker grant. A Get grant for the same type and
        /// category is enough, and only if that fails is the Post table consulted.
        /// </summary>
        private static bool HasPostPermission(System.Type type, PermissionRegistry.ApiCategory category)
        {
            // Goes back through HasAccess with Get, which calls EnsureInitialized again and
            // returns at once. For example, (Door, UserManagement, Post) is true from the Get
            // table alone. (User, ReviewIO, Post) fails the Get check, because User's Get
            // categories are UserManagement, BasicStatusAndControl and VirtualCardBadge, and then
            // passes through the Post table.
            if (HasAccess(type, category, PermissionRegistry.AccessOperation.Get))
                return true;
            System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,
                PermissionRegistry.PermissionEntry> byCategory;
            return
                postEntries.TryGetValue(type, out byCategory)
                && byCategory.ContainsKey(category);
        }
        /// <summary>
        /// True only when the type has a Get table entry and that entry includes this category. An
        /// unregistered type fails at TryGetValue without throwing.
        /// </summary>
        private static bool HasGetPermission(System.Type type, PermissionRegistry.ApiCategory category)
        {
            System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory, 
                PermissionRegistry.PermissionEntry> byCategory;

            return
                getEntries.TryGetValue(type, out byCategory)
                && byCategory.ContainsKey(category);
        }
        
        /// <summary>
        /// Delete has no fallback either. User in UserManagement is the only Delete grant
        /// registered below, so every other type fails this check.
        /// </summary>
        private static bool HasDeletePermission(System.Type type, PermissionRegistry.ApiCategory category)
        {
            System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,
                PermissionRegistry.PermissionEntry> byCategory;
            return
                deleteEntries.TryGetValue(type, out byCategory)
                && byCategory.ContainsKey(category);
        }
        
        /// <summary>
        /// Builds every table exactly once. The outer check avoids taking the lock after setup is
        /// done. The second check inside the lock stops a thread that waited on the lock from
        /// rebuilding tables another thread has just finished.
        /// </summary>
        private static void EnsureInitialized()
        {
            if (PermissionRegistry.initialized)
                return;
            lock (PermissionRegistry.syncRoot) //Lock
            {
                // Another thread may have completed initialization while this one waited for the
                // lock, so the flag is checked again before anything is replaced.
                if (PermissionRegistry.initialized)
                    return;
                //Create the dictionaries first, before populating them
                {
                    // These assignments replace any tables left by an earlier attempt that threw
                    // partway through, so each attempt starts from empty tables.
                    putEntries = new System.Collections.Generic.Dictionary<
                        System.Type,System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>>();
                    
                    getEntries = new System.Collections.Generic.Dictionary<
                        
                        System.Type,System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>>();
                    
                    postEntries = new System.Collections.Generic.Dictionary<
                        
                        System.Type,System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>>();
                    
                    deleteEntries = new System.Collections.Generic.Dictionary<
                        
                        System.Type,System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>>();
                    
                    dependentProperties = new System.Collections.Generic.Dictionary<
                        System.ValueTuple<System.Type,PermissionRegistry.ApiCategory>,System.Collections.Generic.List<System.String>>();
                    
                }
                //Add Types to each dictionary type for each protocol unique to that version of the protocol
                {
                    {
                        // UserManagement grants. The fourth argument is stored as the entry's
                        // ProtocolVersion and is returned by GetMembers, but no check here
                        // compares it. Each (type, category) pair may appear only once per verb,
                        // because AddEntry throws on a repeat.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(Controller), PermissionRegistry.AccessOperation.Post, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(User), PermissionRegistry.AccessOperation.Put, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(User), PermissionRegistry.AccessOperation.Get, 1);
                        // The only Delete grant in the registry. HasAccess with Delete is false
                        // for every other type and category.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(User), PermissionRegistry.AccessOperation.Delete, 4);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(UserPermission), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(PermissionGroup), PermissionRegistry.AccessOperation.Put, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(PermissionGroup), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(Card), PermissionRegistry.AccessOperation.Put, 1);

                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(Card), PermissionRegistry.AccessOperation.Get, 1);

                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(RfRemote), PermissionRegistry.AccessOperation.Put, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(RfRemote), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(DBObjectFilter), PermissionRegistry.AccessOperation.Get, 1);

                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(Door), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(DoorList), PermissionRegistry.AccessOperation.Get, 1);

                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(Area), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(AreaList), PermissionRegistry.AccessOperation.Get, 1);

                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(LiftCar), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(LiftCarList), PermissionRegistry.AccessOperation.Get, 1);

                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(LiftFloor), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(LiftFloorList), PermissionRegistry.AccessOperation.Get, 1);

                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(TimePeriod), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(CustomFieldDefinition), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(SiteKeyword), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(Partition), PermissionRegistry.AccessOperation.Get, 2);
                        // LabelKeyword is registered for Post in each of the four REST categories
                        // UserManagement, BasicStatusAndControl, ReviewIO and VirtualCardBadge,
                        // and has no Get entry anywhere. A Post check reaches the Post table, and
                        // a Get check for it is always false.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(LabelKeyword), PermissionRegistry.AccessOperation.Post, 2);
                        // The trailing string is stored under (UserQualification, UserManagement)
                        // and is what GetPropertiesForCategory later returns for that pair.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(UserQualification), PermissionRegistry.AccessOperation.Post, 3, "LabelKeyword");
                        // Two trailing names are stored, in this order, as the property list for
                        // (CardTemplate, UserManagement).
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(CardTemplate), PermissionRegistry.AccessOperation.Post, 3, "CardType", "CardLogicalType");
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.UserManagement, typeof(Location), PermissionRegistry.AccessOperation.Get, 5);
                        
                    }

                    {
                        // BasicStatusAndControl grants. All of them are Get except LabelKeyword,
                        // so the only Post access in this category for other types comes from the
                        // Get fallback.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(User), PermissionRegistry.AccessOperation.Get, 1);

                        // The state types registered below appear only in this category, so every
                        // other category gives false for them.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(IXLAVO.Integriti.DbObjects.Auxiliary), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(IXLAVO.Integriti.DbObjects.Input), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(IXLAVO.Integriti.DbObjects.Door), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(DoorList), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(Area), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(AreaList), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(LiftCar), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(LiftCarList), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(LiftFloor), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(LiftFloorList), PermissionRegistry.AccessOperation.Get, 1);

                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(UserState), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(DoorState), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(AreaState), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(LockerState), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(ModuleState), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(InputState), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(FloorState), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(AuxState), PermissionRegistry.AccessOperation.Get, 1);

                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(DBObjectFilter), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(CustomFieldDefinition), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(SiteKeyword), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(Partition), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.BasicStatusAndControl, typeof(LabelKeyword), PermissionRegistry.AccessOperation.Post, 2);

                    }


                    {
                        // AlertManagement has only these four Get grants. A Post check for these
                        // types in this category passes through the Get fallback, and Put and
                        // Delete checks are false.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.AlertManagement, typeof(Alert), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.AlertManagement, typeof(AlertGroup), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.AlertManagement, typeof(AlertDefinition), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.AlertManagement, typeof(Operator), PermissionRegistry.AccessOperation.Get, 1);
                        
                    }


                    {
                        // ReviewIO grants. User is granted Post here but not Get, so a Get check
                        // for User in ReviewIO is false while a Post check is true.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(User), PermissionRegistry.AccessOperation.Post, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(IXLAVO.Integriti.DbObjects.Door), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(IXLAVO.Integriti.DbObjects.DoorList), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(IXLAVO.Integriti.DbObjects.Area), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(IXLAVO.Integriti.DbObjects.AreaList), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(IXLAVO.Integriti.DbObjects.LiftCar), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(IXLAVO.Integriti.DbObjects.LiftCarList), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(IXLAVO.Integriti.DbObjects.LiftFloor), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(IXLAVO.Integriti.DbObjects.LiftFloorList), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(IXLAVO.Integriti.DbObjects.Review), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(IXLAVO.Integriti.DbObjects.DBObjectFilter), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(CustomFieldDefinition), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(SiteKeyword), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(Partition), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(LabelKeyword), PermissionRegistry.AccessOperation.Post, 2);
                        // Location is also registered under UserManagement with the same version.
                        // Each category has its own key in Location's inner Get dictionary, so the
                        // two registrations do not collide.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.ReviewIO, typeof(Location), PermissionRegistry.AccessOperation.Get, 5);
                        
                    }


                    {
                        // VirtualCardBadge grants. Door, LiftCar and LiftFloor are registered here
                        // without their list types, so a check for DoorList, LiftCarList or
                        // LiftFloorList in this category is false.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(Door), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(LiftCar), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(LiftFloor), PermissionRegistry.AccessOperation.Get, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(ReaderModule), PermissionRegistry.AccessOperation.Get, 1);

                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(IntelligentReaderModule), PermissionRegistry.AccessOperation.Get, 2);


                        // Controller is registered for Post only in this category. Post checks
                        // also pass on a Get grant, so a Get entry would have the same effect for
                        // HasAccess.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(Controller), PermissionRegistry.AccessOperation.Post, 1);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(DBObjectFilter), PermissionRegistry.AccessOperation.Get, 1);

                        // User is registered here for Get only. Put and Delete checks for User in
                        // this category are false.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(User), PermissionRegistry.AccessOperation.Get, 2);

                        // Card is the only VirtualCardBadge grant that stores a property list
                        // besides CardTemplate. GetPropertiesForCategory(typeof(Card),
                        // VirtualCardBadge) returns a one-item list.
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(Card), PermissionRegistry.AccessOperation.Post, 3, "LabelKeyword");
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(CardTemplate), PermissionRegistry.AccessOperation.Post, 3, "CardType", "CardLogicalType");
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(SiteKeyword), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(Partition), PermissionRegistry.AccessOperation.Get, 2);
                        PermissionRegistry.AddPermission(PermissionRegistry.ApiCategory.VirtualCardBadge, typeof(LabelKeyword), PermissionRegistry.AccessOperation.Post, 2);

                    }

                }
                // Set only after every AddPermission call has returned. If one throws, for example
                // on a duplicate registration, the flag stays false and the next public call
                // rebuilds all tables from scratch.
                initialized = true;
            }
        }


        /// <summary>
        /// Creates one entry and files it in the table for its verb. Trailing property names matter
        /// only for Post.
        /// </summary>
        private static void AddPermission(PermissionRegistry.ApiCategory category, System.Type type, PermissionRegistry.AccessOperation permissionType, System.Int32 protocolVersion, params System.String[] properties)
        {
            // The entry keeps its own category and verb. GetMembers filters on that stored
            // category, not on the inner dictionary key, so the two must agree. Passing the same
            // category to both the entry and AddEntry keeps them equal.
            var entry = new PermissionRegistry.PermissionEntry(type, category, permissionType, protocolVersion);

                // Only the four verbs have cases. For any other AccessOperation the entry is
                // created but stored nowhere, so that grant is never visible.
                switch (permissionType)
            {
                case PermissionRegistry.AccessOperation.Post:
                    AddEntry(category, type, postEntries, entry);
                    // Any on the params array is false for no trailing arguments, so plain Post
                    // grants store nothing and GetPropertiesForCategory returns an empty list for them.
                    if (System.Linq.Enumerable.Any(properties))
                        AddDependentProperties(category, type, properties);
                    break;

                // Get grants never carry property names. Any trailing strings passed with Get are
                // not stored.
                case PermissionRegistry.AccessOperation.Get:
                    AddEntry(category, type, getEntries, entry);
                    break;

                case PermissionRegistry.AccessOperation.Put:
                    AddEntry(category, type, putEntries, entry);
                    break;

                case PermissionRegistry.AccessOperation.Delete:
                    AddEntry(category, type, deleteEntries, entry);
                    break;
            }
        }


        /// <summary>
        /// Adds the entry under type, then category. On a type's first grant it creates the inner
        /// dictionary holding this one entry and returns.
        /// </summary>
        private static void AddEntry(PermissionRegistry.ApiCategory category, System.Type type, 
            System.Collections.Generic.Dictionary<System.Type,
            System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory,PermissionRegistry.PermissionEntry>> target,
            PermissionRegistry.PermissionEntry entry)
        {
            // ContainsKey followed by the indexer reads the outer dictionary twice. This is only
            // done while the lock in EnsureInitialized is held.
            if (!target.ContainsKey(type))
            {
                target.Add(type, new System.Collections.Generic.Dictionary<PermissionRegistry.ApiCategory, PermissionRegistry.PermissionEntry>()
                {
                    {
                        category,entry
                    }
                });

                return;
            }
            // Dictionary.Add throws ArgumentException if this type already has an entry for this
            // category in the same verb table. A repeated registration therefore aborts
            // initialization instead of replacing the earlier entry.
            target[type].Add(category,entry);
        }
        
        /// <summary>
        /// Stores a new list built from the array, keyed by (type, category). The indexer
        /// assignment replaces any earlier list for the same pair rather than throwing. For Post,
        /// AddEntry runs first and would already have thrown on a repeated pair.
        /// </summary>
        private static void AddDependentProperties(PermissionRegistry.ApiCategory category, System.Type type, params System.String[] properties)
        {                                                     
           dependentProperties[new System.ValueTuple<System.Type, PermissionRegistry.ApiCategory>(type, category)] = 
                properties.ToList();
        }
    }
}
