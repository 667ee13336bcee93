/*
 * Shows a DevExpress dialog that edits the HealthMonitorSettings object assigned through Settings.
 * The text and time editors bind to its scalar properties, and the grid binds to its LogEventInfo
 * list through a second binding source. Focusing a grid row records that event for the test
 * button, which saves the settings and asks the utility services to process the event's type. OK
 * and Cancel only set DialogResult and close, so the caller reads Settings afterwards. The
 * constructor shows a warning label when the license lacks the system health monitor feature.
 */
#pragma warning disable IR647
#pragma warning disable IR63
#pragma warning disable IR1187
#pragma warning disable IR1189

using System;
using System.ComponentModel;
using System.Windows.Forms;

using IXLAVO.Util;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
namespace App.Schematics {

	public class HealthMonitorSettingsForm : DevExpress.XtraEditors.XtraForm {

		/// <summary>
		/// Holds the grid row last focused, or null until a row gains focus; the test button reads
		/// it.
		/// </summary>
		HealthMonitorLogEventInfo m_HealthMonitorLogEvent;

		public HealthMonitorSettingsForm() {
			InitializeComponent();

			lblUnlicensedWarning.Visible = !global::App.Mqtt.LicenseExtensions.HasFeature( ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.SystemHealthMonitor );
		}

		public HealthMonitorSettings Settings {
			get {
				// Until a value is assigned, DataSource holds the design-time type, so this cast
				// succeeds only after Settings has been set.
				return (HealthMonitorSettings)healthMonitorSettingsBindingSource.DataSource;
			}
			set {
				// Assigning here also refreshes the grid, because its binding source is chained to
				// this one.
				healthMonitorSettingsBindingSource.DataSource = value;
			}
		}

		void btnOk_Click( object sender, EventArgs e ) {
			// Edits stay in the bound object; nothing is saved here.
			DialogResult = DialogResult.OK;
			Close();
		}

		void btnCancel_Click( object sender, EventArgs e ) {
			DialogResult = DialogResult.Cancel;
			Close();
		}

		void btnEventTriggers_Click( object sender, System.EventArgs e ) {
			if ( m_HealthMonitorLogEvent == null ) {
				return;
			}

			// Saving before the test means the test uses the edited values, and those values stay
			// saved even if the dialog is later cancelled.
			ClientContext.ClientSession.DataServices.SaveEntity( healthMonitorSettingsBindingSource.DataSource );
			ClientContext.ClientSession.Services.UtilityServices.UpdateHealthMonitorSettings();

			ClientContext.ClientSession.Services.UtilityServices.ProcessHealthMonitorEvent( m_HealthMonitorLogEvent.LogEventType );

		}

		void m_gridViewLogEventSettings_FocusedRowChanged( object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e ) {

			m_HealthMonitorLogEvent = (HealthMonitorLogEventInfo)m_gridViewLogEventSettings.GetRow( e.FocusedRowHandle );
		}

		void btnGenerateMib_Click( object sender, EventArgs e ) {

			using ( SaveFileDialog dialog = new SaveFileDialog() ) {
				dialog.DefaultExt = "mib";
				dialog.Filter = "MIB Files (*.mib)|*.mib" + "|" + "All files (*.*)|*.*";

				if ( dialog.ShowDialog() == DialogResult.OK ) {
					ClientContext.ClientSession.Services.UtilityServices.GenerateHealthMonitorMIBFile( dialog.FileName );
				}
			}
		}

		#region Dispose

		protected override void Dispose( bool disposing ) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form

