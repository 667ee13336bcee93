/*
 * Builds the navigation tree for the signed-in operator. Each item is added only when the operator
 * type grants View on the matching object type. Items fall into the root or one of two expansion
 * groups: "Access and Permissions" and "System Tasks". Each group is attached to the root only if
 * at least one child survives the checks. Entity Review depends on a review flag in the session's
 * operator permissions instead, and Custom Reporting also needs a licensed feature. The root's
 * child order follows the order of the calls, and it ends with a separator.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using ActionCommands;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Integriti.WebInterface.Models;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.WebInterface.Controllers
{
  using IXLAVO.Integriti.Common.Licensing;
  using IXLAVO.Integriti.DbObjects.Reports;

  [ActionLoggingFilter]
  [RoutePrefix("api/navigation")]
  public class WINavigationController : WebInterfaceControllerBase
  {
    [ControllerAuthorizationFilter]
    [Route("")]
    [HttpGet]
    public IHttpActionResult GetNavigation()
    {
      NavigationNode rootNode = new NavigationNode();


      WebSession sess = this.GetSession();
      // The operator type may be null here when the session has no operator. Every later View
      // check reads from this one permissions object.
      OperatorTypePermissions opPerm = new OperatorTypePermissions(sess.Operator?.OperatorType);

      if (opPerm.GetPermission(typeof(User)).View)
      {
        NavigationNode userNode = rootNode.AddItemNode("System User Management", "User.Summary",
          "pack://application:,,,/resources/res/img/components/User.Config.png");
      }

      // The group is built before its children are known and attached only after the checks below.
      NavigationNode permissionsExpansion = new NavigationNode(NavigationNode.NodeTypes.Expansion, "Access and Permissions", "PermissionsHolder.Summary");

      if (opPerm.GetPermission(typeof(PermissionGroup)).View)
      {
        permissionsExpansion.AddItemNode("Permissions & Schedules",
          "PermissionGroup.Summary",
          "pack://application:,,,/resources/res/img/components/state.Security.PermissionGroup.png");
      }

      // Area Lists and Door Lists can appear twice. For example, an operator with View on AreaList
      // and nothing else gets "Area Lists" under both groups, so both groups are attached.
      if (opPerm.GetPermission(typeof(AreaList)).View)
      {
        NavigationNode aListNode = permissionsExpansion.AddItemNode("Area Lists", "AreaListHolder.Summary",
          "pack://application:,,,/resources/res/img/components/Component.AreaList.png");
      }

      if (opPerm.GetPermission(typeof(DoorList)).View)
      {
        NavigationNode dListNode = permissionsExpansion.AddItemNode("Door Lists", "DoorListHolder.Summary",
          "pack://application:,,,/resources/res/img/components/Component.DoorList.png");
      }

      if (opPerm.GetPermission(typeof(TimePeriod)).View)
      {
        NavigationNode schedNode = permissionsExpansion.AddItemNode("Schedules", "TimePeriodHolder.Summary",
          "pack://application:,,,/resources/res/img/components/device.TimezoneComponent.png");
        
      }

      if (opPerm.GetPermission(typeof(Holiday)).View)
      {
        permissionsExpansion.AddItemNode("Holidays", "Holiday.Summary",
          "pack://application:,,,/resources/res/img/components/User.Config.png");
      }

      // An empty group is dropped entirely rather than shown as a heading with no items.
      if (permissionsExpansion.ChildNodes.Count != 0)
        rootNode.AddNode(permissionsExpansion);
      
      // Entity Review uses the session's per-operator permissions, not the operator-type
      // permissions used elsewhere. Any single entry with CanSeeAllReview is enough to show it.
      if (sess.OperatorPermissions.Any(fp => fp.CanSeeAllReview))
      {
        NavigationNode entityReviewNode = rootNode.AddItemNode("Entity Review", "EntityReview.Main");
      }

      // The group is attached at the same position among root children regardless of which
      // children it ends up with.
      NavigationNode tasksExpansion = new NavigationNode(NavigationNode.NodeTypes.Expansion, "System Tasks", "SystemTasksHolder.Summary");

      if (opPerm.GetPermission(typeof (ScheduledTask)).View)
      {
        tasksExpansion.AddItemNode("Scheduled Operations",
          "ScheduledTask.Summary", "pack://application:,,,/resources/res/img/components/Component.ScheduledTask.png");
      }
      if (opPerm.GetPermission(typeof(NamedAction)).View)
      {
        tasksExpansion.AddItemNode("Named Action", "NamedAction.Summary",
          "pack://application:,,,/resources/res/img/components/Component.NamedAction.png");
      }
      if (opPerm.GetPermission(typeof(ControlModule)).View)
      {
        tasksExpansion.AddItemNode("Control Modules Config", 
          "ControlModule.Summary",
          "pack://application:,,,/resources/res/img/components/Component.ControlModule.png");
      }
      if (opPerm.GetPermission(typeof(Area)).View)
      {
        tasksExpansion.AddItemNode("Areas", "Area.Summary",
          "pack://application:,,,/resources/res/img/components/device.SiteComponent.png");
      }
      if (opPerm.GetPermission(typeof(AreaList)).View)
      {
        tasksExpansion.AddItemNode("Area Lists", "AreaListHolder.Summary",
          "pack://application:,,,/resources/res/img/components/Component.AreaList.png");
      }
      if (opPerm.GetPermission(typeof(Input)).View)
      {
        tasksExpansion.AddItemNode("Inputs", "Input.Summary",
          "pack://application:,,,/resources/res/img/components/device.InputComponent2.png");
      }
      if (opPerm.GetPermission(typeof(Door)).View)
      {
        tasksExpansion.AddItemNode("Doors", "Door.Summary",
          "pack://application:,,,/resources/res/img/components/device.SiteComponent.png");
      }
      if (opPerm.GetPermission(typeof(DoorList)).View)
      {
        tasksExpansion.AddItemNode("Door Lists", "DoorListHolder.Summary",
          "pack://application:,,,/resources/res/img/components/Component.DoorList.png");
      }
      if (opPerm.GetPermission(typeof(Auxiliary)).View)
      {
        tasksExpansion.AddItemNode("Auxiliaries", "Auxiliary.Summary",
          "pack://application:,,,/resources/res/img/components/device.OutputComponent.png");
      }
      if (tasksExpansion.ChildNodes.Count != 0)
        rootNode.AddNode(tasksExpansion);

      // Custom Reporting needs both View on ReportDefinition and the advanced reports feature from
      // WebEnvironment. Either one missing hides it.
      if (opPerm.GetPermission(typeof(ReportDefinition)).View)
      {
        if (WebEnvironment.HasFeature(FeatureType.AdvancedRepots))
        {
          NavigationNode reportNode = rootNode.AddItemNode("Custom Reporting", "CustomReport.Summary",
            "pack://application:,,,/resources/res/img/components/device.InfoTabComponent.png");
        }
      }

      // The separator is always added last, even when no other root items were added.
      NavigationNode seperatorNode = rootNode.AddSeparatorNode();

      return this.Ok(rootNode);
    }
  }
}
