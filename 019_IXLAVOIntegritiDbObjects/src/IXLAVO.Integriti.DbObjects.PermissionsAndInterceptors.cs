/*
 * Maps a per-user permission row and a virtual module entity, and rewrites queries on two computed
 * User columns for SQL Server and PostgreSQL. Every read or write of UserPermission.User or
 * ManagedByActiveDirectory builds PostSharp location arguments and passes them to an aspect held
 * in UserPermissionAspects. That aspect reaches the backing fields only through the nested binding
 * singletons, which call the private propertyValue_ accessors. The two interceptors take a filter
 * or sort on a User property and keep the part of its name before the first dot. They return a
 * replacement expression for CredentialDescription or PermissionsDescription, and null for any
 * other name.
 */
namespace IXLAVO.Integriti.DbObjects {
    using System;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;
    using global::Integriti.Aspects;
    using PostSharp.Aspects;
    using PostSharp.Aspects.Internals;
    using PostSharp.Reflection;
    
    
    [global::System.SerializableAttribute()]
    [global::IXLAVO.ORM.Mapping.IndexAttribute("IX_UserID", false, "User")]
    [global::IXLAVO.Util.Translation.EntityDisplayNameAttribute("User Permission", "User Permissions")]
    [global::IXLAVO.ORM.Mapping.TableAttribute()]
    [global::IXLAVO.Util.Translation.IRDescriptionAttribute("Additional optional permissions that can be assigned to the individual user.")]
    public partial class UserPermission : global::IXLAVO.Integriti.DbObjects.ExpiringPermissionQpair {
        
        /// <summary>
        /// Backing store for User. In the code shown, only propertyValue_User touches it, and only
        /// UserLocationBinding calls that accessor.
        /// </summary>
        private User _user;

        /// <summary>
        /// Backing store for ManagedByActiveDirectory, reached the same way through
        /// ManagedByActiveDirectoryLocationBinding; it starts as false.
        /// </summary>
        private bool _managedByActiveDirectory = default(bool);
        
        public UserPermission() {
        }
        
        /// <summary>
        /// Stores the two entities through the inherited What and When properties. No user is
        /// assigned here, so User keeps whatever value the field starts with until it is set.
        /// </summary>
        public UserPermission(global::IXLAVO.Integriti.DbObjects.Entity what, global::IXLAVO.Integriti.DbObjects.Entity when) {
            this.What = what;
            this.When = when;
        }
        
        [global::IXLAVO.ORM.Mapping.ManyToOneAttribute(ColumnName="TUser_ID", NotEnforced=true, CascadeDelete=global::IXLAVO.ORM.Mapping.CascadeType.None, CascadeUpdate=global::IXLAVO.ORM.Mapping.CascadeType.None)]
        public User User {
            // The result is whatever TypedValue holds after OnGetValue returns, not the field
            // itself. The binding placed in the args is what lets the aspect read _user.
            get {
                LocationInterceptionArgsImpl<User> args = new LocationInterceptionArgsImpl<User>(this, Arguments.Empty);
                args.Location = UserPermissionAspects.UserLocation;
                args.TypedBinding = UserLocationBinding.Instance;
                UserPermissionAspects.UserAspect.OnGetValue(args);
                return args.TypedValue;
            }
            // Unlike the getter, this also sets LocationName before the call. The new value
            // reaches _user only through the binding handed to OnSetValue, so assigning the field
            // directly would skip the aspect.
            set {
                LocationInterceptionArgsImpl<User> args = new LocationInterceptionArgsImpl<User>(this, Arguments.Empty);
                args.Location = UserPermissionAspects.UserLocation;
                args.TypedBinding = UserLocationBinding.Instance;
                args.LocationName = "User";
                args.TypedValue = value;
                UserPermissionAspects.UserAspect.OnSetValue(args);
            }
        }
        
