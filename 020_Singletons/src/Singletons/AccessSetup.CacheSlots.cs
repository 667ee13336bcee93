/*
 * Builds and saves controller-bound entities, fills user records with default role names and group
 * memberships, and applies default field values to card formats and menu groups. CreateEntity
 * gives an entity its controller, id and name, lets a caller's callback change it, and only then
 * saves it through the session. CacheSlots keeps one shared instance whose methods act as
 * reflection filters; they are stored in static delegate fields the first time they are used and
 * reused after that. Its two menu-group methods first set bool properties to true, then apply
 * specific values through helper calls, and finally set the bool properties of a second object
 * reached from the menu group.
 */
using System;
using System.Linq;
using System.Data;
using System.Reflection;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Attributes;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Enums;
using IXLAVO.Integriti.DbObjects.Enums.Extensions;
using IXLAVO.Integriti.DbObjects.Interfaces;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.DbObjects.Prerequisites;
using IXLAVO.Integriti.DbObjects.Prerequisites.Conditions;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using System.ComponentModel;
using IXLAVO.Util;

namespace Singletons
{
    public partial class AccessSetup
    {
        /// <summary>
        /// Creates, initializes and saves one entity. The caller's callback runs after the defaults
        /// are set, so it can replace the controller, id or name. Save runs after the callback, so
        /// the saved state includes any changes the callback makes. If init is null, the entity is
        /// saved with only the three defaults.
        /// </summary>
        private static T CreateEntity<T>(
            IXLAVO.ORM.ISession session,
            Controller controller,
            string name,
            int id,
            DbObjectAction<T> init)
            where T : ControllerEntity, new()
        {
            var item = new T();
            item.Controller = controller;
            item.Id = id;
            item.Name = name;

            //Allow user to override defaults
            if (init != null)
                init(item);

            // Save the item to the database
            session.Save(item);
            return item;
        }

        /// <summary>
        /// Gives the user record the resource-defined role name and adds the group returned by
        /// fullAccessGroup to its Users collection. Each call adds that group again, so the caller
        /// must run it only once for each user record.
        /// </summary>
        private void GrantGroupAccess(User item)
        {
            item.Name = Resources.Roles.Default_ImperativeControllerRole;
            item.Users.Add(fullAccessGroup.GetGroupForEvaluation(null));
            item.IsSystemEntity = true;
        }

        /// <summary>
        /// Same steps as GrantGroupAccess, but uses a different role name and takes the group from
        /// readOnlyGroup.
        /// </summary>
        private void DenyGroupAccess(User item)
        {
            item.Name = Resources.Roles.Default_CloudConfigurationControllerRole;
            item.Users.Add(readOnlyGroup.GetGroupForEvaluation(null));
            item.IsSystemEntity = true;
        }

        [Serializable]
        private sealed partial class CacheSlots
        {
            /// <summary>
            /// Created once in the static constructor. The lazily cached delegates bind to this
            /// instance's methods.
            /// </summary>
            public static readonly CacheSlots Instance;
            public static Func<Type, bool> TypeFilter;
            public static Func<PropertyInfo, bool> DisplayNameFilter;
            public static Func<PropertyInfo, string> PropertyNameSelector;
            public static Predicate<PropertyInfo> PropertyPredicate;
            public static Func<Type, bool> PermissionableTypeFilter;
            public static Predicate<PropertyInfo> BoolPropertyPredicate;
            public static Predicate<PropertyInfo> ReadOnlyPropertyPredicate;
            /// <summary>
            /// Empty until ApplyMenuGroupBoolDefaults first runs, which fills it through `??` so
            /// the same delegate is used on later calls. PermissionBoolFilter, CategoryBoolFilter
            /// and ModifiableBoolFilter are filled the same way.
            /// </summary>
            public static Func<PropertyInfo, bool> BoolPropertyFilter;
            public static Func<PropertyInfo, bool> PermissionBoolFilter;
            public static DbObjectAction<MenuGroup> MenuGroupInitializer;
            public static Func<PropertyInfo, bool> CategoryBoolFilter;
            public static Func<PropertyInfo, bool> ModifiableBoolFilter;
            public static DbObjectAction<MenuGroup> MenuGroupSetter;
            public static Func<PropertyInfo, bool> BooleanPropertyFilter;
            public static DbObjectAction<MenuGroup> MenuGroupApplier;
            public static Func<PropertyInfo, bool> BooleanPropertyFilterAlt;
            public static DbObjectAction<MenuGroup> MenuGroupWriter;
            public static DbObjectAction<LiftType> LiftTypeInitializer;

            static CacheSlots()
            {
                Instance = new CacheSlots();
            }

