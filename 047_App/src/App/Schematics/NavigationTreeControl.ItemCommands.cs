/*
 * Wires the navigation tree's toolbar and menu buttons to actions, and handles the tree's item
 * commands. ConfigureBarItemTags stores a command object on each button's Tag. Each object pairs a
 * check delegate, which takes either no argument or a permission argument, with the action to run.
 * It also builds one expand/collapse submenu entry for each ExpandOptions value, and those entries
 * route back through ExpandOptionClick using the enum value held in their Tag. Most click handlers
 * act on the shared currentItem field, while the site-based helpers read the record behind the
 * tree's focused node.
 */
using IXLAVO.Integriti.Client.UI.Modules.Navigation;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
	public partial class NavigationTreeControl : DevExpress.XtraEditors.XtraUserControl
	{
		#region ConfigureBarItemTags
		/// <summary>
		/// The checks and actions are lambdas, so Cache.Instance is looked up each time a delegate
		/// is invoked, not once while the tags are assigned here.
		/// </summary>
		private void ConfigureBarItemTags()
		{
			btnAddSite.Tag = new ConditionalCommand(() => Cache.Instance.IsAlwaysEnabled(), () => AddSiteKeyword());
			btnAddKeyword.Tag = new ConditionalCommand(() => Cache.Instance.IsAlwaysVisible(), () => AddLabelKeyword());
			btnAddPartition.Tag = new ConditionalCommand(() => Cache.Instance.IsAlwaysAllowed(), () => AddNewPartition());
			btnDiscoverControllers.Tag = new PermissionCommand(p => Cache.Instance.CanEnrolControllers(p), () => Cache.Instance.OpenEditorDialog());
			btnNewSecurityController.Tag = new PermissionCommand(p => Cache.Instance.CanEnrolControllersCheck(p), () => AddIntegritiIscController());
			btnNewAccessController.Tag = new PermissionCommand(p => Cache.Instance.CanEnrolControllersGate(p), () => AddIntegritiIacController());
			btnNewSaltoController.Tag = new ConditionalCommand(() => Cache.Instance.HasSaltoPermission(), () => AddSaltoController());
			btnNewDormakabaController.Tag = new ConditionalCommand(() => Cache.Instance.HasDormakabaPermission(), () => AddDormakabaController());
			btnNewVeldadex1KController.Tag = new ConditionalCommand(() => Cache.Instance.HasVeldadex1KPermission(), () => AddVeldadex1KController());
			btnNewSchindlerController.Tag = new ConditionalCommand(() => Cache.Instance.HasSchindlerPermission(), () => AddSchindlerController());
			btnEnrolCCTVDevice.Tag = new ConditionalCommand(() => Cache.Instance.CanCreateCctvRecorder(), () => AddNetworkControllers());
			btnEditLicenseKeys.Tag = new PermissionCommand(p => Cache.Instance.IsManageLicensesAllowed(p), () => AddHardwareControllers());
			cmdLockLan.Tag = new PermissionCommand(p => Cache.Instance.IsLockLanAllowed(p), () => RunControllerOperationFour());
			cmdUnLockLan.Tag = new PermissionCommand(p => Cache.Instance.IsLanLockPermitted(p), () => RunControllerOperationFive());
			btnHardReset.Tag = new PermissionCommand(p => Cache.Instance.IsResetControllerAllowed(p), () => RunTreeAction());
			btnDisableOnLAN.Tag = new PermissionCommand(p => Cache.Instance.IsDisableModulesAllowed(p), () => RunControllerOperationSix());
			btnEnableOnLan.Tag = new PermissionCommand(p => Cache.Instance.IsDisableModulesPermitted(p), () => RunControllerOperationSeven());
			btnLanModuleBeeperOn.Tag = new PermissionCommand(p => Cache.Instance.IsDisableModulesGranted(p), () => RunControllerOperationFifteen());
			btnLanModuleBeeperOff.Tag = new PermissionCommand(p => Cache.Instance.IsDisableModulesEnabled(p), () => RunControllerOperationSixteen());
			btnInstallerLockout.Tag = new PermissionCommand(p => Cache.Instance.IsDisableModulesActive(p), () => RunBulkOperationEleven());
			btnReinstateInstaller.Tag = new PermissionCommand(p => Cache.Instance.IsDisableModulesOk(p), () => RunBulkOperationTwelve());
			btnDistributeOSDPKeys.Tag = new PermissionCommand(p => Cache.Instance.IsLockLanGranted(p), () => RunControllerOperationEighteen());
			btnSetOSDPAddress.Tag = new PermissionCommand(p => Cache.Instance.IsLockLanEnabled(p), () => RunControllerOperationNineteen());
			btnAddUnibusModule.Tag = new PermissionCommand(p => Cache.Instance.IsDisableModulesVisible(p), () => AddUnibusDevice());
			btnAddIFDAM.Tag = new PermissionCommand(p => Cache.Instance.IsDisableModulesReady(p), () => AddIfdam());

			// Enum.GetValues returns values in ascending numeric order, so the submenu follows the
			// enum's values; a new ExpandOptions member gets an entry automatically, but
			// ExpandOptionClick does nothing for a member it has no case for.
			foreach (ExpandOptions item in Enum.GetValues(typeof(ExpandOptions))) {
				DevExpress.XtraBars.BarButtonItem barItem = new DevExpress.XtraBars.BarButtonItem(barManager, IXLAVO.Util.Misc.Description(item));
				barItem.Tag = item;
				barItem.ItemClick += ExpandOptionClick;
				// Only CollapseAll gets the collapse icon; every other option, including
				// ExpandToControllers, shows the expand icon.
				barItem.ImageOptions.SvgImage = item == ExpandOptions.CollapseAll ? ImageResources.collapsefieldpivottable : ImageResources.expandfieldpivottable;
				btnExpandOptions.AddItem(barItem);
			}
		}
		#endregion

		#region EventHandlers

		private void ExpandOptionClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Null-conditional access lets a missing event args or item fall through, and the type
			// test then ignores any tag that is not an ExpandOptions value.
			object tagObj = e?.Item?.Tag;
			if (tagObj is ExpandOptions)
			{
				ExpandOptions expand = (ExpandOptions)tagObj;
				switch (expand)
				{
					case ExpandOptions.ExpandAll:
						treeList?.ExpandAll();
						break;
					case ExpandOptions.CollapseAll:
						treeList?.CollapseAll();
						break;
					case ExpandOptions.ExpandToControllers:
						ExpandControllerNodes();
						break;
				}
			}
		}

		private void ExpandControllerNodes()
		{
			// Walks the flat node list, expanding every node whose record is a NavigationGroupItem
			// of a non-Site group type and collapsing all others, including Site groups and nodes
			// holding other record types.
			List<DevExpress.XtraTreeList.Nodes.TreeListNode> nodes = treeList?.GetNodeList();
			if (nodes == null || !nodes.Any())
				return;
			foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
			{
				if (node.TreeList.GetDataRecordByNode(node) is NavigationGroupItem nodeItem
					&& nodeItem.Value.NavigationGroupType != NavigationGroup.Types.Site
				) {
					node.Expand();
				} else {
					node.Collapse();
				}
			}
		}

		private void OpenSelectedItem(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			FocusNavigationItem(currentItem);
		}

		private void OnTreeDoubleClick(object sender, EventArgs e)
		{
			// The hit test at the current mouse position ignores double-clicks that land on no
			// node, but the item opened is still currentItem, not the node that was hit.
			DevExpress.XtraTreeList.TreeListHitInfo hitInfo = treeList.CalcHitInfo(treeList.PointToClient(Control.MousePosition));
			if (hitInfo == null || hitInfo.Node == null)
				return;

			OpenNavigationItem(currentItem);
		}

		private void OpenSelectedNode(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			OpenNavigationItem(currentItem);
		}

		private void DeleteSelectedItem(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// Any exception from Delete is shown to the user with the item's name and message
				// instead of propagating.
				currentItem.Delete();
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(TS.TranslateFS("Could not delete '{0}'\r\n{1}", currentItem.Name, ex.Message));
			}
		}

		private void ShowSelectedItemDetails(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Convert.ToInt32 throws if the key ID cannot be represented as an Int32.
			EntityTransfer.ExportNavigationGroup(Convert.ToInt32(currentItem.Key.ID));
		}

		private void ShowSelectedItemHistory(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			EntityTransfer.ExportControllerEntities(Convert.ToInt32(currentItem.Key.ID));
		}

		private void OpenSelectedItemFromMenu(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			OpenNavigationItem(currentItem);
		}

		private void OpenHardwareModuleState(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			HardwareTreeItem treeItem = currentItem as HardwareTreeItem;
			if (treeItem == null)
				return;

			// Device nodes build a controller natural key from the device ID cast to ushort (an ID
			// of 70000 becomes 4464), while LAN and Unibus modules pass their ID through
			// unchanged; any other hardware type opens nothing.
			long key = 0L;
			Type entityType = null;
			if (treeItem.Value._Type == HardwareInfoType.Device) {
				key = NaturalKey.Create((ushort)treeItem.Value._ID, EntityType.Controller, 1u);
				entityType = typeof(ModuleState);
			} else if (treeItem.Value._Type == HardwareInfoType.LANModule) {
				key = treeItem.Value._ID;
				entityType = typeof(ModuleState);
			} else if (treeItem.Value._Type == HardwareInfoType.UnibusModule) {
				key = treeItem.Value._ID;
				entityType = typeof(UnibusModule);
			} else {
				return;
			}
			ClientMetadataHolder.Instance.EditEntityItem(entityType, key, false);
		}

		private void OpenHardwareWebPage(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			HardwareTreeItem htri = currentItem as HardwareTreeItem;
			// Only Device nodes open a web page; a non-hardware item, a null value or a module
			// node returns silently.
			if (htri == null || htri.Value == null || htri.Value._Type != HardwareInfoType.Device)
				return;

			System.Net.IPAddress ipAddress = ClientContext.ClientSession.Services.HardwareServices.GetHardwareItemIPAddress(htri.Value.ID);
			if (ipAddress == null || System.Net.IPAddress.None.Equals(ipAddress))
				return;

			try {
				// Any exception from starting the process is discarded, so a failed launch leaves
				// the click with no visible effect.
				System.Diagnostics.Process.Start("http://" + ipAddress?.ToString());
			} catch (Exception) { }
		}

		/// <summary>
		/// Acts only when the focused node is a site; the new controller is given that site and,
		/// when the data service returns a Controller, the requested detected hardware type, then
		/// opens in a modeless editor owned by the main form.
		/// </summary>
		private void ShowNewControllerForm(ControllerType controllerType, Controller.ControllerHardwareTypes hardwareType)
		{
			SiteItem siteItem = treeList.GetDataRecordByNode(treeList.FocusedNode) as SiteItem;
			if (siteItem == null)
				return;

			// The as cast yields null when the value is not a SiteKeyword, and that null is then
			// assigned as the controller's site.
			SiteKeyword site = siteItem.Value as SiteKeyword;

			ControllerBase dataItem = ClientContext.ClientSession.DataServices.GetController(controllerType);
			dataItem.Site = site;
			Controller contrl = dataItem as Controller;
			if (contrl != null)
				contrl.DetectedHardwareType = hardwareType;

			Form editForm = new ItemEditorForm(new ObjectEditorProvider()) { DataSource = dataItem };
			editForm.Show(ClientMetadataHolder.Instance.MainForm);
		}

		private void EditFocusedSite()
		{
			// When the focused node is not a site, falls back to the highest visible site from the
			// navigation service and looks it up in itemStore by a Site key; if that lookup finds
			// no SiteItem, nothing happens.
			SiteItem siteItem = treeList.GetDataRecordByNode(treeList.FocusedNode) as SiteItem;
			if (siteItem == null) {
				SiteKeyword site = ClientContext.ClientSession.Services.NavigationServices.RetrieveHighestVisibleSite();
				siteItem = itemStore.GetItem(new NavigationTreeKey(NavigationTreeKey.NavigationItemType.Site, site.ID)) as SiteItem;
				if (siteItem == null)
					return;
			}
			ActionHelpers.AddIntegratedDevice(siteItem.Value as SiteKeyword);
		}
		#endregion
	}
}
