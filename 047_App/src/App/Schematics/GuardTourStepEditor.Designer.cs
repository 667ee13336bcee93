namespace App.Schematics
{
    partial class GuardTourStepEditor
    {
        System.ComponentModel.IContainer components;
        DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        DevExpress.XtraTab.XtraTabPage tabStartAction;
        DevExpress.XtraTab.XtraTabPage tabEndAction;
        SearchablePropertyGrid ctlPropertyGrid;
        ScheduleActionsEditor ctlEditStartActions;
        ScheduleActionsEditor ctlEditEndActions;
        DevExpress.XtraTab.XtraTabPage tabTooSoonAction;
        DevExpress.XtraTab.XtraTabPage tabWarning;
        DevExpress.XtraTab.XtraTabPage tabOverdueAction;
        ScheduleActionsEditor ctlEditTooSoonActions;
        ScheduleActionsEditor ctlEditOverdueActions;
        DevExpress.XtraEditors.CheckEdit chkSupressGlobalStartAction;
        DevExpress.XtraEditors.CheckEdit chkSupressGlobalEndAction;
        DevExpress.XtraEditors.CheckEdit chkSupressGlobalTooSoonAction;
        DevExpress.XtraEditors.CheckEdit chkSupressGlobalOverdueAction;
        System.Windows.Forms.BindingSource guardTourStepBindingSource;
        TriggerListEditor ctlEditTriggers;
        DevExpress.XtraEditors.LabelControl lblTrigger;
        DevExpress.XtraEditors.LabelControl lblStartAction;
        DevExpress.XtraTab.XtraTabPage tabTrigger;
        DevExpress.XtraEditors.LabelControl lblEndAction;
        DevExpress.XtraEditors.LabelControl lblTooSoonAction;
        DevExpress.XtraEditors.LabelControl lblOverdueAction;
        ScheduleActionsEditor ctlEditWarningActions;
        DevExpress.XtraEditors.LabelControl lblWarningAction;
        DevExpress.XtraEditors.CheckEdit chkSupressGlobalWarningActions;
        DevExpress.XtraTab.XtraTabPage tabOutOfSequenceAction;
        DevExpress.XtraEditors.LabelControl lblOutOfSequence;
        ScheduleActionsEditor ctlEditOutOfSequenceActions;
        DevExpress.XtraEditors.CheckEdit chkSupressOutOfSequenceAction;
        System.Windows.Forms.BindingSource guardTourGroupStepBindingSource;
        DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabTrigger = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditTriggers = new TriggerListEditor();
            this.lblTrigger = new DevExpress.XtraEditors.LabelControl();
            this.guardTourGroupStepBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tabStartAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditStartActions = new ScheduleActionsEditor();
            this.chkSupressGlobalStartAction = new DevExpress.XtraEditors.CheckEdit();
            this.guardTourStepBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblStartAction = new DevExpress.XtraEditors.LabelControl();
            this.tabEndAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditEndActions = new ScheduleActionsEditor();
            this.chkSupressGlobalEndAction = new DevExpress.XtraEditors.CheckEdit();
            this.lblEndAction = new DevExpress.XtraEditors.LabelControl();
            this.tabTooSoonAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditTooSoonActions = new ScheduleActionsEditor();
            this.chkSupressGlobalTooSoonAction = new DevExpress.XtraEditors.CheckEdit();
            this.lblTooSoonAction = new DevExpress.XtraEditors.LabelControl();
            this.tabWarning = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditWarningActions = new ScheduleActionsEditor();
            this.chkSupressGlobalWarningActions = new DevExpress.XtraEditors.CheckEdit();
            this.lblWarningAction = new DevExpress.XtraEditors.LabelControl();
            this.tabOverdueAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditOverdueActions = new ScheduleActionsEditor();
            this.chkSupressGlobalOverdueAction = new DevExpress.XtraEditors.CheckEdit();
            this.lblOverdueAction = new DevExpress.XtraEditors.LabelControl();
            this.tabOutOfSequenceAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditOutOfSequenceActions = new ScheduleActionsEditor();
            this.chkSupressOutOfSequenceAction = new DevExpress.XtraEditors.CheckEdit();
            this.lblOutOfSequence = new DevExpress.XtraEditors.LabelControl();
            this.ctlPropertyGrid = new SearchablePropertyGrid();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tabTrigger.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.guardTourGroupStepBindingSource)).BeginInit();
            this.tabStartAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressGlobalStartAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.guardTourStepBindingSource)).BeginInit();
            this.tabEndAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressGlobalEndAction.Properties)).BeginInit();
            this.tabTooSoonAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressGlobalTooSoonAction.Properties)).BeginInit();
            this.tabWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressGlobalWarningActions.Properties)).BeginInit();
            this.tabOverdueAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressGlobalOverdueAction.Properties)).BeginInit();
            this.tabOutOfSequenceAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressOutOfSequenceAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tabTrigger;
            this.xtraTabControl1.Size = new System.Drawing.Size(653, 492);
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabTrigger,
            this.tabStartAction,
            this.tabEndAction,
            this.tabTooSoonAction,
            this.tabWarning,
            this.tabOverdueAction,
            this.tabOutOfSequenceAction});
            // 
            // tabTrigger
            // 
            this.tabTrigger.Controls.Add(this.ctlEditTriggers);
            this.tabTrigger.Controls.Add(this.lblTrigger);
            this.tabTrigger.Name = "tabTrigger";
            this.tabTrigger.Padding = new System.Windows.Forms.Padding(5);
            this.tabTrigger.Size = new System.Drawing.Size(647, 464);
            this.tabTrigger.Text = IXLAVO.Util.TS.Translate("Trigger");
            // 
            // ctlEditTriggers
            // 
            this.ctlEditTriggers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditTriggers.Location = new System.Drawing.Point(5, 28);
            this.ctlEditTriggers.Name = "ctlEditTriggers";
            this.ctlEditTriggers.Size = new System.Drawing.Size(637, 431);
            this.ctlEditTriggers.TabIndex = 0;
            // 
            // lblTrigger
            // 
            this.lblTrigger.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTrigger.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTrigger.Location = new System.Drawing.Point(5, 5);
            this.lblTrigger.Name = "lblTrigger";
            this.lblTrigger.Padding = new System.Windows.Forms.Padding(5);
            this.lblTrigger.Size = new System.Drawing.Size(637, 23);
            this.lblTrigger.TabIndex = 1;
            this.lblTrigger.Text = IXLAVO.Util.TS.Translate("Triggering any of the following triggers will complete this step");
            // 
            // guardTourGroupStepBindingSource
            // 
            this.guardTourGroupStepBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.GuardTour.GuardTourStepGroup);
            // 
            // tabStartAction
            // 
            this.tabStartAction.Controls.Add(this.ctlEditStartActions);
            this.tabStartAction.Controls.Add(this.chkSupressGlobalStartAction);
            this.tabStartAction.Controls.Add(this.lblStartAction);
            this.tabStartAction.Name = "tabStartAction";
            this.tabStartAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabStartAction.Size = new System.Drawing.Size(647, 464);
            this.tabStartAction.Text = IXLAVO.Util.TS.Translate("Start Action");
            // 
            // ctlEditStartActions
            // 
            this.ctlEditStartActions.ContextType = typeof(IXLAVO.Integriti.DbObjects.Contexts.GuardTourContext);
            this.ctlEditStartActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditStartActions.Location = new System.Drawing.Point(5, 47);
            this.ctlEditStartActions.Name = "ctlEditStartActions";
            this.ctlEditStartActions.Size = new System.Drawing.Size(637, 412);
            this.ctlEditStartActions.TabIndex = 0;
            // 
            // chkSupressGlobalStartAction
            // 
            this.chkSupressGlobalStartAction.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.guardTourStepBindingSource, "SupressGlobalStartAction", true));
            this.chkSupressGlobalStartAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSupressGlobalStartAction.Location = new System.Drawing.Point(5, 28);
            this.chkSupressGlobalStartAction.Name = "chkSupressGlobalStartAction";
            this.chkSupressGlobalStartAction.Properties.Caption = IXLAVO.Util.TS.Translate("Suppress Global Start Actions");
            this.chkSupressGlobalStartAction.Size = new System.Drawing.Size(637, 19);
            this.chkSupressGlobalStartAction.TabIndex = 1;
            // 
            // guardTourStepBindingSource
            // 
            this.guardTourStepBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.GuardTour.AbstractGuardTourStep);
            // 
            // lblStartAction
            // 
            this.lblStartAction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblStartAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblStartAction.Location = new System.Drawing.Point(5, 5);
            this.lblStartAction.Name = "lblStartAction";
            this.lblStartAction.Padding = new System.Windows.Forms.Padding(5);
            this.lblStartAction.Size = new System.Drawing.Size(637, 23);
            this.lblStartAction.TabIndex = 2;
            this.lblStartAction.Text = IXLAVO.Util.TS.Translate("Actions automatically executed when the Step starts");
            // 
            // tabEndAction
            // 
            this.tabEndAction.Controls.Add(this.ctlEditEndActions);
            this.tabEndAction.Controls.Add(this.chkSupressGlobalEndAction);
            this.tabEndAction.Controls.Add(this.lblEndAction);
            this.tabEndAction.Name = "tabEndAction";
            this.tabEndAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabEndAction.Size = new System.Drawing.Size(647, 464);
            this.tabEndAction.Text = IXLAVO.Util.TS.Translate("End Action");
            // 
            // ctlEditEndActions
            // 
            this.ctlEditEndActions.ContextType = typeof(IXLAVO.Integriti.DbObjects.Contexts.GuardTourContext);
            this.ctlEditEndActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditEndActions.Location = new System.Drawing.Point(5, 47);
            this.ctlEditEndActions.Name = "ctlEditEndActions";
            this.ctlEditEndActions.Size = new System.Drawing.Size(637, 412);
            this.ctlEditEndActions.TabIndex = 0;
            // 
            // chkSupressGlobalEndAction
            // 
            this.chkSupressGlobalEndAction.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.guardTourStepBindingSource, "SupressGlobalEndAction", true));
            this.chkSupressGlobalEndAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSupressGlobalEndAction.Location = new System.Drawing.Point(5, 28);
            this.chkSupressGlobalEndAction.Name = "chkSupressGlobalEndAction";
            this.chkSupressGlobalEndAction.Properties.Caption = IXLAVO.Util.TS.Translate("Suppress Global End Actions");
            this.chkSupressGlobalEndAction.Size = new System.Drawing.Size(637, 19);
            this.chkSupressGlobalEndAction.TabIndex = 1;
            // 
            // lblEndAction
            // 
            this.lblEndAction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblEndAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblEndAction.Location = new System.Drawing.Point(5, 5);
            this.lblEndAction.Name = "lblEndAction";
            this.lblEndAction.Padding = new System.Windows.Forms.Padding(5);
            this.lblEndAction.Size = new System.Drawing.Size(637, 23);
            this.lblEndAction.TabIndex = 2;
            this.lblEndAction.Text = IXLAVO.Util.TS.Translate("Actions automatically exectued when the Step is completed");
            // 
            // tabTooSoonAction
            // 
            this.tabTooSoonAction.Controls.Add(this.ctlEditTooSoonActions);
            this.tabTooSoonAction.Controls.Add(this.chkSupressGlobalTooSoonAction);
            this.tabTooSoonAction.Controls.Add(this.lblTooSoonAction);
            this.tabTooSoonAction.Name = "tabTooSoonAction";
            this.tabTooSoonAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabTooSoonAction.Size = new System.Drawing.Size(647, 464);
            this.tabTooSoonAction.Text = IXLAVO.Util.TS.Translate("Too Soon Action");
            // 
            // ctlEditTooSoonActions
            // 
            this.ctlEditTooSoonActions.ContextType = typeof(IXLAVO.Integriti.DbObjects.Contexts.GuardTourTooSoonContext);
            this.ctlEditTooSoonActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditTooSoonActions.Location = new System.Drawing.Point(5, 47);
            this.ctlEditTooSoonActions.Name = "ctlEditTooSoonActions";
            this.ctlEditTooSoonActions.Size = new System.Drawing.Size(637, 412);
            this.ctlEditTooSoonActions.TabIndex = 0;
            // 
            // chkSupressGlobalTooSoonAction
            // 
            this.chkSupressGlobalTooSoonAction.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.guardTourStepBindingSource, "SupressGlobalTooSoonAction", true));
            this.chkSupressGlobalTooSoonAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSupressGlobalTooSoonAction.Location = new System.Drawing.Point(5, 28);
            this.chkSupressGlobalTooSoonAction.Name = "chkSupressGlobalTooSoonAction";
            this.chkSupressGlobalTooSoonAction.Properties.Caption = IXLAVO.Util.TS.Translate("Suppress Global Too Soon Actions");
            this.chkSupressGlobalTooSoonAction.Size = new System.Drawing.Size(637, 19);
            this.chkSupressGlobalTooSoonAction.TabIndex = 1;
            // 
            // lblTooSoonAction
            // 
            this.lblTooSoonAction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTooSoonAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTooSoonAction.Location = new System.Drawing.Point(5, 5);
            this.lblTooSoonAction.Name = "lblTooSoonAction";
            this.lblTooSoonAction.Padding = new System.Windows.Forms.Padding(5);
            this.lblTooSoonAction.Size = new System.Drawing.Size(637, 23);
            this.lblTooSoonAction.TabIndex = 2;
            this.lblTooSoonAction.Text = IXLAVO.Util.TS.Translate("Actions automatically executed when the Step is completed before the Minimum Time" +
    " has elapsed");
            // 
            // tabWarning
            // 
            this.tabWarning.Controls.Add(this.ctlEditWarningActions);
            this.tabWarning.Controls.Add(this.chkSupressGlobalWarningActions);
            this.tabWarning.Controls.Add(this.lblWarningAction);
            this.tabWarning.Name = "tabWarning";
            this.tabWarning.Padding = new System.Windows.Forms.Padding(5);
            this.tabWarning.Size = new System.Drawing.Size(647, 464);
            this.tabWarning.Text = IXLAVO.Util.TS.Translate("Warning Action");
            // 
            // ctlEditWarningActions
            // 
            this.ctlEditWarningActions.ContextType = typeof(IXLAVO.Integriti.DbObjects.Contexts.GuardTourWarningContext);
            this.ctlEditWarningActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditWarningActions.Location = new System.Drawing.Point(5, 47);
            this.ctlEditWarningActions.Name = "ctlEditWarningActions";
            this.ctlEditWarningActions.Size = new System.Drawing.Size(637, 412);
            this.ctlEditWarningActions.TabIndex = 0;
            // 
            // chkSupressGlobalWarningActions
            // 
            this.chkSupressGlobalWarningActions.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.guardTourStepBindingSource, "SupressGlobalWarningAction", true));
            this.chkSupressGlobalWarningActions.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSupressGlobalWarningActions.Location = new System.Drawing.Point(5, 28);
            this.chkSupressGlobalWarningActions.Name = "chkSupressGlobalWarningActions";
            this.chkSupressGlobalWarningActions.Properties.Caption = IXLAVO.Util.TS.Translate("Suppress Global Warning Actions");
            this.chkSupressGlobalWarningActions.Size = new System.Drawing.Size(637, 19);
            this.chkSupressGlobalWarningActions.TabIndex = 2;
            // 
            // lblWarningAction
            // 
            this.lblWarningAction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblWarningAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblWarningAction.Location = new System.Drawing.Point(5, 5);
            this.lblWarningAction.Name = "lblWarningAction";
            this.lblWarningAction.Padding = new System.Windows.Forms.Padding(5);
            this.lblWarningAction.Size = new System.Drawing.Size(637, 23);
            this.lblWarningAction.TabIndex = 1;
            this.lblWarningAction.Text = IXLAVO.Util.TS.Translate("Actions automatically executed when the Step is not completed before the Warning " +
    "Extra Time has elapsed");
            // 
            // tabOverdueAction
            // 
            this.tabOverdueAction.Controls.Add(this.ctlEditOverdueActions);
            this.tabOverdueAction.Controls.Add(this.chkSupressGlobalOverdueAction);
            this.tabOverdueAction.Controls.Add(this.lblOverdueAction);
            this.tabOverdueAction.Name = "tabOverdueAction";
            this.tabOverdueAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabOverdueAction.Size = new System.Drawing.Size(647, 464);
            this.tabOverdueAction.Text = IXLAVO.Util.TS.Translate("Overdue Action");
            // 
            // ctlEditOverdueActions
            // 
            this.ctlEditOverdueActions.ContextType = typeof(IXLAVO.Integriti.DbObjects.Contexts.GuardTourOverdueContext);
            this.ctlEditOverdueActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditOverdueActions.Location = new System.Drawing.Point(5, 47);
            this.ctlEditOverdueActions.Name = "ctlEditOverdueActions";
            this.ctlEditOverdueActions.Size = new System.Drawing.Size(637, 412);
            this.ctlEditOverdueActions.TabIndex = 0;
            // 
            // chkSupressGlobalOverdueAction
            // 
            this.chkSupressGlobalOverdueAction.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.guardTourStepBindingSource, "SupressGlobalOverdueAction", true));
            this.chkSupressGlobalOverdueAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSupressGlobalOverdueAction.Location = new System.Drawing.Point(5, 28);
            this.chkSupressGlobalOverdueAction.Name = "chkSupressGlobalOverdueAction";
            this.chkSupressGlobalOverdueAction.Properties.Caption = IXLAVO.Util.TS.Translate("Suppress Global Overdue Actions");
            this.chkSupressGlobalOverdueAction.Size = new System.Drawing.Size(637, 19);
            this.chkSupressGlobalOverdueAction.TabIndex = 1;
            // 
            // lblOverdueAction
            // 
            this.lblOverdueAction.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOverdueAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblOverdueAction.Location = new System.Drawing.Point(5, 5);
            this.lblOverdueAction.Name = "lblOverdueAction";
            this.lblOverdueAction.Padding = new System.Windows.Forms.Padding(5);
            this.lblOverdueAction.Size = new System.Drawing.Size(637, 23);
            this.lblOverdueAction.TabIndex = 2;
            this.lblOverdueAction.Text = IXLAVO.Util.TS.Translate("Actions automatically executed when the Step is not completed before the Overdue" +
    " Extra Time has elapsed");
            // 
            // tabOutOfSequenceAction
            // 
            this.tabOutOfSequenceAction.Controls.Add(this.ctlEditOutOfSequenceActions);
            this.tabOutOfSequenceAction.Controls.Add(this.chkSupressOutOfSequenceAction);
            this.tabOutOfSequenceAction.Controls.Add(this.lblOutOfSequence);
            this.tabOutOfSequenceAction.Name = "tabOutOfSequenceAction";
            this.tabOutOfSequenceAction.Padding = new System.Windows.Forms.Padding(5);
            this.tabOutOfSequenceAction.Size = new System.Drawing.Size(647, 464);
            this.tabOutOfSequenceAction.Text = IXLAVO.Util.TS.Translate("Skipped Action");
            // 
            // ctlEditOutOfSequenceActions
            // 
            this.ctlEditOutOfSequenceActions.ContextType = typeof(IXLAVO.Integriti.DbObjects.Contexts.GuardTourOutOfSequenceContext);
            this.ctlEditOutOfSequenceActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditOutOfSequenceActions.Location = new System.Drawing.Point(5, 47);
            this.ctlEditOutOfSequenceActions.Name = "ctlEditOutOfSequenceActions";
            this.ctlEditOutOfSequenceActions.Size = new System.Drawing.Size(637, 412);
            this.ctlEditOutOfSequenceActions.TabIndex = 0;
            // 
            // chkSupressOutOfSequenceAction
            // 
            this.chkSupressOutOfSequenceAction.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSupressOutOfSequenceAction.Location = new System.Drawing.Point(5, 28);
            this.chkSupressOutOfSequenceAction.Name = "chkSupressOutOfSequenceAction";
            this.chkSupressOutOfSequenceAction.Properties.Caption = IXLAVO.Util.TS.Translate("Suppress Global Skipped Actions");
            this.chkSupressOutOfSequenceAction.Size = new System.Drawing.Size(637, 19);
            this.chkSupressOutOfSequenceAction.TabIndex = 2;
            // 
            // lblOutOfSequence
            // 
            this.lblOutOfSequence.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblOutOfSequence.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblOutOfSequence.Location = new System.Drawing.Point(5, 5);
            this.lblOutOfSequence.Name = "lblOutOfSequence";
            this.lblOutOfSequence.Padding = new System.Windows.Forms.Padding(5);
            this.lblOutOfSequence.Size = new System.Drawing.Size(637, 23);
            this.lblOutOfSequence.TabIndex = 1;
            this.lblOutOfSequence.Text = IXLAVO.Util.TS.Translate("Actions automatically triggered when this Step is skipped by performing a Step la" +
    "ter in the Tour");
            // 
            // ctlPropertyGrid
            // 
            this.ctlPropertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.TreeView;
            this.ctlPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlPropertyGrid.EnableContextMenu = false;
            this.ctlPropertyGrid.HighLighting = null;
            this.ctlPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.ctlPropertyGrid.MultiSelectEditMode = false;
            this.ctlPropertyGrid.Name = "ctlPropertyGrid";
            this.ctlPropertyGrid.SelectedObject = null;
            this.ctlPropertyGrid.SelectedObjects = new object[0];
            this.ctlPropertyGrid.ShowRootCategories = true;
            this.ctlPropertyGrid.Size = new System.Drawing.Size(290, 492);
            this.ctlPropertyGrid.TabIndex = 0;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.xtraTabControl1);
            this.splitContainerControl1.Panel1.Text = IXLAVO.Util.TS.Translate("Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.ctlPropertyGrid);
            this.splitContainerControl1.Panel2.Text = IXLAVO.Util.TS.Translate("Panel2");
            this.splitContainerControl1.Size = new System.Drawing.Size(948, 492);
            this.splitContainerControl1.SplitterPosition = 290;
            this.splitContainerControl1.TabIndex = 7;
            this.splitContainerControl1.Text = IXLAVO.Util.TS.Translate("splitContainerControl1");
            // 
            // GuardTourStepEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "ctlEditGuardTourStep";
            this.Size = new System.Drawing.Size(948, 492);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tabTrigger.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.guardTourGroupStepBindingSource)).EndInit();
            this.tabStartAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressGlobalStartAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.guardTourStepBindingSource)).EndInit();
            this.tabEndAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressGlobalEndAction.Properties)).EndInit();
            this.tabTooSoonAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressGlobalTooSoonAction.Properties)).EndInit();
            this.tabWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressGlobalWarningActions.Properties)).EndInit();
            this.tabOverdueAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressGlobalOverdueAction.Properties)).EndInit();
            this.tabOutOfSequenceAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSupressOutOfSequenceAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
