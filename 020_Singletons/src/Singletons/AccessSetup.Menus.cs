/*
 * Creates an operator record of a given type and hands it to a session, and builds four menu
 * groups with ascending sort orders. Each group is configured by its own cached delegate and
 * stored in an instance field.
 */
namespace Singletons
{
    public partial class AccessSetup
    {
        private static void GrantOperatorAccess(IXLAVO.ORM.ISession targetSession, IXLAVO.Integriti.DbObjects.Permissions.OperatorType operatorType)
        {
            IXLAVO.Integriti.DbObjects.Operator operatorRecord = StaticHolder031.Create();
            LiftHolder106.Invoke(operatorRecord, ResourceStrings.FromMilliseconds(31853));
            InstanceHolder1252.Invoke(operatorRecord, ResourceStrings.FromMilliseconds(31872));
            SingletonHolder14111.Invoke(operatorRecord, InstanceHolder0302.Create());
            GraniteKey.Invoke(operatorRecord, operatorType);
            // This combines a value that ComponentSlot079 reads from the record with the same
            // resource string applied earlier. It must therefore run after the preceding setters.
            ServiceHolder061.Invoke(operatorRecord, StringJoiner.Create(ComponentSlot079.Invoke(operatorRecord), ResourceStrings.FromMilliseconds(31853)));
            // The record reaches the target session only after all its values have been set.
            DefaultHolder059.Invoke(targetSession, operatorRecord);
        }

        private void BuildMenus()
        {
            // Post-increment gives the groups sort orders 1, 2, 3 and 4 in creation order.
            int sortOrder = 1;
            // Each delegate is built on first use and kept in a static CacheSlots field, so later
            // calls reuse it. Only this group uses the enum's default level instead of Off.
            fullAccessGroup = CreateEntity<IXLAVO.Integriti.DbObjects.MenuGroup>(session, default(AccessSetup.MenuLevel), ResourceStrings.FromMilliseconds(31891), sortOrder++, siteKeyword, AccessSetup.CacheSlots.MenuGroupInitializer ?? (AccessSetup.CacheSlots.MenuGroupInitializer = new AccessSetup.DbObjectAction<IXLAVO.Integriti.DbObjects.MenuGroup>(AccessSetup.CacheSlots.Instance.ApplyMenuGroupBoolDefaults)));
            readOnlyGroup = CreateEntity<IXLAVO.Integriti.DbObjects.MenuGroup>(session, AccessSetup.MenuLevel.Off, ResourceStrings.FromMilliseconds(31910), sortOrder++, siteKeyword, AccessSetup.CacheSlots.MenuGroupSetter ?? (AccessSetup.CacheSlots.MenuGroupSetter = new AccessSetup.DbObjectAction<IXLAVO.Integriti.DbObjects.MenuGroup>(AccessSetup.CacheSlots.Instance.ApplyCategoryDefaults)));
            // These groups differ only in their name string, sort order and configuring delegate.
            tertiaryMenu = CreateEntity<IXLAVO.Integriti.DbObjects.MenuGroup>(session, AccessSetup.MenuLevel.Off, ResourceStrings.FromMilliseconds(31933), sortOrder++, siteKeyword, AccessSetup.CacheSlots.MenuGroupApplier ?? (AccessSetup.CacheSlots.MenuGroupApplier = new AccessSetup.DbObjectAction<IXLAVO.Integriti.DbObjects.MenuGroup>(AccessSetup.CacheSlots.Instance.SetAllMenuGroupPermissions)));
            quaternaryMenuGroup = CreateEntity<IXLAVO.Integriti.DbObjects.MenuGroup>(session, AccessSetup.MenuLevel.Off, ResourceStrings.FromMilliseconds(31956), sortOrder++, siteKeyword, AccessSetup.CacheSlots.MenuGroupWriter ?? (AccessSetup.CacheSlots.MenuGroupWriter = new AccessSetup.DbObjectAction<IXLAVO.Integriti.DbObjects.MenuGroup>(AccessSetup.CacheSlots.Instance.SetReadOnlyMenuGroupPermissions)));
        }
    }
}
