/*
 * Keeps per-device persisted connections for a mobile credential integration in two shared static
 * maps: one for active connections and one for connections waiting to reconnect. StartConnection
 * builds a connection from the device's serialized attributes and registers it as active. When
 * DisconnectDevice's connect attempt fails, HandleConnectionLost closes the connection and moves
 * it to the pending map, then reschedules a timer. The timer's callback retries each pending
 * entry, moving successes back to the active map and raising host events. A connect attempt loads
 * invite codes and pool settings from the database and then starts the tunnel through
 * ConnectionManager.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sentinels
{
    /// <summary>
    /// All state here is static and shared by every device, with each entry keyed by device ID.
    /// </summary>
    internal class PersistedConnectionManager
    {
        /// <summary>
        /// HandleConnectionLost moves entries from this map to PendingConnections, and
        /// RestorePendingConnections moves them back once a reconnect succeeds.
        /// </summary>
        public static System.Collections.Concurrent.ConcurrentDictionary<Guid, PersistedConnection> ActiveConnections = new System.Collections.Concurrent.ConcurrentDictionary<Guid, PersistedConnection>();

        /// <summary>
        /// Holds connections that have already been closed and are waiting for the timer to retry
        /// them.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Guid, PersistedConnection>
          PendingConnections = new System.Collections.Concurrent.ConcurrentDictionary<Guid, PersistedConnection>();

        /// <summary>
        /// Runs RestorePendingConnections; HandleConnectionLost calls Change(10000, 60000) on it
        /// after each connection it moves to the pending map.
        /// </summary>
        private static readonly IXLAVO.Util.NonReEntrantTimer ReconnectTimer =
          new IXLAVO.Util.NonReEntrantTimer(RestorePendingConnections, null, null,
            60000);

        /// <summary>
        /// Counts a device as tracked whether it is active or only waiting for a reconnect, so a
        /// device in the retry queue still returns true.
        /// </summary>
        public static bool IsTracked(Guid deviceId)
        {

            if (!ActiveConnections.ContainsKey(deviceId))
            {
                return PendingConnections.ContainsKey(deviceId);
            }
            
            return true;
        }

        /// <summary>
        /// Only registers the connection: it does not connect, and it leaves any pending entry with
        /// the same device ID in place.
        /// </summary>
        public static void StartConnection(DeviceInfo device, IApi api)
        {
            PersistedConnection connection =
              CreateConnection(device);

            connection.IntegritiApi = api;

            // The update factory returns the new instance, so a second start for the same device
            // ID replaces the old entry; the returned value is not used.
            PersistedConnection addedConnection =
              ActiveConnections.AddOrUpdate(connection.Id, connection,
                (key, existingConnection) => connection);
        }

        /// <summary>
        /// Acts only on a device that is active and not queued for reconnect; if either check
        /// fails, the call returns at once.
        /// </summary>
        public static void DisconnectDevice(DeviceInfo device)
        {
            PersistedConnection connection;

            if (!ActiveConnections.TryGetValue(device.ID, out connection) || PendingConnections.ContainsKey(device.ID))
            {
                return;
            }

            // A failed attempt goes to HandleConnectionLost with notify false, so only
            // TryConnect's own failure event and Failed state are reported, not a "lost" event.
            if (!TryConnect(connection))
            {
                HandleConnectionLost(connection, false);
            }
        }

        /// <summary>
        /// Device.Attributes must deserialize to credential data whose Details are set, because
        /// Details is read with no null check.
        /// </summary>
        private static PersistedConnection CreateConnection(DeviceInfo device)
        {
            CyvoLin.DorteVioCredentialData credentialData =
              SerializeHelper.DeserializeItem<CyvoLin.DorteVioCredentialData>(device.Attributes);
            PersistedConnection connection = new PersistedConnection();
            connection.LoginDetails = credentialData.Details;
            connection.Id = device.ID;
            connection.Device = device;
            connection.Host = MobileCredentialPlugin.HostInterface;
            // The stored verbosity number is cast directly to LogVerbosity, so each device logs at
            // its own configured level.
            connection.LoggingOracle =
              new IXLAVO.Integration.Util.LoggingOracle("DorteVio", MobileCredentialPlugin.HostInterface, (IXLAVO.Integration.Util.LogVerbosity)credentialData.Details.LogVerbosity);
            return connection;
        }

        /// <summary>
        /// Returns whether LoadConnectionDetails completed; any exception from it is logged, raised
        /// as a DeviceConnectionFailed event and shown as the Failed state.
        /// </summary>
        private static bool TryConnect(PersistedConnection connection)
        {
            bool connected = false;

            try
            {
                LoadConnectionDetails(connection);
                // The flag is set before the success logging, so if the event or GetOnlineStatus
                // throws afterwards, the catch block reports a failure but the method still
                // returns true.
                connected = true;
                connection.LoggingOracle.WriteToLog(LogLevel.Information, string.Format("Persisted Connection started on '{0}'", connection.Device));
                IHostInterface host = connection.Host;

                EventData startedEvent = new EventData(string.Format("Persisted Connection started on '" + connection.Device.Name + "'", Array.Empty<object>()),
                  connection.Device, null, Transitions.DeviceConnected, Levels.Installer, DateTimeOffset.Now, null);
                startedEvent.Object1 = connection.Device.ID;
                host.LogEvent(startedEvent);
                // The status text comes from a database count, for example "Online (Credentials
                // Used: 3)" when three matching credentials exist.
                connection.Host.SetMonitoredObjectState(connection.Device.ID, DeviceState.Online,
                  GetOnlineStatus(connection.IntegritiApi, connection.Device));
            }
            catch (Exception ex)
            {
                connection.LoggingOracle.WriteExceptionToLog(LogLevel.Error, "Failed to begin connection on '" + connection.Device.Name + "'", ex);
                IHostInterface host = connection.Host;
                EventData failedEvent = new EventData(string.Format("Failed to begin connection on '" + connection.Device.Name + "': " + ex.Message, Array.Empty<object>()),
                  connection.Device, null, Transitions.DeviceConnectionFailed, Levels.Installer, DateTimeOffset.Now, null);
                failedEvent.Object1 = connection.Device.ID;
                host.LogEvent(failedEvent);
                // The exception message becomes the device's status text beside the Failed state.
                connection.Host.SetMonitoredObjectState(connection.Device.ID, DeviceState.Failed, ex.Message);
            }

            return connected;
        }

        /// <summary>
        /// Counts the credentials that this plugin generated for this device and formats the count
        /// into the online status text. An exception from the query propagates to TryConnect's
        /// catch after the finally block disposes the session.
        /// </summary>
        private static string GetOnlineStatus(IApi api, DeviceInfo device)
        {
            IApiSession session = (IApiSession)api.GetSession();

            string status;
            try
            {
                int credentialCount = (from z in session.Query<IXLAVO.Integriti.DbObjects.MobileCredentialData>()
                    where z.GeneratedBy_PluginID == MobileCredentialPlugin.PluginIdentifier &&
                          z.GeneratedBy_ID == device.ID
                    select z).Count<IXLAVO.Integriti.DbObjects.MobileCredentialData>();
                status = string.Format("Online (Credentials Used: {0})", credentialCount);
            }
            finally
            {
                if (session != null)
                {
                    session.Dispose();
                }
            }

            return status;
        }

        /// <summary>
        /// A null connection returns without doing anything. Otherwise the method reads database
        /// state in a session that is closed before the tunnel starts, and it replaces the
        /// invite-code map on every connect.
        /// </summary>
        private static void LoadConnectionDetails(PersistedConnection connection)
        {
            if (connection == null)
            {
                return;
            }
            using (IApiSession session = (IApiSession)connection.IntegritiApi.GetSession())
            {
                // Builds a map from invite link code to credential ID (as CreateMobileCredential
                // adds to it), skipping empty codes and credentials already issued to a device.
                // ToDictionary throws if two credentials share a code, and that throw fails the
                // connect attempt.
                connection.InviteCodeMobileCredentialData = (from z in session.Query<IXLAVO.Integriti.DbObjects.MobileCredentialData>()
                    where !z.IssuedToDevice && z.GeneratedBy_ID == connection.Device.ID
                          && z.CredentialLinkCode != null && z.CredentialLinkCode != ""
                    select z).AsEnumerable().ToDictionary(z => z.CredentialLinkCode, z => z.ID);

                // The pool row is looked up by the device's own ID. If no row exists,
                // EmailAddressCustomField and Send3rdPartyInvite keep their current values, which
                // are null and false on a new connection.
                IXLAVO.Integriti.DbObjects.Integrations.ISendExternalCredentialChildConfig childConfig = (from p in session.Query<IXLAVO.Integriti.DbObjects.Integrations.MobileCredentialPool>()
                    where p.ID == connection.Device.ID
                    select p).FirstOrDefault<IXLAVO.Integriti.DbObjects.Integrations.MobileCredentialPool>();

                if (childConfig != null)
                {
                    // Matches the definition by key name; this becomes null when no definition has
                    // that key.
                    connection.EmailAddressCustomField = (from cfd in session.Query<IXLAVO.Integriti.DbObjects.CustomFieldDefinition>()
                        where cfd.KeyIdentifier == childConfig.ActualEmailCustomFieldKeyName
                        select cfd).FirstOrDefault<IXLAVO.Integriti.DbObjects.CustomFieldDefinition>();
                    connection.Send3rdPartyInvite = childConfig.ActualSend3rdPartyInvitations;
                }
            }
            // Runs after the database reads; an exception here propagates to TryConnect and fails
            // the attempt.
            ConnectionManager.GetConnection(connection.Device).StartSkytunnel(connection);
            connection.LoggingOracle.WriteToLog(LogLevel.Information, "Persisted Connection connected to server for '" + connection.Device.Name + "'");
        }

        /// <summary>
        /// Removes the device from both maps and closes only the entry that was active. A pending
        /// entry was already closed when it was queued or after a failed retry. An unknown ID does
        /// nothing.
        /// </summary>
        public static void StopConnection(Guid deviceId)
        {
            PersistedConnection pendingConnection;
            bool removedPending =
              PendingConnections.TryRemove(deviceId, out pendingConnection);
            PersistedConnection activeConnection;
            if (ActiveConnections.TryRemove(deviceId, out activeConnection))
            {
                CloseConnection(activeConnection);
            }
            // Both entries belong to the same device, so whichever one was present supplies the
            // details for the stop event.
            PersistedConnection connection = activeConnection ?? pendingConnection;
            if (connection != null)
            {
                connection.LoggingOracle.WriteToLog(LogLevel.Information, "Persisted Connection stopped on '" + connection.Device.Name + "'");

                IHostInterface host = connection.Host;

                EventData stoppedEvent = new EventData(string.Format("Persisted Connection stopped on '" + connection.Device.Name + "'", Array.Empty<object>()),
                  connection.Device, null, Transitions.DeviceDisconnected, Levels.Installer, DateTimeOffset.Now, null);

                stoppedEvent.Object1 = connection.Device.ID;
                host.LogEvent(stoppedEvent);
                // A stopped device is shown as Failed with the text "Persisted Connection
                // Disabled", not as offline.
                connection.Host.SetMonitoredObjectState(connection.Device.ID, DeviceState.Failed,
                  "Persisted Connection Disabled");
            }
            
        }

        /// <summary>
        /// Stops the tunnel and then drops the device from ConnectionManager. A failure is logged
        /// and raised as an event but is not rethrown and does not change the monitored state. A
        /// null argument does nothing.
        /// </summary>
        private static void CloseConnection(PersistedConnection connection)
        {
            if (connection != null)
            {
                try
                {
                    ConnectionManager.GetConnection(connection.Device).StopSkytunnel();
                    ConnectionManager.Disconnect(connection.Device.ID);
                    connection.LoggingOracle.WriteToLog(LogLevel.Information, "Stopped monitoring thread for '" + connection.Device.Name + "' mobile credential system.");
                }
                catch (Exception ex)
                {
                    connection.LoggingOracle.WriteExceptionToLog(LogLevel.Error, "Failed to stop connection on '" + connection.Device.Name + "'", ex);
                    IHostInterface host = connection.Host;
                    EventData failedEvent = new EventData(string.Format("Failed to stop connection on '" + connection.Device.Name + "': " + ex.Message, Array.Empty<object>()),
                      connection.Device, null, Transitions.DeviceConnectionFailed, Levels.Installer, DateTimeOffset.Now, null);

                    failedEvent.Object1 = connection.Device.ID;
                    host.LogEvent(failedEvent);
                }
            }
        }

        /// <summary>
        /// Always closes the connection first. With notify set, the method also raises a
        /// DeviceConnectionLost event and marks the device Failed with a reconnect message.
        /// </summary>
        private static void HandleConnectionLost(PersistedConnection connection, bool notify)
        {
            CloseConnection(connection);
            if (notify)
            {
                connection.LoggingOracle.WriteToLog(LogLevel.Information, "Persisted Connection lost on '" + 
                                             connection.Device.Name + "'");
                IHostInterface host = connection.Host;

                EventData lostEvent = new EventData(string.Format("Persisted Connection lost on '" +
                                                               connection.Device.Name + "'", Array.Empty<object>()),
                  connection.Device, null, Transitions.DeviceConnectionLost, Levels.Installer, DateTimeOffset.Now, null);

                lostEvent.Object1 = connection.Device.ID;
                host.LogEvent(lostEvent);
                connection.Host.SetMonitoredObjectState(connection.Device.ID,
                  DeviceState.Failed, "Persisted Connection lost, attempting to reconnect");
            }

            // A connection that is no longer active, for example because StopConnection removed
            // it, is closed but not queued, so it is never retried.
            if (!ActiveConnections.ContainsKey(connection.Id))
            {
                return;
            }

            PersistedConnection removedConnection;
            bool removed =
              ActiveConnections.TryRemove(connection.Id, out removedConnection);
            // The update factory replaces any existing pending entry for the device with this
            // instance.
            PersistedConnection pendingConnection =
              PendingConnections.AddOrUpdate(connection.Id, connection,
                (key, existingConnection) => connection);

            // Reschedules the retry timer each time a connection is queued.
            ReconnectTimer.Change(10000, 60000);
        }

        /// <summary>
        /// Retries every pending connection. The values are copied into a list first, so other
        /// threads can change the map while the loop runs.
        /// </summary>
        private static void RestorePendingConnections(object state)
        {
            using (List<PersistedConnection>.Enumerator enumerator = (from z in PendingConnections.Values
                  select z).ToList().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    PersistedConnection connection = enumerator.Current;
                    try
                    {
                        // A successful connect must still win the removal from the pending map. If
                        // StopConnection removed the entry in the meantime, the tunnel that was
                        // just opened is closed again and the connection is not made active.
                        if (TryConnect(connection))
                        {
                            PersistedConnection removedConnection;
                            bool removed = 
                              PendingConnections.TryRemove(connection.Id, out removedConnection);
                            if (!removed)
                            {
                                CloseConnection(connection);
                                continue;
                            }
                            ActiveConnections.AddOrUpdate(connection.Id, connection,
                              (key, existingConnection) => connection);

                            connection.LoggingOracle.WriteToLog(LogLevel.Information, "Persisted Connection restored on '" +
                                                         connection.Device.Name + "'");
                            IHostInterface host = connection.Host;

                            EventData restoredEvent = new EventData(string.Format("Persisted Connection restored on '" +
                                                                          connection.Device.Name + "'", Array.Empty<object>()),
                              connection.Device, null, Transitions.DeviceConnectionRestored, Levels.Installer, DateTimeOffset.Now, null);
                            restoredEvent.Object1 = connection.Device.ID;
                            host.LogEvent(restoredEvent);
                        }
                        else
                        {
                            // A failed attempt closes the connection so the next timer tick starts
                            // from a closed tunnel; the entry stays pending.
                            CloseConnection(connection);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Holds the state of one device's connection. Equality and hashing use only Id, so two
        /// instances for the same device compare equal.
        /// </summary>
        public class PersistedConnection
        {
            private System.Guid id;
            private DeviceInfo device;
            private IHostInterface host;
            private CyvoLin.CredentialConnectionDetails loginDetails;
            private IApi integritiApi;
            private IXLAVO.Integriti.DbObjects.CustomFieldDefinition emailAddressCustomField;
            private bool send3rdPartyInvite;
            private IXLAVO.Integration.Util.LoggingOracle loggingOracle;
            /// <summary>
            /// Exposed together with DeviceMapLock; the lock object is readonly, while the map
            /// itself can be replaced through its setter.
            /// </summary>
            private Dictionary<object, DeviceInfo> deviceMap = new Dictionary<object, DeviceInfo>();
            private readonly object deviceMapLock = new object();
            /// <summary>
            /// Starts empty and is replaced by a fresh query result on each LoadConnectionDetails
            /// call.
            /// </summary>
            private Dictionary<string, Guid> inviteCodeMobileCredentialData = new Dictionary<string, Guid>();
            public Guid Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    this.id = value;
                }
            }
            public DeviceInfo Device
            {
                get
                {
                    return this.device;
                }
                set
                {
                    this.device = value;
                }
            }
            public IHostInterface Host
            {
                get
                {
                    return this.host;
                }
                set
                {
                    this.host = value;
                }
            }
            public Dictionary<object, DeviceInfo> DeviceMap
            {
                get
                {
                    return this.deviceMap;
                }
                set
                {
                    this.deviceMap = value;
                }
            }
            public CyvoLin.CredentialConnectionDetails LoginDetails
            {
                get
                {
                    return this.loginDetails;
                }
                set
                {
                    this.loginDetails = value;
                }
            }
            public object DeviceMapLock
            {
                get
                {
                    return this.deviceMapLock;
                }
            }
            public IApi IntegritiApi
            {
                get
                {
                    return this.integritiApi;
                }
                set
                {
                    this.integritiApi = value;
                }
            }
            public IXLAVO.Integriti.DbObjects.CustomFieldDefinition EmailAddressCustomField
            {
                get
                {
                    return this.emailAddressCustomField;
                }
                set
                {
                    this.emailAddressCustomField = value;
                }
            }
            public bool Send3rdPartyInvite
            {
                get
                {
                    return this.send3rdPartyInvite;
                }
                set
                {
                    this.send3rdPartyInvite = value;
                }
            }
            public IXLAVO.Integration.Util.LoggingOracle LoggingOracle
            {
                get
                {
                    return this.loggingOracle;
                }
                set
                {
                    this.loggingOracle = value;
                }
            }
            public Dictionary<string, Guid> InviteCodeMobileCredentialData
            {
                get
                {
                    return this.inviteCodeMobileCredentialData;
                }
                set
                {
                    this.inviteCodeMobileCredentialData = value;
                }
            }
            /// <summary>
            /// Returns true only for another PersistedConnection with the same Id; null or any
            /// other type gives false.
            /// </summary>
            public override bool Equals(object obj)
            {
                PersistedConnection other = obj as PersistedConnection;
                if (other != null)
                {
                    if (other != null)
                    {
                        Guid id = other.Id;
                        return id.Equals(this.Id);
                    }
                }
                return false;
            }

            /// <summary>
            /// Hashes the Id alone, which keeps this consistent with Equals.
            /// </summary>
            public override int GetHashCode()
            {
                return this.Id.GetHashCode();
            }
        }
    }
}