        [global::IXLAVO.ORM.Mapping.ColumnAttribute()]
        public bool ManagedByActiveDirectory {
            // Reads follow the same path as User, with the aspect and binding for this column.
            get {
                LocationInterceptionArgsImpl<bool> args = new LocationInterceptionArgsImpl<bool>(this, Arguments.Empty);
                args.Location = UserPermissionAspects.ManagedByActiveDirectoryLocation;
                args.TypedBinding = ManagedByActiveDirectoryLocationBinding.Instance;
                UserPermissionAspects.ManagedByActiveDirectoryAspect.OnGetValue(args);
                return args.TypedValue;
            }
            // Writes follow the same path as the User setter; the value is stored only through
            // ManagedByActiveDirectoryLocationBinding.
            set {
                LocationInterceptionArgsImpl<bool> args = new LocationInterceptionArgsImpl<bool>(this, Arguments.Empty);
                args.Location = UserPermissionAspects.ManagedByActiveDirectoryLocation;
                args.TypedBinding = ManagedByActiveDirectoryLocationBinding.Instance;
                args.LocationName = "ManagedByActiveDirectory";
                args.TypedValue = value;
                UserPermissionAspects.ManagedByActiveDirectoryAspect.OnSetValue(args);
            }
        }
        
        /// <summary>
        /// This getter and setter pair is the only route the binding has to the private field.
        /// </summary>
        private global::IXLAVO.Integriti.DbObjects.User propertyValue_User() {
            return this._user;
        }
        
        private void propertyValue_User(global::IXLAVO.Integriti.DbObjects.User value) {
            this._user = value;
        }

        private bool propertyValue_ManagedByActiveDirectory() {
            return this._managedByActiveDirectory;
        }
        
        private void propertyValue_ManagedByActiveDirectory(bool value) {
            this._managedByActiveDirectory = value;
        }
        
        [DebuggerAspectGeneratedCodeAttribute()]
        private sealed class UserLocationBinding : LocationBinding<User> {
            
            public static UserLocationBinding Instance;
            
            private static LocationInfo locationInfo;
            
            private UserLocationBinding() {
            }
            
            /// <summary>
            /// Looks up the property's accessors by their get_User and set_User names. Renaming the
            /// property or changing its type makes GetMethod return null for that accessor.
            /// Instance is created only after locationInfo is ready.
            /// </summary>
            static UserLocationBinding() {
                locationInfo = ReflectionHelper.GetLocation(typeof(UserPermission), typeof(UserPermission).GetMethod("get_User", new Type[] { }), typeof(UserPermission).GetMethod("set_User", new Type[] { typeof(User) }));
                Instance = new UserLocationBinding();
            }
            
            public override DeclarationIdentifier DeclarationIdentifier {
                get {
                    // The constant differs by one from the value in the ManagedByActiveDirectory
                    // binding, so the two locations keep distinct identifiers.
                    return new DeclarationIdentifier(6772784124389359616L);
                }
            }
            
            public override LocationInfo LocationInfo {
                get {
                    return locationInfo;
                }
            }
            
            /// <summary>
            /// Casts the boxed instance to UserPermission, so any other object type throws
            /// InvalidCastException; index and aspectArgs are ignored.
            /// </summary>
            public override User GetValue(ref object instance, Arguments index, object aspectArgs) {
                return ((UserPermission)instance).propertyValue_User();
            }
            
            public override void SetValue(ref object instance, Arguments index, User value, object aspectArgs) {
                ((UserPermission)instance).propertyValue_User(value);
            }
        }
        
        [DebuggerAspectGeneratedCodeAttribute()]
        private sealed class ManagedByActiveDirectoryLocationBinding : LocationBinding<bool> {
            
            public static ManagedByActiveDirectoryLocationBinding Instance;
            
            private static LocationInfo locationInfo;
            
            private ManagedByActiveDirectoryLocationBinding() {
            }
            
            static ManagedByActiveDirectoryLocationBinding() {
                // Resolves the bool property's accessors by name, and creates the singleton after
                // locationInfo is set.
                locationInfo = ReflectionHelper.GetLocation(typeof(UserPermission), typeof(UserPermission).GetMethod("get_ManagedByActiveDirectory", new Type[] { }), typeof(UserPermission).GetMethod("set_ManagedByActiveDirectory", new Type[] { typeof(bool) }));
                Instance = new ManagedByActiveDirectoryLocationBinding();
            }
            
            public override DeclarationIdentifier DeclarationIdentifier {
                get {
                    return new DeclarationIdentifier(6772784124389359617L);
                }
            }
            
