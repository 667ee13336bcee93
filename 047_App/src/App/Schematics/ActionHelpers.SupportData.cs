using System;
using IXLAVO.Integriti.Integration.Interface;

namespace App.Schematics
{
    public static partial class ActionHelpers
    {
        /// <summary>Labels a server-known plugin for the support data summary as "Name (Guid)".</summary>
        private static string FormatIdAndName((Guid Guid, string Name) plugin)
        {
            return string.Format("{0} ({1})", plugin.Name, plugin.Guid);
        }

        /// <summary>Labels a client-loaded plugin for the support data summary as "Name (PluginId)".</summary>
        private static string FormatPluginLabel(IPluginDescription plugin)
        {
            return string.Format("{0} ({1})", plugin.PluginName, plugin.PluginId);
        }
    }
}
