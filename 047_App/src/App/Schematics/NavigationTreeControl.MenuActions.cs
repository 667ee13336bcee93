/*
 * Binds navigation-tree menu actions to helpers defined elsewhere in this partial class, such as
 * adding keywords, partitions, controllers and modules, or sending controller operations. Each
 * handler passes a fixed argument, so it always requests the same item type, controller and
 * hardware type pair, or operation. Also holds the root-expand step, the expand-option enum and
 * the lookup from a tree node to its bound record.
 */
using DevExpress.XtraBars;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

using System.ComponentModel;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;


namespace App.Schematics
{
	public partial class NavigationTreeControl : XtraUserControl
	{
		private void ExpandRootNode()
		{
			// Only the node whose TreeList ID is 0 is opened, but ExpandAll opens every descendant
			// below it, not just one level.
			treeList.FindNodeByID(0).ExpandAll();
		}

		private bool IsNotExpandButton(BarItem i)
		{
			// Returns true for every bar item except btnAddPartition.
			return i != btnAddPartition;
		}

		#region Create New Sub Items
		private void AddSiteKeyword()
		{
			AddNavigationItem(new SiteKeyword());
		}

		private void AddLabelKeyword()
		{
			AddNavigationItem(new LabelKeyword());
		}

		private void AddNewPartition()
		{
			AddPartition();
		}

		private void AddIntegritiIscController()
		{
			// ISC and IAC share the IntegritiController type and differ only in the hardware type
			// passed, so the form receives both values together.
			ShowNewControllerForm(ControllerType.IntegritiController, Controller.ControllerHardwareTypes.Integriti_ISC);
		}

		private void AddIntegritiIacController()
		{
			ShowNewControllerForm(ControllerType.IntegritiController, Controller.ControllerHardwareTypes.Integriti_IAC);
		}

		/// <summary>
		/// Third-party controllers (Salto, Dormakaba, Veldadex 1K, Schindler) are created with no
		/// hardware type. Only the Integriti controller is paired with ISC or IAC hardware.
		/// </summary>
		private void AddSaltoController()
		{
			ShowNewControllerForm(ControllerType.SaltoController, Controller.ControllerHardwareTypes.Unknown);
		}

		private void AddDormakabaController()
		{
			ShowNewControllerForm(ControllerType.DormakabaController, Controller.ControllerHardwareTypes.Unknown);
		}

		private void AddVeldadex1KController()
		{
			ShowNewControllerForm(ControllerType.Veldadex1KController, Controller.ControllerHardwareTypes.Unknown);
		}

		private void AddSchindlerController()
		{
			ShowNewControllerForm(ControllerType.SchindlerController, Controller.ControllerHardwareTypes.Unknown);
		}

		private void AddNetworkControllers()
		{
			// Adding network controllers has no form of its own here; it goes through editing the
			// focused site.
			EditFocusedSite();
		}

		private void AddHardwareControllers()
		{
			ShowControllerForm();
		}
		#endregion

		private void RunControllerOperationFour()
		{
			// Each of these handlers maps to exactly one ControllerOperationMessage operation; the
			// number in the method name does not match the operation it sends.
			SendControllerOperation(ControllerOperationMessage.Operation.UploadAll);
		}

		private void RunControllerOperationFive()
		{
			SendControllerOperation(ControllerOperationMessage.Operation.DownloadAll);
		}

		private void RunTreeAction()
		{
			// Reboot uses its own SendRebootCommand path rather than SendControllerOperation.
			SendRebootCommand();
		}

		private void RunControllerOperationSix()
		{
			SendControllerOperation(ControllerOperationMessage.Operation.SyncTime);
		}

		private void RunControllerOperationSeven()
		{
			SendControllerOperation(ControllerOperationMessage.Operation.ClearEvents);
		}

		private void RunControllerOperationFifteen()
		{
			SendControllerOperation(ControllerOperationMessage.Operation.LockLan);
		}

		private void RunControllerOperationSixteen()
		{
			SendControllerOperation(ControllerOperationMessage.Operation.UnlockLan);
		}

		/// <summary>
		/// The module enable and disable operations go through SendOperationToSelectedNode. Every
		/// other operation here goes through SendControllerOperation.
		/// </summary>
		private void RunBulkOperationEleven()
		{
			SendOperationToSelectedNode(ControllerOperationMessage.Operation.DisableModules);
		}

		private void RunBulkOperationTwelve()
		{
			SendOperationToSelectedNode(ControllerOperationMessage.Operation.EnableModules);
		}

		private void RunControllerOperationEighteen()
		{
			SendControllerOperation(ControllerOperationMessage.Operation.ResetController);
		}

		private void RunControllerOperationNineteen()
		{
			SendControllerOperation(ControllerOperationMessage.Operation.FactoryReset);
		}

		private void AddUnibusDevice()
		{
			ShowAddUnibusModuleForm();
		}

		private void AddIfdam()
		{
			AddIntelligentReaderModule();
		}

		/// <summary>
		/// The attribute makes TypeDescriptor-based conversion of these values go through
		/// EnumDescriptionTypeConverter, and each member carries an IRDescription text.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		private enum ExpandOptions
		{
			[IRDescription("Collapse All")]
			CollapseAll,
			[IRDescription("Expand To Controllers")]
			ExpandToControllers,
			[IRDescription("Expand All")]
			ExpandAll
		}

		private HardwareTreeItem GetNodeRecord(TreeListNode node)
		{
			// The as cast gives null when the node has no record or its record is not a
			// HardwareTreeItem, so callers must handle null.
			return treeList.GetDataRecordByNode(node) as HardwareTreeItem;
		}
	}
}