            public override LocationInfo LocationInfo {
                get {
                    return locationInfo;
                }
            }
            
            /// <summary>
            /// Casts the boxed instance back to UserPermission and reads the field through the
            /// private accessor.
            /// </summary>
            public override bool GetValue(ref object instance, Arguments index, object aspectArgs) {
                return ((UserPermission)instance).propertyValue_ManagedByActiveDirectory();
            }
            
            public override void SetValue(ref object instance, Arguments index, bool value, object aspectArgs) {
                ((UserPermission)instance).propertyValue_ManagedByActiveDirectory(value);
            }
        }
    }
}
namespace Integriti.Aspects {

    
    
    /// <summary>
    /// Base contract for User query rewriting; each subclass also implements an interface for one
    /// database engine. Both methods return null when they leave an expression unchanged.
    /// </summary>
    internal abstract class UserCriteriaInterceptor : global::IXLAVO.ORM.Criteria.ICriteriaInterceptor {
        
        public UserCriteriaInterceptor() {
        }
                
        public abstract global::IXLAVO.ORM.Criteria.FilterExpression TransformFilterExpression(global::IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, global::IXLAVO.ORM.Criteria.PropertyExpression propertyExpression);
        
        public abstract global::IXLAVO.ORM.Criteria.SortElement TransformSortExpression(global::IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, global::IXLAVO.ORM.Criteria.SortElement sortElement);
    }
    
    
    internal class MssqlUserCriteriaInterceptor : global::Integriti.Aspects.UserCriteriaInterceptor, global::IXLAVO.ORM.Criteria.IMssqlInterceptor {
                
        /// <summary>
        /// Runs one of three rewrites depending on the root property name. CredentialDescription
        /// drops out of the switch to the card logic below, PermissionsDescription is swapped for a
        /// SQL summary expression, and every other name yields null.
        /// </summary>
        public override global::IXLAVO.ORM.Criteria.FilterExpression TransformFilterExpression(global::IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, global::IXLAVO.ORM.Criteria.PropertyExpression propertyExpression) {
            // Keeps the text before the first dot, so "CredentialDescription.X" gives
            // "CredentialDescription". A name with no dot comes back whole.
            string root = propertyExpression.PropertyName.Split(new char[] {
                        '.'}) [0];
            switch (root) {
                case "CredentialDescription":
                    // Leaves the switch on purpose; only this case reaches the card filters after
                    // it.
                    break;
                case "PermissionsDescription":
                    // Replaces the property with the XML-built summary over UserPermission rows,
                    // where TUser_ID matches TUser.ID. The original operator and arguments are
                    // kept.
                    return new global::IXLAVO.ORM.Criteria.PropertyExpression(global::IXLAVO.Integriti.DbObjects.PermissionQPair.BuildXmlPermissionSummarySql("UserPermission", 
                            "TUser.ID", "TUser_ID"), propertyExpression.OperatorType, propertyExpression.Args);
                default:
                    return null;
            }
            // IsNull, and Equals with a first argument of "", both mean "no credential". Args must
            // be an ArrayList here, or the cast throws. Equals with no arguments falls through to
            // the card-number filter instead.
            if (((propertyExpression.OperatorType == global::IXLAVO.ORM.Criteria.OperatorType.IsNull)
                        || ((propertyExpression.OperatorType == global::IXLAVO.ORM.Criteria.OperatorType.Equals)
                        && ((System.Collections.ArrayList)(propertyExpression.Args)).Count > 0 && (string.Empty.Equals(((System.Collections.ArrayList)(propertyExpression.Args))[0]) == true)))) {
                // Keeps users whose ID is absent from the User column of every Card row with a
                // non-null User. For example, a user with no card matches, and a user with one
                // card does not.
                return IXLAVO.ORM.Filter.NoneOf("ID", IXLAVO.ORM.Filter.Subquery(typeof(IXLAVO.Integriti.DbObjects.Card), "User").Where(IXLAVO.ORM.Filter.IsNotNull("User")));
            }
            else {
                if (propertyExpression.OperatorType == global::IXLAVO.ORM.Criteria.OperatorType.IsNotNull) {
                    // The inverse case: a user matches when at least one Card row references them.
                    return IXLAVO.ORM.Filter.AnyOf("ID", IXLAVO.ORM.Filter.Subquery(typeof(IXLAVO.Integriti.DbObjects.Card), "User").Where(IXLAVO.ORM.Filter.IsNotNull("User")));
                }
                else {
                    // Any other operator is applied to CardNumber inside a Card subquery. A user
                    // matches when their Cards collection holds one of the IDs it returns; for
                    // example, Equals "1234" finds users holding card 1234.
                    return IXLAVO.ORM.Filter.CollectionContains("Cards", IXLAVO.ORM.Filter.Subquery(typeof(IXLAVO.Integriti.DbObjects.Card), "ID").Where(new global::IXLAVO.ORM.Criteria.PropertyExpression("CardNumber", propertyExpression.OperatorType, propertyExpression.Args)));
                }
            }
        }
        
