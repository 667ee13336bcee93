using DevExpress.XtraBars;

namespace App.Schematics
{
    public partial class CctvViewerControl
    {
        // The plug-in's own viewer commands (LoadCustomViewerCommands fills it); its first link is
        // the caption, which LoadCustomViewerCommands re-adds and selects.
        private readonly PluginCommandsItem barCboPlugins = new PluginCommandsItem { Caption = IXLAVO.Util.TS.Translate("Plugin Commands"), Name = "barCboPlugins" };
        private readonly BarStaticItem barCboPluginsStaticCap = new BarStaticItem { Caption = IXLAVO.Util.TS.Translate("Plugin Commands"), Name = "barCboPluginsStaticCap" };

        /// <summary>
        /// A sub-menu that remembers which of its links is the chosen one.
        /// </summary>
        private class PluginCommandsItem : BarSubItem
        {
            public int SelectedItemIndex { get; set; } = -1;
        }
    }
}
