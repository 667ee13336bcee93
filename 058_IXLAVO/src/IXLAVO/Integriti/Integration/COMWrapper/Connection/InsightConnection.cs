/*
 * Wraps the Insight COM PluginManager. It tracks loaded plugin descriptors keyed by PluginId, and
 * viewers keyed by locally issued ids. Each dictionary read or write happens inside a lock on
 * mLock. Plugins enter through LoadPlugins and leave through UnloadPlugin or UnloadPlugins, both
 * of which call unloadPlugin on the descriptor.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Logging;
using InsightCCTVWrapperLib;

namespace IXLAVO.Integriti.Integration.COMWrapper.Connection
{
    public partial class InsightConnection
    {
        private PluginManager mInsightPluginManager;
        private Dictionary<long, PluginDescWrapper> mPluginsLoaded;
        private Dictionary<long, VideoViewerWrapper> mViewers;    // this is a locally managed collection of viewers that can be referenced by a token
        private object mLock;

        private long idCounter = 0;

        /// <summary>
        /// The short message type is cast straight to LogLevel, so its numeric values must match.
        /// Lines starting with the login-success prefix are dropped, which keeps them out of the
        /// log.
        /// </summary>
        private void LogMessage(short messageType, string message)
        {
            if (message.StartsWith("Login succeeded for user = "))
            {
                return;
            }
            LogUtil.Message((LogLevel)messageType, message);
        }

        public void LoadPlugins(string fileFilter)
        {
            // The COM load runs outside the lock; only the dictionary fill is locked. A duplicate
            // PluginId makes Add throw, leaving the entries already added by this call in place.
            PluginDescWrappers loadedPlugins = mInsightPluginManager.LoadPlugins(fileFilter);

            lock (mLock)
            {             
                for (int i = 0; i < loadedPlugins.Count; i++)
                {
                    PluginDescWrapper pluginDescWrapper = loadedPlugins[i];
                    mPluginsLoaded.Add(pluginDescWrapper.PluginId, pluginDescWrapper);
                }
            }
        }

        public void UnloadPlugins()
        {
            lock (mLock)
            {
                // Each descriptor is unloaded from a copied list, then the whole map is cleared.
                var keys = new List<PluginDescWrapper>(mPluginsLoaded.Values);
                foreach (PluginDescWrapper pluginDescWarpper in keys)
                {
                    pluginDescWarpper.unloadPlugin();
                }
                mPluginsLoaded.Clear();
            }
        }

        public void UnloadPlugin(long pluginId)
        {
            lock (mLock)
            {
                // An unknown id is ignored.
                if (mPluginsLoaded.ContainsKey(pluginId))
                {
                    mPluginsLoaded[pluginId].unloadPlugin();
                    mPluginsLoaded.Remove(pluginId);
                }
            }
        }

        public PluginDescWrapper RetrievePlugin(long pluginId)
        {
            lock (mLock)
            {
                if (mPluginsLoaded.ContainsKey(pluginId))
                {
                    return mPluginsLoaded[pluginId];
                }                
            }
            return null;
        }

        public List<IPluginDescription> RetrieveWrappedPlugins()
        {
            List<IPluginDescription> discriptions = new List<IPluginDescription>();
            lock (mLock)
            {
                foreach (long pluginId in mPluginsLoaded.Keys)
                {
                    Guid guidId;
                    // Plugins with no GUID entry are skipped, so the result can be shorter than
                    // the loaded set.
                    if (mInsightPluginGuids.TryGetValue(pluginId, out guidId))
                    {
                        discriptions.Add(InsightPluginDescription.RetrievePluginByGuid(guidId));
                    }
                }
            }
            return discriptions;
        }

        public long AddViewerToMap(VideoViewerWrapper viewer) {
            lock (mLock)
            {
                // Ids start at 1 and rise by one per viewer. Incrementing inside the lock gives
                // concurrent callers distinct ids.
                var id = ++idCounter;
                mViewers.Add(id, viewer);
                return id;
            }
        }

        public VideoViewerWrapper RetrieveViewer(long id) {
            lock (mLock)
            {
                // Returns null for an id that was never issued.
                if (mViewers.ContainsKey(id))
                {
                    return mViewers[id];
                }
            }
            return null;
        }
    }
}
