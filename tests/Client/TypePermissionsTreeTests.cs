using System.Collections.Generic;
using IXLAVO.Integriti.Client.UI.Modules.Permissions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using IXLAVO.ORM.Engine;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The operator type editor's entity-type permission tree (ACLTypeTreeItem through
    /// PermissionContext): a right left on Inherit takes the nearest parent site's value, a site's
    /// own Deny overrides a parent's Grant and passes down to its sub-sites, and an edit shows
    /// once the context is saved.
    /// </summary>
    public class TypePermissionsTreeTests
    {
        [Fact]
        public void InheritTakesTheParentSiteAndDenyOverridesDownTheTree()
        {
            ORMTypeInfo.Get(typeof(Door));
            var root = new SiteKeyword { ID = 1 };
            var site = new SiteKeyword { ID = 2, Parent = root };
            var subSite = new SiteKeyword { ID = 3, Parent = site };
            var operatorType = new OperatorType();
            var rootAcl = new ACLSite(operatorType, root);
            rootAcl.TypePermissions.Add(new ACLEntityType(typeof(Door)) { View = PermissionType.Grant, Edit = PermissionType.Grant });
            var siteAcl = new ACLSite(operatorType, site);
            var siteDoors = new ACLEntityType(typeof(Door)) { View = PermissionType.Inherit, Edit = PermissionType.Deny };
            siteAcl.TypePermissions.Add(siteDoors);
            operatorType.SiteACL.Add(rootAcl);
            operatorType.SiteACL.Add(siteAcl);

            var context = new PermissionContext(new List<NavigationGroup> { root, site, subSite }, operatorType);
            var row = new ACLTypeTreeItem(siteDoors, new ACLTypeCategoryTreeItem("Doors", null));

            Assert.True(row.CanView(2, context));
            Assert.False(row.CanEdit(2, context));
            Assert.False(row.CanEdit(3, context));
            Assert.True(row.CanEdit(1, context));

            row.Edit = PermissionType.Grant;
            context.Save();
            Assert.True(row.CanEdit(3, context));
        }

        [Fact]
        public void TheRootOverAMixedCategoryShowsMixed()
        {
            var root = new ACLTypeRootTreeItem("All", null);
            var doors = new ACLTypeCategoryTreeItem("Doors", null);
            doors.AddChild(new ACLEntityType(typeof(Door)) { View = PermissionType.Grant });
            doors.AddChild(new ACLEntityType(typeof(Input)) { View = PermissionType.Deny });
            root.AddChild(doors);

            Assert.Null(root.View);
        }
    }
}
