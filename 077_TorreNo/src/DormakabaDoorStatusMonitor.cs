/*
 * Collects door status events as they arrive, batches them, and writes the resulting states onto
 * stored door records. Incoming events go into a lock-guarded pending list, and a throttled action
 * is asked to run batch processing. Processing takes a snapshot of that list and clears it under
 * the same lock, then loads every referenced door in one session and applies each event in list
 * order, logging any failure per event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integration.Util.Extensions;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Enums;
using IXLAVO.Integriti.DbObjects.Extensions;
using Support;

namespace TorreNo
{
    public class DormakabaDoorStatusMonitor
    {
        private readonly DormakabaDeviceData deviceData;
        private readonly IApi api;
        private readonly LoggingOracle loggingOracle;

        private IXLAVO.Util.ThrottledAction debouncer = new IXLAVO.Util.ThrottledAction(TimeSpan.FromSeconds(25),TimeSpan.FromSeconds(1));
        /// <summary>
        /// Guarded by pendingArgsLock on every access, since events can arrive while a batch is
        /// being taken.
        /// </summary>
        private List<DormakabaEventArgs> pendingArgs = new List<DormakabaEventArgs>();
        private object pendingArgsLock = new object();

        public DormakabaDoorStatusMonitor(DormakabaDeviceData deviceData,IApi api, LoggingOracle loggingOracle)
        {
            this.deviceData = deviceData;
            this.api = api;
            this.loggingOracle = loggingOracle;
        }

        public void OnReceivedStatusUpdate(object state, DormakabaEventArgs args)
        {
            lock (pendingArgsLock)
            {
                pendingArgs.Add(args);
            }
            debouncer.DebounceWithNagles(()=>ProcessStatusUpdates(), 1000);
        }

        public void ProcessStatusUpdates()
        {
            List<DormakabaEventArgs> toProcess;
            lock (pendingArgsLock)
            {
                // Copying and clearing inside one lock hands each event to exactly one batch;
                // events that arrive later wait for the next run.
                toProcess = pendingArgs.ToList();
                pendingArgs.Clear();
            }
            UpdateDoorStatus(toProcess);
        }

        public void UpdateDoorStatus(List<DormakabaEventArgs>toProcess)
        {
            using (var session = api.CreateSession())
            {

                // Events with DoorId 0 are left out of the query, so the lookup below skips them.
                var doorIds = toProcess.Where(c=>c.DoorId!=0)
                    .Select(c => c.DoorId).ToHashSet();

                // Keyed by ID, so several events for one door share the same object and a later
                // event overwrites what an earlier one set.
                var doorsToUpdate = session.Query<IXLAVO.Integriti.DbObjects.DoorState>().Where(c => doorIds.Contains(c.ID)).ToDictionary(c => c.ID, c=>c);

                foreach (var tp in toProcess)
                {
                    try
                    {
                        // Events whose door was not loaded are skipped without logging.
                        if (!doorsToUpdate.TryGetValue(tp.DoorId, out var door))
                        {
                            continue;
                        }

                        // Missing fields default to empty strings so the Equals checks below
                        // return false instead of throwing on null.
                        if (!tp.CustomField.Fields.TryGetValue("state", out string state))
                        {
                            state = "";
                        }
                        if (!tp.CustomField.Fields.TryGetValue("disableState", out string disableState))
                        {
                            disableState = "";
                        }
                        if (!tp.CustomField.Fields.TryGetValue("eventName", out string eventName))
                        {
                            eventName = "";
                        }
                        if (!tp.CustomField.Fields.TryGetValue("eventDesc", out string eventDesc))
                        {
                            eventDesc = "";
                        }
                        if (!tp.CustomField.Fields.TryGetValue("eventType", out string eventType))
                        {
                            eventType = "";
                        }

                        // The branches are exclusive: "available" only sets online and present,
                        // "removed" only changes presence, and any other event updates the lock,
                        // online and alarm state.
                        if (eventName.Equals("available"))
                        {
                            door.SetIsOnline(true);
                            door.SetPresent(true);
                        }
                        else if (eventDesc.Equals("removed"))
                        {
                            // Presence is true only when eventType is exactly "2"; a missing type
                            // gives an empty string and marks the door absent.
                            door.SetPresent(eventType.Equals("2"));
                        }
                        else
                        {
                            door.SetIsLocked(IsLockedValue(state));

                            // An empty or whitespace disableState leaves the online and alarm
                            // flags unchanged.
                            if (!string.IsNullOrWhiteSpace(disableState))
                            {
                                door.SetIsOnline(IsOnlineValue(disableState));
                                door.SetIsAlarmSet(IsAlarmValue(disableState));
                            }
                            bool locked;

                            // Example: a Denied transition with disableState "9" unlocks, but
                            // Denied with an empty disableState stays locked unless state is "1".
                            // A null EventDescription fails both transition checks.
                            if(tp.EventDescription?.ReviewedTransition == IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Allowed || 
                               (tp.EventDescription?.ReviewedTransition == IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Denied && disableState.Equals("9")) ||
                               state.Equals("1")
                                )
                            {
                                locked = false;
                            }
                            else
                            {
                                locked = true;
                            }
                            door.SetReaderLockState(locked ? DoorState.DState.Locked : DoorState.DState.Unlocked);
                        }


                        // Saved once per event, so a door with three events in a batch is saved
                        // three times.
                        session.Save(door);
                    }
                    catch (Exception e)
                    {
                        // Catching here lets the rest of the batch still be applied.
                        loggingOracle.WriteExceptionToLog("Failed to update door status from event:"+tp  , e);
                    }
                  
                }
            }

            
        }

        /// <summary>
        /// Exact, case-sensitive match, so "0" or " 00" gives false.
        /// </summary>
        private bool IsLockedValue(string value)
        {
            return value.Equals("00");
        }
        private bool IsOnlineValue(string value)
        {
            return value.Equals("9");
        }

        private bool IsAlarmValue(string value)
        {
            return value.Equals("64");
        }
    }
}
