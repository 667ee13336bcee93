/*
 * Handles what happens when the user selects schematic elements and then presses, releases or
 * clicks them. A selection change splits the chosen element details into plain selections and
 * field-of-view selections, rebuilds the navigation bar and points the lookup at the matching tree
 * node. Each mouse handler takes the first selected element that has an action id for its event
 * and passes it to ExecuteElementAction. That method resolves the id to an element command, a
 * built-in jump or video target, or an entity instance command. ConfirmAndExecute asks for
 * confirmation and credentials where required, then dispatches on the action's runtime type.
 * Repeated-click mode reruns the mouse-down action from a one-shot System.Threading.Timer that is
 * re-armed after each run and stopped on mouse-up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Schematics;
using IXLAVO.Integriti.Design.Elements;
using IXLAVO.Integriti.VectorGraphics;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using DevExpress.XtraBars.Docking;
using IXLAVO.ORM;
using IXLAVO.Util;
using DevExpress.XtraTreeList.Nodes;

namespace App.Schematics
{
    public partial class SchematicMapControl : XtraUserControl
    {
        /// <summary>
        /// Shows or hides the loading panel and disables the help item while loading, and may be
        /// called from any thread.
        /// </summary>
        void SetProgressVisible(bool isLoading)
        {
            if (loadingPanel.InvokeRequired)
            {
                // Marshals to the UI thread with a blocking Invoke and calls itself again, so the
                // property changes below always run on the thread that owns loadingPanel.
                loadingPanel.Invoke(new System.Windows.Forms.MethodInvoker(() => SetProgressVisible(isLoading)));
                return;
            }
            helpItem.Enabled = !isLoading;
            loadingPanel.Visible = isLoading;
        }

        private void OnElementSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                var presenter = sender as SchematicSelection;
                // Copies each presenter's field-of-view selection onto its element details first,
                // because the split below reads FovSelection.
                foreach (SchematicSelection.SelectedElement element in presenter.Presenters)
                {
                    ((SchematicElementDetails)element.Element.ElementDetails).FovSelection = element.Selection;
                }
                navBar.Items.Clear();
                navBar.Groups.Clear();
                var phrases = presenter.PresentedElements
                    .Select(x => x.ElementDetails)
                    .OfType<SchematicElementDetails>();
                // Elements with no field-of-view selection become selectedElements, which every
                // mouse and click handler reads; elements with one go to elementGroup. The query
                // is deferred and is enumerated once for each list.
                this.selectedElements = phrases.Where(x => x.FovSelection == null).ToList();
                this.elementGroup.SetElements(phrases.Where(x => x.FovSelection != null).ToList());

                BuildNavBar();

                // Runs after selectedElements is replaced, because SelectTreeNode builds its key
                // from the first selected element.
                SelectTreeNode(presenter.VGDocument);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failing element does not escape the
                // selection event.
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Error in OnElementSelectionChanged");
            }
        }

        /// <summary>
        /// An empty id clears the tree selection and the lookup text. Otherwise only a layer of the
        /// current document whose schematic matches is selected; a null document or no match
        /// changes nothing.
        /// </summary>
        private void SelectElementById(object sender, Guid schematicId)
        {
            if (schematicId == Guid.Empty)
            {
                elementTree.Selection.UnselectAll();
                mapLookupItem.EditValue = "";
                return;
            }

            var container = document?.Layers.FirstOrDefault(x => x.Schematic.ID == schematicId);
            if (container != null)
            {
                SelectTreeNode(container);
            }
        }

        /// <summary>
        /// Tree keys are either the schematic id alone or "schematicId:elementId". With an element
        /// selected, the key is the container's schematic id, a colon, then the first selected
        /// element's id.
        /// </summary>
        private void SelectTreeNode(DesignTools.SchematicDocument container)
        {
            TreeListNode node = null;
            if (selectedElements.Any())
            {
                node = elementTree.FindNodeByKeyID(string.Format("{0}:{1}", container.Schematic.ID, selectedElements.First().Element.ID));
            }
            else
            {
                node = elementTree.FindNodeByKeyID(container.Schematic.ID);
            }

            // No node for the key leaves the lookup's current value untouched.
            if (node == null)
            {
                return;
            }

            // isLookupUpdating is set only while EditValue changes, so code that checks it during
            // this assignment sees it set. It is not reset if GetRow throws.
            isLookupUpdating = true;
            mapLookupItem.EditValue = elementTree.GetRow(node.Id);
            isLookupUpdating = false;
        }

        /// <summary>
        /// Timer callback for repeated-click actions. It returns at once when mouse-up has already
        /// cleared the action id or no details are stored.
        /// </summary>
        private void RepeatedActionTick(object state)
        {
            if (repeatedAction.Details == null || repeatedAction.ElementGuid == Guid.Empty)
            {
                return;
            }

            try
            {
                // Invoke blocks this pool thread until the action and the re-arm have finished on
                // the UI thread.
                this.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    this.ExecuteElementAction(repeatedAction.Details, repeatedAction.ElementGuid);

                    // Releasing the button clears the action id, so no further tick is armed after it.
                    if (repeatedAction.ElementGuid != Guid.Empty && repeatedAction.Details.RepeatedActionFrequency > 0)
                    {
                        // One-shot re-arm: the frequency is multiplied by 1000 to get the due time
                        // in milliseconds, and a period of -1 turns off periodic firing. A
                        // frequency of 2 fires the next tick after 2000 ms.
                        this.refreshTimer.Change(repeatedAction.Details.RepeatedActionFrequency * 1000, -1);
                    }
                }));
            }
            catch (Exception ex)
            {
                // The tick runs on a thread-pool thread, where an exception would end the process,
                // e.g. when the control was disposed while a tick was pending.
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Could not perform repeated action");
            }
        }

        /// <summary>
        /// Starts by stopping any pending tick, so a new press does not overlap an earlier repeat.
        /// </summary>
        private void HandleMouseDown(object sender, ElementsSelectedFromJSArgs e)
        {
            try
            {
                if (this.refreshTimer != null)
                {
                    this.refreshTimer.Change(-1, -1);
                }


                // Only the first selected element with a mouse-down action is used; the others are
                // ignored.
                var element = selectedElements.FirstOrDefault(x => x.MouseDownActionId != Guid.Empty);
                if (element == null)
                {
                    return;
                }

                var commandId = element.MouseDownActionId;

                // Repeat needs both the RepeatedClick mode and a positive frequency. Anything else
                // runs the action once, right away.
                if (element.MouseActionMode == MouseActionMode.RepeatedClick && element.RepeatedActionFrequency > 0)
                {
                    // RepeatedActionTick reads both of these fields on every tick.
                    this.repeatedAction.ElementGuid = commandId;
                    this.repeatedAction.Details = element;
                    if (this.refreshTimer == null)
                    {
                        // The first tick runs at once on a thread-pool thread, not the UI thread.
                        // The tick hands the action to the UI thread to run.
                        this.refreshTimer = new System.Threading.Timer(RepeatedActionTick, null, 0, -1);
                    }
                    else
                    {
                        // Re-arms the existing timer as a one-shot, with the element's frequency
                        // as the due time.
                        this.refreshTimer.Change(element.RepeatedActionFrequency, -1);
                    }
                }
                else
                {
                    this.ExecuteElementAction(element, commandId);
                }
            }
            catch (Exception ex)
            {
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Could not perform action on mouse down");
            }
        }

        /// <summary>
        /// Two separate try blocks, so a failure while stopping the timer still lets the mouse-up
        /// action run.
        /// </summary>
        private void HandleMouseUp(object sender, EventArgs e)
        {
            try
            {
                if (this.refreshTimer != null)
                {
                    this.refreshTimer.Change(-1, -1);
                    // Clearing the id makes a tick already in flight return early or skip its
                    // re-arm.
                    this.repeatedAction.ElementGuid = Guid.Empty;
                }
            }
            catch (Exception ex)
            {
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Something went wrong when trying to stop repeated action timer");
            }

            try
            {
                var element = this.selectedElements.FirstOrDefault(x => x.MouseUpActionId != Guid.Empty);
                if (element == null)
                {
                    return;
                }

                var commandId = element.MouseUpActionId;
                this.ExecuteElementAction(element, commandId);
            }
            catch (Exception ex)
            {
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Could not perform action on mouse up");
            }
        }

        private void HandleSingleClick(object sender, EventArgs e)
        {
            try
            {
                // Only the first selected element with a single-click action is used.
                var element = this.selectedElements.FirstOrDefault(x => x.SingleClickActionId != Guid.Empty);
                if (element == null)
                {
                    return;
                }

                var commandId = element.SingleClickActionId;
                this.ExecuteElementAction(element, commandId);
            }
            catch (Exception ex)
            {
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Could not perform action on mouse up");
            }
        }

        /// <summary>
        /// Resolution order: the element's own command list first, then each associated object in
        /// turn. A null element or empty id does nothing.
        /// </summary>
        private void ExecuteElementAction(SchematicElementDetails schematicElement, Guid id)
        {
            if (schematicElement is null || id == Guid.Empty)
            {
                return;
            }

            var forceCommand = schematicElement.CommandList.FirstOrDefault(x => x.ID == id);
            if (forceCommand != null)
            {
                // An element-level command wins, and associated objects are not consulted.
                this.ConfirmAndExecute(forceCommand);
                return;
            }

            foreach (SchematicObjectInfo entityAssociation in schematicElement.ObjectInfos)
            {
                if (entityAssociation.AssociatedObjectTypedId != null)
                {
                    // Jump-to-map and show-video are built-in ids. The first association with a
                    // typed id is itself handed over as the action.
                    if (id == SchematicElementDetails.JumpToMapCommandData.ID ||
                        id == SchematicElementDetails.ShowVideoInSidePanelCommandData.ID)
                    {
                        this.ConfirmAndExecute(entityAssociation.AssociatedObjectTypedId);
                        return;
                    }

                    // Looks the id up in the entity's instance commands. The first association
                    // with a match ends the loop, and a matching command of neither handled kind
                    // ends it without running.
                    var commandAssociation = EntityInfo.Registry.GetInstanceCommands(entityAssociation.AssociatedObject).FirstOrDefault(x => x.ID == id);
                    if (commandAssociation != null)
                    {
                        var command = commandAssociation.Command;
                        if (command is EntityBaseItem)
                        {
                            var commmandForEntity = (EntityBaseItem)command;
                            // The entity is bound to the command before Execute, because the
                            // command acts on whatever entity it holds.
                            commmandForEntity.Entity = entityAssociation.AssociatedObject;
                            command.Execute();
                        }
                        else if (command is EntityCollectionBase)
                        {
                            var commmandForEntity = (EntityCollectionBase)command;
                            commmandForEntity.Entitys = new List<DBObject> { entityAssociation.AssociatedObject };
                            command.Execute();
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles CustomAction, CommandDefinition, CommandContext, TypedIdentifier and
        /// ShowVideoAtPointMenuItem. Any other type passes the checks and then does nothing.
        /// </summary>
        private void ConfirmAndExecute(object action)
        {
            bool askFirst;
            bool isSecure;
            // For a CommandContext, the two flags come from its StartTimer and GotoLocalView. For
            // any other action they are true when any selected element requires validation or
            // credentials.
            if (action is CommandContext wrap)
            {
                action = wrap;
                askFirst = wrap.StartTimer;
                isSecure = wrap.GotoLocalView;
            }
            else
            {
                askFirst = selectedElements.Any(x => x.ActionsRequireValidation);
                isSecure = selectedElements.Any(x => x.ActionsRequireCredentials);
            }

            if (askFirst)
            {
                // The caption stays empty when no branch matches, and the confirmation is still
                // shown.
                var caption = "";
                if (action is CustomAction customAction)
                {
                    caption = customAction.Name;
                }
                else if (action is CommandDefinition command)
                {
                    caption = command.Caption;
                }
                else if (action is TypedIdentifier mapId && typeof(SchematicMap).IsAssignableFrom(mapId.Type))
                {
                    caption = SchematicElementDetails.JumpToMapCommandData.Caption;
                }
                else if (action is TypedIdentifier cctvId && typeof(IntegratedDevice).IsAssignableFrom(cctvId.Type))
                {
                    caption = SchematicElementDetails.ShowVideoInSidePanelCommandData.Caption;
                }
                else if (action is CommandContext)
                {
                    caption = ((CommandContext)action).Command.Caption;
                }
                else if (action is ShowVideoAtPointMenuItem)
                {
                    caption = ((ShowVideoAtPointMenuItem)action).Caption;
                }
                // Cancel, or closing the box, aborts before the credentials step.
                var confirmation = MessageBox.Show(TS.TranslateFS("Are you sure you want to perform the following action:\r\n\r\n{0}", caption), TS.Translate("Action Confirmation"), MessageBoxButtons.OKCancel);

                if (confirmation != DialogResult.OK)
                {
                    return;
                }
            }

            // The credentials check comes after confirmation. Only OK continues, and the dialog is
            // disposed by the using block.
            if (isSecure)
            {
                using (var idf = new ValidateCredentialsDialog())
                {
                    if (idf.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
            }

            // Dispatch on runtime type: the first matching branch runs and returns.
            if (action is CustomAction)
            {
                var customAction = (CustomAction)action;
                this.RunCustomAction(customAction, selectedElements);
                return;
            }
            else if (action is CommandDefinition)
            {
                var command = action as CommandDefinition;
                this.DispatchCommand(command);
                return;
            }
            else if (action is CommandContext)
            {
                this.RunCommand((CommandContext)action);
                return;
            }
            else if (action is TypedIdentifier mapId && typeof(SchematicMap).IsAssignableFrom(mapId.Type))
            {
                this.LoadSchematic(mapId);
                return;
            }
            else if (action is TypedIdentifier cctvId && typeof(CCTVCamera).IsAssignableFrom(cctvId.Type))
            {
                // Loads the camera by id and adds it to the map host with its default PTZ preset.
                // It then moves the camera to the schematic's preset, starts playback and shows
                // the camera panel titled with the camera's name.
                var associatedCcctv = ClientContext.ClientSession.DataServices.GetObjectById<CCTVCamera>(cctvId.ID);

                this.mapHost.AddDevices(
                    new List<IntegratedDeviceWithAssociation>()
                    {
                        new IntegratedDeviceWithAssociation(
                            associatedCcctv,
                            associatedCcctv.DefaultPtzPreset,
                            -1)
                    },
                    true);
                this.GoToElementPreset(associatedCcctv);

                this.mapHost.PlayAt(null);
                cameraPanel.Text = associatedCcctv.Name;
                cameraPanel.Visibility = DockVisibility.Visible;
                return;
            }
            else if (action is ShowVideoAtPointMenuItem)
            {
                this.ExecuteElementGroup((ShowVideoAtPointMenuItem)action);
                return;
            }
        }

        /// <summary>
        /// Collects field-of-view devices from elements that have a field-of-view selection, moving
        /// each integrated device to its preset on the way. It then opens footage for all collected
        /// devices in a single call.
        /// </summary>
        private void ExecuteElementGroup(ShowVideoAtPointMenuItem action)
        {
            List<DBObject> targetDevices = new List<DBObject>();
            foreach (SchematicElementDetails svd in action.Elements)
            {
                // Elements without a field-of-view element are skipped entirely, including their
                // associations.
                var fovElement = svd?.FovSelection?.Element as IFovElement;
                if (fovElement is null)
                {
                    continue;
                }
                
                foreach (SchematicObjectInfo ele in svd.ObjectInfos)
                {
                    // Skips null associations and those that do not expose commands for this
                    // element's presenter.
                    if (ele is null || ele.AssociatedObject is null || !ele.ExposeCommands(svd.ElementPresenter))
                    {
                        continue;
                    }

                    if (ele.AssociatedObject is IFieldOfViewProvider)
                    {
                        // A preset is requested only when the field-of-view element names one and
                        // the object is an IntegratedDevice. The device is added to the list
                        // either way.
                        if (!string.IsNullOrEmpty(fovElement.PresetId) && ele.AssociatedObject is IntegratedDevice)
                        {
                            ClientContext.ClientSession.Services.IntegrationServices.GoToPreset((IntegratedDevice)ele.AssociatedObject, fovElement.PresetId);
                        }
                        targetDevices.Add(ele.AssociatedObject);
                    }
                }
            }

            ActionHelpers.ShowAssociatedCctvFootage(targetDevices, null, new FindOptions(ActionType2.FindAssociatedCameras));
        }

        private void GoToElementPreset(DBObject thisObjectatIndex)
        {
            // If this device has a preset on the schematic then go to that
            if(thisObjectatIndex is IFieldOfViewProvider && thisObjectatIndex is IntegratedDevice)
            {
                // Uses the first selected element associated with this object, and reads the
                // preset id from its field-of-view element when it has one.
                var thisElement = this.selectedElements.FirstOrDefault(e => e.ObjectInfos.Any(o => o.AssociatedObject == thisObjectatIndex))?.FovSelection
                        ?.Element as IFovElement;

                if (thisElement != null && !string.IsNullOrEmpty(thisElement.PresetId))
                {
                    ClientContext.ClientSession.Services.IntegrationServices.GoToPreset((IntegratedDevice)thisObjectatIndex, thisElement.PresetId);
                }
            }
        }
    }
}
