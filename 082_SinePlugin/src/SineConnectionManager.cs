/*
 * Keeps one connection object per device ID in static dictionaries shared by every caller and
 * guarded by one lock. InitializeCaches must run first, since the other methods dereference those
 * dictionaries. GetVisitState returns the cached object for a device, or builds and caches a new
 * one. It discards the old object when the device's Attributes differ from those seen on the
 * previous call. RemoveVisitState drops a single entry and ClearAll drops every entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SinePlugin
{
  public class SineConnectionManager
  {
    /// <summary>
    /// Connection objects keyed by device ID; null until InitializeCaches runs.
    /// </summary>
    private static Dictionary<System.Guid, System.Object> m_Connections;
    private static readonly object  m_Lock = new Object();
    /// <summary>
    /// Last DeviceInfo seen per device ID, compared on the next GetVisitState call to detect a
    /// changed configuration.
    /// </summary>
    private static Dictionary<System.Guid, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo> m_ConnectionIDToLatestDeviceInfo;
    
    static internal void InitializeCaches()
    {
      m_Connections = new Dictionary<System.Guid, object>();
      m_ConnectionIDToLatestDeviceInfo = new Dictionary<Guid, DeviceInfo>();
    }
    
    static internal void ClearAll()
    {
      lock (m_Lock)
      {
        // The keys are copied first because RemoveVisitState removes from m_Connections, and
        // removing while enumerating the live dictionary would throw. RemoveVisitState takes
        // m_Lock again, which works because C# locks are re-entrant on the same thread.
        foreach (var kv in m_Connections.ToList())
        {
          RemoveVisitState(kv.Key);
        }

        m_Connections.Clear();

        m_ConnectionIDToLatestDeviceInfo.Clear();
      }
    }
    
    static internal void RemoveVisitState(System.Guid connectionID)
    {
      lock (m_Lock)
      {
        System.Object conn;
        if (!m_Connections.TryGetValue(connectionID, out conn))
          return;
        
        SinePlugin.PluginMain.m_LoggingOracle.LogAction("TODO: Dispose connection");

        var dummyRemove = m_Connections.Remove(connectionID);
      }
    }

    /// <summary>
    /// Logs the device data before and after creating the object; a null SineURL would throw here.
    /// </summary>
    static private object GenerateConnection(LoggingOracle log, DeviceInfo scheduledDeviceInfo, SineDeviceData sineDeviceData)
    {
      LoggingOracleExtensions.LogAction(log, scheduledDeviceInfo, sineDeviceData.SineURL.ToString() ?? "", sineDeviceData.ToString());
      object obj = new object();
      LoggingOracleExtensions.LogConnectionCreated(log, scheduledDeviceInfo, sineDeviceData.SineURL.ToString() ?? "");
      return obj;
    }

    static internal object GetVisitState(DeviceInfo scheduledDeviceInfo)
    {
      lock (m_Lock)
      {
        // Attributes are deserialized on every call, even when a cached connection is returned,
        // because the device data is only needed if a new connection must be built.
        var sineSystemData = IntegrationSerializeHelper.DeserializeItem<SineSystemData>(scheduledDeviceInfo.Attributes);
        LoggingOracle logging = new LoggingOracle(string.Format("{0}({1})", scheduledDeviceInfo.Name, scheduledDeviceInfo.ID), SinePluginDescription.HostInterface);

        DeviceInfo storedDeviceInfo;
        if (m_ConnectionIDToLatestDeviceInfo.TryGetValue(scheduledDeviceInfo.ID, out storedDeviceInfo))
        {
          // On the first call for an ID nothing is stored, so no removal happens; later, any
          // difference in Attributes evicts the cached connection so a fresh one is generated
          // below.
          if (storedDeviceInfo.Attributes != scheduledDeviceInfo.Attributes)
          {
            logging.LogDebugMessage("Supplied configuration has changed for existing connection, connection will be regenerated.", scheduledDeviceInfo);
            RemoveVisitState(scheduledDeviceInfo.ID);
          }
        }

        // The latest info is stored before the cache lookup, so the next call compares against
        // this configuration.
        m_ConnectionIDToLatestDeviceInfo[scheduledDeviceInfo.ID] = scheduledDeviceInfo;

        object sineConnection;
        if (m_Connections.TryGetValue(scheduledDeviceInfo.ID, out sineConnection))
        {
          logging.LogDebugMessage("Using cached connection instance", scheduledDeviceInfo);
          return sineConnection;
        }

        sineConnection = GenerateConnection(logging, scheduledDeviceInfo, sineSystemData.DeviceData);
        m_Connections[scheduledDeviceInfo.ID] = sineConnection;

        return sineConnection;
      }
    }
  }
}
