/*
 * Builds a WinForms editor for one GuardTourDefinition and copies edits back into it. Setting
 * DataSource runs Bind, which deserializes the tour's stored step group into the step tree editor,
 * binds the header fields through a BindingSource, and gives each of the six global action lists
 * to its own ScheduleActionsEditor. RefreshNested reverses that flow: it serializes the working
 * step group and reads the six action lists back into the definition, so it must run before the
 * definition is read or checked. GetMarginOptions then checks step names and task licensing,
 * throwing to block the save. The remaining members pass layout save, restore and customization
 * calls through to the layout control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Integriti.Scheduler.Actions;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.Util;

namespace App.Schematics
{
    public class GuardTourDefinitionEditor : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        /// <summary>
        /// The definition under edit and the state shared by the whole class: Bind reads from it,
        /// RefreshNested writes back into it, and the validation methods inspect it.
        /// </summary>
        private GuardTourDefinition _ModifiedGuardTour;
        /// <summary>
        /// Built once over the layout, the settings property grid and the binding source, after
        /// InitializeComponent has created them.
        /// </summary>
        private LayoutBinder _Validator;
        /// <summary>
        /// Set from outside through the HighLighting property; this class only stores it.
        /// </summary>
        private IControlHighlighter _HighLighting;

        public GuardTourDefinitionEditor()
        {
            // Must run first, because the LayoutBinder and the event hookup below both use the
            // controls this call creates.
            InitializeComponent();
            _Validator = new LayoutBinder(m_layout, ctlEditGuardTourSettings, bindingsource);
            m_layout.ShowCustomization += M_layout_ShowCustomization;
        }

        public object DataSource
        {
            get
            {
                return _ModifiedGuardTour;
            }

            set
            {
                // Any value that is not a GuardTourDefinition becomes null, and Bind then returns
                // at once, so the controls keep showing whatever was bound before.
                _ModifiedGuardTour = value as GuardTourDefinition;
                Bind();
            }
        }

        private void Bind()
        {
            if (_ModifiedGuardTour == null)
                return;
            // When the stored step group deserializes to null, an empty group is used and only the
            // tree panel is shown, which hides the edit panel. OnStepChanged shows both panels
            // again once a step is selected.
            var lolo = SerializeHelper.DeserializeItem<GuardTourStepGroup>(_ModifiedGuardTour.XMLSerialisedStepGroup);
            if (lolo == null)
            {
                lolo = new GuardTourStepGroup();

                splitTourEdit.PanelVisibility = SplitPanelVisibility.Panel1;
            }
            // The step editor gets the deserialized copy, not the definition, so tree edits reach
            // the definition only when RefreshNested serializes the group back.
            ctlEditStepCollection.DataSource = lolo;
            // Replaces the design-time type with the live instance, so the name, notes, site and
            // date fields bound in InitializeComponent show this tour.
            bindingsource.DataSource = _ModifiedGuardTour;

            ctlEditGuardTourSettings.SelectedObject = _ModifiedGuardTour;
            // Each global action editor gets the definition's stored value for its list, and
            // RefreshNested reads the same six editors back in the same pairing.
            ctlEditStartActions.DataSource = _ModifiedGuardTour.GlobalStartAction;
            ctlEditEndActions.DataSource = _ModifiedGuardTour.GlobalEndAction;
            ctlEditTooSoonActions.DataSource = _ModifiedGuardTour.GlobalTooSoonAction;
            ctlEditWarningActions.DataSource = _ModifiedGuardTour.GlobalWarningAction;
            ctlEditOverdueActions.DataSource = _ModifiedGuardTour.GlobalOverdueAction;
            ctlEditOutOfSequenceActions.DataSource = _ModifiedGuardTour.GlobalOutOfSequenceAction;
        }

        public void RefreshStepBindings()
        {
            // Passing false tells the binding source that only values changed, not the schema, so
            // the bound header fields simply reread the definition.
            bindingsource.ResetBindings(false);
        }


        public IControlHighlighter HighLighting { get => _HighLighting; set => _HighLighting = value; }
        public event EventHandler CustomizationShown;

        private void M_layout_ShowCustomization(object sender, EventArgs e)
        {
            // The sender passed to subscribers is the layout's customization form, not this
            // control.
            if (CustomizationShown != null)
                CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
        }

        public DevExpress.XtraLayout.LayoutControl LayoutControl
        {
            get
            {
                return m_layout;
            }
        }

        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }
        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }
        public void LoadLayout(string layoutString)
        {
            // The property grid rows are refreshed after the layout is restored, so the grid
            // redraws to match its restored size and place.
            m_layout.RestoreLayoutFromString(layoutString);
            ctlEditGuardTourSettings.RefreshRows();
        }
        public void SetCustomizationAllowed(bool allow)
        {
            m_layout.AllowCustomization = allow;
        }
        public void ToggleCustomizationForm()
        {
            // EnableCustomizationMode is treated as meaning the form is open, so each call flips
            // between showing and hiding it.
            if (!((ILayoutControl)m_layout).EnableCustomizationMode)
            {
                m_layout.ShowCustomizationForm();
            }
            else
            {
                m_layout.HideCustomizationForm();
            }
        }

        
        /// <summary>
        /// Run this before reading DataSource or calling GetMarginOptions, because those work only
        /// on what has been copied into the definition.
        /// </summary>
        public void RefreshNested()
        {
            if (_ModifiedGuardTour == null)
                return;
            // Clearing the focused node and then restoring it makes a focus change in the tree for
            // the current step before the group is serialized. When nothing is focused this step
            // is skipped.
            var node = ctlEditStepCollection?.TourStepsView?.StepTreeList?.FocusedNode;
            if (node != null)
            {
                ctlEditStepCollection.TourStepsView.StepTreeList.SetFocusedNode(null);
                ctlEditStepCollection.TourStepsView.StepTreeList.SetFocusedNode(node);
            }

            // The working group is the top level of the tree. It is always left ordered and takes
            // the tour's name, so a rename in the header also renames the serialized group.
            var lolo
            = ctlEditStepCollection.DataSource;

            //Working List Only:
            if(!lolo.IsOrdered)
            lolo.IsOrdered = true;

            //Top Level Naming Only:

            lolo.Name = _ModifiedGuardTour.Name;

            if (ctlTabTourEdit.SelectedTabPage == tabEditSteps)
            {
                var x = ctlEditCurrentStep.DataSource;
            }

            // This is the inverse of Bind: the group and the six action editors are written back
            // into the definition in the same pairing Bind used to fill them.
            _ModifiedGuardTour.XMLSerialisedStepGroup = SerializeHelper.SerializeItem<GuardTourStepGroup>(lolo);
            _ModifiedGuardTour.GlobalStartAction = ctlEditStartActions.DataSource;
            _ModifiedGuardTour.GlobalEndAction = ctlEditEndActions.DataSource;
            _ModifiedGuardTour.GlobalTooSoonAction = ctlEditTooSoonActions.DataSource;
            _ModifiedGuardTour.GlobalWarningAction = ctlEditWarningActions.DataSource;
            _ModifiedGuardTour.GlobalOverdueAction = ctlEditOverdueActions.DataSource;
            _ModifiedGuardTour.GlobalOutOfSequenceAction = ctlEditOutOfSequenceActions.DataSource;
        }

        /// <summary>
        /// Checks run in a fixed order. Step name errors are thrown first, then a missing
        /// escalation licence throws LicensingException. A missing Guard Tour licence only shows a
        /// warning and the save still completes.
        /// </summary>
        public SaveResult GetMarginOptions()
        {
            HighLightActions();
            if(!HasRequiredTasks())
            {
                throw new LicensingException(TS.Translate("The 'Escalate Alert' task action is not licensed for use."));
            }
            if (!global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.GuardTour))
            {
                MessageBox.Show(TS.Translate("Guard Tour is a separately licensed feature. Tour Definitions can be saved and viewed, but you will not be able to start a Tour with them."),TS.Translate("Unlicensed Feature"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }

            return SaveResult.Completed;
        }

        /// <summary>
        /// Check for duplicate or empty step names.
        /// A Tour Steps output depends on the names of the steps so these need need to be
        /// unique and not empty or whitespace.
        /// </summary>
        private void HighLightActions()
        {
            // GetAllSteps sits behind a lazy query, so it is enumerated again by each of the
            // checks below.
            var stepNames = _ModifiedGuardTour.GetAllSteps().Select(s => s.Name);

            if (stepNames.Any(s => string.IsNullOrWhiteSpace(s)))
            {
                throw new Exception(TS.Translate("One or more steps in this Tour are empty or whitespace. Please ensure that all Steps have a Name that is not empty or whitespace"));
            }

            // Grouping uses default string equality, which is case-sensitive. For steps named A,
            // B, A the result is one entry, A with count 2, while "a" and "A" are never counted as
            // duplicates.
            var groupedNames = stepNames.GroupBy(s => s)  // Group by the step name
                                 .Where(g => g.Count() > 1)  // Filter groups with more than one step
                                 .Select(g => new //This project to select the Count - will allow the result to be tidally converted to a string regardless of number of entries
                                 {
                                     Key = g.Key,  // The duplicate name
                                     Count = g.Count()  // The name count
                                 });


            if (groupedNames.Any())
            {
                // Construct the error message
                var errorMessageBuilder = new StringBuilder();
                // Entries are joined with " | ". For duplicates A twice and B three times the list
                // reads "Name: A, Count: 2\n | Name: B, Count: 3\n", each part passed through
                // TranslateFS.
                foreach (var duplicate in groupedNames)
                {
                    if (errorMessageBuilder.Length > 0)
                        errorMessageBuilder.Append(" | ");
                    errorMessageBuilder.Append(TS.TranslateFS("Name: {0}, Count: {1}\n", duplicate.Key, duplicate.Count));
                }
                throw new Exception(TS.TranslateFS("Duplicate Step Names were found in this Tour. Please ensure that each Step is given a unique Name.\nDuplicates - {0}", errorMessageBuilder.ToString()));
            }
        }

        private bool HasRequiredTasks()
        {
            // Collects every task action for the licence check: the six global lists, then the
            // same six kinds from each step, each flattened so that nested child actions are
            // included.
            var actionList = new List<TaskAction>();
            actionList.AddRange(SerializeHelper.DeserializeItem<TaskAction>(_ModifiedGuardTour.GlobalStartAction).GetFlattenedChildren());
            actionList.AddRange(SerializeHelper.DeserializeItem<TaskAction>(_ModifiedGuardTour.GlobalEndAction).GetFlattenedChildren());
            actionList.AddRange(SerializeHelper.DeserializeItem<TaskAction>(_ModifiedGuardTour.GlobalTooSoonAction).GetFlattenedChildren());
            actionList.AddRange(SerializeHelper.DeserializeItem<TaskAction>(_ModifiedGuardTour.GlobalWarningAction).GetFlattenedChildren());
            actionList.AddRange(SerializeHelper.DeserializeItem<TaskAction>(_ModifiedGuardTour.GlobalOverdueAction).GetFlattenedChildren());
            actionList.AddRange(SerializeHelper.DeserializeItem<TaskAction>(_ModifiedGuardTour.GlobalOutOfSequenceAction).GetFlattenedChildren());

            // The step list is enumerated once for each of the six SelectMany calls below.
            var steps = _ModifiedGuardTour.GetAllSteps();
            actionList.AddRange(steps.SelectMany(q => SerializeHelper.DeserializeItem<TaskAction>(q.StartAction).GetFlattenedChildren()));
            actionList.AddRange(steps.SelectMany(q => SerializeHelper.DeserializeItem<TaskAction>(q.EndAction).GetFlattenedChildren()));
            actionList.AddRange(steps.SelectMany(q => SerializeHelper.DeserializeItem<TaskAction>(q.TooSoonAction).GetFlattenedChildren()));
            actionList.AddRange(steps.SelectMany(q => SerializeHelper.DeserializeItem<TaskAction>(q.WarningAction).GetFlattenedChildren()));
            actionList.AddRange(steps.SelectMany(q => SerializeHelper.DeserializeItem<TaskAction>(q.OverdueAction).GetFlattenedChildren()));
            actionList.AddRange(steps.SelectMany(q => SerializeHelper.DeserializeItem<TaskAction>(q.OutOfSequenceAction).GetFlattenedChildren()));

            // Any Escalate action, at any depth, in any global list or any step list, needs the
            // AdvancedAlertFeatures feature. Other action types never fail this check.
            if (actionList.Any(a => a.ActionType == TaskActionType.EscalateAlert) && !global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.AdvancedAlertFeatures))
            {
                return false;
            }
            return true;
        }

        public ValidationOutcome GetLayoutOptions()
        {
            // Always returns Clean. This editor adds no layout-level validation.
            return ValidationOutcome.Clean;
        }

        public SaveResult GetPaddingOptions()
        {
            // Always returns Completed. It performs no work.
            return SaveResult.Completed;
        }


        /// <summary>
        /// Wired to the step tree's StepsChanged event in InitializeComponent. Tab headers are
        /// hidden, so in this class this handler is the only place that switches between the step
        /// page and the settings page.
        /// </summary>
        private void OnStepChanged(object sender , GuardTourStepEventArgs args)
        {
            // Undoes the tree-only view that Bind sets for a tour with no stored step group.
            splitTourEdit.PanelVisibility = SplitPanelVisibility.Both;
            if (ctlTabTourEdit.SelectedTabPage == tabEditSteps)
            {
                var dataSource = ctlEditCurrentStep.DataSource; //This triggers validation.
            }

            // Choosing the base group shows the tour-wide settings. Any other node is edited as a
            // single step.
            if (args.IsBaseGroup == false)
            {

                // Get the selected step details and pass them to the control
                ctlEditCurrentStep.DataSource = args.TourStep;
                // The advanced action editing is shown only for steps inside an ordered group.
                ctlEditCurrentStep.AdvancedActionsVisible = args.IsInOrderedGroup;

                // Show the step tabs.
                ctlTabTourEdit.SelectedTabPage = tabEditSteps;
            }
            else
            {
                ctlTabTourEdit.SelectedTabPage = tabEditTourSettings;
            }
        }

        /// <summary>
        /// components is never assigned in this class, so only the base dispose does work here.
        /// Child controls are released through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. The header editors bind to the Site, Name, ModifiedBy,
        /// CreationDate, ModifiedDate and Notes properties through bindingsource, with both dates
        /// and ModifiedBy read-only. Each global action editor is given its own context type, and
        /// both tab controls hide their headers.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_layout = new IRDataLayoutControl();
            this.splitTourEdit = new DevExpress.XtraEditors.SplitContainerControl();
            this.ctlEditStepCollection = new GuardTourStepCollectionEditor();
            this.ctlTabTourEdit = new DevExpress.XtraTab.XtraTabControl();
            this.tabEditSteps = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditCurrentStep = new GuardTourStepEditor();
            this.tabEditTourSettings = new DevExpress.XtraTab.XtraTabPage();
            this.splitTourSettingsEdit = new DevExpress.XtraEditors.SplitContainerControl();
            this.ctlTabGlobalActions = new DevExpress.XtraTab.XtraTabControl();
            this.tabGlobalStartAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditStartActions = new ScheduleActionsEditor();
            this.lblGlobalStartDesc = new DevExpress.XtraEditors.LabelControl();
            this.tabGlobalEndAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditEndActions = new ScheduleActionsEditor();
            this.lblGlobalEndDesc = new DevExpress.XtraEditors.LabelControl();
            this.tabGlobalTooSoonAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditTooSoonActions = new ScheduleActionsEditor();
            this.lblGlobalTooSoonDesc = new DevExpress.XtraEditors.LabelControl();
            this.tabGlobalWarningAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditWarningActions = new ScheduleActionsEditor();
            this.lblGlobalWarning = new DevExpress.XtraEditors.LabelControl();
            this.tabGlobalOverdueAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditOverdueActions = new ScheduleActionsEditor();
            this.lblGlobalOverdueDesc = new DevExpress.XtraEditors.LabelControl();
            this.tabGlobalSkippedAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditOutOfSequenceActions = new ScheduleActionsEditor();
            this.lblGlobalSkippedDesc = new DevExpress.XtraEditors.LabelControl();
            this.ctlEditGuardTourSettings = new SearchablePropertyGrid();
            this.dateLastModified = new DevExpress.XtraEditors.DateEdit();
            this.bindingsource = new System.Windows.Forms.BindingSource();
            this.memoNotes = new DevExpress.XtraEditors.MemoEdit();
            this.dateCreated = new DevExpress.XtraEditors.DateEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.hyperlinkSite = new IRHyperlinkEdit();
            this.hyperlinkLastModifiedBy = new IRHyperlinkEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForName = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForLastModifiedBy = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForLastModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.TabForSteps = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitTourEdit)).BeginInit();
            this.splitTourEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlTabTourEdit)).BeginInit();
            this.ctlTabTourEdit.SuspendLayout();
            this.tabEditSteps.SuspendLayout();
            this.tabEditTourSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitTourSettingsEdit)).BeginInit();
            this.splitTourSettingsEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctlTabGlobalActions)).BeginInit();
            this.ctlTabGlobalActions.SuspendLayout();
            this.tabGlobalStartAction.SuspendLayout();
            this.tabGlobalEndAction.SuspendLayout();
            this.tabGlobalTooSoonAction.SuspendLayout();
            this.tabGlobalWarningAction.SuspendLayout();
            this.tabGlobalOverdueAction.SuspendLayout();
            this.tabGlobalSkippedAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateLastModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateLastModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkSite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkLastModifiedBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForLastModifiedBy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForLastModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabForSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            this.SuspendLayout();
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.splitTourEdit);
            this.m_layout.Controls.Add(this.dateLastModified);
            this.m_layout.Controls.Add(this.memoNotes);
            this.m_layout.Controls.Add(this.dateCreated);
            this.m_layout.Controls.Add(this.txtName);
            this.m_layout.Controls.Add(this.hyperlinkSite);
            this.m_layout.Controls.Add(this.hyperlinkLastModifiedBy);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(591, 420, 564, 483);
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(1325, 630);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("irDataLayoutControl1");
            // 
            // splitTourEdit
            // 
            this.splitTourEdit.Horizontal = false;
            this.splitTourEdit.Location = new System.Drawing.Point(295, 12);
            this.splitTourEdit.Name = "splitTourEdit";
            this.splitTourEdit.Panel1.Controls.Add(this.ctlEditStepCollection);
            this.splitTourEdit.Panel1.Text = TS.Translate("Panel1");
            this.splitTourEdit.Panel2.CaptionLocation = DevExpress.Utils.Locations.Top;
            this.splitTourEdit.Panel2.Controls.Add(this.ctlTabTourEdit);
            this.splitTourEdit.Panel2.ShowCaption = true;
            this.splitTourEdit.Panel2.Text = TS.Translate("Edit");
            this.splitTourEdit.Size = new System.Drawing.Size(1018, 606);
            this.splitTourEdit.SplitterPosition = 256;
            this.splitTourEdit.TabIndex = 19;
            this.splitTourEdit.Text = TS.Translate("splitContainerControl1");
            // 
            // ctlEditStepCollection
            // 
            this.ctlEditStepCollection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditStepCollection.Location = new System.Drawing.Point(0, 0);
            this.ctlEditStepCollection.Name = "ctlEditStepCollection";
            this.ctlEditStepCollection.Size = new System.Drawing.Size(1018, 256);
            this.ctlEditStepCollection.TabIndex = 0;
            this.ctlEditStepCollection.StepsChanged += new System.EventHandler<GuardTourStepEventArgs>(this.OnStepChanged);
            // 
            // ctlTabTourEdit
            // 
            this.ctlTabTourEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlTabTourEdit.Location = new System.Drawing.Point(0, 0);
            this.ctlTabTourEdit.Name = "ctlTabTourEdit";
            this.ctlTabTourEdit.SelectedTabPage = this.tabEditSteps;
            this.ctlTabTourEdit.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.ctlTabTourEdit.Size = new System.Drawing.Size(1018, 345);
            this.ctlTabTourEdit.TabIndex = 0;
            this.ctlTabTourEdit.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabEditSteps,
            this.tabEditTourSettings});
            // 
            // tabEditSteps
            // 
            this.tabEditSteps.Controls.Add(this.ctlEditCurrentStep);
            this.tabEditSteps.Name = "tabEditSteps";
            this.tabEditSteps.Size = new System.Drawing.Size(1012, 317);
            this.tabEditSteps.Text = TS.Translate("Edit Step");
            // 
            // ctlEditCurrentStep
            // 
            this.ctlEditCurrentStep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditCurrentStep.Location = new System.Drawing.Point(0, 0);
            this.ctlEditCurrentStep.Name = "ctlEditCurrentStep";
            this.ctlEditCurrentStep.Size = new System.Drawing.Size(1012, 317);
            this.ctlEditCurrentStep.TabIndex = 0;
            // 
            // tabEditTourSettings
            // 
            this.tabEditTourSettings.Controls.Add(this.splitTourSettingsEdit);
            this.tabEditTourSettings.Name = "tabEditTourSettings";
            this.tabEditTourSettings.Size = new System.Drawing.Size(1012, 339);
            this.tabEditTourSettings.Text = TS.Translate("Edit Tour Settings");
            // 
            // splitTourSettingsEdit
            // 
            this.splitTourSettingsEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitTourSettingsEdit.Location = new System.Drawing.Point(0, 0);
            this.splitTourSettingsEdit.Name = "splitTourSettingsEdit";
            this.splitTourSettingsEdit.Panel1.Controls.Add(this.ctlTabGlobalActions);
            this.splitTourSettingsEdit.Panel1.Text = TS.Translate("Panel1");
            this.splitTourSettingsEdit.Panel2.Controls.Add(this.ctlEditGuardTourSettings);
            this.splitTourSettingsEdit.Panel2.Text = TS.Translate("Panel2");
            this.splitTourSettingsEdit.Size = new System.Drawing.Size(1012, 339);
            this.splitTourSettingsEdit.SplitterPosition = 740;
            this.splitTourSettingsEdit.TabIndex = 0;
            this.splitTourSettingsEdit.Text = TS.Translate("splitContainerControl1");
            // 
            // ctlTabGlobalActions
            // 
            this.ctlTabGlobalActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlTabGlobalActions.Location = new System.Drawing.Point(0, 0);
            this.ctlTabGlobalActions.Name = "ctlTabGlobalActions";
            this.ctlTabGlobalActions.SelectedTabPage = this.tabGlobalStartAction;
            this.ctlTabGlobalActions.Size = new System.Drawing.Size(740, 339);
            this.ctlTabGlobalActions.TabIndex = 0;
            this.ctlTabGlobalActions.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabGlobalStartAction,
            this.tabGlobalEndAction,
            this.tabGlobalTooSoonAction,
            this.tabGlobalWarningAction,
            this.tabGlobalOverdueAction,
            this.tabGlobalSkippedAction});
            // 
            // tabGlobalStartAction
            // 
            this.tabGlobalStartAction.Controls.Add(this.ctlEditStartActions);
            this.tabGlobalStartAction.Controls.Add(this.lblGlobalStartDesc);
            this.tabGlobalStartAction.Name = "tabGlobalStartAction";
            this.tabGlobalStartAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabGlobalStartAction.Size = new System.Drawing.Size(734, 311);
            this.tabGlobalStartAction.Text = TS.Translate("Global Start Action");
            // 
            // ctlEditStartActions
            // 
            this.ctlEditStartActions.ContextType = typeof(GuardTourContext);
            this.ctlEditStartActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditStartActions.Location = new System.Drawing.Point(5, 28);
            this.ctlEditStartActions.Name = "ctlEditStartActions";
            this.ctlEditStartActions.Size = new System.Drawing.Size(724, 278);
            this.ctlEditStartActions.TabIndex = 1;
            // 
            // lblGlobalStartDesc
            // 
            this.lblGlobalStartDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGlobalStartDesc.Location = new System.Drawing.Point(5, 5);
            this.lblGlobalStartDesc.Name = "lblGlobalStartDesc";
            this.lblGlobalStartDesc.Padding = new System.Windows.Forms.Padding(5);
            this.lblGlobalStartDesc.Size = new System.Drawing.Size(308, 23);
            this.lblGlobalStartDesc.TabIndex = 0;
            this.lblGlobalStartDesc.Text = TS.Translate("Actions automatically executed when a Step in the Tour starts");
            // 
            // tabGlobalEndAction
            // 
            this.tabGlobalEndAction.Controls.Add(this.ctlEditEndActions);
            this.tabGlobalEndAction.Controls.Add(this.lblGlobalEndDesc);
            this.tabGlobalEndAction.Name = "tabGlobalEndAction";
            this.tabGlobalEndAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabGlobalEndAction.Size = new System.Drawing.Size(734, 289);
            this.tabGlobalEndAction.Text = TS.Translate("Global End Action");
            // 
            // ctlEditEndActions
            // 
            this.ctlEditEndActions.ContextType = typeof(GuardTourContext);
            this.ctlEditEndActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditEndActions.Location = new System.Drawing.Point(5, 28);
            this.ctlEditEndActions.Name = "ctlEditEndActions";
            this.ctlEditEndActions.Size = new System.Drawing.Size(724, 256);
            this.ctlEditEndActions.TabIndex = 1;
            // 
            // lblGlobalEndDesc
            // 
            this.lblGlobalEndDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGlobalEndDesc.Location = new System.Drawing.Point(5, 5);
            this.lblGlobalEndDesc.Name = "lblGlobalEndDesc";
            this.lblGlobalEndDesc.Padding = new System.Windows.Forms.Padding(5);
            this.lblGlobalEndDesc.Size = new System.Drawing.Size(339, 23);
            this.lblGlobalEndDesc.TabIndex = 0;
            this.lblGlobalEndDesc.Text = TS.Translate("Actions automatically executed when a Step in the Tour is completed");
            // 
            // tabGlobalTooSoonAction
            // 
            this.tabGlobalTooSoonAction.Controls.Add(this.ctlEditTooSoonActions);
            this.tabGlobalTooSoonAction.Controls.Add(this.lblGlobalTooSoonDesc);
            this.tabGlobalTooSoonAction.Name = "tabGlobalTooSoonAction";
            this.tabGlobalTooSoonAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabGlobalTooSoonAction.Size = new System.Drawing.Size(734, 289);
            this.tabGlobalTooSoonAction.Text = TS.Translate("Global Too Soon Action");
            // 
            // ctlEditTooSoonActions
            // 
            this.ctlEditTooSoonActions.ContextType = typeof(GuardTourTooSoonContext);
            this.ctlEditTooSoonActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditTooSoonActions.Location = new System.Drawing.Point(5, 28);
            this.ctlEditTooSoonActions.Name = "ctlEditTooSoonActions";
            this.ctlEditTooSoonActions.Size = new System.Drawing.Size(724, 256);
            this.ctlEditTooSoonActions.TabIndex = 1;
            // 
            // lblGlobalTooSoonDesc
            // 
            this.lblGlobalTooSoonDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGlobalTooSoonDesc.Location = new System.Drawing.Point(5, 5);
            this.lblGlobalTooSoonDesc.Name = "lblGlobalTooSoonDesc";
            this.lblGlobalTooSoonDesc.Padding = new System.Windows.Forms.Padding(5);
            this.lblGlobalTooSoonDesc.Size = new System.Drawing.Size(629, 23);
            this.lblGlobalTooSoonDesc.TabIndex = 0;
            this.lblGlobalTooSoonDesc.Text = TS.Translate("Actions automatically executed when a Step in the Tour is completed before  the Minimum Time has elapsed (configured per step)");
            // 
            // tabGlobalWarningAction
            // 
            this.tabGlobalWarningAction.Controls.Add(this.ctlEditWarningActions);
            this.tabGlobalWarningAction.Controls.Add(this.lblGlobalWarning);
            this.tabGlobalWarningAction.Name = "tabGlobalWarningAction";
            this.tabGlobalWarningAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabGlobalWarningAction.Size = new System.Drawing.Size(734, 289);
            this.tabGlobalWarningAction.Text = TS.Translate("Global Warning Action");
            // 
            // ctlEditWarningActions
            // 
            this.ctlEditWarningActions.ContextType = typeof(GuardTourWarningContext);
            this.ctlEditWarningActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditWarningActions.Location = new System.Drawing.Point(5, 28);
            this.ctlEditWarningActions.Name = "ctlEditWarningActions";
            this.ctlEditWarningActions.Size = new System.Drawing.Size(724, 256);
            this.ctlEditWarningActions.TabIndex = 1;
            // 
            // lblGlobalWarning
            // 
            this.lblGlobalWarning.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGlobalWarning.Location = new System.Drawing.Point(5, 5);
            this.lblGlobalWarning.Name = "lblGlobalWarning";
            this.lblGlobalWarning.Padding = new System.Windows.Forms.Padding(5);
            this.lblGlobalWarning.Size = new System.Drawing.Size(674, 23);
            this.lblGlobalWarning.TabIndex = 0;
            this.lblGlobalWarning.Text = TS.Translate("Actions automatically executed when a Step in the Tour is not completed before the Warning Extra Time has elpased (configured per step)");
            // 
            // tabGlobalOverdueAction
            // 
            this.tabGlobalOverdueAction.Controls.Add(this.ctlEditOverdueActions);
            this.tabGlobalOverdueAction.Controls.Add(this.lblGlobalOverdueDesc);
            this.tabGlobalOverdueAction.Name = "tabGlobalOverdueAction";
            this.tabGlobalOverdueAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabGlobalOverdueAction.Size = new System.Drawing.Size(734, 289);
            this.tabGlobalOverdueAction.Text = TS.Translate("Global Overdue Action");
            // 
            // ctlEditOverdueActions
            // 
            this.ctlEditOverdueActions.ContextType = typeof(GuardTourOverdueContext);
            this.ctlEditOverdueActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditOverdueActions.Location = new System.Drawing.Point(5, 28);
            this.ctlEditOverdueActions.Name = "ctlEditOverdueActions";
            this.ctlEditOverdueActions.Size = new System.Drawing.Size(724, 256);
            this.ctlEditOverdueActions.TabIndex = 1;
            // 
            // lblGlobalOverdueDesc
            // 
            this.lblGlobalOverdueDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGlobalOverdueDesc.Location = new System.Drawing.Point(5, 5);
            this.lblGlobalOverdueDesc.Name = "lblGlobalOverdueDesc";
            this.lblGlobalOverdueDesc.Padding = new System.Windows.Forms.Padding(5);
            this.lblGlobalOverdueDesc.Size = new System.Drawing.Size(676, 23);
            this.lblGlobalOverdueDesc.TabIndex = 0;
            this.lblGlobalOverdueDesc.Text = TS.Translate("Actions automatically executed when a Step in the Tour is not completed before the Overdue Extra Time has elapsed (configured per step)");
            // 
            // tabGlobalSkippedAction
            // 
            this.tabGlobalSkippedAction.Controls.Add(this.ctlEditOutOfSequenceActions);
            this.tabGlobalSkippedAction.Controls.Add(this.lblGlobalSkippedDesc);
            this.tabGlobalSkippedAction.Name = "tabGlobalSkippedAction";
            this.tabGlobalSkippedAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabGlobalSkippedAction.Size = new System.Drawing.Size(734, 289);
            this.tabGlobalSkippedAction.Text = TS.Translate("Global Skipped Action");
            // 
            // ctlEditOutOfSequenceActions
            // 
            this.ctlEditOutOfSequenceActions.ContextType = typeof(GuardTourOutOfSequenceContext);
            this.ctlEditOutOfSequenceActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditOutOfSequenceActions.Location = new System.Drawing.Point(5, 28);
            this.ctlEditOutOfSequenceActions.Name = "ctlEditOutOfSequenceActions";
            this.ctlEditOutOfSequenceActions.Size = new System.Drawing.Size(724, 256);
            this.ctlEditOutOfSequenceActions.TabIndex = 1;
            // 
            // lblGlobalSkippedDesc
            // 
            this.lblGlobalSkippedDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGlobalSkippedDesc.Location = new System.Drawing.Point(5, 5);
            this.lblGlobalSkippedDesc.Name = "lblGlobalSkippedDesc";
            this.lblGlobalSkippedDesc.Padding = new System.Windows.Forms.Padding(5);
            this.lblGlobalSkippedDesc.Size = new System.Drawing.Size(326, 23);
            this.lblGlobalSkippedDesc.TabIndex = 0;
            this.lblGlobalSkippedDesc.Text = TS.Translate("Actions automatically executed when a Step in the Tour is skipped");
            // 
            // ctlEditGuardTourSettings
            // 
            this.ctlEditGuardTourSettings.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
            this.ctlEditGuardTourSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditGuardTourSettings.EnableContextMenu = true;
            this.ctlEditGuardTourSettings.HighLighting = null;
            this.ctlEditGuardTourSettings.Location = new System.Drawing.Point(0, 0);
            this.ctlEditGuardTourSettings.MultiSelectEditMode = false;
            this.ctlEditGuardTourSettings.Name = "ctlEditGuardTourSettings";
            this.ctlEditGuardTourSettings.SelectedObject = null;
            this.ctlEditGuardTourSettings.SelectedObjects = new object[0];
            this.ctlEditGuardTourSettings.ShowRootCategories = true;
            this.ctlEditGuardTourSettings.Size = new System.Drawing.Size(267, 339);
            this.ctlEditGuardTourSettings.TabIndex = 0;
            // 
            // dateLastModified
            // 
            this.dateLastModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingsource, "ModifiedDate", true));
            this.dateLastModified.EditValue = null;
            this.dateLastModified.Location = new System.Drawing.Point(145, 155);
            this.dateLastModified.Name = "dateLastModified";
            this.dateLastModified.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.dateLastModified.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.dateLastModified.Properties.ReadOnly = true;
            this.dateLastModified.Size = new System.Drawing.Size(132, 20);
            this.dateLastModified.StyleController = this.m_layout;
            this.dateLastModified.TabIndex = 9;
            // 
            // bindingsource
            // 
            this.bindingsource.DataSource = typeof(GuardTourDefinition);
            // 
            // memoNotes
            // 
            this.memoNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingsource, "Notes", true));
            this.memoNotes.Location = new System.Drawing.Point(9, 195);
            this.memoNotes.Name = "memoNotes";
            this.memoNotes.Size = new System.Drawing.Size(268, 426);
            this.memoNotes.StyleController = this.m_layout;
            this.memoNotes.TabIndex = 8;
            // 
            // dateCreated
            // 
            this.dateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingsource, "CreationDate", true));
            this.dateCreated.EditValue = null;
            this.dateCreated.Location = new System.Drawing.Point(9, 155);
            this.dateCreated.Name = "dateCreated";
            this.dateCreated.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.dateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.dateCreated.Properties.ReadOnly = true;
            this.dateCreated.Size = new System.Drawing.Size(132, 20);
            this.dateCreated.StyleController = this.m_layout;
            this.dateCreated.TabIndex = 7;
            // 
            // txtName
            // 
            this.txtName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingsource, "Name", true));
            this.txtName.Location = new System.Drawing.Point(9, 65);
            this.txtName.Name = "txtName";
            this.txtName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtName.Properties.Appearance.Options.UseFont = true;
            this.txtName.Size = new System.Drawing.Size(268, 30);
            this.txtName.StyleController = this.m_layout;
            this.txtName.TabIndex = 5;
            // 
            // hyperlinkSite
            // 
            this.hyperlinkSite.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingsource, "Site", true));
            this.hyperlinkSite.Location = new System.Drawing.Point(9, 25);
            this.hyperlinkSite.Name = "hyperlinkSite";
            this.hyperlinkSite.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this.hyperlinkSite.Properties.ReadOnly = false;
            this.hyperlinkSite.Size = new System.Drawing.Size(268, 20);
            this.hyperlinkSite.StyleController = this.m_layout;
            this.hyperlinkSite.TabIndex = 4;
            // 
            // hyperlinkLastModifiedBy
            // 
            this.hyperlinkLastModifiedBy.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingsource, "ModifiedBy", true));
            this.hyperlinkLastModifiedBy.Location = new System.Drawing.Point(9, 115);
            this.hyperlinkLastModifiedBy.Name = "hyperlinkLastModifiedBy";
            this.hyperlinkLastModifiedBy.Properties.ReadOnly = true;
            this.hyperlinkLastModifiedBy.Size = new System.Drawing.Size(268, 20);
            this.hyperlinkLastModifiedBy.StyleController = this.m_layout;
            this.hyperlinkLastModifiedBy.TabIndex = 6;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutControlGroup2,
            this.layoutControlGroup1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.Root.Size = new System.Drawing.Size(1325, 630);
            this.Root.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(278, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(5, 622);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.ItemForSite,
            this.ItemForName,
            this.ItemForLastModifiedBy,
            this.ItemForCreated,
            this.ItemForNotes,
            this.ItemForLastModified});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(278, 622);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.hyperlinkSite;
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(272, 40);
            this.ItemForSite.Text = TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(78, 13);
            // 
            // ItemForName
            // 
            this.ItemForName.Control = this.txtName;
            this.ItemForName.Location = new System.Drawing.Point(0, 40);
            this.ItemForName.Name = "ItemForName";
            this.ItemForName.Size = new System.Drawing.Size(272, 50);
            this.ItemForName.Text = TS.Translate("Name");
            this.ItemForName.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForName.TextSize = new System.Drawing.Size(78, 13);
            // 
            // ItemForLastModifiedBy
            // 
            this.ItemForLastModifiedBy.Control = this.hyperlinkLastModifiedBy;
            this.ItemForLastModifiedBy.Location = new System.Drawing.Point(0, 90);
            this.ItemForLastModifiedBy.Name = "ItemForLastModifiedBy";
            this.ItemForLastModifiedBy.Size = new System.Drawing.Size(272, 40);
            this.ItemForLastModifiedBy.Text = TS.Translate("Last Modified By");
            this.ItemForLastModifiedBy.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForLastModifiedBy.TextSize = new System.Drawing.Size(78, 13);
            // 
            // ItemForCreated
            // 
            this.ItemForCreated.Control = this.dateCreated;
            this.ItemForCreated.Location = new System.Drawing.Point(0, 130);
            this.ItemForCreated.Name = "ItemForCreated";
            this.ItemForCreated.Size = new System.Drawing.Size(136, 40);
            this.ItemForCreated.Text = TS.Translate("Created");
            this.ItemForCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForCreated.TextSize = new System.Drawing.Size(78, 13);
            // 
            // ItemForNotes
            // 
            this.ItemForNotes.Control = this.memoNotes;
            this.ItemForNotes.Location = new System.Drawing.Point(0, 170);
            this.ItemForNotes.Name = "ItemForNotes";
            this.ItemForNotes.Size = new System.Drawing.Size(272, 446);
            this.ItemForNotes.Text = TS.Translate("Notes");
            this.ItemForNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForNotes.TextSize = new System.Drawing.Size(78, 13);
            // 
            // ItemForLastModified
            // 
            this.ItemForLastModified.Control = this.dateLastModified;
            this.ItemForLastModified.Location = new System.Drawing.Point(136, 130);
            this.ItemForLastModified.Name = "ItemForLastModified";
            this.ItemForLastModified.Size = new System.Drawing.Size(136, 40);
            this.ItemForLastModified.Text = TS.Translate("Last Modified");
            this.ItemForLastModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForLastModified.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.Location = new System.Drawing.Point(283, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutControlGroup1.SelectedTabPage = this.TabForSteps;
            this.layoutControlGroup1.SelectedTabPageIndex = 0;
            this.layoutControlGroup1.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.Size = new System.Drawing.Size(1034, 622);
            this.layoutControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.TabForSteps});
            this.layoutControlGroup1.Text = TS.Translate("Too Soon Action");
            // 
            // TabForSteps
            // 
            this.TabForSteps.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6});
            this.TabForSteps.Location = new System.Drawing.Point(0, 0);
            this.TabForSteps.Name = "TabForSteps";
            this.TabForSteps.Size = new System.Drawing.Size(1022, 610);
            this.TabForSteps.Text = TS.Translate("Guard Tour Steps");
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.splitTourEdit;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(1022, 610);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // GuardTourDefinitionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditGuardTourDefinition";
            this.Size = new System.Drawing.Size(1325, 630);
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitTourEdit)).EndInit();
            this.splitTourEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlTabTourEdit)).EndInit();
            this.ctlTabTourEdit.ResumeLayout(false);
            this.tabEditSteps.ResumeLayout(false);
            this.tabEditTourSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitTourSettingsEdit)).EndInit();
            this.splitTourSettingsEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ctlTabGlobalActions)).EndInit();
            this.ctlTabGlobalActions.ResumeLayout(false);
            this.tabGlobalStartAction.ResumeLayout(false);
            this.tabGlobalStartAction.PerformLayout();
            this.tabGlobalEndAction.ResumeLayout(false);
            this.tabGlobalEndAction.PerformLayout();
            this.tabGlobalTooSoonAction.ResumeLayout(false);
            this.tabGlobalTooSoonAction.PerformLayout();
            this.tabGlobalWarningAction.ResumeLayout(false);
            this.tabGlobalWarningAction.PerformLayout();
            this.tabGlobalOverdueAction.ResumeLayout(false);
            this.tabGlobalOverdueAction.PerformLayout();
            this.tabGlobalSkippedAction.ResumeLayout(false);
            this.tabGlobalSkippedAction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateLastModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateLastModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingsource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkSite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperlinkLastModifiedBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForLastModifiedBy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForLastModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TabForSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Typed as GuardTourDefinition at design time so the bindings can be declared. Bind swaps
        /// in the live instance.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingsource;
        private IRDataLayoutControl m_layout;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.TextEdit txtName;
        private IRHyperlinkEdit hyperlinkSite;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private DevExpress.XtraLayout.LayoutControlItem ItemForName;
        private DevExpress.XtraLayout.LayoutControlItem ItemForLastModifiedBy;
        private DevExpress.XtraEditors.DateEdit dateLastModified;
        private DevExpress.XtraEditors.MemoEdit memoNotes;
        private DevExpress.XtraEditors.DateEdit dateCreated;
        private DevExpress.XtraLayout.LayoutControlItem ItemForCreated;
        private DevExpress.XtraLayout.LayoutControlItem ItemForNotes;
        private DevExpress.XtraLayout.LayoutControlItem ItemForLastModified;
        private IRHyperlinkEdit hyperlinkLastModifiedBy;
        private DevExpress.XtraLayout.TabbedControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup TabForSteps;
        private DevExpress.XtraEditors.SplitContainerControl splitTourEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        /// <summary>
        /// Holds the working GuardTourStepGroup between Bind and RefreshNested, and raises
        /// StepsChanged to OnStepChanged.
        /// </summary>
        private GuardTourStepCollectionEditor ctlEditStepCollection;
        private DevExpress.XtraTab.XtraTabControl ctlTabTourEdit;
        private DevExpress.XtraTab.XtraTabPage tabEditSteps;
        private DevExpress.XtraTab.XtraTabPage tabEditTourSettings;
        private DevExpress.XtraEditors.SplitContainerControl splitTourSettingsEdit;
        private DevExpress.XtraTab.XtraTabControl ctlTabGlobalActions;
        private DevExpress.XtraTab.XtraTabPage tabGlobalStartAction;
        private DevExpress.XtraTab.XtraTabPage tabGlobalEndAction;
        private DevExpress.XtraTab.XtraTabPage tabGlobalTooSoonAction;
        private DevExpress.XtraTab.XtraTabPage tabGlobalWarningAction;
        private DevExpress.XtraTab.XtraTabPage tabGlobalOverdueAction;
        private DevExpress.XtraTab.XtraTabPage tabGlobalSkippedAction;
        private DevExpress.XtraEditors.LabelControl lblGlobalStartDesc;
        private ScheduleActionsEditor ctlEditStartActions;
        private DevExpress.XtraEditors.LabelControl lblGlobalEndDesc;
        private ScheduleActionsEditor ctlEditEndActions;
        private DevExpress.XtraEditors.LabelControl lblGlobalTooSoonDesc;
        private ScheduleActionsEditor ctlEditTooSoonActions;
        private DevExpress.XtraEditors.LabelControl lblGlobalWarning;
        private ScheduleActionsEditor ctlEditWarningActions;
        private DevExpress.XtraEditors.LabelControl lblGlobalOverdueDesc;
        private SearchablePropertyGrid ctlEditGuardTourSettings;
        private ScheduleActionsEditor ctlEditOverdueActions;
        private DevExpress.XtraEditors.LabelControl lblGlobalSkippedDesc;
        private ScheduleActionsEditor ctlEditOutOfSequenceActions;
        /// <summary>
        /// Edits the single step chosen in the tree. OnStepChanged rebinds it on each selection.
        /// </summary>
        private GuardTourStepEditor ctlEditCurrentStep;
    }
}