            /// <summary>
            /// Passes the card format to seven setter helpers in a fixed order, with the Wiegand
            /// card type, the standard Wiegand variant and the integer values 48, 2, 22, 24 and 23.
            /// </summary>
            internal void ApplyCardFormatDefaults(CardFormat format)
            {
                CardTypeProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, CardTypes.Wiegand);
                MarkerCx.cb0e0a2ef5edde80d05008e5d2bce0aad(format, WiegandType.Standard);
                CardBitCountProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 48);
                CardIssueLevelProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 2);
                CardSiteProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 22);
                CardOptionProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 24);
                CardFieldProperty.cb0e0a2ef5edde80d05008e5d2bce0aad(format, 23);
            }

            /// <summary>
            /// Returns false as soon as the Sentinel029 check on the type is true. Otherwise it
            /// returns true for any type that can be assigned to IPermissionableObject, including
            /// that interface itself. IsPermissionableEntityType uses the same logic.
            /// </summary>
            internal bool IsPermissionableType(Type type)
            {
                if (!Sentinel029.cb0e0a2ef5edde80d05008e5d2bce0aad(type))
                    return typeof(IPermissionableObject).IsAssignableFrom(type);
                return false;
            }

            internal bool HasDisplayName(PropertyInfo property)
            {
                return property.GetCustomAttribute<DisplayNameAttribute>() != null;
            }

            internal string GetPropertyName(PropertyInfo property)
            {
                return property.Name;
            }

            /// <summary>
            /// Checks whether a bool can be assigned to the property's type, not whether the type
            /// is exactly bool. For example, a property of type object also passes. HasBoolType
            /// works the same way, while the Matches… methods require the type to be exactly bool.
            /// </summary>
            internal bool IsBoolProperty(PropertyInfo property)
            {
                return property.PropertyType.IsAssignableFrom(typeof(bool));
            }

            internal bool IsPermissionableEntityType(Type type)
            {
                if (!Sentinel029.cb0e0a2ef5edde80d05008e5d2bce0aad(type))
                    return typeof(IPermissionableObject).IsAssignableFrom(type);
                return false;
            }

            internal bool IsPermissionTypeProperty(PropertyInfo property)
            {
                return property.PropertyType == typeof(PermissionType);
            }

            internal bool HasBoolType(PropertyInfo property)
            {
                return property.PropertyType.IsAssignableFrom(typeof(bool));
            }

            /// <summary>
            /// DeclaredOnly limits the scan to properties declared on the menu group's runtime
            /// type, so inherited bool properties stay as they are. Each matched property needs a
            /// public setter, because SetValue throws without one.
            /// </summary>
            internal void ApplyMenuGroupBoolDefaults(MenuGroup menuGroup)
            {
                PropertyInfo[] properties = menuGroup.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                foreach (PropertyInfo property in properties.Where(BoolPropertyFilter ?? (BoolPropertyFilter = Instance.MatchesBoolProperty)))
                {
                    property.SetValue(menuGroup, true, null);
                }

                // These calls run after the loop, so any bool property they write keeps their
                // value rather than the loop's true. Reordering them would change the result.
                Holder1254.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                Sentinel59.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                SelfInstanceHolder115.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                InstanceHolder0266.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                SingletonHolder11514.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                SingletonHolder05610.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                InstanceHolder0324.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                SingletonHolder09612.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                SingletonHolder0663.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                InstanceHolder0426.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                SingletonHolder1415.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                InstanceHolder442.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                InstanceHolder0519.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                // This call receives the object returned by Holder0993 for this menu group, not
                // the menu group itself.
                InstanceHolder0326.cb0e0a2ef5edde80d05008e5d2bce0aad(Holder0993.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup), true);
                // Here the level is Full. ApplyCategoryDefaults uses High at this step.
                InstanceHolder0254.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, ReviewBase.Levels.Full);

                // The properties come from the runtime type of the object ServiceHolder082
                // returns. The setter call fetches that object again for each property, so every
                // write goes to whatever the call returns at that moment.
                PropertyInfo[] permissionProperties = ServiceHolder082.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup).GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                foreach (PropertyInfo property in permissionProperties.Where(PermissionBoolFilter ?? (PermissionBoolFilter = Instance.MatchesBoolPropertyType)))
                {
                    property.SetValue(ServiceHolder082.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup), true, null);
                }
            }

            internal bool MatchesBoolProperty(PropertyInfo property)
            {
                return property.PropertyType == typeof(bool);
            }

            internal bool MatchesBoolPropertyType(PropertyInfo property)
            {
                return property.PropertyType == typeof(bool);
            }

            internal void ApplyCategoryDefaults(MenuGroup menuGroup)
            {
                PropertyInfo[] properties = menuGroup.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                // A bool property changes only if it has a CategoryAttribute and TryPass fails for
                // that category and the resource string. Properties with no category, or whose
                // category passes, keep their current values.
                foreach (PropertyInfo property in properties.Where(CategoryBoolFilter ?? (CategoryBoolFilter = Instance.MatchesCategoryBool)))
                {
                    CategoryAttribute category = AttributeHelper.GetFirstCustomAttribute<CategoryAttribute>(property, false);
                    if (category != null)
                    {
                        if (!InstanceHolder0145.TryPass(category.Category, global::ResourceStrings.FromMilliseconds(280558)))
                            property.SetValue(menuGroup, true, null);
                    }
                }

                // This list of helper calls is shorter than the one in ApplyMenuGroupBoolDefaults.
                // It runs after the category loop, so its values win over that loop's true for any
                // property they both set.
                InstanceHolder863.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                SingletonHolder85.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                InstanceHolder0266.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                SingletonHolder11514.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                SingletonHolder05610.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, false);
                InstanceHolder0326.cb0e0a2ef5edde80d05008e5d2bce0aad(Holder0993.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup), true);
                InstanceHolder0254.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup, ReviewBase.Levels.High);

                PropertyInfo[] permissionProperties = ServiceHolder082.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup).GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);
                foreach (PropertyInfo property in permissionProperties.Where(ModifiableBoolFilter ?? (ModifiableBoolFilter = Instance.MatchesModifiableBool)))
                {
                    property.SetValue(ServiceHolder082.cb0e0a2ef5edde80d05008e5d2bce0aad(menuGroup), true, null);
                }
            }

            internal bool MatchesCategoryBool(PropertyInfo property)
            {
                return property.PropertyType == typeof(bool);
            }

            internal bool MatchesModifiableBool(PropertyInfo property)
            {
                return property.PropertyType == typeof(bool);
            }
        }
    }
}
