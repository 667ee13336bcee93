/*
 * Shows a communication message in one of two child editors, one for email and one for SMS-style
 * messages. Setting DataSource or calling CreateMessage runs UpdateDataSource, which resolves the
 * serialized sender through the client session's data services first. It then binds the message to
 * the binding source and, by message type, hands it to the matching editor while hiding the
 * other's layout item. ContextType is stored here and forwarded to both child editors.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace App.Schematics
{
    public class MessageContentEditor : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Current message; stays null until DataSource is assigned or CreateMessage runs.
        /// </summary>
        IXLAVO.Integriti.DbObjects.CommunicationMessage m_dataSource = null;
        Type m_contxtType;
        /// <summary>
        ///     Default Constructor
        /// </summary>
        public MessageContentEditor()
            : base()
        {

            InitializeComponent();
            // Neither editor is shown until a message with a handled type arrives in
            // UpdateDataSource.
            layoutItemEmail.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutItemSMS.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        // Configuration Properties

        /// <summary>
        /// Get/ Set the context type for the item being displayed/ edited by the control.
        /// </summary>
        public Type ContextType { get => m_contxtType; 
            // Forwarded to both children, so whichever editor a later message selects already
            // carries the same context type.
            set { m_contxtType = value;
                if (m_editEmail != null)
                    m_editEmail.ContextType = m_contxtType;

                if (m_editSMS != null)
                    m_editSMS.ContextType = m_contxtType;
            }
        }


        // Primary DataSource.
        /// <summary>
        /// Get/ Set the backing data source of this control.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IXLAVO.Integriti.DbObjects.CommunicationMessage DataSource
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                m_dataSource = value;
                // Assigning null only stores it, because UpdateDataSource returns early; the
                // editors and binding keep showing the previous message.
                UpdateDataSource();
            }
        }
        void UpdateDataSource()
        {
            if (m_dataSource == null)
                return;
            // Runs before the message reaches the binding source and child editors, so they
            // receive SenderToUse already replaced by the looked-up service.
            UpdateSerializedObjectWives();

            commonMessageBindingSource.DataSource = m_dataSource;
            // Switch the editor used based
            switch (m_dataSource.MessageType)
            {
                // For an Email message, only the email editor gets the data source and is shown,
                // and the SMS item is hidden.
                case IXLAVO.Integriti.DbObjects.CommunicationMessageType.Email:
                    m_editEmail.DataSource = m_dataSource;
                    layoutItemEmail.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    layoutItemSMS.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    break;
                // Pager, PushNotification and SMS messages all share the SMS editor.
                case IXLAVO.Integriti.DbObjects.CommunicationMessageType.Pager:
                case IXLAVO.Integriti.DbObjects.CommunicationMessageType.PushNotification:
                case IXLAVO.Integriti.DbObjects.CommunicationMessageType.SMS:
                    m_editSMS.DataSource = m_dataSource;
                    layoutItemSMS.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                    layoutItemEmail.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                    break;
                // Any other type returns without changing visibility, so whichever editor was
                // shown for an earlier message stays visible.
                default:
                    return;

            }

        }


        /// <summary>
        /// Create an instance of a properly configured object to edit.
        /// </summary>
        public void CreateMessage(IXLAVO.Integriti.DbObjects.CommunicationMessageType eAssociativeType)
        {
            // Replaces the current message with a fresh instance of the requested type and runs
            // the same refresh as assigning DataSource.
            m_dataSource = IXLAVO.Integriti.DbObjects.CommunicationMessage.CreateInstance(eAssociativeType);
            UpdateDataSource();
        }

        void UpdateSerializedObjectWives()
        {
            // When a serialized sender is present, its ID is used to fetch the
            // CommunicationService object, which replaces SenderToUse; with no serialized sender,
            // SenderToUse is left as it is.
            if ((m_dataSource.SenderToUseSerialized != null))
            {
                m_dataSource.SenderToUse = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.CommunicationService>(m_dataSource.SenderToUseSerialized.ID);
            }
        }


        #region Designer Generated Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should 
        /// be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_editSMS = new SmsMessageEditor();
            this.m_editEmail = new EmailMessageEditor();
            this.commonMessageBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemEmail = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSMS = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.commonMessageBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSMS)).BeginInit();
            this.SuspendLayout();
            // 
            // m_editSMS
            // 
            this.m_editSMS.ContextType = null;
            this.m_editSMS.Location = new System.Drawing.Point(7, 261);
            this.m_editSMS.Margin = new System.Windows.Forms.Padding(6);
            this.m_editSMS.Name = "m_editSMS";
            this.m_editSMS.Size = new System.Drawing.Size(676, 217);
            this.m_editSMS.TabIndex = 1;
            this.m_editSMS.Visible = false;
            // 
            // m_editEmail
            // 
            this.m_editEmail.ContextType = null;
            this.m_editEmail.Location = new System.Drawing.Point(7, 7);
            this.m_editEmail.Margin = new System.Windows.Forms.Padding(6);
            this.m_editEmail.Name = "m_editEmail";
            this.m_editEmail.Size = new System.Drawing.Size(676, 250);
            this.m_editEmail.TabIndex = 0;
            this.m_editEmail.Visible = false;
            // 
            // commonMessageBindingSource
            // 
            this.commonMessageBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.CommunicationMessage);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.m_editSMS);
            this.layoutControl1.Controls.Add(this.m_editEmail);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(690, 485);
            this.layoutControl1.TabIndex = 18;
            this.layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemEmail,
            this.layoutItemSMS});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutControlGroup1.Size = new System.Drawing.Size(690, 485);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutItemEmail
            // 
            this.layoutItemEmail.Control = this.m_editEmail;
            this.layoutItemEmail.Location = new System.Drawing.Point(0, 0);
            this.layoutItemEmail.Name = "layoutItemEmail";
            this.layoutItemEmail.Size = new System.Drawing.Size(680, 254);
            this.layoutItemEmail.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemEmail.TextVisible = false;
            // 
            // layoutItemSMS
            // 
            this.layoutItemSMS.Control = this.m_editSMS;
            this.layoutItemSMS.Location = new System.Drawing.Point(0, 254);
            this.layoutItemSMS.Name = "layoutItemSMS";
            this.layoutItemSMS.Size = new System.Drawing.Size(680, 221);
            this.layoutItemSMS.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSMS.TextVisible = false;
            // 
            // MessageContentEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlEditMessageContent";
            this.Size = new System.Drawing.Size(690, 485);
            ((System.ComponentModel.ISupportInitialize)(this.commonMessageBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSMS)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
     

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Typed to CommunicationMessage at design time and given the actual instance in
        /// UpdateDataSource.
        /// </summary>
        private System.Windows.Forms.BindingSource commonMessageBindingSource;
        private EmailMessageEditor m_editEmail;
        private SmsMessageEditor m_editSMS;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemEmail;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSMS;
    }
}
