using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace SaltoPlugin
{
    /// <summary>
    /// Keeps the lock server's online status of the doors whose state changed: the event manager
    /// hands it the door ids of audit-trail records that change a door's state, the door action
    /// invoker the doors it opened. For each batch it asks the server for those doors' status
    /// (in the door action's request form, answered as an OnlineDoorStatusList) and keeps the
    /// latest answer per door.
    /// </summary>
    public class SaltoDoorStatusMonitor
    {
        private readonly IApi _api;
        private readonly LoggingOracle _loggingOracle;
        private readonly SaltoConnection _connection;
        private readonly DeviceInfo _device;
        private SaltoEntityManager _entityManager;

        private SaltoDoorStatusMonitor(IApi api, LoggingOracle loggingOracle, SaltoConnection connection, DeviceInfo device)
        {
            _api = api;
            _loggingOracle = loggingOracle;
            _connection = connection;
            _device = device;
        }

        public static SaltoDoorStatusMonitor GetSaltoDoorStatusMonitor(IApi api, LoggingOracle loggingOracle, SaltoConnection connection, DeviceInfo device)
        {
            return new SaltoDoorStatusMonitor(api, loggingOracle, connection, device);
        }

        /// <summary>The latest status the server reported, by its door id.</summary>
        public ConcurrentDictionary<string, SaltoOnlineDoorStatus> DoorStatuses { get; } = new ConcurrentDictionary<string, SaltoOnlineDoorStatus>();

        public bool IsStarted { get; private set; }

        public void Start(SaltoEntityManager entityManager)
        {
            _entityManager = entityManager;
            IsStarted = true;
        }

        public void Stop()
        {
            IsStarted = false;
        }

        public void OnAuditStateChanges(object sender, IXLAVO.Util.EventArgs<HashSet<string>> e)
        {
            RefreshDoorStatus(e.Data);
        }

        public void ApplyAuditEntries(IEnumerable<string> doorIds)
        {
            RefreshDoorStatus(doorIds);
        }

        private void RefreshDoorStatus(IEnumerable<string> doorIds)
        {
            if (!IsStarted)
                return;

            var entitiesXml = new XElement("EntityList", doorIds.Select(id => new XElement("Entity", id)));
            if (!entitiesXml.HasElements)
                return;

            var request = new XElement("Request", new[]
            {
                new XElement("Function", "Online.DoorStatus"),
                new XElement("Parameters", entitiesXml)
            });

            try
            {
                var resp = _connection.SendSaltoGenericRequest<SaltoOnlineDoorStatusList>(request);
                if (resp == null || resp.HasException)
                {
                    _loggingOracle.WriteToLog(LogLevel.Warning, $"Door status request for {_device.Name} failed: {resp?.Exception?.Code} {resp?.Exception?.Message}");
                    return;
                }

                foreach (var status in resp.Params?.StatusList ?? new List<SaltoOnlineDoorStatus>())
                {
                    DoorStatuses[status.DoorID] = status;
                    _loggingOracle.WriteToLog(LogLevel.Trace, $"Door {status.DoorID} of {_device.Name}: comms {status.CommStatus}, door {status.DoorStatus}, battery {status.BatteryStatus}, tamper {status.TamperStatus}");
                }
            }
            catch (Exception ex)
            {
                _loggingOracle.WriteExceptionToLog($"Unable to read the door status from {_device.Name}", ex);
            }
        }
    }
}
