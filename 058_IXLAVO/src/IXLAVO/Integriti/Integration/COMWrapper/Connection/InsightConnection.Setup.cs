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
        private Dictionary<long, Guid> mInsightPluginGuids;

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