        /// <summary>
        /// Turns sorts on the two computed columns into raw SQL sort expressions. Every other
        /// property, and every sort that is not a PropertySort, gives null.
        /// </summary>
        public override global::IXLAVO.ORM.Criteria.SortElement TransformSortExpression(global::IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, global::IXLAVO.ORM.Criteria.SortElement sortElement) {
            global::IXLAVO.ORM.Criteria.PropertySort propertySort = sortElement as global::IXLAVO.ORM.Criteria.PropertySort;
            if ((propertySort == null)) {
                return null;
            }
            string root = propertySort.PropertyName.Split(new char[] {
                        '.'}) [0];
            switch (root) {
                case "CredentialDescription":
                    // Sorts by the user's card numbers joined with ", ". FOR XML PATH builds ",
                    // 100, 200" for cards 100 and 200, and STUFF(…, 1, 2, '') removes the first
                    // two characters, leaving "100, 200".
                    return new global::IXLAVO.ORM.Criteria.PropertySort("^Stuff (( Select \', \' + c.CardNumber From Credential c Where TUser.id = c.TUser_ID For XML Path(\'\') " +
                            ",TYPE).value(\'(./text())[1]\',\'NVARCHAR(MAX)\' ), 1, 2, \'\')", propertySort.SortOrder);
                case "PermissionsDescription":
                    // Sorts by the same XML-built permission summary used for filtering.
                    return new global::IXLAVO.ORM.Criteria.PropertySort(global::IXLAVO.Integriti.DbObjects.PermissionQPair.BuildXmlPermissionSummarySql("UserPermission", 
                            "TUser.ID", "TUser_ID"), propertySort.SortOrder);
            }
            return null;
        }
    }
    
    
    internal class PostgresqlUserCriteriaInterceptor : global::Integriti.Aspects.UserCriteriaInterceptor, global::IXLAVO.ORM.Criteria.IPostgresqlInterceptor {
                
        /// <summary>
        /// Same rewrites as the SQL Server class, with the card logic inside its own case.
        /// PermissionsDescription uses the string_agg variant of the summary.
        /// </summary>
        public override global::IXLAVO.ORM.Criteria.FilterExpression TransformFilterExpression(global::IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, global::IXLAVO.ORM.Criteria.PropertyExpression propertyExpression) {
            string root = propertyExpression.PropertyName.Split(new char[] {
                        '.'}) [0];
            switch (root) {
                case "CredentialDescription":
                    // PostgreSQL filters credentials through the card collection. As in the SQL
                    // Server version, IsNull and EqualTo "" match users with no card, and
                    // IsNotNull matches users with at least one card.
                    if (((propertyExpression.OperatorType == global::IXLAVO.ORM.Criteria.OperatorType.IsNull)
                                || ((propertyExpression.OperatorType == global::IXLAVO.ORM.Criteria.OperatorType.Equals)
                                && ((System.Collections.ArrayList)(propertyExpression.Args)).Count > 0 && (string.Empty.Equals(((System.Collections.ArrayList)(propertyExpression.Args))[0]) == true)))) {
                        return IXLAVO.ORM.Filter.NoneOf("ID", IXLAVO.ORM.Filter.Subquery(typeof(IXLAVO.Integriti.DbObjects.Card), "User").Where(IXLAVO.ORM.Filter.IsNotNull("User")));
                    }
                    if (propertyExpression.OperatorType == global::IXLAVO.ORM.Criteria.OperatorType.IsNotNull) {
                        return IXLAVO.ORM.Filter.AnyOf("ID", IXLAVO.ORM.Filter.Subquery(typeof(IXLAVO.Integriti.DbObjects.Card), "User").Where(IXLAVO.ORM.Filter.IsNotNull("User")));
                    }
                    return IXLAVO.ORM.Filter.CollectionContains("Cards", IXLAVO.ORM.Filter.Subquery(typeof(IXLAVO.Integriti.DbObjects.Card), "ID").Where(new global::IXLAVO.ORM.Criteria.PropertyExpression("CardNumber", propertyExpression.OperatorType, propertyExpression.Args)));
                case "PermissionsDescription":
                    // Filters on the string_agg permission summary and keeps the caller's operator
                    // and arguments.
                    return new global::IXLAVO.ORM.Criteria.PropertyExpression(global::IXLAVO.Integriti.DbObjects.PermissionQPair.BuildStringAggPermissionSql("UserPermission", 
                            "TUser.ID", "TUser_ID"), propertyExpression.OperatorType, propertyExpression.Args);
                default:
                    // Returns null for every other root name.
                    return null;
            }
        }
        
