/*
 * Edits one Door record, with its general fields bound through bindingSource1 and its module, lock
 * and reader programming bound through bindingSource2 to a DoorReaderAssociation. Setting
 * DataSource runs RefreshDoorData, which rebuilds the configuration-dependent bindings, shows the
 * programming tab that matches the configuration type and, for an IntegritiDoorConfiguration,
 * creates or loads the reader association and decides whether the programming group or a warning
 * panel is shown. Edits then cascade through event handlers: a module choice sets the controller
 * and rebuilds the lock list, and a lock or door type change reapplies the door type to the reader
 * programming control. Saving sends the door's change set and the association to the editor
 * services, accepts both and refreshes. Saved layout strings have old control names rewritten
 * before they are restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Integriti.SharedTypes.DTO;

namespace App.Schematics
{
    /// <summary>
    /// Shows the edit details form for the Door entity (Basic and Advanced tabs)
    /// </summary>
    public partial class DoorEditor : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        /// <summary>
        /// The door being edited; it is only assigned through DataSource, where `as Door` turns any
        /// other object into null.
        /// </summary>
        private Door m_dbo;
        /// <summary>
        /// Created once in the constructor over the layout, the advanced property grid and
        /// bindingSource1; each new door is handed to it in RefreshDoorData.
        /// </summary>
        private LayoutBinder m_layoutBinder;
        /// <summary>
        /// Only assigned in UpdateIntegritiControls: a new object for a new door, or the one
        /// fetched from the editor services for an existing door. bindingSource2 and the reader
        /// programming control point at it, and GetChangeStatus and SaveDoorChanges read it.
        /// </summary>
        private DoorReaderAssociation m_doorReaderAssociation;

        public DoorEditor()
        {
            // Must run first, because every control used below is created there.
            InitializeComponent();
            // Fills the direction combo with the SaltoAntipassbackDirection values, so that a
            // value bound later in UpdateDBOInformationBindings can match one of its items.
            ActionHelpers.PopulateEnumItems(m_cmbAntipassbackDirection, typeof(SaltoAntipassbackDirection));
            m_layoutBinder = new LayoutBinder(m_layout, m_propertyGridAdvancedProperties, bindingSource1);
            m_layout.ShowCustomization += m_layout_ShowCustomization;
            m_layout.LayoutVersion = "3";
        }

        /// <summary>
        /// Gets or sets the <see cref="DataSource" />.
        /// </summary>
        /// <value>
        /// The <see cref="DataSource" />.
        /// </value>
        public object DataSource
        {
            get
            {
                return m_dbo;
            }

            set
            {
                m_dbo = value as Door;
                // For a value that is not a Door, m_dbo becomes null and RefreshDoorData returns
                // at once, so the bindings of the previous door stay in place.
                RefreshDoorData();
            }
        }

        /// <summary>
        /// Overridden to specify the default layout when the control is loaded
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // Stores the designer layout as the default before base.OnLoad raises Load, so that
            // RestoreDefaultLayout2 later returns to this layout and not to one changed by a Load
            // handler.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        /// <summary>
        /// When this is set before DataSource, RefreshDoorData applies it to every control in
        /// m_layout and passes it to the property grid; when it is null, no highlighting is
        /// applied.
        /// </summary>
        public IControlHighlighter HighLighting
        {
            get;
            set;
        }

        /// <summary>
        /// Refreshes the controls after an AcceptChanges has been called
        /// </summary>
        public void ReloadDoorBindings()
        {
            // Passing false tells the bound controls to re-read their values only, because the
            // property schema of the Door has not changed.
            bindingSource1.ResetBindings(false);
        }

        /// <summary>
        /// Event raised when the layout customization form for this editor is shown
        /// </summary>
        public event EventHandler CustomizationShown;

        private void m_layout_ShowCustomization(object sender, EventArgs e)
        {
            // The handler receives the customization form as its sender, not the layout control
            // that raised the event.
            if (CustomizationShown != null)
                CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
        }

        public LayoutControl LayoutControl
        {
            get { return m_layout; }
        }

        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            // The string is patched before it is restored so that old control names match the
            // current ones. The tab visibility is then applied again, because the restored layout
            // can carry its own visibility for the two programming tabs.
            m_layout.RestoreLayoutFromString(patchLayout(layout));
            fixControllerControlVisibility();
            this.m_propertyGridAdvancedProperties.RefreshRows();
        }

        private void fixControllerControlVisibility()
        {
            // Only re-runs the tab selection; it is called after a layout restore.
            updateDoorProgrammingLock();
        }

        /// <summary>
        /// Sets whether the layout of the editor may be customized
        /// </summary>
        public void SetCustomizationAllowed(bool state)
        {
            m_layout.AllowCustomization = state;
        }

        public void ToggleCustomizationForm()
        {
            // The mode flag is only reachable through the ILayoutControl interface; the form is
            // shown when the mode is off and hidden when it is on.
            if (!((ILayoutControl)m_layout).EnableCustomizationMode)
                m_layout.ShowCustomizationForm();
            else
                m_layout.HideCustomizationForm();
        }

        protected virtual void RefreshDoorData()
        {
            // A null door leaves every binding and control as it was.
            if (m_dbo is null)
            {
                return;
            }
            //update the highlighting
            if (HighLighting != null)
            {
                // Controls is a non-generic collection, so it is cast to get an
                // IEnumerable<Control>.
                var editControls = m_layout.Controls.Cast<Control>();
                HighLighting.ApplyToControls(editControls);

                m_propertyGridAdvancedProperties.HighLighting = HighLighting;
            }

            // WinForms throws when a second binding is added for the same property of a control.
            // Clearing first lets this method run again on every DataSource set and after each
            // save.
            ClearDataBindings();
            m_layoutBinder.SetDataSource(m_dbo);
            UpdateDBOInformationBindings();

            //always need to set door ID for creating new doors
            bool isNew = m_dbo.IsNew();
            // The ID and the controller can only be edited while the door has not been saved yet.
            m_editID.Properties.ReadOnly = !isNew;
            m_editController.Properties.ReadOnly = !isNew;

            //expand the configuration levels
            BaseRow configLevelRow = this.m_propertyGridAdvancedProperties.GetRowByFieldName("Configuration");
            // The Configuration row is expanded only when the door has a configuration and the
            // grid has that row.
            if (m_dbo.Configuration != null && configLevelRow != null)
                configLevelRow.Expanded = true;

            updateDoorProgrammingLock();

            // The configuration type decides what else is done: an IntegritiDoorConfiguration or a
            // SaltoDoorConfiguration ends the method after its own update, a
            // DormakabaDoorConfiguration hides both antipassback items, and any other type gets
            // nothing more.
            if (m_dbo.Configuration is IntegritiDoorConfiguration integritiConfig)
            {
                UpdateIntegritiControls(integritiConfig);
                return;
            }

            if (m_dbo.Configuration is SaltoDoorConfiguration saltoConfig)
            {
                UpdateSaltoControls(saltoConfig);
                return;
            }

            if (m_dbo.Configuration is DormakabaDoorConfiguration)
            {
                SetSaltoDoorConfigUIOptions(false, true);
            }
        }

        private void updateDoorProgrammingLock()
        {
            // With no configuration, the visibility and the selected tab are left unchanged.
            if (m_dbo.Configuration == null)
                return;

            // Exactly one of the two programming tabs is visible: the Integriti tab for the
            // IntegritiDoor type, and the third-party tab for every other type.
            groupTabIntegritiDoorProgramming.Visibility = (m_dbo.Configuration.ConfigType == DoorConfiguration.DoorConfigType.IntegritiDoor) ? LayoutVisibility.Always : LayoutVisibility.Never;
            groupTabThirdPartyDoorProgramming.Visibility = m_dbo.Configuration.ConfigType != DoorConfiguration.DoorConfigType.IntegritiDoor ? LayoutVisibility.Always : LayoutVisibility.Never;

            var visibleTabGroup = m_dbo.Configuration.ConfigType == DoorConfiguration.DoorConfigType.IntegritiDoor
                                      ? groupTabIntegritiDoorProgramming
                                      : groupTabThirdPartyDoorProgramming;
            // The selected page is only changed when the chosen group is still one of
            // groupProgramming's tab pages.
            if (groupProgramming.TabPages.Contains(visibleTabGroup))
            {
                groupProgramming.SelectedTabPage = visibleTabGroup;
            }
        }

        /// <summary>
        /// Clears all data bindings
        /// </summary>
        private void ClearDataBindings()
        {
            //clear databindings for the advanced door
            this.m_editDoorType.DataBindings.Clear();
            // Only the configuration-dependent bindings are cleared here; the designer bindings,
            // such as Name and Notes, stay in place.
            this.m_editInsideLocation.DataBindings.Clear();
            this.m_editOutsideLocation.DataBindings.Clear();
            this.m_editInsideArea.DataBindings.Clear();
            this.m_editOutsideArea.DataBindings.Clear();
            this.m_chkAntipassbackEnabled.DataBindings.Clear();
            this.m_cmbAntipassbackDirection.DataBindings.Clear();
        }

        /// <summary>
        /// Updates the data bindings specific to the Advanced Integriti / Salto Door controls
        /// </summary>
        private void UpdateDBOInformationBindings()
        {
            // Dotted paths such as "Configuration.InsideLocation" are resolved against the current
            // Door in bindingSource1. Without a configuration, these four editors stay unbound.
            if (m_dbo.Configuration != null)
            {
                //common stuff
                this.m_editInsideLocation.DataBindings.Add("EditValue", bindingSource1, "Configuration.InsideLocation", true);
                this.m_editOutsideLocation.DataBindings.Add("EditValue", bindingSource1, "Configuration.OutsideLocation", true);
                this.m_editInsideArea.DataBindings.Add("EditValue", bindingSource1, "Configuration.InsideArea", true);
                this.m_editOutsideArea.DataBindings.Add("EditValue", bindingSource1, "Configuration.OutsideArea", true);
            }

            if (m_dbo.Configuration is IntegritiDoorConfiguration)
            {
                // OnPropertyChanged writes the chosen door type to the configuration as soon as it
                // changes, not when the editor is validated.
                m_editDoorType.DataBindings.Add("EditValue", bindingSource1, "Configuration.DoorType", true, DataSourceUpdateMode.OnPropertyChanged);
            }
            else if (m_dbo.Configuration is SaltoDoorConfiguration)
            {
                // CheckState is bound rather than Checked, so the checkbox can also show an
                // indeterminate state.
                this.m_chkAntipassbackEnabled.DataBindings.Add("CheckState", bindingSource1, "Configuration.EnableAntipassback", true);
                this.m_cmbAntipassbackDirection.DataBindings.Add("EditValue", bindingSource1, "Configuration.AntipassbackAccessDirection", true);
            }
            // Makes the newly added bindings read the current door's values right away.
            this.bindingSource1.ResetBindings(false);
        }

        private void m_editController_EditValueChanged(object sender, EventArgs e)
        {
            ControllerBase controllerTemp = this.m_editController.EditValue as ControllerBase;
            // Null or an unchanged ID is ignored. When m_editModule_EditValueChanged assigns the
            // controller to the door before setting this editor, the IDs already match and this
            // handler returns, so the handlers do not call each other again.
            if (controllerTemp == null || m_dbo.ControllerID == controllerTemp.ID)
            {
                return;
            }

            //first set the door controller to the selected value - the LAN module
            //will also set the controller to that value, but if the LAN module value
            //is being set, then having the door remember the last one becomes important
            m_dbo.Controller = controllerTemp;
            // The controller can change what the configuration reports, so the tab visibility is
            // evaluated again.
            updateDoorProgrammingLock();
        }

        public void SetModuleAndLock(LANModuleBase module, int doorHole)
        {
            this.m_editModule.EditValue = module;
            // doorHole indexes the ReaderLock values in the order Enum.GetValues returns them
            // (sorted by underlying value); for example, 0 selects the lowest value. An index past
            // the last value makes GetValue throw.
            this.m_editLock.EditValue = Enum.GetValues(typeof(DoorReaderAssociation.ReaderLock)).GetValue(doorHole);

            // The module is set first, because its change handler rebuilds the lock items that the
            // lock value must match.
            this.m_editDoorProgramming.ApplyDoorType(this.m_editDoorType.EditValue as DoorType, (DoorReaderAssociation.ReaderLock)this.m_editLock.EditValue);
        }

        /// <summary>
        /// Updates the GUI elements to reflect the integriti state of a controller change
        /// </summary>
        /// <param name="integritiConfig"></param>
        private void UpdateIntegritiControls(IntegritiDoorConfiguration integritiConfig)
        {
            if (m_dbo.IsNew())
            {
                // A new door gets the first DoorType listed by the data services, or null when
                // none exists.
                integritiConfig.DoorType = ClientContext.ClientSession.DataServices.ListAll<DoorType>().FirstOrDefault();
            }

            //setup the data binding for the door programming editor
            m_editDoorProgramming.DoorSource = m_dbo;
            // A new door gets a fresh association marked fully valid, so the warning panel is
            // hidden and the programming group enabled below.
            if (m_dbo.IsNew())
            {
                // A new association is marked as fully valid, so the check below shows the
                // programming group and hides the warning panel.
                m_doorReaderAssociation = new DoorReaderAssociation(m_dbo);
                m_doorReaderAssociation.SetAllProgrammingValid();
                bindingSource2.DataSource = m_doorReaderAssociation;
                m_editDoorProgramming.ReaderAssociationSource = m_doorReaderAssociation;
                m_editDoorProgramming.ApplyDoorType(integritiConfig.DoorType as DoorType, m_doorReaderAssociation.LockNumber);
            }
            else
            {
                // An existing door loads its saved association by door ID.
                m_doorReaderAssociation = ClientContext.ClientSession.Services.SpecializedEditorServices.GetDoorReaderAssociations(m_dbo.ID);

                //Use a PersistenceContext to intercept the changes to the module
                var doorReaderPersistenceContext = new global::Singletons.RemotePersistenceContext(ClientContext.ClientSession.Services.DefaultPersistenceContext);
                // The wrapping persistence context is only attached when the association has a
                // module; otherwise it is created and not used.
                if (this.m_doorReaderAssociation.Module != null)
                {
                    ORMUtilities.SetPersistenceContext(this.m_doorReaderAssociation.Module, doorReaderPersistenceContext);
                }

                this.bindingSource2.DataSource = m_doorReaderAssociation;
                this.m_editDoorProgramming.ReaderAssociationSource = m_doorReaderAssociation;

                // Changes are accepted after the binding is done, so the loaded state counts as
                // unchanged and GetChangeStatus returns NoChanges until the user edits something.
                this.m_doorReaderAssociation.AcceptChanges();

                m_editDoorProgramming.ApplyDoorType(integritiConfig.DoorType as DoorType, m_doorReaderAssociation.LockNumber);
            }

            //now show/hide the config warning or door editor
            if (this.m_doorReaderAssociation.AllProgrammingValid)
            {
                this.groupIntegritiProgramming.Enabled = true;
                this.layoutConfigWarning.Visibility = LayoutVisibility.Never;
            }
            else
            {
                string configDescription = TS.Translate("Advanced Door Configuration.  To use the basic door editor again, ensure that:");
                foreach (string errorString in m_doorReaderAssociation.ProgrammingErrors)
                {
                    // Each error becomes an indented line. For example, the errors "A" and "B"
                    // give the header, then "\n    - A", then "\n    - B".
                    configDescription += "\n    - " + errorString;
                }

                this.m_lblConfigWarningDescription.Text = configDescription;
                this.groupIntegritiProgramming.Enabled = false;
                // The panel is shown at run time and stays out of the customization view, while
                // the programming group is disabled.
                this.layoutConfigWarning.Visibility = LayoutVisibility.OnlyInRuntime;
            }
        }

        private void m_editModule_EditValueChanged(object sender, EventArgs e)
        {
            LANModuleBase trialModule = this.m_editModule.EditValue as LANModuleBase;
            // Only a LANModuleBase that also implements IDoorAccessModule goes on; null or any
            // other value is ignored.
            if (!(trialModule is IDoorAccessModule doorAccessModule) || trialModule is null)
            {
                return;
            }

            // The door takes the module's controller, and the controller editor is updated to
            // match. Its handler then finds equal IDs and returns.
            m_dbo.Controller = trialModule.Controller;
            m_editController.EditValue = trialModule.Controller;

            SetDoors(doorAccessModule);
            //this updates the information in the door programming editor
            m_editDoorProgramming.LoadReaderChoices(doorAccessModule);
        }

        private void SetDoors(IDoorAccessModule castedModule)
        {
            // The lock list is rebuilt from scratch for the module in question.
            m_editLock.Properties.Items.Clear();

            Array enumLength = Enum.GetValues(typeof(DoorReaderAssociation.ReaderLock));

            //if this is new, we have the module changed so we use the results from that module.
            List<Door> listDoors = castedModule.Doors;

            //get a list of all locks that are free
            List<DoorReaderAssociation.ReaderLock> usedLocks = new List<DoorReaderAssociation.ReaderLock>();

            //set the door names in Lock combobox
            for (int x = 0; x < Math.Min(enumLength.Length, listDoors.Count + 1); x++) //min x because there can be more doors in integrti than on the module, and more than the doorEnum supports
            {
                // The loop stops at the smaller of the number of ReaderLock values and the
                // module's door count plus one. For example, five enum values and two doors give
                // min(5, 3) = 3 items, at x = 0, 1 and 2. Every non-None value at index x maps to
                // door hole x - 1 and door x - 1.
                bool inUse = false;
                var tempEnum = (DoorReaderAssociation.ReaderLock)enumLength.GetValue(x);
                string description = EnumDescriptionTypeConverter.GetEnumDescription(tempEnum);

                if ((DoorReaderAssociation.ReaderLock)enumLength.GetValue(x) != DoorReaderAssociation.ReaderLock.None)
                {
                    DoorHardwareOptions tempDoorHoleOptions = castedModule.DoorHoles[x - 1];
                    Door doorAtHole = listDoors[x - 1];
                    // A lock counts as in use when a door with a different ID sits at that hole,
                    // or when no door is being edited.
                    if (m_dbo == null || (doorAtHole != null && !doorAtHole.ID.Equals(m_dbo.ID)))
                    {
                        description = TS.TranslateFS("{0} {1}: In use by {2}", EnumDescriptionTypeConverter.GetEnumDescription((DoorReaderAssociation.ReaderLock)enumLength.GetValue(x)), tempDoorHoleOptions, listDoors[x - 1].Name);
                        inUse = true;
                    }
                    else
                    {
                        description = TS.TranslateFS("{0} {1}", EnumDescriptionTypeConverter.GetEnumDescription((DoorReaderAssociation.ReaderLock)enumLength.GetValue(x)), tempDoorHoleOptions);
                    }
                }

                // Each item stores the ReaderLock value itself, so the lock combo's EditValue is
                // that enum value.
                m_editLock.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(description.ToString(), enumLength.GetValue(x)));

                // Despite its name, usedLocks collects the non-None locks that no other door
                // occupies.
                if ((DoorReaderAssociation.ReaderLock)enumLength.GetValue(x) != DoorReaderAssociation.ReaderLock.None && !inUse)
                {
                    usedLocks.Add((DoorReaderAssociation.ReaderLock)enumLength.GetValue(x));
                }
            }

            //added this condition to prevent it selecting a new module's last lock.
            if (this.m_doorReaderAssociation.LockNumber == DoorReaderAssociation.ReaderLock.None || m_editLock.SelectedItem == null)
            {
                //pick the first avaialable doorhole
                if (usedLocks.Count > 0)
                {
                    // The first free lock is chosen only when the association has no lock or the
                    // combo has no matching selected item, so an existing choice is not replaced
                    // by a lock from a newly chosen module.
                    m_doorReaderAssociation.LockNumber = usedLocks[0];
                }
            }
        }

        private void selectDoorTypeButton_Click(object sender, ButtonPressedEventArgs e)
        {
            List<FindEntityForm.EntityCategory> qualifiedTypes = new List<FindEntityForm.EntityCategory>();

            EntityInfo door = EntityInfo.Registry.GetTypeInfo(typeof(DoorType));
            EntityInfo qualDoor = EntityInfo.Registry.GetTypeInfo(typeof(QualifiedDoorType));

            // The picker offers two categories, DoorType and QualifiedDoorType, from the entity
            // registry, with no extra filters.
            qualifiedTypes.Add(new FindEntityForm.EntityCategory(door.PluralName, door.IconForDisplay, door.EntityType, null, null));
            qualifiedTypes.Add(new FindEntityForm.EntityCategory(qualDoor.PluralName, qualDoor.IconForDisplay, qualDoor.EntityType, null, null));

            FindEntityForm.CategoryLoadMode siteCodeType = FindEntityForm.CategoryLoadMode.Exclusive;
            var controller = ((ControllerEntity) m_dbo).Controller;
            // The search is scoped to the door's controller and its partition; partition 0 is used
            // when there is no controller.
            int partitionId = (controller == null ? 0 : controller.PartitionID);

            Entity result = FindEntityForm.SelectObject<Entity>(qualifiedTypes, siteCodeType, controller, partitionId);

            if (result != null)
            {
                // Assigning a result fires m_editDoorType_EditValueChanged, which reapplies the
                // programming for the current lock. Cancelling leaves the value unchanged.
                m_editDoorType.EditValue = result;
            }
        }

        private void m_editDoorType_EditValueChanged(object sender, EventArgs e)
        {
            // When the lock combo has no ReaderLock value, for example because no item is
            // selected, the programming control is not updated.
            if (m_editLock.EditValue is DoorReaderAssociation.ReaderLock lockValue)
            {
                m_editDoorProgramming.ApplyDoorType(this.m_editDoorType.EditValue as DoorType, lockValue);
            }
        }

        private void m_editLock_EditValueChanged(object sender, EventArgs e)
        {
            // Same update as for a door type change; either edit reapplies the current door type
            // and lock together.
            if (m_editLock.EditValue is DoorReaderAssociation.ReaderLock msgValue)
            {
                m_editDoorProgramming.ApplyDoorType(this.m_editDoorType.EditValue as DoorType, msgValue);
            }
        }

        private void m_btnSelectHardware_Click(object sender, EventArgs e)
        {
            DoorReaderAssociation.ReaderLock doorHole = (DoorReaderAssociation.ReaderLock)m_editLock.EditValue;
            IDoorAccessModule castedModule = this.m_doorReaderAssociation.Module as IDoorAccessModule;

            // The lock's underlying number minus one gives the hole index. For example, a lock
            // with value 2 uses hole 1, and a value of 0 gives -1 and returns without a message.
            int doorHoleIndex = Convert.ToInt32(doorHole) - 1;
            if ((castedModule == null) || (doorHoleIndex < 0 ))
            {
                return;
            }

            // An index past the module's holes is reported to the user, unlike the cases above.
            if (doorHoleIndex >= castedModule.DoorHoles.Count)
            {
                XtraMessageBox.Show("Invalid Relay Selected");
                return;
            }

            // A clone is edited, so cancelling the dialog leaves the module's hole untouched. The
            // reed and tongue flags are seeded from the association rather than from the hole.
            DoorHardwareOptions doorHwOptionsTemp = (DoorHardwareOptions)castedModule.DoorHoles[doorHoleIndex].Clone();
            doorHwOptionsTemp.EnableReed = m_doorReaderAssociation.EnableReedInput;
            doorHwOptionsTemp.EnableTongue = m_doorReaderAssociation.EnableTongueInput;

            if (ThingEditDialog.EditThing(doorHwOptionsTemp) == DialogResult.OK)
            {
                // After OK, the hole is written back, the lock list is rebuilt so its descriptions
                // show the new options, the flags are copied back to the association, and the
                // programming control re-reads its bindings.
                castedModule.SetDoorHole(doorHoleIndex, doorHwOptionsTemp);
                SetDoors(castedModule);
                this.m_doorReaderAssociation.EnableReedInput = doorHwOptionsTemp.EnableReed;
                this.m_doorReaderAssociation.EnableTongueInput = doorHwOptionsTemp.EnableTongue;
                this.m_editDoorProgramming.RefreshBindings();
            }
        }

        public ValidationOutcome GetChangeStatus()
        {
            // The editor is Dirty when either the door or the association has pending changes.
            if (!m_dbo.GetChanges().HasChanges && !m_doorReaderAssociation.GetChanges().HasChanges)
                return ValidationOutcome.NoChanges;
            else
                return ValidationOutcome.Dirty;
        }

        /// <summary>
        /// Saves the entity
        /// </summary>
        public SaveResult SaveDoorChanges()
        {
            // If the service call throws, neither AcceptChanges call runs and both change sets
            // stay pending; otherwise the result is always Saved.
            ClientContext.ClientSession.Services.SpecializedEditorServices.SaveDoorReaderAssociations(m_dbo.GetChanges(), m_doorReaderAssociation);
            m_dbo.AcceptChanges();
            m_doorReaderAssociation.AcceptChanges();

            // Rebuilds the bindings and reloads or recreates the association from the saved state.
            RefreshDoorData();

            return SaveResult.Saved;
        }

        #region Salto methods

        private void UpdateSaltoControls(SaltoDoorConfiguration saltoConfig)
        {
            // The enabled item is shown, and the direction item only while antipassback is on.
            SetSaltoDoorConfigUIOptions(saltoConfig.EnableAntipassback);
        }

        private void m_chkAntipassbackEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the direction item's visibility in step with the checkbox as the user toggles
            // it.
            SetSaltoDoorConfigUIOptions(this.m_chkAntipassbackEnabled.Checked);
        }

        #endregion Salto methods

        private string patchLayout(string layout)
        {
            // Each Replace adds the "Configuration" prefix to one saved ControlName. The search
            // text starts with ">" right before the old name, so a name that already has the
            // prefix never matches again, and patching the same layout twice changes nothing.
            return layout
                .Replace("<property name=\"ControlName\">WhenOfflineImageComboBoxEdit</property>", "<property name=\"ControlName\">ConfigurationWhenOfflineImageComboBoxEdit</property>")
                .Replace("<property name=\"ControlName\">WarnTimeTimeSpanEdit</property>", "<property name=\"ControlName\">ConfigurationWarnTimeTimeSpanEdit</property>")
                .Replace("<property name=\"ControlName\">TwoBadgeActionImageComboBoxEditEx</property>", "<property name=\"ControlName\">ConfigurationTwoBadgeActionImageComboBoxEditEx</property>")
                .Replace("<property name=\"ControlName\">TenancyAreaCountingCheckEdit</property>", "<property name=\"ControlName\">ConfigurationTenancyAreaCountingCheckEdit</property>")
                .Replace("<property name=\"ControlName\">SuppressAuxReviewCheckEdit</property>", "<property name=\"ControlName\">ConfigurationSuppressAuxReviewCheckEdit</property>")
                .Replace("<property name=\"ControlName\">ReLockModeImageComboBoxEdit</property>", "<property name=\"ControlName\">ConfigurationReLockModeImageComboBoxEdit</property>")
                .Replace("<property name=\"ControlName\">PhysicalTypeImageComboBoxEdit</property>", "<property name=\"ControlName\">ConfigurationPhysicalTypeImageComboBoxEdit</property>")
                .Replace("<property name=\"ControlName\">OutsideLocationIRHyperlinkEdit</property>", "<property name=\"ControlName\">ConfigurationOutsideLocationIRHyperlinkEdit</property>")
                .Replace("<property name=\"ControlName\">OutsideAreaIRHyperlinkEdit</property>", "<property name=\"ControlName\">ConfigurationOutsideAreaIRHyperlinkEdit</property>")
                .Replace("<property name=\"ControlName\">NoPassbackOnExitCheckEdit</property>", "<property name=\"ControlName\">ConfigurationNoPassbackOnExitCheckEdit</property>")
                .Replace("<property name=\"ControlName\">NoPassbackOnEntryCheckEdit</property>", "<property name=\"ControlName\">ConfigurationNoPassbackOnEntryCheckEdit</property>")
                .Replace("<property name=\"ControlName\">LockAuxIRHyperlinkEdit</property>", "<property name=\"ControlName\">ConfigurationLockAuxIRHyperlinkEdit</property>")
                .Replace("<property name=\"ControlName\">LeafDoorIRHyperlinkEdit</property>", "<property name=\"ControlName\">ConfigurationLeafDoorIRHyperlinkEdit</property>")
                .Replace("<property name=\"ControlName\">InterlockIRHyperlinkEdit</property>", "<property name=\"ControlName\">ConfigurationInterlockIRHyperlinkEdit</property>")
                .Replace("<property name=\"ControlName\">InsideLocationIRHyperlinkEdit</property>", "<property name=\"ControlName\">ConfigurationInsideLocationIRHyperlinkEdit</property>")
                .Replace("<property name=\"ControlName\">InsideAreaIRHyperlinkEdit</property>", "<property name=\"ControlName\">ConfigurationInsideAreaIRHyperlinkEdit</property>")
                .Replace("<property name=\"ControlName\">InhibitInputIRHyperlinkEdit</property>", "<property name=\"ControlName\">ConfigurationInhibitInputIRHyperlinkEdit</property>")
                .Replace("<property name=\"ControlName\">FreeAccessTimePeriodIRHyperlinkEdit</property>", "<property name=\"ControlName\">ConfigurationFreeAccessTimePeriodIRHyperlinkEdit</property>")
                .Replace("<property name=\"ControlName\">ForceDebounceTimeSpanEdit</property>", "<property name=\"ControlName\">ConfigurationForceDebounceTimeSpanEdit</property>")
                .Replace("<property name=\"ControlName\">ExitAreaTimedBypassTextEdit</property>", "<property name=\"ControlName\">ConfigurationExitAreaTimedBypassTextEdit</property>")
                .Replace("<property name=\"ControlName\">EntryAreaTimedBypassTextEdit</property>", "<property name=\"ControlName\">ConfigurationEntryAreaTimedBypassTextEdit</property>")
                .Replace("<property name=\"ControlName\">UnlockTimeStandardTimeSpanEdit</property>", "<property name=\"ControlName\">ConfigurationUnlockTimeStandardTimeSpanEdit</property>")
                .Replace("<property name=\"ControlName\">DoorStateFollowsAreaImageComboBoxEdit</property>", "<property name=\"ControlName\">ConfigurationDoorStateFollowsAreaImageComboBoxEdit</property>")
                .Replace("<property name=\"ControlName\">DOTLTimeTimeSpanEdit</property>", "<property name=\"ControlName\">ConfigurationDOTLTimeTimeSpanEdit</property>")
                .Replace("<property name=\"ControlName\">SaveOpenReviewCheckEdit</property>", "<property name=\"ControlName\">ConfigurationSaveOpenReviewCheckEdit</property>")
                .Replace("<property name=\"ControlName\">GenerateDoorNotOpenedReviewCheckEdit</property>", "<property name=\"ControlName\">ConfigurationGenerateDoorNotOpenedReviewCheckEdit</property>")
                .Replace("<property name=\"ControlName\">UnlockTimeHandicappedTimeSpanEdit</property>", "<property name=\"ControlName\">ConfigurationUnlockTimeHandicappedTimeSpanEdit</property>")
                .Replace("<property name=\"ControlName\">DoorActionImageComboBoxEditEx</property>", "<property name=\"ControlName\">ConfigurationDoorActionImageComboBoxEditEx</property>")
                .Replace("<property name=\"ControlName\">ChallengeTimeoutTimeSpanEdit</property>", "<property name=\"ControlName\">ConfigurationChallengeTimeoutTimeSpanEdit</property>")
                .Replace("<property name=\"ControlName\">RequiresOperatorConfirmationCheckEdit</property>", "<property name=\"ControlName\">ConfigurationRequiresOperatorConfirmationCheckEdit</property>")
                // removes the old door type combobox entry from saved layouts
                .Replace("<property name=\"ControlName\">m_editDoorType</property>", "");
        }

        public void RefreshNested()
        {
        }

        public SaveResult GetPaddingOptions()
        {
            // Always reports Completed without doing any work.
            return SaveResult.Completed;
        }

        public ValidationOutcome GetLayoutOptions()
        {
            Door controllerToCheck = m_dbo;
            // A null door, a null configuration or any type other than IntegritiDoor makes the
            // null-conditional comparison true, so the result is Clean; only IntegritiDoor
            // configurations report their real change status.
            if (controllerToCheck?.Configuration?.ConfigType != DoorConfiguration.DoorConfigType.IntegritiDoor)
            {
                return ValidationOutcome.Clean;
            }
            return GetChangeStatus();
        }

        public SaveResult GetMarginOptions()
        {
            Door controllerToCheck = m_dbo;
            // Uses the same test as GetLayoutOptions: only IntegritiDoor configurations are saved
            // here, and every other case returns Completed without saving.
            if (controllerToCheck?.Configuration?.ConfigType != DoorConfiguration.DoorConfigType.IntegritiDoor)
            {
                return SaveResult.Completed;
            }
            return SaveDoorChanges();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposes the container that InitializeComponent registered both binding sources
                // with.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Salto Methods

        private void SetSaltoDoorConfigUIOptions(bool antiPassbackEnabled, bool hideSaltoOnlyControls = false)
        {
            // The hide flag overrides antiPassbackEnabled, and both antipassback items are hidden.
            if (hideSaltoOnlyControls)
            {
                m_layoutAntipassbackEnabled.Visibility = LayoutVisibility.Never;
                m_layoutAntipassbackDirection.Visibility = LayoutVisibility.Never;
                return;
            }

            // The enabled item is made visible, and is only assigned when it is not already
            // Always.
            if (this.m_layoutAntipassbackEnabled.Visibility != LayoutVisibility.Always)
            {
                this.m_layoutAntipassbackEnabled.Visibility = LayoutVisibility.Always;
            }

            this.m_layoutAntipassbackDirection.Visibility = antiPassbackEnabled ? LayoutVisibility.Always : LayoutVisibility.Never;
        }

        #endregion Salto Methods
    }
}
