using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Lets the operator pick one of the loaded client plugins for a new integrated device.
    /// </summary>
    public class PluginSelectionForm : XtraForm
    {
        private readonly ListBox lstPlugins = new ListBox { Dock = DockStyle.Fill, DisplayMember = "PluginName" };

        public PluginSelectionForm(Func<IPluginDescription, bool> filter)
        {
            Text = TS.Translate("Select a plugin");
            StartPosition = FormStartPosition.CenterParent;
            Width = 360;
            Height = 300;
            var plugins = IntegrationManager.Instance.GetPlugins(false).Where(p => filter == null || filter(p));
            lstPlugins.Items.AddRange(plugins.Cast<object>().ToArray());
            lstPlugins.DoubleClick += (s, e) => { if (SelectedPlugin != null) DialogResult = DialogResult.OK; };
            var btnOk = new Button { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOk);
            buttons.Controls.Add(btnCancel);
            Controls.Add(lstPlugins);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public IPluginDescription SelectedPlugin => lstPlugins.SelectedItem as IPluginDescription;

        /// <summary>
        /// The chosen plugin and the integrated device type of the device it creates; Item1 is
        /// null when the operator cancels or picks nothing. A null filter lists every plugin.
        /// </summary>
        public static Tuple<IPluginDescription, IntegratedDeviceType> ShowPluginSelection(Func<IPluginDescription, bool> filter)
        {
            using (var form = new PluginSelectionForm(filter))
            {
                var plugin = form.ShowDialog(ClientMetadataHolder.Instance?.MainForm) == DialogResult.OK ? form.SelectedPlugin : null;
                var type = plugin == null ? IntegratedDeviceType.Unknown : IntegrationHelper.ConvertDeviceType(plugin.RetrieveNewDeviceType(), IntegratedDeviceType.Unknown);
                return Tuple.Create(plugin, type);
            }
        }
    }
}
