/*
 * Runs the context-menu commands and display hooks of a navigation tree of hardware and site
 * items. Most handlers read the shared currentItem field, cast it to the tree item type they
 * expect, and return without doing anything if the cast or a type check fails. Otherwise they load
 * the entity through the client session's data services and pass it to an editor, a form, a helper
 * or a hardware command. Two handlers also set how the status column is shown.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;

using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Integriti.Client.UI.Modules.Navigation;

namespace App.Schematics
{
    public partial class NavigationTreeControl : XtraUserControl
    {
	    /// <summary>
	    /// Only nodes of type ThirdPartySystem go on. Their _ID is used as the ThirdPartyController
	    /// key, and if no controller is found, nothing happens.
	    /// </summary>
	    private void OnThirdPartyControllerClick(object sender, ItemClickEventArgs e)
		{
			var selectedNode =
				currentItem as HardwareTreeItem;

			if (selectedNode == null || selectedNode.Value._Type != HardwareInfoType.ThirdPartySystem)
			{
				return;
			}

			var thirdPartyController = ClientContext.ClientSession.DataServices.GetObjectById<ThirdPartyController>(selectedNode.Value._ID);

			if (thirdPartyController != null)
			{
				ActionHelpers.AssignDoorToController(thirdPartyController);
			}
		}

		private void OnOpenThirdPartyDeviceClick(object sender, ItemClickEventArgs e)
		{
			var selectedNode =
				currentItem as HardwareTreeItem;

			if (selectedNode == null || selectedNode.Value._Type != HardwareInfoType.ThirdPartySystem)
			{
				return;
			}

			var thirdPartyController = ClientContext.ClientSession.DataServices.GetObjectById<ThirdPartyController>(selectedNode.Value._ID);

			// The null-conditional covers both a missing controller and a controller with no
			// linked device. The device is opened with the GenericIntegratedDevice editor, using
			// its ID.
			if (thirdPartyController?.ThirdPartySystemDevice != null)
			{
				ClientMetadataHolder.Instance.EditEntityItem(typeof(GenericIntegratedDevice), thirdPartyController.ThirdPartySystemDevice.ID, true);
			}
		}

		/// <summary>
		/// There is no node type check here, so the Value.ID of any hardware node is sent with the
		/// operation.
		/// </summary>
		private void SendOperationToSelectedNode(ControllerOperationMessage.Operation operation)
		{
			var selectedNode = currentItem as HardwareTreeItem;

			if (selectedNode == null)
			{
				return;
			}

			ClientContext.ClientSession.Services.HardwareServices.SendControllerCommand(selectedNode.Value.ID, operation);
		}

		private void ShowAddUnibusModuleForm()
		{
			var selectedNode = currentItem as HardwareTreeItem;

			// Only the three intelligent reader LAN module types (IP, ES, Tcp) are accepted, and
			// the node's NaturalKey is passed on to the form.
			if (selectedNode == null || (selectedNode.Value.LANModuleType != ModuleType.IntelligentReaderIP && selectedNode.Value.LANModuleType != ModuleType.IntelligentReaderES && selectedNode.Value.LANModuleType != ModuleType.IntelligentReaderTcp))
			{
				return;
			}

			AddUnibusModuleForm.AddUnibusModule(selectedNode.Value.NaturalKey);
		}

		private void AddIntelligentReaderModule()
		{
			var selectedNode = currentItem as HardwareTreeItem;

			if (selectedNode == null || (selectedNode.Value.LANModuleType != ModuleType.IntelligentReaderIP && selectedNode.Value.LANModuleType != ModuleType.IntelligentReaderES && selectedNode.Value.LANModuleType != ModuleType.IntelligentReaderTcp))
			{
				return;
			}

			// The new module is created under the node's ControllerID, and its LAN type is set to
			// DCP before the editor opens.
			IntelligentReaderModule intelligentReaderModule = ClientMetadataHolder.Instance.CreateEntity(typeof(IntelligentReaderModule), selectedNode.Value.ControllerID) as IntelligentReaderModule;

			intelligentReaderModule.LANModuleType = LANModuleType.DCP;

			ClientMetadataHolder.Instance.OpenEntityEditor(intelligentReaderModule, true);
		}

		private void OnModuleOrDoorClick(object sender, ItemClickEventArgs e)
		{
			// The Tag may hold a (module, int) tuple or a Door. Each shape is checked on its own,
			// and only the matching branch acts.
			var tag = e.Item.Tag as Tuple<LANModuleBase, int>;

			if (tag != null)
			{
				ActionHelpers.ApplyDoorModuleEdit(tag.Item1, tag.Item2);
			}

			var door = e.Item.Tag as Door;

			if (door != null)
			{
				ClientMetadataHolder.Instance.EditEntityItem(typeof(Door), door.ID, true);
			}
		}

		private void OnExecuteActionClick(object sender, ItemClickEventArgs e)
		{
			// Only a SecurityException is caught and shown in a message box; any other exception
			// from Execute propagates.
			try
			{
				var menuItem = e.Item.Tag as EntityTarget;

				if (menuItem == null)
				{
					return;
				}

				menuItem.Execute();
			}
			catch (System.Security.SecurityException ex)
			{
				MessageBox.Show(ex.Message, "Error executing action");
			}
		}

        private void OnShowNavigationItemClick(object sender, ItemClickEventArgs e)
		{
			OpenNavigationItem(currentItem);
		}

		private void OnEditSiteKeywordClick(object sender, ItemClickEventArgs e)
		{
			var selectedNode =
				currentItem as SiteItem;

			if (selectedNode == null)
			{
				return;
			}

			// SiteItem values that are not a SiteKeyword are ignored. The keyword form opens as a
			// modal dialog.
			var keyword = selectedNode.Value as SiteKeyword;

			if (keyword == null)
			{
				return;
			}

			var controllerSiteKeywordAddEditForm = new SiteKeywordForm(keyword);
			controllerSiteKeywordAddEditForm.ShowDialog();
		}

		private void OnHardwareStatusDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
		{
			// The default HardwareStatus value is shown as blank text instead of its name.
			if (default(HardwareStatus).Equals(e.Value))
			{
				e.DisplayText = string.Empty;
			}
		}

		private void OnCustomDrawImageIndex(object sender, ImageIndexEventArgs e)
		{
			if (e.Value is ControllerStatusSummary)
			{
				// The image is found by matching the summary's Status against the imageComboBox
				// items. If nothing matches, the image index stays as it was.
				var item = imageComboBox.Items.GetItem(((ControllerStatusSummary)e.Value).Status);

				if (item != null)
				{
					e.ImageIndex = item.ImageIndex;
				}
			}
		}

		private void OnEditModuleClick(object sender, ItemClickEventArgs e)
		{
			EditSelectedModule();
		}

		private void EditSelectedModule()
		{
			LANModuleBase lanModuleBase = null;

			var selectedNode = currentItem as HardwareTreeItem;

			if (selectedNode != null)
			{
				if (selectedNode.Value._Type == HardwareInfoType.Control)
				{
					// A Control node maps to a ControlModule natural key built from its _ID cast
					// to ushort, with index 1. For example, an _ID of 70000 becomes 4464.
					long naturalKey = NaturalKey.Create((ushort)selectedNode.Value._ID, EntityType.ControlModule, 1u);

					lanModuleBase = ClientContext.ClientSession.DataServices.GetObjectById<ControlModule>(naturalKey);
				}
				else if (selectedNode.Value._Type == HardwareInfoType.LANModule)
				{
					// The entity class is looked up from the node's LANModuleType through
					// EntityManager, and the object is then fetched by _ID.
					lanModuleBase = ClientContext.ClientSession.DataServices.GetObject(EntityManager.GetEntityInfo(selectedNode.Value.LANModuleType).Type, selectedNode.Value._ID) as LANModuleBase;
				}
			}

			if (lanModuleBase == null)
			{
				return;
			}

			// The module is given to the newly created dashboard panel. If the panel is not a
			// ModuleDashboardDockPanel, nothing is edited.
			var dashboardDockPanel = ClientMetadataHolder.Instance.CreateModuleDashboardPanel() as ModuleDashboardDockPanel;

			if (dashboardDockPanel != null)
			{
				dashboardDockPanel.ModuleToEdit = lanModuleBase;
			}
		}

		protected override void Dispose(bool disposing)
        {
            // The designer components container is released only when disposing is true, and base
            // disposal always runs after it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}
}
