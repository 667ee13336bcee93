/*
 * Edits a scheduler time-sync task action through a single controller collection editor. Setting
 * DataSource stores the action, and BindData loads full Controller objects for the action's
 * controller stubs into ControllersList. It then points the binding source at the action, so the
 * collection editor, bound to ControllersList, shows them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using IXLAVO.Util;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    public class SyncTimeActionEditor : XtraUserControl, ITaskActionEditor
    {
        private System.ComponentModel.IContainer components;

        public SyncTimeActionEditor()
        {
            InitializeComponent();
        }

        private IXLAVO.Integriti.Scheduler.Actions.SyncTimeTaskAction m_action { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IXLAVO.Integriti.Scheduler.Actions.TaskAction DataSource
        {
            get => m_action;

            set
            {
                // The as cast turns any other action type into null, in which case BindData
                // returns early and the binding source keeps whatever it held before.
                m_action = value as IXLAVO.Integriti.Scheduler.Actions.SyncTimeTaskAction;
                BindData();
            }
        }

        /// <summary>
        /// Perform any data binding required with the Scheduler object
        /// </summary>
        private void BindData()
        {
            if (m_action == null)
                return;

            //setup entity collection
            if (m_action.Controllers.Count > 0)
            {
                // Only the IDs are taken from the stubs, and the query result replaces
                // ControllersList. With no stubs nothing is queried and ControllersList is left
                // untouched.
                m_action.ControllersList = ClientContext.ClientSession.DataServices.CreateQuery<Controller>().Where(IXLAVO.ORM.Filter.AnyOf("ID", m_action.Controllers.Select(stub => stub.ID))).List();
            }

            // Assigned after ControllersList is filled so the bound collection editor picks up the
            // loaded controllers.
            this.controllerActionBindingSource.DataSource = m_action;
        }


        /// <summary>
        /// Accepts every input unconditionally.
        /// </summary>
        public bool ValidateInput()
        {
            return true;
        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.m_ControllersEntityCollection = new IXLAVO.Integriti.Client.UI.RepositoryItems.EntityCollectionEdit();
            this.controllerActionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_ControllersEntityCollection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.controllerActionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = TS.Translate("Controller:");
            // 
            // m_ControllersEntityCollection
            // 
            this.m_ControllersEntityCollection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ControllersEntityCollection.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.controllerActionBindingSource, "ControllersList", true));
            this.m_ControllersEntityCollection.Location = new System.Drawing.Point(76, 6);
            this.m_ControllersEntityCollection.Name = "m_ControllersEntityCollection";
            this.m_ControllersEntityCollection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_ControllersEntityCollection.Properties.ReadOnly = false;
            this.m_ControllersEntityCollection.Size = new System.Drawing.Size(182, 20);
            this.m_ControllersEntityCollection.TabIndex = 3;
            // 
            // controllerActionBindingSource
            // 
            this.controllerActionBindingSource.DataSource = typeof(IXLAVO.Integriti.Scheduler.Actions.SyncTimeTaskAction);
            // 
            // ctlSyncTimeAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ControllersEntityCollection);
            this.Controls.Add(this.label1);
            this.Name = "ctlSyncTimeAction";
            this.Size = new System.Drawing.Size(261, 35);
            ((System.ComponentModel.ISupportInitialize)(this.m_ControllersEntityCollection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.controllerActionBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label label1;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.EntityCollectionEdit m_ControllersEntityCollection;
        /// <summary>
        /// Starts out typed to SyncTimeTaskAction and is later given the action instance that the
        /// controller editor binds to.
        /// </summary>
        private System.Windows.Forms.BindingSource controllerActionBindingSource;
    }
}
