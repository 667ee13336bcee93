/*
 * Runs a background sync loop that turns changed data into requests and sends them. Start checks
 * the device name and runs a full sync, then restores saved state. It then starts a worker thread
 * on PollLoop and subscribes to data-change messages. Each PollLoop pass fetches entities newer
 * than stateData.LastRowVersion, converts them with ProcessEntity, sends the batch, then advances
 * and saves the row version. OnMessageReceived and Stop wake the loop through two AutoResetEvents,
 * and syncLock keeps ResetRowVersion and PollLoop from overwriting each other's row version.
 */
using App.Instances;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager
    {
        /// <summary>
        /// Maps 15 text keys to the integers 0 through 14, with each value boxed as object.
        /// </summary>
        private static Dictionary<string, object> AllowedCodes = new Dictionary<string, object>
        {
            {EmbeddedDataLoader.ReadLengthPrefixedString(17587), 0 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17604), 1 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17617), 2 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17642), 3 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17677), 4 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17690), 5 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17715), 6 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17738), 7 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17763), 8 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17782), 9 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17813), 10 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17866), 11 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17919), 12 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17954), 13 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(17987), 14 },
        };

        /// <summary>
        /// Maps three text keys to 0, 1 and 2, boxed as object.
        /// </summary>
        private static Dictionary<string, object> StatusCodes = new Dictionary<string, object>
        {
            {EmbeddedDataLoader.ReadLengthPrefixedString(18038), 0 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(18055), 1 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(18070), 2 },
        };

        /// <summary>
        /// Maps two text keys to 0 and 1, as does AccessCodes below.
        /// </summary>
        private static Dictionary<string, object> DirectionCodes = new Dictionary<string, object>
        {
            {EmbeddedDataLoader.ReadLengthPrefixedString(18091), 0 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(18100), 1 },
        };

        private static Dictionary<string, object> AccessCodes = new Dictionary<string, object>
        {
            {EmbeddedDataLoader.ReadLengthPrefixedString(18111), 0 },
            {EmbeddedDataLoader.ReadLengthPrefixedString(18124), 1 },
        };

        /// <summary>
        /// Builds a new list of handler types on each read, and OnMessageReceived uses it as its
        /// filter.
        /// </summary>
        private List<Type> RegisteredTypes
        {
            get
            {
                return this.HandlersByType.Keys.ToList();
            }
        }

        public bool Running
        {
            get
            {
                return this.isRunning;
            }
        }

        /// <summary>
        /// Takes the first Door entity that matches the predicate. First throws if none matches,
        /// and the indexer throws if no Door handler is registered.
        /// </summary>
        public XmlDictionary<long, SaltoEntity> SaltoDoors
        {
            get
            {
                return this.HandlersByType[typeof(Door)].Entities.Where(DelegateCache.SharedInstance.IsSaltoTimePeriodRecord).First().Entries;
            }
        }

        /// <summary>
        /// Takes the first User entity that matches the predicate, with the same throwing cases as
        /// SaltoDoors.
        /// </summary>
        public XmlDictionary<long, SaltoEntity> SaltoUsers
        {
            get
            {
                return this.HandlersByType[typeof(User)].Entities.Where(DelegateCache.SharedInstance.IsSaltoTimePeriodEntry).First().Entries;
            }
        }

        public void Start()
        {
            // Each early return leaves the worker thread unstarted and Running false.
            if (!ValidateUniqueName())
            {
                return;
            }

            if (!this.SyncAllEntities())
            {
                return;
            }

            // State is loaded before the thread starts, so the first pass reads the restored
            // LastRowVersion.
            this.LoadState();

            // The signals exist before the thread starts and before the subscription, so
            // OnMessageReceived and Stop can always Set them.
            this.newRequestSignal = new AutoResetEvent(false);
            this.responseSignal = new AutoResetEvent(false);
            this.workerThread = new Thread(this.PollLoop);
            this.workerThread.Start();
            this.api.MessageReceived += OnMessageReceived;
        }

        private void PollLoop()
        {
            // Running reports true only once the worker thread reaches this line.
            this.isRunning = true;
            DeviceStatusReporter.Invoke(this.connectionStatus, DeviceState.Online, "");
            SelfInstanceHolder049.Invoke(this.hostInterface, EventFactory.Create(string.Format(EmbeddedDataLoader.ReadLengthPrefixedString(730), this.deviceData.ip_address), new List<DeviceInfo>(), default(EventCategory)));

            while (this.isRunning)
            {
                // This snapshot lets the locked check below detect a ResetRowVersion made while
                // the batch was being processed.
                long startingRowVersion = this.stateData.LastRowVersion;
                var entities = this.GetChangedEntities(startingRowVersion);


                if (entities.Count == 0)
                {
                    // Returns early when OnMessageReceived or Stop sets the signal, otherwise
                    // after IdlePollIntervalMs, and the loop then rechecks isRunning.
                    var signaled = newRequestSignal.WaitOne(IdlePollIntervalMs); //Will wait for a data change or sleep time
                    continue;
                }
                try
                {

                    //Loop through each entity
                    var requestList = new List<SaltoSHIPRequest>();
                    foreach (var entity in entities)
                    {
                        // A failing entity is logged and skipped without losing the rest of the
                        // batch, and its RowVersion still counts toward the new LastRowVersion.
                        try
                        {
                            requestList.AddRange(this.ProcessEntity(entity));
                        }
                        catch (Exception e)
                        {
                            // The id for the log is found by type and stays empty for any other
                            // entity type.
                            string id = "";
                            if (entity is DeletedEntity)
                            {
                                id = (entity as DeletedEntity)?.Object?.Id;
                            }
                            else if (entity is Entity)
                            {
                                id = (entity as Entity)?.Id;
                            }


                            logger.WriteExceptionToLog(EmbeddedDataLoader.ReadLengthPrefixedString(837) + id, e);
                        }
                    }

                    // If Send throws, the outer catch runs and LastRowVersion is not advanced, so
                    // the same batch is fetched again on the next pass.
                    this.Send(requestList);

                    lock (this.syncLock)
                    { //Check if this has been updated in the interim
                        // Keeps a reset made meanwhile. For example, a pass that starts at 500
                        // while ResetRowVersion sets 0 loops again from 0 instead of storing the
                        // batch maximum.
                        if (this.stateData.LastRowVersion != startingRowVersion)
                        {
                            continue;
                        }

                        // For a batch with RowVersions 501, 507 and 503 this stores 507, so the
                        // next query starts after 507.
                        this.stateData.LastRowVersion = entities.Max(x => x.RowVersion);
                        SaveState();
                    }
                }
                catch (Exception e)
                {
                    // Saves state, logs the error, reports Error status and raises an event. It
                    // then waits ErrorRetryIntervalMs, or until Stop sets responseSignal, before
                    // the next pass.
                    SaveState();
                    hostInterface.LogWriteLine(LoggingLevel.Errors, string.Format(EmbeddedDataLoader.ReadLengthPrefixedString(928), this.deviceData.ip_address, e.Message, e.StackTrace));
                    DeviceStatusReporter.Invoke(this.connectionStatus, DeviceState.Error, e.Message);
                    SelfInstanceHolder049.Invoke(this.hostInterface, EventFactory.Create(string.Format(EmbeddedDataLoader.ReadLengthPrefixedString(1021), this.deviceData.ip_address, e.Message), new List<DeviceInfo>(), default(EventCategory)));

                    bool signaled = responseSignal.WaitOne(ErrorRetryIntervalMs);
                }
            }

            // Reached only after isRunning turns false.
            SaveState();
        }

        private void OnMessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            if (e.Message is DataChangedMessage dcm)
            {
                // Only DataChangedMessage instances for registered types wake the loop, and every
                // other message is ignored.
                if (this.RegisteredTypes.Contains(dcm.DataType))
                {
                    newRequestSignal.Set();
                }
            }
        }

        public void Stop()
        {
            // Unsubscribes first so that no new wake-ups arrive during shutdown.
            api.MessageReceived -= OnMessageReceived;
            this.isRunning = false;

            if (!string.IsNullOrWhiteSpace(deviceData.ip_address))
            {
                // Releases this device's ip_address entry from DeviceGuidsByName.
                if (DeviceGuidsByName.Keys.Contains(deviceData.ip_address)) DeviceGuidsByName.Remove(deviceData.ip_address);
            }

            if (this.workerThread != null)
            {
                // Setting both signals wakes the worker from either wait, after which it sees
                // isRunning false and exits. Stop does not wait for the thread to finish.
                newRequestSignal.Set();
                this.responseSignal.Set();
            }
        }

        public int GetLastEventID()
        {
            return stateData.LastEventID;
        }

        public void SetLastEventID(int eventID)
        {
            // Saved at once, not at the next loop pass.
            stateData.LastEventID = eventID;
            SaveState();
        }

        public void ResetRowVersion()
        {
            // Takes syncLock so PollLoop's check and advance cannot overwrite the reset, and the
            // next pass fetches from row version 0.
            lock (syncLock)
            {
                stateData.LastRowVersion = 0;
                SaveState();
            }
        }
    }
}
