/*
 * Lets the user pick two entity export files, hands them to a DiffManager and shows its per-source
 * results in a grid. OnLoad creates the DiffManager in address-matching mode, subscribes to its
 * error, success and progress events, and loads an exclusion list from the user's application-data
 * folder. OnClosed writes that list back to the same path. The event handlers check InvokeRequired
 * and route control updates through Invoke. While a run is pending, the match-mode radio group and
 * the exclusions button are disabled; completion or failure enables them again.
 */
using IntegritiDiff;
using IntegritiDiff.DataSource;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace App.Differencing
{
    public sealed class IrEntitiesDiffForm : Form
    {
        /// <summary>
        /// Stays null until OnLoad, so every handler and OnClosed depend on the form having loaded
        /// first.
        /// </summary>
        DiffManager mainWindows;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.XtraOpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox filenameText1;
        private System.Windows.Forms.Button buttonFile1Select;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox filenameText2;
        private DevExpress.XtraEditors.ProgressBarControl pbLoadEntities;
        private DevExpress.XtraEditors.LabelControl progressHeading;
        private DevExpress.XtraEditors.LabelControl subMsgTitle;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView ContainerView1;
        private DevExpress.XtraGrid.Columns.GridColumn ContainerName;
        private DevExpress.XtraGrid.Columns.GridColumn Count;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraEditors.RadioGroup idByGroup;
        private System.Windows.Forms.Button butException;

        public IrEntitiesDiffForm()
        {
            InitializeComponent();
          
        }
        /// <summary>
        /// Bare file name that OnLoad and OnClosed both combine with the ApplicationData folder, so
        /// reads and writes target the same file.
        /// </summary>
        string exclusionStore = "inclusion.json";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            new DBObjectTypeInfo(typeof(IXLAVO.Integriti.DbObjects.Entity));
            // Starts in ByAddress mode, which matches radio index 0 selected below and mapped in
            // idByGroup_SelectedIndexChanged.
            mainWindows = new DiffManager(ExportLoader.MatchMode.ByAddress);
            mainWindows.OnError += MainWindows_OnFailed;
            mainWindows.OnSuccess += MainWindows_OnComplete;
            mainWindows.OnProcessing += MainWindows_OnProgressChange;

            // Index 0 maps to ByAddress in idByGroup_SelectedIndexChanged, keeping the radio group
            // consistent with the constructor's mode.
            idByGroup.SelectedIndex = 0;

            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), exclusionStore);
            // With no stored file, ExceptionList keeps whatever value the DiffManager already
            // holds.
            if (File.Exists(path))
            {

                mainWindows.LoadExclusuions(path, out var data);
                mainWindows.ExceptionList = data;
            }

        }


        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);

            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), exclusionStore);
            // Saves even when nothing was loaded at startup, so the first close can create the
            // file.
            mainWindows.SaveExclusuions(path, mainWindows.ExceptionList);
        }

        /// <summary>
        /// Dispatches on CurrenState. Pending locks the mode controls and sets the bar's range to
        /// 0..Stage. Comparing moves the bar to SubStage. Saving fills the bar to its maximum.
        /// Completed only updates the sub-message. For example, with Stage 4 and SubStage 2, the
        /// bar shows half.
        /// </summary>
        private void MainWindows_OnProgressChange(object sender, ProgressState e)
        {
            if (progressHeading.InvokeRequired)
            {
                progressHeading.Invoke(new MethodInvoker(() => { progressHeading.Text = e.Message; }));
            }
            else
            {
                progressHeading.Text = e.Message;
            }

            if (e.CurrenState == ProgressState.ProgressPhase.Pending)
            {
                if (idByGroup.InvokeRequired)
                {
                    idByGroup.Invoke(new MethodInvoker(() => { LockAcceptingChange(); }));
                }
                else
                {
                    LockAcceptingChange();
                }

                if (pbLoadEntities.InvokeRequired)
                {
                    pbLoadEntities.Invoke(new MethodInvoker(() =>
                    {
                        pbLoadEntities.Properties.Minimum = 0;
                        // Stage sets the bar's upper bound, so later SubStage values are read
                        // against it.
                        pbLoadEntities.Properties.Maximum = e.Stage;
                        pbLoadEntities.Properties.ShowTitle = true;
                        pbLoadEntities.Properties.Step = 1;
                        pbLoadEntities.Position = 0;
                    }));
                }
                else
                {
                    pbLoadEntities.Properties.Minimum = 0;
                    pbLoadEntities.Properties.Maximum = e.Stage;
                    pbLoadEntities.Properties.ShowTitle = true;
                    pbLoadEntities.Properties.Step = 1;
                    pbLoadEntities.Position = 0;
                }
                if (subMsgTitle.InvokeRequired)
                {
                    pbLoadEntities.Invoke(new MethodInvoker(() => { subMsgTitle.Text = "Start"; }));
                }
                else
                {
                    subMsgTitle.Text = "Start";
                }
            }
            else if (e.CurrenState == ProgressState.ProgressPhase.Comparing)
            {
                if (pbLoadEntities.InvokeRequired)
                {
                    pbLoadEntities.Invoke(new MethodInvoker(() =>
                    {
                        pbLoadEntities.Position = e.SubStage;
                    }));
                }
                else
                {
                    pbLoadEntities.Position = e.SubStage;
                }
                if (subMsgTitle.InvokeRequired)
                {
                    pbLoadEntities.Invoke(new MethodInvoker(() => { subMsgTitle.Text = e.SubMessage; }));
                }
                else
                {
                    subMsgTitle.Text = e.SubMessage;
                }
            }
            else if (e.CurrenState == ProgressState.ProgressPhase.Saving)
            {
                if (pbLoadEntities.InvokeRequired)
                {
                    pbLoadEntities.Invoke(new MethodInvoker(() =>
                    {
                        pbLoadEntities.Position = pbLoadEntities.Properties.Maximum;
                    }));
                }
                else
                {
                    pbLoadEntities.Position = pbLoadEntities.Properties.Maximum;
                }
                if (subMsgTitle.InvokeRequired)
                {
                    pbLoadEntities.Invoke(new MethodInvoker(() => { subMsgTitle.Text = e.SubMessage; }));
                }
                else
                {
                    subMsgTitle.Text = e.SubMessage;
                }
            }
            else if (e.CurrenState == ProgressState.ProgressPhase.Completed)
            {
                if (subMsgTitle.InvokeRequired)
                {
                    pbLoadEntities.Invoke(new MethodInvoker(() => { subMsgTitle.Text = e.SubMessage; }));
                }
                else
                {
                    subMsgTitle.Text = e.SubMessage;
                }
            }
        }

        /// <summary>
        /// Blocks changes to the match mode or exclusions while a run is in progress;
        /// AccpetingChanges undoes this.
        /// </summary>
        void LockAcceptingChange()
        {
            idByGroup.Enabled = false;
            butException.Enabled = false;
        }

        /// <summary>
        /// Wraps each entry of e.Results in a SourceHead and binds the list to the grid. An empty
        /// result leaves the grid unchanged, and the controls are re-enabled either way.
        /// </summary>
        private void MainWindows_OnComplete(object sender, ResultsEventArgs e)
        {
            List<SourceHead> export = new List<SourceHead>();
            foreach (var a in e.Results.Keys)
            {
                export.Add(new SourceHead(e.Results[a]));
            }
            if (e.Results.Keys.Count > 0)
            {
                if (ContainerView1.GridControl.InvokeRequired)
                {
                    ContainerView1.GridControl.Invoke(new MethodInvoker(() =>
                    {
                        // Reaches the same grid as gridControl1 through the view.
                        ContainerView1.GridControl.DataSource = new BindingList<SourceHead>(export);
                    }));
                }
                else
                {
                    gridControl1.DataSource = new BindingList<SourceHead>(export);
                }

            }

            if (idByGroup.InvokeRequired)
            {
                idByGroup.Invoke(new MethodInvoker(() => { AccpetingChanges(); }));
            }
            else
            {
                AccpetingChanges();
            }
        }

        /// <summary>
        /// Counterpart of LockAcceptingChange; called on success and on failure so the controls do
        /// not stay locked.
        /// </summary>
        void AccpetingChanges() {
            idByGroup.Enabled = true;
            butException.Enabled = true;
        }
        /// <summary>
        /// Enables the controls before showing the error, so the user can change the mode or retry
        /// once the box is dismissed.
        /// </summary>
        private void MainWindows_OnFailed(object sender, ErrorEventArgs e)
        {
            if (idByGroup.InvokeRequired)
            {
                idByGroup.Invoke(new MethodInvoker(() => { AccpetingChanges(); }));
            }
            else
            {
                AccpetingChanges();
            }
            MessageBox.Show(this, e.Error, "Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Resets the display, then asks for the left file and calls Process. Only if that dialog
        /// returns OK does it ask for the right file and call Process again. Cancelling the first
        /// dialog processes nothing. Cancelling the second leaves only the left file set on this
        /// pass.
        /// </summary>
        private void buttonFile1Select_Click(object sender, EventArgs e)
        {

            ResetDisplay();
            openFileDialog1.Title = "Select Left File";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                filenameText1.Text = openFileDialog1.FileName;
                mainWindows.LeftFileName = openFileDialog1.FileName;
                mainWindows.Process();


                openFileDialog1.Title = "Select Right File";
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    filenameText2.Text = openFileDialog1.FileName;
                    mainWindows.RightFileName = openFileDialog1.FileName;
                    mainWindows.Process();
                }
            }
        }

        private void idByGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            RadioGroup h = sender as RadioGroup;
            // Index 0 sets ByAddress, 1 sets ByNameAndAddress, and 2 sets None. Any other index
            // leaves MatchOn unchanged, though the display is still reset.
            switch (h.SelectedIndex)
            {
                case 0:
                    mainWindows.MatchOn = ExportLoader.MatchMode.ByAddress;
                    break;
                case 1:
                    mainWindows.MatchOn = ExportLoader.MatchMode.ByNameAndAddress;
                    break;
                case 2:
                    mainWindows.MatchOn = ExportLoader.MatchMode.None;
                    break;

            }

            // Clears the file names and grid, so results from the previous mode are not shown
            // under the new one; the user must select files again.
            ResetDisplay();
        }


        /// <summary>
        /// Clears only on-screen state; the DiffManager's LeftFileName and RightFileName are left
        /// as they were.
        /// </summary>
        void ResetDisplay()
        {
            filenameText1.Text = "";
            filenameText2.Text = "";
            // Binds an empty list rather than leaving the previous results in place.
            gridControl1.DataSource = new BindingList<SourceHead>(new List<SourceHead>());
            progressHeading.Text = "";
            pbLoadEntities.Position = 0;
            subMsgTitle.Text= "";
        }

        private void butException_Click(object sender, EventArgs e)
        {
            // Passes the same DiffManager, so edits made in that window change the ExceptionList
            // this form saves in OnClosed. Show is modeless, so both windows stay usable.
            ExclusionForm ie = new ExclusionForm(this.mainWindows);
            ie.Show();

        }

        /// <summary>
        /// The designer container owns bindingSource1 and openFileDialog1, so disposing it releases
        /// them along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the radio items fixes the indices that idByGroup_SelectedIndexChanged
        /// switches on. bindingSource1's type is BindingList&lt;SourceHead&gt;, and the Name and
        /// Count columns bind to its fields of those names.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.ContainerView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.ContainerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Count = new DevExpress.XtraGrid.Columns.GridColumn();
            this.openFileDialog1 = new DevExpress.XtraEditors.XtraOpenFileDialog(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.filenameText1 = new System.Windows.Forms.TextBox();
            this.buttonFile1Select = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.filenameText2 = new System.Windows.Forms.TextBox();
            this.pbLoadEntities = new DevExpress.XtraEditors.ProgressBarControl();
            this.progressHeading = new DevExpress.XtraEditors.LabelControl();
            this.subMsgTitle = new DevExpress.XtraEditors.LabelControl();
            this.idByGroup = new DevExpress.XtraEditors.RadioGroup();
            this.butException = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContainerView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoadEntities.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.idByGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.DataSource = this.bindingSource1;
            this.gridControl1.Location = new System.Drawing.Point(21, 167);
            this.gridControl1.MainView = this.ContainerView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(1502, 698);
            this.gridControl1.TabIndex = 9;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ContainerView1});
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(System.ComponentModel.BindingList<IntegritiDiff.DataSource.SourceHead>);
            // 
            // ContainerView1
            // 
            this.ContainerView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ContainerName,
            this.Count});
            this.ContainerView1.GridControl = this.gridControl1;
            this.ContainerView1.Name = "ContainerView1";
            this.ContainerView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.ContainerView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.ContainerView1.OptionsBehavior.AllowGroupExpandAnimation = DevExpress.Utils.DefaultBoolean.True;
            this.ContainerView1.OptionsBehavior.Editable = false;
            this.ContainerView1.OptionsCustomization.AllowRowSizing = true;
            this.ContainerView1.OptionsDetail.AllowZoomDetail = false;
            this.ContainerView1.OptionsDetail.DetailMode = DevExpress.XtraGrid.Views.Grid.DetailMode.Embedded;
            this.ContainerView1.OptionsDetail.ShowDetailTabs = false;
            this.ContainerView1.OptionsEditForm.BindingMode = DevExpress.XtraGrid.Views.Grid.EditFormBindingMode.Direct;
            this.ContainerView1.OptionsEditForm.ShowOnDoubleClick = DevExpress.Utils.DefaultBoolean.False;
            this.ContainerView1.OptionsEditForm.ShowOnEnterKey = DevExpress.Utils.DefaultBoolean.False;
            this.ContainerView1.OptionsEditForm.ShowOnF2Key = DevExpress.Utils.DefaultBoolean.False;
            this.ContainerView1.OptionsLayout.Columns.AddNewColumns = false;
            this.ContainerView1.OptionsLayout.Columns.RemoveOldColumns = false;
            this.ContainerView1.OptionsView.ShowGroupPanel = false;
            this.ContainerView1.OptionsView.ShowIndicator = false;
            this.ContainerView1.PreviewFieldName = "Name";
            this.ContainerView1.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.LiveVertScroll;
            this.ContainerView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            // 
            // ContainerName
            // 
            this.ContainerName.Caption = TS.Translate("Name");
            this.ContainerName.FieldName = "Name";
            this.ContainerName.MinWidth = 30;
            this.ContainerName.Name = "ContainerName";
            this.ContainerName.OptionsColumn.AllowEdit = false;
            this.ContainerName.OptionsColumn.ReadOnly = true;
            this.ContainerName.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.ContainerName.Visible = true;
            this.ContainerName.VisibleIndex = 0;
            this.ContainerName.Width = 112;
            // 
            // Count
            // 
            this.Count.Caption = TS.Translate("Count");
            this.Count.FieldName = "Count";
            this.Count.MinWidth = 30;
            this.Count.Name = "Count";
            this.Count.OptionsColumn.AllowEdit = false;
            this.Count.UnboundType = DevExpress.Data.UnboundColumnType.Integer;
            this.Count.Visible = true;
            this.Count.VisibleIndex = 1;
            this.Count.Width = 112;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "irentities";
            this.openFileDialog1.Filter = "irentities|*irentities|all|*.*";
            this.openFileDialog1.Title = "Select IREntities file";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(64, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = TS.Translate("File One");
            // 
            // filenameText1
            // 
            this.filenameText1.Enabled = false;
            this.filenameText1.Location = new System.Drawing.Point(156, 63);
            this.filenameText1.Name = "fileNameText1";
            this.filenameText1.Size = new System.Drawing.Size(354, 26);
            this.filenameText1.TabIndex = 1;
            // 
            // buttonFile1Select
            // 
            this.buttonFile1Select.AutoSize = true;
            this.buttonFile1Select.Location = new System.Drawing.Point(68, 12);
            this.buttonFile1Select.Name = "buttonFile1Select";
            this.buttonFile1Select.Size = new System.Drawing.Size(101, 30);
            this.buttonFile1Select.TabIndex = 2;
            this.buttonFile1Select.Text = TS.Translate("Select Files");
            this.buttonFile1Select.UseVisualStyleBackColor = true;
            this.buttonFile1Select.Click += new System.EventHandler(this.buttonFile1Select_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(833, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = TS.Translate("File two");
            // 
            // filenameText2
            // 
            this.filenameText2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.filenameText2.Enabled = false;
            this.filenameText2.Location = new System.Drawing.Point(919, 63);
            this.filenameText2.Name = "filenameText2";
            this.filenameText2.Size = new System.Drawing.Size(447, 26);
            this.filenameText2.TabIndex = 4;
            // 
            // pbLoadEntities
            // 
            this.pbLoadEntities.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbLoadEntities.Location = new System.Drawing.Point(13, 964);
            this.pbLoadEntities.Name = "pbLoadEntities";
            this.pbLoadEntities.Size = new System.Drawing.Size(1520, 27);
            this.pbLoadEntities.TabIndex = 6;
            // 
            // progressHeading
            // 
            this.progressHeading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.progressHeading.Location = new System.Drawing.Point(13, 909);
            this.progressHeading.Name = "progressHeading";
            this.progressHeading.Size = new System.Drawing.Size(56, 19);
            this.progressHeading.TabIndex = 7;
            this.progressHeading.Text = TS.Translate("Loading");
            // 
            // subMsgTitle
            // 
            this.subMsgTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.subMsgTitle.Location = new System.Drawing.Point(13, 937);
            this.subMsgTitle.Name = "subMsgTitle";
            this.subMsgTitle.Size = new System.Drawing.Size(33, 19);
            this.subMsgTitle.TabIndex = 8;
            this.subMsgTitle.Text = TS.Translate("Start");
            // 
            // idByGroup
            // 
            this.idByGroup.Location = new System.Drawing.Point(156, 109);
            this.idByGroup.Name = "idByGroup";
            this.idByGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Identify By Address", true, null, "Address"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Identify By Name", true, null, "Name"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Identify By ID", true, null, "ID")});
            this.idByGroup.Size = new System.Drawing.Size(567, 40);
            this.idByGroup.TabIndex = 10;
            this.idByGroup.SelectedIndexChanged += new System.EventHandler(this.idByGroup_SelectedIndexChanged);
            // 
            // butException
            // 
            this.butException.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butException.AutoSize = true;
            this.butException.Location = new System.Drawing.Point(1354, 12);
            this.butException.Name = "butException";
            this.butException.Size = new System.Drawing.Size(169, 30);
            this.butException.TabIndex = 11;
            this.butException.Text = TS.Translate("Exclusions/Inclusions");
            this.butException.UseVisualStyleBackColor = true;
            this.butException.Click += new System.EventHandler(this.butException_Click);
            // 
            // IrEntitiesDiffForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1545, 1005);
            this.Controls.Add(this.butException);
            this.Controls.Add(this.idByGroup);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.subMsgTitle);
            this.Controls.Add(this.progressHeading);
            this.Controls.Add(this.pbLoadEntities);
            this.Controls.Add(this.filenameText2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonFile1Select);
            this.Controls.Add(this.filenameText1);
            this.Controls.Add(this.label1);
            this.Name = "Form1";
            this.Text = TS.Translate("Irentities Diff");
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContainerView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoadEntities.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.idByGroup.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
