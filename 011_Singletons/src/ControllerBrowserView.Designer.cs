#pragma warning disable
namespace Singletons
{
    partial class ControllerBrowserView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeListControllers = new DevExpress.XtraTreeList.TreeList();
            this.columnControllers = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.controllerEditor = new ControllerEditorControl();
            this.controllersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.treeListControllers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.controllersBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListControllers
            // 
            this.treeListControllers.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.columnControllers});
            this.treeListControllers.DataSource = this.controllersBindingSource;
            this.treeListControllers.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeListControllers.FixedLineWidth = 3;
            this.treeListControllers.HorzScrollStep = 4;
            this.treeListControllers.Location = new System.Drawing.Point(0, 0);
            this.treeListControllers.Margin = new System.Windows.Forms.Padding(4);
            this.treeListControllers.MinWidth = 30;
            this.treeListControllers.Name = "treeListControllers";
            this.treeListControllers.Padding = new System.Windows.Forms.Padding(15);
            this.treeListControllers.Size = new System.Drawing.Size(302, 820);
            this.treeListControllers.TabIndex = 10;
            this.treeListControllers.TreeLevelWidth = 27;
            this.treeListControllers.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListControllers_FocusedNodeChanged);
            // 
            // columnControllers
            // 
            this.columnControllers.Caption = "Controllers";
            this.columnControllers.MinWidth = 30;
            this.columnControllers.Name = "columnControllers";
            this.columnControllers.OptionsColumn.AllowEdit = false;
            this.columnControllers.Visible = true;
            this.columnControllers.VisibleIndex = 0;
            this.columnControllers.Width = 112;
            // 
            // controllerEditor
            // 
            this.controllerEditor.Controller = null;
            this.controllerEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controllerEditor.Location = new System.Drawing.Point(302, 0);
            this.controllerEditor.Margin = new System.Windows.Forms.Padding(4);
            this.controllerEditor.Name = "controllerEditor";
            this.controllerEditor.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.controllerEditor.Size = new System.Drawing.Size(1249, 820);
            this.controllerEditor.TabIndex = 11;
            // 
            // ControllerBrowserView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controllerEditor);
            this.Controls.Add(this.treeListControllers);
            this.Name = "ControllerBrowserView";
            this.Size = new System.Drawing.Size(1551, 820);
            this.Load += new System.EventHandler(this.ControllerBrowserView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.treeListControllers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.controllersBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList treeListControllers;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnControllers;
        private ControllerEditorControl controllerEditor;
        private System.Windows.Forms.BindingSource controllersBindingSource;
    }

}
