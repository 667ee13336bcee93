/*
 * Implements a modal dialog that lets a user pick a command offered by a device's integration
 * plugin, edit its settings, and send it to the device. ShowCommandDialog resolves the plugin for
 * the device, which must also be an ICommandProvider. A command with no settings object is invoked
 * at once; otherwise the form is built, Initialize fills the command list, and changing the
 * selection rebuilds the settings editor. If the user confirms, the selected command and its
 * serialized settings go to InvokeCommand, which calls the integration services behind a wait
 * form.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace App.Schematics {
public class InvokeCommandForm : XtraForm
  {
    /// <summary>
    /// Starts true in the constructor and becomes false only through the OK button, so closing the
    /// window any other way counts as cancelled.
    /// </summary>
    private bool cancelled;
    private IXLAVO.Integriti.Integration.Interface.ICommandProvider commandProvider;
    private Control commandEditorControl;
    private IXLAVO.Integriti.DbObjects.IntegratedDevice device;
    private IContainer components;
    private PanelControl panelControl1;
    private SimpleButton btnOk;
    private SimpleButton btnCancel;
    private ComboBoxEdit cmbSelectCommand;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private SearchablePropertyGrid ctlSearchablePropertyGrid1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private PanelControl pnlEditor;

    public InvokeCommandForm()
    {
      InitializeComponent();
      Cancelled = true;
    }

    public bool Cancelled
    {
      get
      {
        return cancelled;
      }
      set
      {
        cancelled = value;
      }
    }

    /// <summary>
    /// The device and provider are stored before the combo items and selection are set, because
    /// setting SelectedItem raises SelectedValueChanged, whose handler uses both fields. When a
    /// command is passed, only the entry with the same CommandId is selected and the combo is
    /// disabled. If nothing matches, or the provider returns null or an empty list, the selection
    /// stays null, and ShowCommandDialog reports the command as unsupported.
    /// </summary>
    public void Initialize(IXLAVO.Integriti.Integration.Interface.ICommandProvider provider, IXLAVO.Integriti.DbObjects.IntegratedDevice integratedDevice, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand command = null)
    {
      InvokeCommandForm.CommandFilter filter = new InvokeCommandForm.CommandFilter();
      filter.Command = command;
      device = integratedDevice;
      commandProvider = provider;
      List<IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand> commands = provider.GetCommands(IXLAVO.Integriti.Integration.Common.IntegrationHelper.ConvertDeviceInfo(integratedDevice)) ?? new List<IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand>();
      cmbSelectCommand.Properties.Items.AddRange((ICollection) commands);
      if (filter.Command != null)
        cmbSelectCommand.SelectedItem = System.Linq.Enumerable.FirstOrDefault(commands, new Func<IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand, bool>(filter.MatchesCommandId));
      else
        cmbSelectCommand.SelectedItem = System.Linq.Enumerable.FirstOrDefault(commands);
      cmbSelectCommand.Enabled = filter.Command == null;
    }

    /// <summary>
    /// Clears the grid and removes any earlier custom editor, then shows either a plugin-supplied
    /// editor or the property grid for the new command's settings object.
    /// </summary>
    private void cmbSelectCommand_SelectedValueChanged(object sender, EventArgs e)
    {
      ctlSearchablePropertyGrid1.SelectedObject = null;
      if (commandEditorControl != null)
      {
        pnlEditor.Controls.Remove(commandEditorControl);
        commandEditorControl = null;
      }
      IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand pluginCommand = cmbSelectCommand.SelectedItem as IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand;
      if (pluginCommand == null)
        return;
      // Fetches the settings object for the command, which becomes the editor's DataSource or the
      // grid's SelectedObject.
      object obj1 = commandProvider.GetCommand(pluginCommand.CommandId, "");
      Type commandEditorType = commandProvider.RetrieveCommandEditorType(pluginCommand.CommandId);
      if (commandEditorType != null)
      {
        ctlSearchablePropertyGrid1.Visible = false;
        // The editor type must be both an ICommandEditor and a Control, since it is docked into
        // pnlEditor and then cast to ICommandEditor.
        if (!typeof (IXLAVO.Integriti.Integration.Interface.ICommandEditor).IsAssignableFrom(commandEditorType))
        {
          MessageBox.Show("Unable to edit command data for selected command. Editor returned is not of type ICommandEditor", "Unable to Configure Command");
        }
        else if (!typeof (Control).IsAssignableFrom(commandEditorType))
        {
          MessageBox.Show("Unable to edit command data for selected command. Type returned is not of type Control", "Unable to Configure Command");
        }
        else
        {
          Control control = Activator.CreateInstance(commandEditorType) as Control;
          if (control == null)
            return;
          control.Dock = DockStyle.Fill;
          commandEditorControl = control;
          // The control is added to the panel before InitializeControl and DataSource are set on
          // it.
          pnlEditor.Controls.Add(control);
          ((IXLAVO.Integriti.Integration.Interface.ICommandEditor) control).InitializeControl(IXLAVO.Integriti.Integration.Common.IntegrationHelper.ConvertDeviceInfo(device));
          ((IXLAVO.Integriti.Integration.Interface.ICommandEditor) control).DataSource = obj1;
        }
      }
      else
      {
        ctlSearchablePropertyGrid1.Visible = true;
        ctlSearchablePropertyGrid1.SelectedObject = obj1;
      }
    }

    public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand SelectedCommand
    {
      get
      {
        return cmbSelectCommand.SelectedItem as IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand;
      }
    }

    /// <summary>
    /// Takes the settings from the custom editor's DataSource when one is shown, otherwise from the
    /// grid. It then serializes them through the provider, which is cast to IPluginDescription;
    /// ShowCommandDialog obtained the provider from that interface.
    /// </summary>
    public string SerializedSettings
    {
      get
      {
        object pluginObject = null;
        if (commandEditorControl != null)
        {
          if (commandEditorControl is IXLAVO.Integriti.Integration.Interface.ICommandEditor)
            pluginObject = ((IXLAVO.Integriti.Integration.Interface.ICommandEditor) commandEditorControl).DataSource;
        }
        else
          pluginObject = ctlSearchablePropertyGrid1.SelectedObject;
        return ((IXLAVO.Integriti.Integration.Interface.IPluginDescription) commandProvider).SerializePluginObject(pluginObject);
      }
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      Cancelled = false;
      Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    public static void ShowCommandDialog(IXLAVO.Integriti.DbObjects.IntegratedDevice integratedDevice, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand command = null)
    {
      IXLAVO.Integriti.Integration.Interface.IPluginDescription interfaceDescription = IXLAVO.Integriti.Integration.Client.IntegrationManager.Instance.PluginsManager.GetInterface(integratedDevice.PluginGuid);
      if (interfaceDescription == null)
        throw new Exception("Unable to locate CCTV plugin on this machine. Unable to invoke command.");
      IXLAVO.Integriti.Integration.Interface.ICommandProvider provider = interfaceDescription as IXLAVO.Integriti.Integration.Interface.ICommandProvider;
      if (provider == null)
        throw new Exception("This plugin does not support invoking of commands.");
      // A known command for which the provider returns no settings object is invoked directly with
      // null settings, without showing the form.
      if (command != null && provider.GetCommand(command.CommandId, "") == null)
      {
        InvokeCommand(integratedDevice, command, (string) null);
      }
      else
      {
        using (InvokeCommandForm frmCctvInvokeCommand = new InvokeCommandForm())
        {
          frmCctvInvokeCommand.Initialize(provider, integratedDevice, command);
          if (frmCctvInvokeCommand.SelectedCommand == null)
          {
            XtraMessageBox.Show("Unable to invoke command, command invoker is not supported on the " + integratedDevice.Name + " device", "Command not supported");
          }
          else
          {
            // The result of ShowDialog is not read; the Cancelled flag decides whether the command
            // is sent.
            frmCctvInvokeCommand.ShowDialog();
            if (frmCctvInvokeCommand.Cancelled)
              return;
            InvokeCommand(integratedDevice, frmCctvInvokeCommand.SelectedCommand, frmCctvInvokeCommand.SerializedSettings);
          }
        }
      }
    }

    /// <summary>
    /// Any exception from the service call is shown in an error box and not rethrown, so callers of
    /// ShowCommandDialog do not see invocation failures.
    /// </summary>
    private static void InvokeCommand(IXLAVO.Integriti.DbObjects.IntegratedDevice integratedDevice, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand command, string settings)
    {
      try
      {
        using (new WaitFormScope(IXLAVO.Util.TS.Translate("Invoking Command"), IXLAVO.Util.TS.TranslateFS("Invoking {0} Command on '{1}': Please Wait", new object[2]{ command.CommandName, integratedDevice.Name })))
          ClientContext.ClientSession.Services.IntegrationServices.InvokeCommand(integratedDevice, command.CommandId, settings, true);
      }
      catch (Exception ex)
      {
        XtraMessageBox.Show(ex.Message, IXLAVO.Util.TS.Translate("Error Invoking Command"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Paired BeginInit/SuspendLayout and EndInit/ResumeLayout calls hold back layout until every
    /// control is configured. The combo's SelectedValueChanged is wired here, so it is already live
    /// when Initialize sets the selection.
    /// </summary>
    private void InitializeComponent()
    {
      panelControl1 = new PanelControl();
      btnOk = new SimpleButton();
      btnCancel = new SimpleButton();
      cmbSelectCommand = new ComboBoxEdit();
      layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      pnlEditor = new PanelControl();
      ctlSearchablePropertyGrid1 = new SearchablePropertyGrid();
      layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      ((ISupportInitialize) panelControl1).BeginInit();
      panelControl1.SuspendLayout();
      ((ISupportInitialize) cmbSelectCommand.Properties).BeginInit();
      ((ISupportInitialize) layoutControl1).BeginInit();
      layoutControl1.SuspendLayout();
      ((ISupportInitialize) pnlEditor).BeginInit();
      pnlEditor.SuspendLayout();
      ((ISupportInitialize) layoutControlGroup1).BeginInit();
      ((ISupportInitialize) layoutControlItem1).BeginInit();
      ((ISupportInitialize) layoutControlItem2).BeginInit();
      SuspendLayout();
      panelControl1.Controls.Add(btnOk);
      panelControl1.Controls.Add(btnCancel);
      panelControl1.Dock = DockStyle.Bottom;
      panelControl1.Location = new Point(0, 322);
      panelControl1.Name = "panelControl1";
      panelControl1.Size = new Size(360, 45);
      panelControl1.TabIndex = 14;
      btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnOk.DialogResult = DialogResult.OK;
      btnOk.Image = (Image) ImageResources.DBEdit_OK_16x16;
      btnOk.Location = new Point(199, 10);
      btnOk.Name = "btnOk";
      btnOk.Size = new Size(75, 23);
      btnOk.TabIndex = 9;
      btnOk.Text = IXLAVO.Util.TS.Translate("OK");
      btnOk.Click += new EventHandler(btnOk_Click);
      btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Image = (Image) ImageResources.DBEdit_Error_16x16;
      btnCancel.Location = new Point(280, 10);
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new Size(75, 23);
      btnCancel.TabIndex = 8;
      btnCancel.Text = IXLAVO.Util.TS.Translate("Cancel");
      btnCancel.Click += new EventHandler(btnCancel_Click);
      cmbSelectCommand.Location = new Point(4, 20);
      cmbSelectCommand.Name = "cmbSelectCommand";
      cmbSelectCommand.Properties.Buttons.AddRange(new EditorButton[1]{ new EditorButton(ButtonPredefines.Combo) });
      cmbSelectCommand.Size = new Size(352, 20);
      cmbSelectCommand.StyleController = layoutControl1;
      cmbSelectCommand.TabIndex = 15;
      cmbSelectCommand.SelectedValueChanged += new EventHandler(cmbSelectCommand_SelectedValueChanged);
      layoutControl1.Controls.Add(pnlEditor);
      layoutControl1.Controls.Add(cmbSelectCommand);
      layoutControl1.Dock = DockStyle.Fill;
      layoutControl1.Location = new Point(0, 0);
      layoutControl1.Name = "layoutControl1";
      layoutControl1.Root = layoutControlGroup1;
      layoutControl1.Size = new Size(360, 322);
      layoutControl1.TabIndex = 18;
      layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
      pnlEditor.Controls.Add(ctlSearchablePropertyGrid1);
      pnlEditor.Location = new Point(4, 60);
      pnlEditor.Name = "pnlEditor";
      pnlEditor.Size = new Size(352, 258);
      pnlEditor.TabIndex = 17;
      ctlSearchablePropertyGrid1.DisplayMode = default(IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode);
      ctlSearchablePropertyGrid1.Dock = DockStyle.Fill;
      ctlSearchablePropertyGrid1.EnableContextMenu = false;
      ctlSearchablePropertyGrid1.HighLighting = null;
      ctlSearchablePropertyGrid1.Location = new Point(2, 2);
      ctlSearchablePropertyGrid1.MultiSelectEditMode = false;
      ctlSearchablePropertyGrid1.Name = "ctlSearchablePropertyGrid1";
      ctlSearchablePropertyGrid1.SelectedObject = null;
      ctlSearchablePropertyGrid1.SelectedObjects = new object[0];
      ctlSearchablePropertyGrid1.ShowRootCategories = true;
      ctlSearchablePropertyGrid1.Size = new Size(348, 254);
      ctlSearchablePropertyGrid1.TabIndex = 16;
      layoutControlGroup1.CustomizationFormText = IXLAVO.Util.TS.Translate("layoutControlGroup1");
      layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      layoutControlGroup1.GroupBordersVisible = false;
      layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[2]{ layoutControlItem1, layoutControlItem2 });
      layoutControlGroup1.Location = new Point(0, 0);
      layoutControlGroup1.Name = "layoutControlGroup1";
      layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      layoutControlGroup1.Size = new Size(360, 322);
      layoutControlGroup1.Text = IXLAVO.Util.TS.Translate("layoutControlGroup1");
      layoutControlGroup1.TextVisible = false;
      layoutControlItem1.Control = cmbSelectCommand;
      layoutControlItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("Select Plugin:");
      layoutControlItem1.Location = new Point(0, 0);
      layoutControlItem1.Name = "layoutControlItem1";
      layoutControlItem1.Size = new Size(356, 40);
      layoutControlItem1.Text = IXLAVO.Util.TS.Translate("Select Command:");
      layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
      layoutControlItem1.TextSize = new Size(83, 13);
      layoutControlItem2.Control = pnlEditor;
      layoutControlItem2.CustomizationFormText = IXLAVO.Util.TS.Translate("Settings");
      layoutControlItem2.Location = new Point(0, 40);
      layoutControlItem2.Name = "layoutControlItem2";
      layoutControlItem2.Size = new Size(356, 278);
      layoutControlItem2.Text = IXLAVO.Util.TS.Translate("Settings");
      layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
      layoutControlItem2.TextSize = new Size(83, 13);
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(360, 367);
      Controls.Add(layoutControl1);
      Controls.Add(panelControl1);
      Name = "frmCCTVInvokeCommand";
      ShowIcon = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = IXLAVO.Util.TS.Translate("Invoke Integrated Device Command");
      ((ISupportInitialize) panelControl1).EndInit();
      panelControl1.ResumeLayout(false);
      ((ISupportInitialize) cmbSelectCommand.Properties).EndInit();
      ((ISupportInitialize) layoutControl1).EndInit();
      layoutControl1.ResumeLayout(false);
      ((ISupportInitialize) pnlEditor).EndInit();
      pnlEditor.ResumeLayout(false);
      ((ISupportInitialize) layoutControlGroup1).EndInit();
      ((ISupportInitialize) layoutControlItem1).EndInit();
      ((ISupportInitialize) layoutControlItem2).EndInit();
      ResumeLayout(false);
    }

    /// <summary>
    /// Holds the requested command so that FirstOrDefault in Initialize can match list entries
    /// against it by CommandId. It is used only when Command is non-null.
    /// </summary>
    private sealed class CommandFilter
    {
      public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand Command;

      internal bool MatchesCommandId(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PluginCommand candidate)
      {
        return candidate.CommandId == Command.CommandId;
      }
    }
  }
}
