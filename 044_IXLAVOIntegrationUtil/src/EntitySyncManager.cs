/*
 * Keeps an integration in step with row-versioned entity changes. Start sets up custom fields,
 * then starts a shared entity monitor whose update batches go to the subclass's
 * ProcessEntityChanges. After a batch succeeds, the monitor's processed row version moves to the
 * highest version in that batch. Row-version and connection-state changes go out to listeners as
 * events. After a failed batch, the handler waits SyncFailRetryTime milliseconds, or less if Stop
 * signals the stop event.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integration.Util
{
    public abstract class EntitySyncManager : CustomFieldManager
    {
        /// <summary>
        /// Payload of ConnectionStateUpdate, pairing a device state with an explanatory message.
        /// </summary>
        public class ConnectionState
        {
            /// <summary>
            /// The state of the integration.
            /// </summary>
            public DeviceState State { get; set; }
            /// <summary>
            /// A general use message that may help explain any issues. (The Reason of the failure)
            /// </summary>
            public string Message { get; set; }
        }

        private Guid m_deviceId;

        protected IHostInterface m_hostInterface;
        /// <summary>
        /// Created anew on each Start; Stop sets it to release a failed batch's retry wait early.
        /// </summary>
        private AutoResetEvent m_stopResetEvent;
        /// <summary>
        /// Built on the first Start only, so later Starts reuse it and ignore their
        /// initialRowVersion argument.
        /// </summary>
        private IntegritiEntityMonitor m_loggingMonitor;
        protected LoggingOracle m_logOracle;

        /// <summary>
        /// In milliseconds, as passed to WaitOne; the constructor sets 30000.
        /// </summary>
        private int m_syncFailRetryTime = 0;



        private bool m_started = false;

        public int SyncFailRetryTime { get => m_syncFailRetryTime; set => m_syncFailRetryTime = value; }
        public bool Started { get => m_started; private set => m_started = value; }

        /// <summary>
        /// Each read copies the custom field map's keys into a new list.
        /// </summary>
        protected virtual List<Type> SyncableTypes
        {
            get { return m_customFieldMap.Keys.ToList(); }
        }

        public EntitySyncManager(Guid deviceId, IApi api, IHostInterface hostInterface, string integrationName, LoggingOracle oracle, DeviceInfo deviceInfo) : base(api, deviceInfo, integrationName)
        {
            m_deviceId = deviceId;
            m_hostInterface = hostInterface;
            m_logOracle = oracle;
            // 30000 ms gives a 30 second pause after a failed sync batch.
            LoadConfiguration(30000);
        }
        private void LoadConfiguration(int syncFailRetryTime) => SyncFailRetryTime = syncFailRetryTime;
        public event EventHandler<EventArgs<ConnectionState>> ConnectionStateUpdate;
        public event EventHandler<EventArgs<long>> RowVersionUpdate;
        public event EventHandler PersistStateData;

        protected void OnConnectionStateUpdate(DeviceState state, string message)
        {
            ConnectionStateUpdate?.Invoke(this, new EventArgs<ConnectionState>(new ConnectionState
            {
                State = state,
                Message = message
            }));
        }

        private void OnRowVersionUpdate(long rowversion)
        {
            RowVersionUpdate?.Invoke(this, new EventArgs<long>(rowversion));
        }
        protected void OnPersistStateData()
        {
            // Raised with null event arguments.
            PersistStateData?.Invoke(this, null);
        }

        /// <summary>
        /// If custom field setup throws, this reports Failed and returns before the monitor starts,
        /// leaving Started unchanged.
        /// </summary>
        public virtual void Start(long initialRowVersion)
        {
            try
            {
                EnsureCustomFieldsSetup();
            }
            catch (Exception ex)
            {
                m_logOracle.LogErrorInitialisingCustomFields(m_deviceInfo, ex);
                OnConnectionStateUpdate(DeviceState.Failed, "Failed to Communicate With Api");
                return;
            }
            m_stopResetEvent = new AutoResetEvent(false);

            if (m_loggingMonitor == null)
                m_loggingMonitor = new IntegritiEntityMonitor(m_api, initialRowVersion) { Name = m_integrationName };

            // Refreshed on every Start, so type changes in overrides take effect on restart.
            m_loggingMonitor.SyncableTypes = GetSyncableTypes();
            // Handlers are removed before being added on every Start, so each restart keeps a
            // single subscription to the same monitor.
            m_loggingMonitor.Updates -= LoggingMonitor_Updates;
            m_loggingMonitor.RowVersionChanged -= LoggingMonitor_RowVersionChanged;
            m_loggingMonitor.Updates += LoggingMonitor_Updates;
            m_loggingMonitor.RowVersionChanged += LoggingMonitor_RowVersionChanged;
            m_loggingMonitor.Start();
            OnConnectionStateUpdate(DeviceState.Connected, "");
            m_logOracle.LogEntityMonitorStarted(m_deviceInfo);

            Started = true;
        }



        public virtual void Stop()
        {
            // Started is cleared before the monitor stops; the event set releases any pending
            // failure wait.
            Started = false;
            if (m_loggingMonitor != null)
                m_loggingMonitor.Stop();

            m_stopResetEvent?.Set();
        }

        private void LoggingMonitor_RowVersionChanged(object sender, EventArgs<long> e)
        {
            OnRowVersionUpdate(e.Data);
        }

        private void LoggingMonitor_Updates(object sender, EventArgs<List<IRowVersionedObject>> e)
        {
            try
            {
                OnConnectionStateUpdate(DeviceState.Connected, "");
                ProcessEntityChanges(e.Data);
                // The batch's highest row version becomes the processed mark, e.g. versions 5, 9
                // and 7 give 9. An empty batch makes Max throw, which takes the failure path.
                m_loggingMonitor.SetProcessedRowVersion(e.Data.Select(o => o.RowVersion).Max());
            }

            catch (Exception ex)
            {
                // On failure the processed mark is not advanced; subclasses can save state here
                // first.
                UpdateStateData();
                OnConnectionStateUpdate(DeviceState.Connected, $"EntitySyncManager Failure - {ex.Message}");
                m_logOracle.LogExceptionSyncingEntities(m_deviceInfo, ex);
                // Blocks this handler for up to SyncFailRetryTime ms, or returns at once when Stop
                // sets the event.
                var res = m_stopResetEvent.WaitOne(SyncFailRetryTime);
            }
        }

        protected abstract void ProcessEntityChanges(List<IRowVersionedObject> data);

        /// <summary>
        /// Default does nothing; called from the failure path before the state update and logging.
        /// </summary>
        protected virtual void UpdateStateData()
        {

        }

        /// <summary>
        /// Start passes this list to the monitor, so overrides decide which entity types are
        /// watched.
        /// </summary>
        protected virtual List<Type> GetSyncableTypes()
        {
            return m_customFieldMap.Keys.ToList();
        }

        /// <summary>
        /// Matches the exact runtime type against the map keys. Returns the value of the first
        /// field with the Identifier role, or null if the type is unmapped or has no identifier.
        /// </summary>
        protected object GetIdentifierValue(Entity item)
        {
            Type t = item.GetType();
            if (!m_customFieldMap.TryGetValue(t, out var data))
                return null;

            FieldEntryInfo entry = data.FieldEntries.FirstOrDefault(o => o.Role == FieldRole.Identifier);
            if (entry == null)
                return null;

            return item.GetPropValue(entry.CustomFieldKeyname);
        }

        /// <summary>
        /// Needs a prior Start, which creates the monitor. Clears its processed mark and raises
        /// RowVersionUpdate with 0 so listeners record the reset.
        /// </summary>
        public void ResyncFromStart()
        {
            m_loggingMonitor.ClearProcessedRowversion();
            LoggingMonitor_RowVersionChanged(null, new EventArgs<long>(0));
        }
    }

}
