using System;
using System.Collections.Generic;
using InsightCCTVWrapperLib;

namespace IXLAVO.Integriti.Integration.COMWrapper.Connection
{
    public partial class InsightConnection
    {
        /// <summary>
        /// The Integriti plugin id of each loaded INSIGHT plugin, by its COM plugin id.
        /// </summary>
        private static Dictionary<long, Guid> mInsightPluginGuids = new Dictionary<long, Guid>();

        /// <summary>
        /// The Integriti plugin id of each loaded INSIGHT plugin, by its COM plugin id.
        /// </summary>
        public static Dictionary<long, Guid> PluginGuids()
        {
            return mInsightPluginGuids;
        }

        private static readonly Dictionary<Guid, long> sHandles = new Dictionary<Guid, long>();

        /// <summary>
        /// The COM plugin handle of each wrapped plugin, by its Integriti plugin id.
        /// </summary>
        public static Dictionary<Guid, long> Handles()
        {
            return sHandles;
        }

        /// <summary>
        /// The command data of each wrapped plugin, by its Integriti plugin id (LegacyData's command map).
        /// </summary>
        public static Dictionary<Guid, List<IXLAVO.Integriti.Integration.LegacyData.CommandData>> Commands()
        {
            return IXLAVO.Integriti.Integration.LegacyData.InsightCommandData.CommandMap;
        }

        public InsightConnection()
        {
            mInsightPluginManager = new PluginManager();
            mPluginsLoaded = new Dictionary<long, PluginDescWrapper>();
            mViewers = new Dictionary<long, VideoViewerWrapper>();
            mInsightPluginGuids = new Dictionary<long, Guid>();
            mLock = new object();
        }
    }
}