        public override global::IXLAVO.ORM.Criteria.SortElement TransformSortExpression(global::IXLAVO.ORM.Engine.CriteriaTransformer.CriteriaTransformerContext context, global::IXLAVO.ORM.Criteria.SortElement sortElement) {
            global::IXLAVO.ORM.Criteria.PropertySort propertySort = sortElement as global::IXLAVO.ORM.Criteria.PropertySort;
            if ((propertySort == null)) {
                return null;
            }
            string root = propertySort.PropertyName.Split(new char[] {
                        '.'}) [0];
            switch (root) {
                case "CredentialDescription":
                    // string_agg puts ", " only between values, so cards 100 and 200 give "100,
                    // 200" without any trimming.
                    return new IXLAVO.ORM.Criteria.PropertySort("^(select string_agg (c.CardNumber, \', \') From dbo.Credential c Where TUser.id = c.TUser_ID)", 
                            propertySort.SortOrder);
                case "PermissionsDescription":
                    // Sorts by the same string_agg permission summary used in the filter.
                    return new IXLAVO.ORM.Criteria.PropertySort(IXLAVO.Integriti.DbObjects.PermissionQPair.BuildStringAggPermissionSql("UserPermission", "TUser.ID", 
                                "TUser_ID"), propertySort.SortOrder);
            }
            return null;
        }
    }
}
namespace IXLAVO.Integriti.DbObjects {
    using System;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;
    
    
    /// <summary>
    /// A LAN module entity whose only own behaviour is reporting fixed type values to the base
    /// class and the ORM type mapping.
    /// </summary>
    [global::System.SerializableAttribute()]
    [global::IXLAVO.ORM.Mapping.TableAttribute()]
    [global::IXLAVO.ORM.Mapping.TypeIdAttribute(global::IXLAVO.Integriti.DbObjects.EntityType.VirtualModule)]
    [global::IXLAVO.Util.Translation.EntityDisplayNameAttribute("Virtual Module", "Virtual Modules")]
    public class VirtualModule : global::IXLAVO.Integriti.DbObjects.LANModuleBase {
        /// <summary>
        /// Hands the controller and module number straight to LANModuleBase.
        /// </summary>
        public VirtualModule(Controller controller, int number) : 
                base(controller, number) {
                }
        
        public VirtualModule() {
        }
        
        /// <summary>
        /// Always reports ModuleType.VirtualModule, matching the EntityType below and the TypeId
        /// attribute.
        /// </summary>
        public override global::IXLAVO.Integriti.DbObjects.ModuleType ModuleType {
            get {
                return global::IXLAVO.Integriti.DbObjects.ModuleType.VirtualModule;
            }
        }
        
        protected override global::IXLAVO.Integriti.DbObjects.EntityType EntityType {
            get {
                return global::IXLAVO.Integriti.DbObjects.EntityType.VirtualModule;
            }
        }
    }
}