		/// <summary>
		/// The grid's source takes the LogEventInfo member of healthMonitorSettingsBindingSource,
		/// so both sources must exist before their properties are set.
		/// </summary>
		void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOk = new DevExpress.XtraEditors.SimpleButton();
			this.m_gridLogEvents = new DevExpress.XtraGrid.GridControl();
			this.healthMonitorSettingsBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.healthMonitorSettingsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.m_gridViewLogEventSettings = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colCategory = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colEventDescription = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSNMPTrap = new DevExpress.XtraGrid.Columns.GridColumn();
			this.chkTriggerSNMPTrap = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.colWinAppLog = new DevExpress.XtraGrid.Columns.GridColumn();
			this.chkWinAppLog = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.lblIPAddress = new DevExpress.XtraEditors.LabelControl();
			this.m_txtSNMPServerIP = new DevExpress.XtraEditors.TextEdit();
			this.lblSNMPServerPort = new DevExpress.XtraEditors.LabelControl();
			this.m_txtSNMPServerPort = new DevExpress.XtraEditors.TextEdit();
			this.grpSNMPSettings = new DevExpress.XtraEditors.GroupControl();
			this.txtCommunityString = new DevExpress.XtraEditors.TextEdit();
			this.lblCommunityString = new DevExpress.XtraEditors.LabelControl();
			this.btnGenerateMib = new DevExpress.XtraEditors.SimpleButton();
			this.grpLogSettings = new DevExpress.XtraEditors.GroupControl();
			this.timeSpanEdit1 = new DevExpress.XtraEditors.TimeSpanEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.btnEventTriggers = new DevExpress.XtraEditors.SimpleButton();
			this.lblUnlicensedWarning = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.m_gridLogEvents)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.healthMonitorSettingsBindingSource1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.healthMonitorSettingsBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridViewLogEventSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkTriggerSNMPTrap)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWinAppLog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_txtSNMPServerIP.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_txtSNMPServerPort.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpSNMPSettings)).BeginInit();
			this.grpSNMPSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtCommunityString.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpLogSettings)).BeginInit();
			this.grpLogSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.timeSpanEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(532, 494);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = TS.Translate("Cancel");
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.Location = new System.Drawing.Point(451, 494);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 2;
            this.btnOk.Text = TS.Translate("OK");
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// m_gridLogEvents
			// 
			this.m_gridLogEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_gridLogEvents.DataSource = this.healthMonitorSettingsBindingSource1;
			this.m_gridLogEvents.Location = new System.Drawing.Point(0, 57);
			this.m_gridLogEvents.MainView = this.m_gridViewLogEventSettings;
			this.m_gridLogEvents.Name = "m_gridLogEvents";
			this.m_gridLogEvents.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.chkTriggerSNMPTrap,
            this.chkWinAppLog});
			this.m_gridLogEvents.Size = new System.Drawing.Size(595, 315);
			this.m_gridLogEvents.TabIndex = 3;
			this.m_gridLogEvents.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewLogEventSettings});
			// 
			// healthMonitorSettingsBindingSource1
			// 
			this.healthMonitorSettingsBindingSource1.DataMember = "LogEventInfo";
			this.healthMonitorSettingsBindingSource1.DataSource = this.healthMonitorSettingsBindingSource;
			// 
			// healthMonitorSettingsBindingSource
			// 
			this.healthMonitorSettingsBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.HealthMonitorSettings);
			// 
			// m_gridViewLogEventSettings
			// 
			this.m_gridViewLogEventSettings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCategory,
            this.colEventDescription,
            this.colSNMPTrap,
            this.colWinAppLog});
			this.m_gridViewLogEventSettings.GridControl = this.m_gridLogEvents;
			this.m_gridViewLogEventSettings.Name = "m_gridViewLogEventSettings";
			this.m_gridViewLogEventSettings.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.m_gridViewLogEventSettings.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.m_gridViewLogEventSettings.OptionsFind.AlwaysVisible = true;
			this.m_gridViewLogEventSettings.OptionsView.ShowGroupPanel = false;
			this.m_gridViewLogEventSettings.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colCategory, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colEventDescription, DevExpress.Data.ColumnSortOrder.Ascending)});
			this.m_gridViewLogEventSettings.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_gridViewLogEventSettings_FocusedRowChanged);
			// 
			// colCategory
			// 
            this.colCategory.Caption = TS.Translate("Category");
			this.colCategory.FieldName = "CategoryString";
			this.colCategory.Name = "colCategory";
			this.colCategory.Visible = true;
			this.colCategory.VisibleIndex = 0;
			this.colCategory.Width = 89;
			// 
			// colEventDescription
			// 
            this.colEventDescription.Caption = TS.Translate("Event Description");
			this.colEventDescription.FieldName = "EventTypeString";
			this.colEventDescription.Name = "colEventDescription";
			this.colEventDescription.Visible = true;
			this.colEventDescription.VisibleIndex = 1;
			this.colEventDescription.Width = 251;
			// 
			// colSNMPTrap
			// 
            this.colSNMPTrap.Caption = TS.Translate("Trigger SNMP Trap");
			this.colSNMPTrap.ColumnEdit = this.chkTriggerSNMPTrap;
			this.colSNMPTrap.FieldName = "TriggersSNMPTrap";
			this.colSNMPTrap.Name = "colSNMPTrap";
			this.colSNMPTrap.Visible = true;
			this.colSNMPTrap.VisibleIndex = 2;
			this.colSNMPTrap.Width = 104;
			// 
			// chkTriggerSNMPTrap
			// 
			this.chkTriggerSNMPTrap.AutoHeight = false;
			this.chkTriggerSNMPTrap.Name = "chkTriggerSNMPTrap";
			// 
			// colWinAppLog
			// 
            this.colWinAppLog.Caption = TS.Translate("Trigger Windows App Log");
			this.colWinAppLog.ColumnEdit = this.chkWinAppLog;
			this.colWinAppLog.FieldName = "TriggersWindowsAppLog";
			this.colWinAppLog.Name = "colWinAppLog";
			this.colWinAppLog.Visible = true;
			this.colWinAppLog.VisibleIndex = 3;
			this.colWinAppLog.Width = 138;
			// 
			// chkWinAppLog
			// 
			this.chkWinAppLog.AutoHeight = false;
			this.chkWinAppLog.Name = "chkWinAppLog";
			// 
			// lblIPAddress
			// 
			this.lblIPAddress.Location = new System.Drawing.Point(14, 35);
			this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(121, 13);
			this.lblIPAddress.TabIndex = 4;
            this.lblIPAddress.Text = TS.Translate("SNMP Server IP Address:");
			// 
			// m_txtSNMPServerIP
			// 
            this.m_txtSNMPServerIP.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.healthMonitorSettingsBindingSource, "SNMPServerIPAddress", true));
			this.m_txtSNMPServerIP.EditValue = "";
			this.m_txtSNMPServerIP.Location = new System.Drawing.Point(143, 32);
			this.m_txtSNMPServerIP.Name = "m_txtSNMPServerIP";
			this.m_txtSNMPServerIP.Size = new System.Drawing.Size(96, 20);
			this.m_txtSNMPServerIP.TabIndex = 5;
			// 
			// lblSNMPServerPort
			// 
			this.lblSNMPServerPort.Location = new System.Drawing.Point(265, 35);
			this.lblSNMPServerPort.Name = "lblSNMPServerPort";
            this.lblSNMPServerPort.Size = new System.Drawing.Size(89, 13);
			this.lblSNMPServerPort.TabIndex = 6;
            this.lblSNMPServerPort.Text = TS.Translate("SNMP Server Port:");
			// 
			// m_txtSNMPServerPort
			// 
            this.m_txtSNMPServerPort.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.healthMonitorSettingsBindingSource, "SNMPServerPort", true));
			this.m_txtSNMPServerPort.Location = new System.Drawing.Point(362, 32);
			this.m_txtSNMPServerPort.Name = "m_txtSNMPServerPort";
			this.m_txtSNMPServerPort.Size = new System.Drawing.Size(60, 20);
			this.m_txtSNMPServerPort.TabIndex = 7;
			// 
			// grpSNMPSettings
			// 
			this.grpSNMPSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpSNMPSettings.Controls.Add(this.txtCommunityString);
			this.grpSNMPSettings.Controls.Add(this.lblCommunityString);
			this.grpSNMPSettings.Controls.Add(this.btnGenerateMib);
			this.grpSNMPSettings.Controls.Add(this.lblIPAddress);
			this.grpSNMPSettings.Controls.Add(this.m_txtSNMPServerPort);
			this.grpSNMPSettings.Controls.Add(this.m_txtSNMPServerIP);
			this.grpSNMPSettings.Controls.Add(this.lblSNMPServerPort);
			this.grpSNMPSettings.Location = new System.Drawing.Point(12, 11);
			this.grpSNMPSettings.Name = "grpSNMPSettings";
			this.grpSNMPSettings.Size = new System.Drawing.Size(595, 99);
			this.grpSNMPSettings.TabIndex = 8;
            this.grpSNMPSettings.Text = TS.Translate("SNMP Trap Settings");
			// 
			// txtCommunityString
			// 
            this.txtCommunityString.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.healthMonitorSettingsBindingSource, "SNMPCommunityString", true));
			this.txtCommunityString.Location = new System.Drawing.Point(143, 65);
			this.txtCommunityString.Name = "txtCommunityString";
			this.txtCommunityString.Size = new System.Drawing.Size(279, 20);
			this.txtCommunityString.TabIndex = 10;
			// 
			// lblCommunityString
			// 
			this.lblCommunityString.Location = new System.Drawing.Point(14, 68);
			this.lblCommunityString.Name = "lblCommunityString";
            this.lblCommunityString.Size = new System.Drawing.Size(118, 13);
			this.lblCommunityString.TabIndex = 9;
            this.lblCommunityString.Text = TS.Translate("SNMP Community String:");
			// 
			// btnGenerateMib
			// 
			this.btnGenerateMib.Location = new System.Drawing.Point(468, 47);
			this.btnGenerateMib.Name = "btnGenerateMib";
			this.btnGenerateMib.Size = new System.Drawing.Size(113, 23);
			this.btnGenerateMib.TabIndex = 8;
            this.btnGenerateMib.Text = TS.Translate("Generate MIB File");
			this.btnGenerateMib.Click += new System.EventHandler(this.btnGenerateMib_Click);
			// 
			// grpLogSettings
			// 
			this.grpLogSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpLogSettings.Controls.Add(this.timeSpanEdit1);
			this.grpLogSettings.Controls.Add(this.labelControl1);
			this.grpLogSettings.Controls.Add(this.m_gridLogEvents);
			this.grpLogSettings.Location = new System.Drawing.Point(12, 116);
			this.grpLogSettings.Name = "grpLogSettings";
			this.grpLogSettings.Size = new System.Drawing.Size(595, 372);
			this.grpLogSettings.TabIndex = 9;
            this.grpLogSettings.Text = TS.Translate("Monitored System Events Settings");
			// 
			// timeSpanEdit1
			// 
            this.timeSpanEdit1.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.healthMonitorSettingsBindingSource, "TimeBetweenEvents", true));
			this.timeSpanEdit1.EditValue = System.TimeSpan.Parse("00:00:00");
			this.timeSpanEdit1.Location = new System.Drawing.Point(254, 28);
			this.timeSpanEdit1.Name = "timeSpanEdit1";
			this.timeSpanEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.timeSpanEdit1.Properties.DisplayFormat.FormatString = "T";
			this.timeSpanEdit1.Properties.EditFormat.FormatString = "T";
			this.timeSpanEdit1.Properties.Mask.EditMask = "HH:mm:ss";
			this.timeSpanEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTimeAdvancingCaret;
			this.timeSpanEdit1.Properties.TimeEditStyle = DevExpress.XtraEditors.Repository.TimeEditStyle.SpinButtons;
			this.timeSpanEdit1.Size = new System.Drawing.Size(100, 20);
			this.timeSpanEdit1.TabIndex = 5;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(14, 31);
			this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(190, 13);
			this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = TS.Translate("Time between logs of same Event type:");
			// 
			// btnEventTriggers
			// 
			this.btnEventTriggers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEventTriggers.Location = new System.Drawing.Point(290, 494);
			this.btnEventTriggers.Name = "btnEventTriggers";
			this.btnEventTriggers.Size = new System.Drawing.Size(145, 23);
			this.btnEventTriggers.TabIndex = 10;
            this.btnEventTriggers.Text = TS.Translate("Test Selected Event");
			this.btnEventTriggers.Click += new System.EventHandler(this.btnEventTriggers_Click);
			// 
			// lblUnlicensedWarning
			// 
			this.lblUnlicensedWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblUnlicensedWarning.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblUnlicensedWarning.Appearance.ForeColor = System.Drawing.Color.Red;
			this.lblUnlicensedWarning.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblUnlicensedWarning.Location = new System.Drawing.Point(12, 488);
			this.lblUnlicensedWarning.Name = "lblUnlicensedWarning";
            this.lblUnlicensedWarning.Size = new System.Drawing.Size(272, 26);
			this.lblUnlicensedWarning.TabIndex = 11;
            this.lblUnlicensedWarning.Text = TS.Translate("WARNING: The feature \"System Health Monitoring\" is NOT licensed for use!");
			// 
			// frmEditHealthMonitorSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(619, 524);
			this.Controls.Add(this.lblUnlicensedWarning);
			this.Controls.Add(this.btnEventTriggers);
			this.Controls.Add(this.grpLogSettings);
			this.Controls.Add(this.grpSNMPSettings);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Name = "frmEditHealthMonitorSettings";
			this.ShowIcon = false;
            this.Text = TS.Translate("Edit Health Monitor Settings");
			((System.ComponentModel.ISupportInitialize)(this.m_gridLogEvents)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.healthMonitorSettingsBindingSource1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.healthMonitorSettingsBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_gridViewLogEventSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkTriggerSNMPTrap)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkWinAppLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_txtSNMPServerIP.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_txtSNMPServerPort.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpSNMPSettings)).EndInit();
			this.grpSNMPSettings.ResumeLayout(false);
			this.grpSNMPSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtCommunityString.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpLogSettings)).EndInit();
			this.grpLogSettings.ResumeLayout(false);
			this.grpLogSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.timeSpanEdit1.Properties)).EndInit();
			this.ResumeLayout(false);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		}

		DevExpress.XtraEditors.GroupControl grpLogSettings;
		DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.TimeSpanEdit timeSpanEdit1;
		DevExpress.XtraGrid.GridControl m_gridLogEvents;
		DevExpress.XtraGrid.Views.Grid.GridView m_gridViewLogEventSettings;
		DevExpress.XtraGrid.Columns.GridColumn colCategory;
		DevExpress.XtraGrid.Columns.GridColumn colEventDescription;
		DevExpress.XtraGrid.Columns.GridColumn colSNMPTrap;
		DevExpress.XtraGrid.Columns.GridColumn colWinAppLog;
		DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkTriggerSNMPTrap;
		DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit chkWinAppLog;
		DevExpress.XtraEditors.GroupControl grpSNMPSettings;
		private DevExpress.XtraEditors.SimpleButton btnGenerateMib;
		private DevExpress.XtraEditors.LabelControl lblIPAddress;
		private DevExpress.XtraEditors.TextEdit m_txtSNMPServerIP;
		private DevExpress.XtraEditors.LabelControl lblSNMPServerPort;
		private DevExpress.XtraEditors.TextEdit m_txtSNMPServerPort;
		private IContainer components;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOk;
		private BindingSource healthMonitorSettingsBindingSource;
		private BindingSource healthMonitorSettingsBindingSource1;
		private DevExpress.XtraEditors.SimpleButton btnEventTriggers;
		private DevExpress.XtraEditors.LabelControl lblUnlicensedWarning;
		private DevExpress.XtraEditors.TextEdit txtCommunityString;
		private DevExpress.XtraEditors.LabelControl lblCommunityString;

		#endregion
	}
}
