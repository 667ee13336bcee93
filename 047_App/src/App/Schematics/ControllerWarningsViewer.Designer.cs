using System.Drawing;
using System.Windows.Forms;

namespace App.Schematics
{
    partial class ControllerWarningsViewer
    {
        private System.ComponentModel.IContainer components = null;
        private ActionListControl pagedList1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            pagedList1 = new ActionListControl();
            SuspendLayout();
            // 
            // pagedList1
            // 
            pagedList1.Dock = DockStyle.Fill;
            pagedList1.ListEmptyText = null;
            pagedList1.Location = new Point(0, 0);
            pagedList1.Name = "ctlPagedList1";
            pagedList1.Size = new Size(821, 352);
            pagedList1.TabIndex = 0;
            // 
            // ctlControllerWarningsViewer
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pagedList1);
            Name = "ctlControllerWarningsViewer";
            Size = new Size(821, 352);
            ResumeLayout(false);
        }

        #endregion
    }
}
