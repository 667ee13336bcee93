using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

// Helpers the plug-in description calls, written from their calls: translation joined to the common
// translator, the version of the plug-in file, the settings editor's combo box choices (as 074's
// device data sets them) and the device state the host is told before the connection starts.
namespace TorreNo
{
    internal static class DescriptionExtensions
    {
        /// <summary>The text in the current language (joined to the common translator).</summary>
        internal static string Localize(this string text) => IXLAVO.Util.TS.Translate(text);

        /// <summary>The product version of the file at this location.</summary>
        internal static string GetApplicationVersion(this string assemblyLocation) => IXLAVO.Util.Misc.GetProductVersionString(assemblyLocation);

        /// <summary>
        /// Gives the editor's combo box of the named property these choices, and moves a value that
        /// is not among them to the first choice.
        /// </summary>
        internal static void EnumValueEnsure(this object data, string propertyName, Dictionary<object, string> items)
        {
            var property = TypeDescriptor.GetProperties(data)[propertyName];
            var combo = property?.Attributes.OfType<ComboBoxAttribute>().FirstOrDefault();
            if (combo != null)
                combo.Items = items;

            if (property != null && items.Count > 0 && !items.ContainsKey(property.GetValue(data) ?? string.Empty))
                property.SetValue(data, items.Keys.First());
        }

        /// <summary>Tells the host the device is connecting.</summary>
        internal static void ChangeDeviceState(this IHostInterface host, DeviceInfo device) => host.NotifyState(device.DeviceId, DeviceState.Connecting, "Connecting");
    }
}

namespace TorreNo.Controls
{
    /// <summary>
    /// The editor of the import-all-entities command (command 1), written from its caller as 042's
    /// command editors: its layout is not in the source, so the command data shows in a property grid.
    /// </summary>
    public class ctlDormakabaFullImport : UserControl, ICommandEditor
    {
        private readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public ctlDormakabaFullImport()
        {
            Controls.Add(m_grid);
        }

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get { return m_grid.SelectedObject; }
            set { m_grid.SelectedObject = value; }
        }

        public void InitializeControl(DeviceInfo context)
        {
        }
    }
}

namespace TorreNo.EditorControls
{
    /// <summary>
    /// The editor of the parameter whitelist download command (command 2), as the import command's.
    /// </summary>
    public class ctlDormakabaExecuteDownload : TorreNo.Controls.ctlDormakabaFullImport
    {
    }
}
