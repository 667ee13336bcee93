/*
 * Hosts a combo box for choosing a communication handler type above a panel that holds an editor
 * control for that type. Settings arrive through DataSource as a serialized string and are
 * deserialized. ResolveSettingsReferences then replaces their stored object IDs with objects
 * loaded from the client session. UpdateEditor looks up the handler registration, sets the combo
 * to match and hosts an editor of the registered type if the current one is of another type.
 * Picking a different handler in the combo discards the settings and starts from that type's
 * initial config. The chosen editor type and service data from the hosted editor are passed on as
 * events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Drawing;
using IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations;

namespace App.Schematics;

public class CommunicationSettingsEditor : XtraUserControl
{
	/// <summary>
	/// Forwards DataReceived from a hosted IServiceDataEditor, keeping that editor as the sender
	/// rather than this control.
	/// </summary>
	public event EventHandler<string> SerialisedServiceDataChanged;

	[IRCategory("Data")]
	[RefreshProperties(RefreshProperties.All)]
	[Bindable(true)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string DataSource
	{
		get
		{
			return SerializeHelper.SerializeItem(settings);
		}
		set
		{
			// Blank or whitespace input is ignored, so the earlier settings and hosted editor stay
			// in place and settings can't be cleared through this setter.
			if (!string.IsNullOrWhiteSpace(value))
			{
				settings = SerializeHelper.DeserializeItem<CommunicationServiceSettings>(value);
				UpdateEditor();
			}
		}
	}

	public CommunicationHandlerType HandlerType
	{
		get
		{
			// With no settings the registry is not consulted and None is returned.
			if (settings != null)
			{
				return CommunicationHandlerRegistry.Instance.GetHandlerInfo(settings).CommunicationHandlerType;
			}
			return CommunicationHandlerType.None;
		}
	}

	public Guid ObjectId
	{
		get
		{
			return objectId;
		}
		// Set this before DataSource: resolving settings reads ObjectId to derive a serial, and
		// that happens inside the DataSource setter.
		internal set
		{
			objectId = value;
		}
	}

	public event EventHandler<EditorTypeChangedEventArgs> EditorTypeChanged;

	private CommunicationServiceSettings settings;

	private IDataSourceEditor dataSourceEditor;

	/// <summary>
	/// The hosted child control; dataSourceEditor is the same instance viewed as IDataSourceEditor,
	/// or null if it doesn't implement that interface.
	/// </summary>
	private Control currentEditor = null;

	private IContainer components = null;

	/// <summary>
	/// True only while UpdateEditor writes the combo, so the change handler doesn't mistake that
	/// write for a user choice and replace the settings.
	/// </summary>
	private bool updatingHandlerType = false;

	private System.Guid objectId;

	private ImageComboBoxEdit cmbHandlerType;

	private PanelControl pnlEditor;

	private LayoutControl layoutControl1;

	private LayoutControlGroup Root;

	private LayoutControlItem layoutControlItem1;

	private LayoutControlItem layoutControlItem2;

	public CommunicationSettingsEditor()
	{
		InitializeComponent();
		// Items are filled only at run time, so the designer shows an empty combo; LanguageClient
		// is filtered out and can't be picked here.
		if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
		{
			ActionHelpers.PopulateEnumItems<CommunicationHandlerType>(cmbHandlerType.Properties, (CommunicationHandlerType handlerType) => handlerType != CommunicationHandlerType.LanguageClient);
		}
	}

	private void UpdateEditor()
	{
		// References are resolved first so that both the current editor and any newly created one
		// receive settings with loaded objects.
		ResolveSettingsReferences();
		if (dataSourceEditor != null)
		{
			// The current editor gets the new settings even if it is about to be replaced below.
			dataSourceEditor.DataSource = settings;
		}
		if (settings == null)
		{
			// Listeners get a null editor type, and the combo and hosted editor are left as they
			// were.
			RaiseEditorTypeChanged(null);
			return;
		}
		CommunicationHandlerRegistration registration = CommunicationHandlerRegistry.Instance.GetHandlerInfo(settings);
		CommunicationHandlerType editValue = registration.CommunicationHandlerType;
		RaiseEditorTypeChanged(registration);
		updatingHandlerType = true;
		cmbHandlerType.EditValue = editValue;
		updatingHandlerType = false;
		Type editorType = registration.EditorType;
		// IsInstanceOfType is false for null, so the first call always creates an editor; an
		// existing editor of the same or a derived type is reused.
		if (!editorType.IsInstanceOfType(currentEditor))
		{
			// The registered editor type needs a public parameterless constructor and must derive
			// from Control, or this throws.
			Control control = (Control)Activator.CreateInstance(editorType);
			IServiceDataEditor serviceDataEditor = control as IServiceDataEditor;
			if (serviceDataEditor != null)
			{
				serviceDataEditor.DataReceived += OnSerialisedServiceDataChanged;
			}
			// Layout is suspended so the remove, add and dock cause one relayout, and finally
			// resumes it even if handing settings to the new editor throws.
			SuspendLayout();
			try
			{
				if (currentEditor != null)
				{
					pnlEditor.Controls.Remove(currentEditor);
					currentEditor = null;
					dataSourceEditor = null;
				}
				control.Dock = DockStyle.Fill;
				pnlEditor.Controls.Add(control);
				control.Visible = true;
				// A control without IDataSourceEditor leaves this null, which makes RefreshEditor
				// and SetSerialisedServiceData do nothing.
				dataSourceEditor = control as IDataSourceEditor;
				currentEditor = control;
				if (dataSourceEditor != null)
				{
					dataSourceEditor.DataSource = settings;
				}
			}
			finally
			{
				ResumeLayout();
			}
		}
	}

	private void OnSerialisedServiceDataChanged(object sender, string serialisedServiceData)
	{
		this.SerialisedServiceDataChanged?.Invoke(sender, serialisedServiceData);
	}

	public void RefreshEditor()
	{
		// Only an editor that implements IRefreshable is asked to apply its changes; otherwise the
		// call does nothing.
		if (dataSourceEditor is IRefreshable refreshable)
		{
			refreshable.ApplyChanges();
		}
	}

	public void SetSerialisedServiceData(string serialisedServiceData)
	{
		// The check goes through dataSourceEditor, so the hosted control must implement both
		// IDataSourceEditor and IServiceDataEditor to receive the data.
		IServiceDataEditor serviceDataEditor = dataSourceEditor as IServiceDataEditor;
		if (serviceDataEditor != null)
		{
			serviceDataEditor.SerialisedServiceData = serialisedServiceData;
		}
	}

	/// <summary>
	/// Deserialized settings hold database references only as serialized forms with an ID. Each one
	/// that is present is replaced by the object fetched by that ID. A null serialized reference
	/// leaves the live property as it was, and settings of any other type pass through unchanged.
	/// </summary>
	private void ResolveSettingsReferences()
	{
		CommunicationServiceSettings communicationServiceSettings = settings;
		if (communicationServiceSettings is SchindlerLiftIntegrationServiceSettings || communicationServiceSettings is SchindlerPORTIntegrationServiceSettings)
		{
			// Both lift settings types share this base, so the codec is resolved once through the
			// cast; only the first type also has a boarding floor.
			SchindlerBaseLiftIntegrationServiceSettings obj = (SchindlerBaseLiftIntegrationServiceSettings)communicationServiceSettings;
			if (obj.SDLdb_CustomCardCodecSerialized != null)
			{
				obj.SDLdb_CustomCardCodec = ClientContext.ClientSession.DataServices.GetObjectById<CustomEnhancement>(obj.SDLdb_CustomCardCodecSerialized.ID);
			}
			if (communicationServiceSettings is SchindlerLiftIntegrationServiceSettings liftSettings && liftSettings.m_boardingFloorTypedId != null)
			{
				liftSettings.BoardingFloor = ClientContext.ClientSession.DataServices.GetObjectById<LiftFloor>(liftSettings.m_boardingFloorTypedId.ID);
			}
		}
		else if (communicationServiceSettings is DUIMServiceSettings)
		{
			DUIMServiceSettings dUIMServiceSettings = (DUIMServiceSettings)communicationServiceSettings;
			if (dUIMServiceSettings.CSVImportSettingsSerialized != null)
			{
				dUIMServiceSettings.CSVImportSettings = ClientContext.ClientSession.DataServices.GetObjectById<ImportSettingsCSV>(dUIMServiceSettings.CSVImportSettingsSerialized.ID);
			}
		}
		else if (communicationServiceSettings is XMLWebServiceServiceSettings)
		{
			XMLWebServiceServiceSettings xMLWebServiceServiceSettings = (XMLWebServiceServiceSettings)communicationServiceSettings;
			if (xMLWebServiceServiceSettings.OperatorSerialized != null)
			{
				xMLWebServiceServiceSettings.Operator = ClientContext.ClientSession.DataServices.GetObjectById<Operator>(xMLWebServiceServiceSettings.OperatorSerialized.ID);
			}
		}
		else if (communicationServiceSettings is RestApiServiceSettings)
		{
			RestApiServiceSettings restApiServiceSettings = (RestApiServiceSettings)communicationServiceSettings;
			if (restApiServiceSettings.OperatorSerialized != null)
			{
				restApiServiceSettings.Operator = ClientContext.ClientSession.DataServices.GetObjectById<Operator>(restApiServiceSettings.OperatorSerialized.ID);
			}
		}
		else if (communicationServiceSettings is VeldadexElevatorIntegrationServiceSettings)
		{
			VeldadexElevatorIntegrationServiceSettings veldadexElevatorIntegrationServiceSettings = (VeldadexElevatorIntegrationServiceSettings)communicationServiceSettings;
			if (veldadexElevatorIntegrationServiceSettings.CardCodecSerialized != null)
			{
				veldadexElevatorIntegrationServiceSettings.UserSync_CardCodec = ClientContext.ClientSession.DataServices.GetObjectById<CustomEnhancement>(veldadexElevatorIntegrationServiceSettings.CardCodecSerialized.ID);
			}
		}
		else if (communicationServiceSettings is Veldadex1KElevatorIntegrationServiceSettings)
		{
			Veldadex1KElevatorIntegrationServiceSettings veldadex1KElevatorIntegrationServiceSettings = (Veldadex1KElevatorIntegrationServiceSettings)communicationServiceSettings;
			// Each Veldadex 1K group and access-block relationship resolves its own controller by ID.
			foreach (VeldadexGroupControllerRelationship controllerVELDADEXGroupRelationship in veldadex1KElevatorIntegrationServiceSettings.ControllerVELDADEXGroupRelationships)
			{
				// A relationship with no serialized controller keeps its current Controller.
				if (controllerVELDADEXGroupRelationship.ControllerSerialised != null)
				{
					controllerVELDADEXGroupRelationship.Controller = ClientContext.ClientSession.DataServices.GetObjectById<Veldadex1KController>(controllerVELDADEXGroupRelationship.ControllerSerialised.ID);
				}
			}
			foreach (VeldadexAccessBlockControllerRelationship controllerVELDADEXAccessBlockRelationship in veldadex1KElevatorIntegrationServiceSettings.ControllerVELDADEXAccessBlockRelationships)
			{
				if (controllerVELDADEXAccessBlockRelationship.ControllerSerialised != null)
				{
					controllerVELDADEXAccessBlockRelationship.Controller = ClientContext.ClientSession.DataServices.GetObjectById<Veldadex1KController>(controllerVELDADEXAccessBlockRelationship.ControllerSerialised.ID);
				}
			}
			if (veldadex1KElevatorIntegrationServiceSettings.CardCodecSerialized != null)
			{
				veldadex1KElevatorIntegrationServiceSettings.UserSync_CardCodec = ClientContext.ClientSession.DataServices.GetObjectById<CustomEnhancement>(veldadex1KElevatorIntegrationServiceSettings.CardCodecSerialized.ID);
			}
		}
		else if (communicationServiceSettings is SkycommandshipServiceSettings)
		{
			// The serial is not stored but derived from the license product key and ObjectId, and
			// recomputed on every UpdateEditor call.
			string productKey = ClientContext.ClientSession.Services.LicensingServices.GetSoftwareLicenseInfo().ProductKey;
			((SkycommandshipServiceSettings)communicationServiceSettings).SkySerial = SkycommandshipServiceSettings.GetSkySerial(productKey, ObjectId);
		}
	}

	private void cmbHandlerType_SelectedValueChanged(object sender, EventArgs e)
	{
		// A user choice discards the current settings rather than converting them, so values
		// entered for the previous handler are lost.
		if (!updatingHandlerType)
		{
			// EditValue must hold a CommunicationHandlerType for this cast to succeed.
			CommunicationHandlerRegistration registration = CommunicationHandlerRegistry.Instance.GetHandlerInfo((CommunicationHandlerType)cmbHandlerType.EditValue);
			settings = CommunicationServiceSettings.CreateWithInitialConfig(registration.CommunicationServiceSettingsType);
			UpdateEditor();
		}
	}

	private void RaiseEditorTypeChanged(CommunicationHandlerRegistration registration = null)
	{
		// The event carries the registration's ServiceDataEditorType, which is separate from the
		// EditorType hosted in the panel, or null when there is no registration.
		this.EditorTypeChanged?.Invoke(this, new EditorTypeChangedEventArgs(registration?.ServiceDataEditorType));
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Puts the combo in a 30-pixel top row and the editor panel below it, filling the rest;
	/// BeginInit and SuspendLayout calls bracket the setup so layout is computed once at the end.
	/// </summary>
	private void InitializeComponent()
	{
		cmbHandlerType = new DevExpress.XtraEditors.ImageComboBoxEdit();
		layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
		pnlEditor = new DevExpress.XtraEditors.PanelControl();
		Root = new DevExpress.XtraLayout.LayoutControlGroup();
		layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
		layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
		((System.ComponentModel.ISupportInitialize)cmbHandlerType.Properties).BeginInit();
		((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
		layoutControl1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)pnlEditor).BeginInit();
		((System.ComponentModel.ISupportInitialize)Root).BeginInit();
		((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
		((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
		SuspendLayout();
		cmbHandlerType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		cmbHandlerType.Location = new System.Drawing.Point(120, 7);
		cmbHandlerType.Margin = new Padding(4);
		cmbHandlerType.Name = "cmbHandlerType";
		cmbHandlerType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[1]
		{
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
		});
		cmbHandlerType.Size = new System.Drawing.Size(361, 26);
		cmbHandlerType.StyleController = layoutControl1;
		cmbHandlerType.TabIndex = 0;
		cmbHandlerType.SelectedValueChanged += new System.EventHandler(cmbHandlerType_SelectedValueChanged);
		layoutControl1.AllowCustomization = false;
		layoutControl1.Controls.Add(cmbHandlerType);
		layoutControl1.Controls.Add(pnlEditor);
		layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
		layoutControl1.Location = new System.Drawing.Point(0, 0);
		layoutControl1.Name = "layoutControl1";
		layoutControl1.Root = Root;
		layoutControl1.Size = new System.Drawing.Size(488, 450);
		layoutControl1.TabIndex = 4;
		layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
		pnlEditor.Location = new System.Drawing.Point(7, 37);
		pnlEditor.Margin = new Padding(4);
		pnlEditor.Name = "pnlEditor";
		pnlEditor.Size = new System.Drawing.Size(474, 406);
		pnlEditor.TabIndex = 1;
		Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
		Root.GroupBordersVisible = false;
		Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[2] { layoutControlItem1, layoutControlItem2 });
		Root.Name = "Root";
		Root.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
		Root.Size = new System.Drawing.Size(488, 450);
		Root.TextVisible = false;
		layoutControlItem1.Control = cmbHandlerType;
		layoutControlItem1.Location = new System.Drawing.Point(0, 0);
		layoutControlItem1.Name = "layoutControlItem1";
		layoutControlItem1.Size = new System.Drawing.Size(478, 30);
		layoutControlItem1.Text = IXLAVO.Util.TS.Translate("Handler Type:");
		layoutControlItem1.TextSize = new System.Drawing.Size(101, 19);
		layoutControlItem2.Control = pnlEditor;
		layoutControlItem2.Location = new System.Drawing.Point(0, 30);
		layoutControlItem2.Name = "layoutControlItem2";
		layoutControlItem2.Size = new System.Drawing.Size(478, 410);
		layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
		layoutControlItem2.TextVisible = false;
		base.AutoScaleDimensions = new System.Drawing.SizeF(9f, 19f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(layoutControl1);
		base.Margin = new Padding(4);
		base.Name = "ctlEditCommunicationSettings";
		base.Size = new System.Drawing.Size(488, 450);
		((System.ComponentModel.ISupportInitialize)cmbHandlerType.Properties).EndInit();
		((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
		layoutControl1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)pnlEditor).EndInit();
		((System.ComponentModel.ISupportInitialize)Root).EndInit();
		((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
		((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
		ResumeLayout(false);
	}
}
