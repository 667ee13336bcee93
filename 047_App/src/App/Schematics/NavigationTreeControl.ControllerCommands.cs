/*
 * These are menu handlers for a tree of hardware items. Each one takes either the tree's focused
 * item (currentItem) or its multi-selection and keeps only records whose HardwareInfo type is
 * Controller. It then opens a form for that controller or sends a command through the session's
 * HardwareServices. Selection handlers turn each selected TreeListNode back into its
 * HardwareTreeItem with GetDataRecordByNode. Connect and disconnect save the controller's
 * ConnectionMode before acting on the hardware. The helper methods at the end build controller
 * messages and handle their confirmations and error prompts.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.EntityManager;
using System.Reflection;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.Client.UI.Modules.Navigation;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Messages;
using System.Security;
using IXLAVO.Integriti.DbObjects.Permissions;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace App.Schematics
{
    public partial class NavigationTreeControl : XtraUserControl
    {
        #region Item Clicks
        /// <summary>
        /// Opens an editor for a new entity of the clicked Entry's type. The entry comes from the
        /// menu item's Tag, and the new entity is tied to the focused controller's ID. Nothing
        /// happens for a missing Tag, a LIFT entry or no focused controller. The form is shown
        /// modeless and owned by the main form.
        /// </summary>
        private void OpenEntryClick(object sender, ItemClickEventArgs e)
        {
            var entry = e.Item.Tag as Entry;
            if (entry == null || entry.ModuleType == ModuleType.LIFT)
                return;

            if (NavigationState.Instance.FocussedController == null)
                return;


            // The controller's _ID is cast to int before CreateEntity uses it as the owning id.
            var item = ClientMetadataHolder.Instance.CreateEntity(entry.Type, (int)NavigationState.Instance.FocussedController._ID);
            var form = new ItemEditorForm(new ObjectEditorProvider())
            {
                DataSource = item
            };
            form.Show(ClientMetadataHolder.Instance.MainForm);
        }

        /// <summary>
        /// The dialog is modal, and the using block disposes the form as soon as ShowDialog
        /// returns.
        /// </summary>
        private void ShowHardwareDialogClick(object sender, ItemClickEventArgs e)
        {
            var hardware = currentItem as HardwareTreeItem;
            if (hardware == null || hardware.Value == null || hardware.Value._Type != HardwareInfoType.Controller)
                return;
            using (var control = new ConnectControllerForm((int)hardware.Value._ID))
            {
                control.ShowDialog(ClientMetadataHolder.Instance.MainForm);
            }
        }

        private void ConnectSelectedControllers(object sender, ItemClickEventArgs e)
        {
            // A missing permission throws instead of showing a message, so nothing in the
            // selection is touched and the exception leaves the click handler.
            if(!ClientContext.ClientSession.Permissions.HasPermission(x => x.Controllers.Connect))
                throw new SecurityException(TS.Translate("You do not have permission to connect to Controllers"));

            // Every selected node is visited, and records that are not controllers are skipped
            // without notice.
            foreach (var node in treeList.Selection.OfType<DevExpress.XtraTreeList.Nodes.TreeListNode>())
            {
                if (node != null)
                {
                    var record = treeList.GetDataRecordByNode(node) as HardwareTreeItem;
                    if (record != null && record.Value != null && record.Value._Type == HardwareInfoType.Controller)
                    {
                        var id = (int)record.Value._ID;
                        var controller = ClientContext.ClientSession.DataServices.GetObjectById<Controller>(id);
                        // If no Controller entity matches the id, the mode is not saved, but
                        // ConnectToController is still called with that id.
                        if (controller != null)
                        {
                            controller.ConnectionMode = Controller.ConnectionModes.Server;
                            ClientContext.ClientSession.DataServices.SaveEntity(controller);
                        }
                        ActionHelpers.ConnectToController(id);
                    }
                }
            }
        }

        private void DisconnectSelectedControllers(object sender, ItemClickEventArgs e)
        {
            // The same pattern as connect: the permission is checked once, before any controller
            // in the selection is processed.
            if (!ClientContext.ClientSession.Permissions.HasPermission(x => x.Controllers.Disconnect))
                throw new SecurityException(TS.Translate("You do not have permission to disconnect from Controllers"));

            foreach (var node in treeList.Selection.OfType<DevExpress.XtraTreeList.Nodes.TreeListNode>())
            {
                if (node != null)
                {
                    var record = treeList.GetDataRecordByNode(node) as HardwareTreeItem;
                    if (record != null && record.Value != null && record.Value._Type == HardwareInfoType.Controller)
                    {
                        DisconnectController(record.Value);
                    }
                }
            }
        }


        /// <summary>
        /// Marks one controller Offline in the database and then sends it a Disconnect command. Any
        /// exception from the lookup, the save or the send is caught and shown with the
        /// controller's name. Because of this, a failure on one controller does not stop the loop
        /// over the rest of the selection.
        /// </summary>
        void DisconnectController(HardwareInfo controllerHardware)
        {
            try
            {
                var controller = ClientContext.ClientSession.DataServices.GetObjectById<Controller>(controllerHardware._ID);
                if (controller == null)
                    return;
                // The entity is saved only when its mode actually changes, so a controller already
                // Offline just gets the command.
                if (controller.ConnectionMode != Controller.ConnectionModes.Offline)
                {
                    controller.ConnectionMode = Controller.ConnectionModes.Offline;
                    ClientContext.ClientSession.DataServices.SaveEntity(controller);
                }

                // The command is addressed by the HardwareInfo ID, while the entity lookup above
                // uses _ID.
                ClientContext.ClientSession.Services.HardwareServices.SendControllerCommand(controllerHardware.ID, ControllerOperationMessage.Operation.Disconnect);
            }
            catch (Exception ex)
            {
                MessageBox.Show(TS.TranslateFS("Could not disconnect controller '{0}'\r\n{1}", controllerHardware.Name, ex.Message));
            }
        }

        /// <summary>
        /// Sends the server-to-controller resync (isServerRecord true) to each selected controller.
        /// Unlike the controller-to-server handler below, it has no read-channel check.
        /// </summary>
        private void ResyncSelectedControllers(object sender, ItemClickEventArgs e)
        {
            foreach (var item in treeList.Selection.OfType<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(treeList.GetDataRecordByNode).OfType<HardwareTreeItem>().Where(x => x.Value != null && x.Value._Type == HardwareInfoType.Controller))
            {
                SendResyncCommand(item.Value, item.Name, true);
            }
        }


        private void ResyncOnlineControllers(object sender, ItemClickEventArgs e)
        {
            // The selection is materialised with ToList because it is enumerated twice: once for
            // the query and once for sending.
            var items = treeList.Selection.OfType<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(treeList.GetDataRecordByNode).OfType<HardwareTreeItem>().Where(x => x.Value != null && x.Value._Type == HardwareInfoType.Controller).ToList();
            // Loads the Controller entities whose ID equals a selected item's ID.ID, cast to long,
            // so the read-channel setting can be checked.
            var controllers = ClientContext.ClientSession.DataServices.Query<Controller>().Where(c => items.Select(hw => hw.Value.ID.ID).Contains((long)c.ID)).ToList();

            // Controller-to-server resync is refused for the whole selection if any selected
            // controller has its read channel disabled (upload sync behaviour). The check happens
            // before any command is sent, so a refusal sends nothing at all.
            if (controllers.Any(c => c.UploadSyncBehaviour == Controller.UploadSyncBehaviours.DisableReadChannel))
            {
                XtraMessageBox.Show(TS.Translate("Unable to Resynchronize (Controller -> Server): The Read Channel is disabled on 1 or more of the selected Controllers"), TS.Translate("Unable To Resynchronise"));
                return;
            }

            foreach (var item in items)
            {
                SendResyncCommand(item.Value, item.Name, false);
            }
        }

        /// <summary>
        /// Sends SendTimeTemplates to each selected controller. This handler does not catch
        /// exceptions, so a failed send ends the loop.
        /// </summary>
        private void SendSelectedOperation(object sender, ItemClickEventArgs e)
        {
            foreach (var node in treeList.Selection.OfType<DevExpress.XtraTreeList.Nodes.TreeListNode>())
            {
                var record = treeList.GetDataRecordByNode(node) as HardwareTreeItem;
                if (record != null && record.Value != null && record.Value._Type == HardwareInfoType.Controller)
                {
                    ClientContext.ClientSession.Services.HardwareServices.SendControllerCommand(record.Value.ID, ControllerOperationMessage.Operation.SendTimeTemplates);
                }
            }
        }

        /// <summary>
        /// Acts only on the focused item, not the selection, and opens the controller file browser
        /// owned by this control.
        /// </summary>
        private void ShowControllerDetails(object sender, ItemClickEventArgs e)
        {
            var hardware = currentItem as HardwareTreeItem;
            if (hardware != null && hardware.Value._Type == HardwareInfoType.Controller)
            {
                var id = (int)hardware.Value._ID;
                var controller = ClientContext.ClientSession.DataServices.GetObjectById<Controller>(id);
                ControllerFileBrowser.CreateBrowserForm(controller).Show(this);
            }
        }

        /// <summary>
        /// The settings form receives only the controller ID; loading the entity is left to the
        /// form.
        /// </summary>
        private void ShowControllerSettings(object sender, ItemClickEventArgs e)
        {
            var hardware = currentItem as HardwareTreeItem;
            if (hardware != null && hardware.Value._Type == HardwareInfoType.Controller)
            {
                var id = (int)hardware.Value._ID;

                var form = new ControllerSettingsForm { ControllerID = id };
                form.Show(this);
            }
        }

        /// <summary>
        /// The review pointer form is owned by the main form through its Owner property and shown
        /// modeless.
        /// </summary>
        private void ShowControllerWindow(object sender, ItemClickEventArgs e)
        {
            var hardware = currentItem as HardwareTreeItem;
            if (hardware != null && hardware.Value._Type == HardwareInfoType.Controller)
            {
                var id = (int)hardware.Value._ID;
                var form = new MoveReviewPointerForm(ClientContext.ClientSession.DataServices.GetObjectById<Controller>(id)) { Owner = ClientMetadataHolder.Instance.MainForm };
                form.Show();
            }
        }

        /// <summary>
        /// Opens the licences form for the focused controller, owned by the main form.
        /// </summary>
        void ShowControllerForm()
        {
            var hardware = currentItem as HardwareTreeItem;
            if (hardware != null && hardware.Value._Type == HardwareInfoType.Controller)
            {
                var form = new ControllerLicensesForm(ClientContext.ClientSession.DataServices.GetObjectById<Controller>((int)hardware.Value._ID));
                form.Show(ClientMetadataHolder.Instance.MainForm);
                
            }
        }

        private void SendStatusRequest(object sender, ItemClickEventArgs e)
        {
            var hardware = currentItem as HardwareTreeItem;
            if (hardware == null || hardware.Value._Type != HardwareInfoType.Controller)
                return;
            // The operation sent is ControllerReset, addressed by the HardwareInfo ID.
            ClientContext.ClientSession.Services.HardwareServices.SendControllerCommand(hardware.Value.ID, ControllerOperationMessage.Operation.ControllerReset);
        }

        /// <summary>
        /// Uses the control module key of the focused controller: module number 1 under the
        /// controller id. If the controller entity exists, that module is focused. Otherwise a new
        /// ControlModule is created and opened in the editor.
        /// </summary>
        private void ToggleControlModule(object sender, ItemClickEventArgs e)
        {
            var hardware = currentItem as HardwareTreeItem;
            if (hardware == null || hardware.Value == null || hardware.Value._Type != HardwareInfoType.Controller)
                return;



            // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535, so larger
            // ids end the handler here.
            var id = System.Convert.ToUInt16(hardware.Value._ID);
            var nk = NaturalKey.Create(id, EntityType.MODULE, 1);

            // The lookup uses the ushort id, so it uses the same value as the key built above.
            var controller = ClientContext.ClientSession.DataServices.GetObjectById<Controller>(id);
            if (controller != null)
            {
                ClientMetadataHolder.Instance.FocusEntity(typeof (ControlModule), nk);
            }
            else
            {
                ControlModule module = ClientMetadataHolder.Instance.CreateEntity(typeof (ControlModule), id) as ControlModule;
                ClientMetadataHolder.Instance.OpenEntityEditor(module, true);
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Reboots only the focused item, and only when it is a controller.
        /// </summary>
        void SendRebootCommand()
        {
            var rootItem = currentItem as HardwareTreeItem;
            if (rootItem == null || rootItem.Value._Type != HardwareInfoType.Controller)
                return;

            ClientContext.ClientSession.Services.HardwareServices.SendControllerCommand(rootItem.Value.ID, ControllerOperationMessage.Operation.Reboot);
        }

        /// <summary>
        /// Chooses the resync direction from isServerRecord: true gives
        /// ResynchroniseServerToController and false gives ResynchroniseControllerToServer. Send
        /// failures are caught and shown using the given display name, so one failure does not stop
        /// the callers' loops.
        /// </summary>
        void SendResyncCommand(HardwareInfo controllerHardware, string controllerName, bool isServerRecord)
        {
            if (controllerHardware._Type != HardwareInfoType.Controller)
                return;

            try
            {
                var operation = isServerRecord ? ControllerOperationMessage.Operation.ResynchroniseServerToController : ControllerOperationMessage.Operation.ResynchroniseControllerToServer;
                ClientContext.ClientSession.Services.HardwareServices.SendControllerCommand(controllerHardware.ID, operation);
            }
            catch (Exception ex)
            {
                MessageBox.Show(TS.TranslateFS("Could not re-synchronize controller '{0}'\r\n{1}", controllerName, ex.Message));
            }
        }

        /// <summary>
        /// Sends op to a LAN module. For a controller item, the target is its module 1, built with
        /// the same key shape ToggleControlModule uses. A LAN module item is used directly, and any
        /// other type returns without sending.
        /// </summary>
        void SendControllerOperation(ControllerOperationMessage.Operation op)
        {
            var hardware = currentItem as HardwareTreeItem;
            if (hardware == null)
                return;

            HardwareInfoID hwId;
            switch (hardware.Value._Type)
            {
                case HardwareInfoType.Controller:
                    hwId = new HardwareInfoID(HardwareInfoType.LANModule, NaturalKey.Create((ushort) hardware.Value._ID, EntityType.MODULE, 1));
                    break;
                case HardwareInfoType.LANModule:
                    hwId = hardware.Value.ID;
                    break;
                default:
                    return;
            }

            // The message is built before any prompts, so the cases below only add fields or
            // cancel by returning.
            var msg = new ControllerOperationMessage
            {
                Action = op,
                EntityKey = hwId.NaturalKey
            };

            switch (op)
            {
                case ControllerOperationMessage.Operation.Disable:
                    // Anything but OK, including closing the box, cancels the disable.
                    if (DialogResult.OK != MessageBox.Show(TS.TranslateFS("Are You sure you want to disable {0}\n\nIf this is a 'Legacy' Module the only way to re-enable it will be to power cycle the module!", currentItem.Name), TS.Translate("Disable LAN Module"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                        return;
                    break;

                // Two prompts, each defaulting to "0", ask for the current and the new reader
                // address. Cancelling or leaving either blank aborts. Both values must parse as a
                // byte, for example "300" or "-1" fails, and a failure returns silently without
                // sending.
                case ControllerOperationMessage.Operation.SetOSDPAddress:
                    {
                        var rt = XtraInputBox.Show(this, TS.Translate("Change the OSDP BUS Address of a particular reader.\r\n\r\n    1. Enter the Current OSDP Address:"), TS.Translate("Set OSDP Address"), "0");
                        if (string.IsNullOrWhiteSpace(rt))
                            return;

                        var toAddr = XtraInputBox.Show(this, TS.Translate("Change the OSDP BUS Address of a particular reader.\r\n\r\n    2. Enter the New (intended) OSDP Address"), TS.Translate("Set OSDP Address"), "0");
                        if (string.IsNullOrWhiteSpace(toAddr))
                            return;

                        byte fromAddress, toAddress;
                        if (!byte.TryParse(rt, out fromAddress) || !byte.TryParse(toAddr, out toAddress))
                            return;

                        msg.OSDPFromAddress = fromAddress;
                        msg.OSDPToAddress = toAddress;
                    }
                    break;
            }

            // Only SecurityException is caught here; it is shown with a title built from op's enum
            // description. Other exceptions propagate to the caller.
            try
            {
                ClientContext.ClientSession.Services.HardwareServices.SendControllerCommand(msg);
            }
            catch (SecurityException ex)
            {
                MessageBox.Show(ex.Message, TS.TranslateFS("Unable to {0}", EnumDescriptionTypeConverter.GetEnumDescription(op)));
            }
        }

        #endregion

    }
}
