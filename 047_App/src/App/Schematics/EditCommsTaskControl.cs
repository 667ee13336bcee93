/*
 * Edits one comms task record in a DevExpress layout. Plain fields bind through a single
 * BindingSource, while the task's Programming object is shown in a searchable property grid whose
 * group caption follows the programming type. Assigning DataSource is the entry point: it rebinds
 * the editors, applies any highlighter and locks the address and controller fields unless
 * ORMUtilities reports the record as new. GetMarginOptions writes pending changes and, when the
 * saved task has an active state record, marks that state for restart and offers to restart the
 * task in the background. The remaining members save, load, reset and toggle customization of the
 * layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.UI.ctlIRSearchablePropertyGrid;
using IXLAVO.Util;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace App.Schematics
{
    public class EditCommsTaskControl : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        #region Member Variables

        /// <summary>
        /// Current record as handed to DataSource; it may be any object or null, and the save path
        /// only acts when it is a CommsTask.
        /// </summary>
        private object _MainObject;
        private LayoutBinder _EditWrapper;

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource m_editingBindingSource;
        private IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutController;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private DevExpress.XtraEditors.TextEdit m_editAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutProperties;
        private IRHyperlinkEdit m_editActor;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private IRHyperlinkEdit m_editController;
        private IRHyperlinkEdit SiteIRHyperlinkEdit;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_editType;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_editMode;
        private IRHyperlinkEdit BackupTaskIRHyperlinkEdit;
        private DevExpress.XtraLayout.LayoutControlItem ItemForMode;
        private DevExpress.XtraLayout.LayoutControlItem ItemForBackupTask;
        private DevExpress.XtraLayout.LayoutControlItem ItemForType;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupCommsTaskBasic;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupProgramming;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;

        public EditCommsTaskControl()
        {
            InitializeComponent();
            // Needs InitializeComponent to have run first, since it is built from the layout, grid
            // and binding source that method creates.
            _EditWrapper = new LayoutBinder(this.m_layout, this.m_propertyGrid, this.m_editingBindingSource);

            this.m_layout.ShowCustomization += Layout_ShowCustomization;

            // Type choices are sorted by their description text rather than by enum value.
            foreach (CommsTask.CommsTaskType ctt in Enum.GetValues(typeof(CommsTask.CommsTaskType)).Cast<CommsTask.CommsTaskType>().OrderBy(c => EnumDescriptionTypeConverter.GetEnumDescription(c)))
            {
                this.m_editType.Properties.Items.Add(new ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(ctt), ctt));
            }

            // Mode choices keep the order Enum.GetValues gives, which is by underlying value.
            foreach (CommsTask.CommsTaskMode mode in Enum.GetValues(typeof(CommsTask.CommsTaskMode)))
            {
                this.m_editMode.Properties.Items.Add(new ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(mode), mode));
            }
        }

        public event EventHandler CustomizationShown;
        private void Layout_ShowCustomization(object sender, EventArgs e)
        {
            // Raised only when there is a subscriber; the sender passed on is the layout's
            // customization form, not the layout itself.
            if (this.CustomizationShown != null)
            {
                this.CustomizationShown(((DevExpress.XtraLayout.LayoutControl)sender).CustomizationForm, new EventArgs());
            }
        }

        public IControlHighlighter HighLighting { get; set; }

        public void ReloadBindings()
        {
            // Passing false tells the BindingSource the schema is unchanged, so bound editors only
            // reread their values.
            this.m_editingBindingSource.ResetBindings(false);
        }

        public object DataSource
        {
            get { return this._MainObject; }
            set
            {
                this._MainObject = value;
                OnDataSourceChanged();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, so handlers of the Load event see the layout after
            // SetDefaultLayout.
            this.m_layout.SetDefaultLayout();
            base.OnLoad(e);

        }

        public DevExpress.XtraLayout.LayoutControl LayoutControl
        {
            get
            {
                return this.m_layout;
            }
        }

        public void RestoreDefaultLayout2()
        {
            this.m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return this.m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layoutString)
        {
            this.m_layout.RestoreLayoutFromString(layoutString);
        }

        public void SetCustomizationAllowed(bool allow)
        {
            this.m_layout.AllowCustomization = allow;
        }
        public void ToggleCustomizationForm()
        {
            // EnableCustomizationMode is read through the ILayoutControl interface; when
            // customization is already on, the same call hides the form instead.
            if (!((DevExpress.XtraLayout.ILayoutControl)this.m_layout).EnableCustomizationMode)
            {
                this.m_layout.ShowCustomizationForm();
            }
            else
                this.m_layout.HideCustomizationForm();
        }

        protected virtual void OnDataSourceChanged()
        {
            // Highlighting is applied to the layout's child controls and handed to the grid before
            // the new object is bound.
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(this.m_layout.Controls.Cast<Control>());
                m_propertyGrid.HighLighting = HighLighting;
            }

            this.m_editingBindingSource.DataSource = this._MainObject;

            // Address and controller stay editable only for a new record; this overrides the
            // designer's ReadOnly=false on the controller every time the data source is set.
            this.m_editAddress.Properties.ReadOnly = !ORMUtilities.IsNew(this._MainObject);
            this.m_editController.Properties.ReadOnly = !ORMUtilities.IsNew(this._MainObject);
        }

        private void CommsTaskBindingSource_CurrentChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// BindingComplete fires for each binding, but only the type combo's binding refreshes the
        /// programming grid, so a change of type re-reads commsTask.Programming; with no CommsTask
        /// bound the grid is cleared.
        /// </summary>
        private void m_editingBindingSource_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            CommsTask commsTask = this._MainObject as CommsTask;
            if (e.Binding.Control == this.m_editType)
            {
                if (commsTask == null)
                {
                    SetNewCommsTaskProgramming(null);
                    return;
                }

                SetNewCommsTaskProgramming(commsTask.Programming);
            }
        }

        private void SetNewCommsTaskProgramming(CommsTaskProgramming programming)
        {
            
            this.m_propertyGrid.SelectedObject = programming;
            if (programming == null)
            {
                // Null programming falls back to the same generic caption the designer sets.
                this.layoutGroupProgramming.Text = TS.Translate("Comms Task Programming");
                return;
            }
            // The caption is the enum description of programming.Type followed by " Programming",
            // passed through TranslateFS.
            this.layoutGroupProgramming.Text = TS.TranslateFS("{0} Programming", EnumDescriptionTypeConverter.GetEnumDescription(programming.Type));
        }

        public void RefreshNested()
        {
        }

        public ValidationOutcome GetLayoutOptions()
        {
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            CommsTask commsTask = this._MainObject as CommsTask;

            var localObject = commsTask;

            // Null or unchanged tasks skip all writes and report Completed rather than Saved.
            if (localObject == null || !ORMUtilities.HasChanges(localObject))
            {
                return SaveResult.Completed;
            }

            ClientContext.ClientSession.DataServices.SaveEntity(localObject);

            // State is looked up by the task's ID after the save; a missing or inactive state ends
            // the save with no restart prompt.
            CommsTaskState taskState = ClientContext.ClientSession.Services.DataServices.GetObject<CommsTaskState>(localObject.ID);
            if (taskState == null || !taskState.Active)
            {
                return SaveResult.Saved;
            }

            // RestartRequired is stored before the prompt, so it stays set even when the user
            // answers No.
            taskState.RestartRequired = true;

            ClientContext.ClientSession.DataServices.SaveEntity(taskState);

            string warningMessage = TS.Translate("The Comms Task has changed, would you like to restart it now?");

            if (MessageBox.Show(warningMessage, TS.Translate("Restart Required"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CommsTaskAction commsTaskAction = new CommsTaskAction
                {
                    Entity = localObject,
                    CTType = CommsTaskActionType.Restart,
#pragma warning disable CS0618 // Type or member is obsolete
                    OnAssert = ActionPredicate.TurnOn
#pragma warning restore CS0618 // Type or member is obsolete
                };

                // The restart runs on a pool thread that sleeps 5000 ms and then asserts the
                // action, so this method returns Saved without waiting for it.
                Task.Factory
                    .StartNew
                    (
                        () =>
                        {
                            Thread.Sleep(5000);

#pragma warning disable CS0618 // Type or member is obsolete
                            ClientContext.ClientSession.Services.ControlContext.InvokeAction(commsTaskAction, ActionEdgeType.Assert);
#pragma warning restore CS0618 // Type or member is obsolete
                        }
                    )
                    .ContinueWith(temporaryTask =>
                    {
                        // With NotOnRanToCompletion and NotOnCanceled, this continuation runs only
                        // for a faulted task. ExecuteSynchronously keeps it on the thread that ran
                        // the faulted task, and e is the AggregateException wrapping the failure.
                        var e = temporaryTask.Exception;
                        string strMessage = $"Exception while restarting Comms Task '{localObject.Name}' on controller '{localObject.Controller}'";
                        Log.WriteException(LogLevel.Error, e, strMessage);
                        MessageBox.Show(strMessage);
                    }
                    , TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously);
            }
            
            return SaveResult.Saved;
        }

        public SaveResult GetPaddingOptions() => SaveResult.Completed;

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components such as the binding source; the editors
            // are disposed through the control tree in base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The binding source is typed to CommsTask so bindings resolve before an object is
        /// assigned, and each editor binds EditValue to one CommsTask property. The type combo
        /// alone uses OnPropertyChanged, so a newly picked type is written back at once and
        /// triggers the BindingComplete refresh.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_layout = new IRDataLayoutControl();
            this.m_editActor = new IRHyperlinkEdit();
            this.m_editingBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.m_editAddress = new DevExpress.XtraEditors.TextEdit();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_editController = new IRHyperlinkEdit();
            this.SiteIRHyperlinkEdit = new IRHyperlinkEdit();
            this.m_editType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.m_editMode = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.BackupTaskIRHyperlinkEdit = new IRHyperlinkEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutController = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupCommsTaskBasic = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ItemForType = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForMode = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForBackupTask = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupProgramming = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editingBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackupTaskIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupCommsTaskBasic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForBackupTask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupProgramming)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.m_editAddress);
            this.m_layout.Controls.Add(this.m_propertyGrid);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_editController);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Controls.Add(this.m_editType);
            this.m_layout.Controls.Add(this.m_editMode);
            this.m_layout.Controls.Add(this.BackupTaskIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1110, 303, 499, 479);
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(810, 542);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(15, 163);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(288, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 14;
            // 
            // m_editingBindingSource
            // 
            this.m_editingBindingSource.DataSource = typeof(CommsTask);
            this.m_editingBindingSource.BindingComplete += new System.Windows.Forms.BindingCompleteEventHandler(this.m_editingBindingSource_BindingComplete);
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(161, 203);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(142, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(15, 203);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(142, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 12;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(15, 113);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(288, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            // 
            // m_editAddress
            // 
            this.m_editAddress.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "Address", true));
            this.m_editAddress.Location = new System.Drawing.Point(232, 71);
            this.m_editAddress.Name = "m_editAddress";
            this.m_editAddress.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editAddress.Properties.Appearance.Options.UseFont = true;
            this.m_editAddress.Size = new System.Drawing.Size(71, 22);
            this.m_editAddress.StyleController = this.m_layout;
            this.m_editAddress.TabIndex = 10;
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = PropertyGridDisplayMode.Categorized;
            this.m_propertyGrid.EnableContextMenu = false;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(320, 111);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(473, 414);
            this.m_propertyGrid.TabIndex = 9;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(15, 243);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(288, 284);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // m_editController
            // 
            this.m_editController.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "Controller", true));
            this.m_editController.Location = new System.Drawing.Point(15, 71);
            this.m_editController.Name = "m_editController";
            this.m_editController.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editController.Properties.Appearance.Options.UseFont = true;
            this.m_editController.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editController.Properties.ReadOnly = false;
            this.m_editController.Size = new System.Drawing.Size(213, 22);
            this.m_editController.StyleController = this.m_layout;
            this.m_editController.TabIndex = 6;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(15, 31);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = true;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(288, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 16;
            // 
            // m_editType
            // 
            this.m_editType.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "CommsType", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.m_editType.Location = new System.Drawing.Point(404, 35);
            this.m_editType.Name = "TypeImageComboBoxEdit";
            this.m_editType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editType.Size = new System.Drawing.Size(389, 20);
            this.m_editType.StyleController = this.m_layout;
            this.m_editType.TabIndex = 23;
            this.m_editType.EditValueChanged += new System.EventHandler(this.CommsTaskBindingSource_CurrentChanged);
            // 
            // m_editMode
            // 
            this.m_editMode.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "Mode", true));
            this.m_editMode.Location = new System.Drawing.Point(404, 59);
            this.m_editMode.Name = "ModeImageComboBoxEdit";
            this.m_editMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editMode.Size = new System.Drawing.Size(150, 20);
            this.m_editMode.StyleController = this.m_layout;
            this.m_editMode.TabIndex = 24;
            // 
            // BackupTaskIRHyperlinkEdit
            // 
            this.BackupTaskIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_editingBindingSource, "BackupTask", true));
            this.BackupTaskIRHyperlinkEdit.Location = new System.Drawing.Point(642, 59);
            this.BackupTaskIRHyperlinkEdit.Name = "BackupTaskIRHyperlinkEdit";
            this.BackupTaskIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.BackupTaskIRHyperlinkEdit.Properties.ReadOnly = false;
            this.BackupTaskIRHyperlinkEdit.Size = new System.Drawing.Size(151, 20);
            this.BackupTaskIRHyperlinkEdit.StyleController = this.m_layout;
            this.BackupTaskIRHyperlinkEdit.TabIndex = 25;
            // 
            // Root
            // 
            this.Root.CustomizationFormText = TS.Translate("Main Layout Group");
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup1,
            this.layoutGroupCommsTaskBasic,
            this.layoutGroupProgramming,
            this.splitterItem1});
            this.Root.Location = new System.Drawing.Point(0, 0);
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(810, 542);
            this.Root.Text = TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutController,
            this.layoutAddress,
            this.layoutName,
            this.layoutNotes,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutActor,
            this.ItemForSite});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(298, 522);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutController
            // 
            this.layoutController.Control = this.m_editController;
            this.layoutController.CustomizationFormText = TS.Translate("Controller");
            this.layoutController.Location = new System.Drawing.Point(0, 40);
            this.layoutController.Name = "layoutController";
            this.layoutController.Size = new System.Drawing.Size(217, 42);
            this.layoutController.Text = TS.Translate("Controller");
            this.layoutController.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutController.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutAddress
            // 
            this.layoutAddress.Control = this.m_editAddress;
            this.layoutAddress.CustomizationFormText = TS.Translate("ID");
            this.layoutAddress.Location = new System.Drawing.Point(217, 40);
            this.layoutAddress.MaxSize = new System.Drawing.Size(75, 42);
            this.layoutAddress.MinSize = new System.Drawing.Size(75, 42);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.Size = new System.Drawing.Size(75, 42);
            this.layoutAddress.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutAddress.Text = TS.Translate("ID");
            this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutAddress.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 82);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(292, 50);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 212);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(292, 304);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 172);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(146, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(146, 172);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(146, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 132);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(292, 40);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(292, 40);
            this.ItemForSite.Text = TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutGroupCommsTaskBasic
            // 
            this.layoutGroupCommsTaskBasic.CustomizationFormText = TS.Translate("Comms Task Setup");
            this.layoutGroupCommsTaskBasic.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.ItemForType,
            this.ItemForMode,
            this.ItemForBackupTask});
            this.layoutGroupCommsTaskBasic.Location = new System.Drawing.Point(303, 0);
            this.layoutGroupCommsTaskBasic.Name = "layoutGroupCommsTaskBasic";
            this.layoutGroupCommsTaskBasic.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutGroupCommsTaskBasic.Size = new System.Drawing.Size(487, 76);
            this.layoutGroupCommsTaskBasic.Text = TS.Translate("Comms Task Setup");
            // 
            // ItemForType
            // 
            this.ItemForType.Control = this.m_editType;
            this.ItemForType.CustomizationFormText = TS.Translate("Type");
            this.ItemForType.Location = new System.Drawing.Point(0, 0);
            this.ItemForType.Name = "ItemForType";
            this.ItemForType.Size = new System.Drawing.Size(477, 24);
            this.ItemForType.Text = TS.Translate("Type");
            this.ItemForType.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForMode
            // 
            this.ItemForMode.Control = this.m_editMode;
            this.ItemForMode.CustomizationFormText = TS.Translate("Mode");
            this.ItemForMode.Location = new System.Drawing.Point(0, 24);
            this.ItemForMode.Name = "ItemForMode";
            this.ItemForMode.Size = new System.Drawing.Size(238, 24);
            this.ItemForMode.Text = TS.Translate("Mode");
            this.ItemForMode.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForBackupTask
            // 
            this.ItemForBackupTask.Control = this.BackupTaskIRHyperlinkEdit;
            this.ItemForBackupTask.CustomizationFormText = TS.Translate("Backup Task");
            this.ItemForBackupTask.Location = new System.Drawing.Point(238, 24);
            this.ItemForBackupTask.Name = "ItemForBackupTask";
            this.ItemForBackupTask.Size = new System.Drawing.Size(239, 24);
            this.ItemForBackupTask.Text = TS.Translate("Backup Task");
            this.ItemForBackupTask.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutGroupProgramming
            // 
            this.layoutGroupProgramming.CustomizationFormText = TS.Translate("Programming Details");
            this.layoutGroupProgramming.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutProperties});
            this.layoutGroupProgramming.Location = new System.Drawing.Point(303, 76);
            this.layoutGroupProgramming.Name = "layoutGroupProgramming";
            this.layoutGroupProgramming.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutGroupProgramming.Size = new System.Drawing.Size(487, 446);
            this.layoutGroupProgramming.Text = TS.Translate("Comms Task Programming");
            // 
            // layoutProperties
            // 
            this.layoutProperties.Control = this.m_propertyGrid;
            this.layoutProperties.CustomizationFormText = TS.Translate("Properties");
            this.layoutProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(477, 418);
            this.layoutProperties.Text = TS.Translate("Properties");
            this.layoutProperties.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutProperties.TextSize = new System.Drawing.Size(0, 0);
            this.layoutProperties.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(298, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 522);
            // 
            // EditCommsTaskControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditCommsTask";
            this.Size = new System.Drawing.Size(810, 542);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editingBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editController.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BackupTaskIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupCommsTaskBasic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForBackupTask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupProgramming)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
