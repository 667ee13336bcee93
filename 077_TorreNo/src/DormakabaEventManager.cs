/*
 * Buffers incoming Dormakaba review events and forwards each one to Integriti as event records
 * through the logging oracle. OnReviewReceived adds the event to a locked list and asks a
 * throttled action to run the drain. The drain takes the list out under the same lock and
 * processes that snapshot outside it. Each review becomes one event record, and a granted access
 * can add a second online-update record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Support;

namespace TorreNo
{
    public class DormakabaEventManager
    {
        private DeviceInfo deviceInfo;
        private DormakabaDeviceData deviceData;
        private LoggingOracle loggingOracle;
        /// <summary>
        /// The drain is run through Debounce with a one-second interval instead of once for every
        /// received review.
        /// </summary>
        private IXLAVO.Util.ThrottledAction deferredEventAction = new IXLAVO.Util.ThrottledAction(TimeSpan.FromSeconds(1));
        private List<DormakabaEventArgs> eventArgsList = new List<DormakabaEventArgs>();
        /// <summary>
        /// Guards eventArgsList, which the receive path adds to and the drain copies and clears.
        /// </summary>
        private Object eventArgsLock = new object();
        public DormakabaEventManager(DormakabaDeviceData deviceData, DeviceInfo deviceInfo, LoggingOracle loggingOracle)
        {
            this.deviceInfo = deviceInfo;
            this.deviceData = deviceData;
            this.loggingOracle = loggingOracle;
        }

        /// <summary>
        /// Twenty '0' characters. A Keyplan equal to this gets no keypad identifier and turns a
        /// granted access into an online update.
        /// </summary>
        static string nilGuid = new string('0', 20);
        public void OnReviewReceived(object sender, DormakabaEventArgs args)
        {
            lock (eventArgsLock)
            {
                eventArgsList.Add(args);
            }
            deferredEventAction.Debounce(() => ProcessAnyEventsLocal());
        }

        private void ProcessAnyEventsLocal()
        {
            List<DormakabaEventArgs> argsList;
            lock (eventArgsLock)
            {
                // Copy and clear happen together inside the lock, so reviews that arrive during
                // processing go into the emptied list for the next drain and are not lost or
                // handled twice.
                argsList = eventArgsList.ToList();
                eventArgsList.Clear();
            }
            ProcessQueueOfEvents(argsList);
        }

        private void ProcessQueueOfEvents(List<DormakabaEventArgs> argList)
        {
            foreach (var args in argList)
            {
                try
                {
                    if (args.Review == null)
                        continue;

                    // This is null when ActuatorGuid is absent, and blank text leaves objectGuid
                    // null; otherwise objectGuid becomes 'DORMA' followed by the guid text.
                    string actuatorGuid = args.Review.ActuatorGuid?.ToString()??null;

                    // objectguid actuator
                    var objectGuid = string.IsNullOrWhiteSpace(actuatorGuid) ? null : $"DORMA{actuatorGuid}";

                    //objectguid keypad
                    string objectGuid2 = null;
                    // A non-blank DeviceKeypad wins and gets 'DORMA' on both sides. Otherwise a
                    // non-blank Keyplan that is not the zero string gets a 'DORMA' prefix; if
                    // neither applies, objectGuid2 stays null.
                    var deviceKeypad = args.Review.DeviceKeypad;
                    if (!string.IsNullOrWhiteSpace(deviceKeypad))
                    {
                        objectGuid2 = $"DORMA{args.Review.DeviceKeypad}DORMA";
                    }
                    else if (!nilGuid.Equals(args.Review.Keyplan))
                    {
                        var hasKeypad = !string.IsNullOrWhiteSpace(args.Review.Keyplan);
                        objectGuid2 = hasKeypad ? $"DORMA{args.Review.Keyplan}" : null;
                    }

                    // Null identifiers interpolate as empty text, so a review with neither
                    // identifier produces text like 'description::'.
                    var eventData = new EventData($"{args.Review.EventDescription.DisplayString()}:{objectGuid}:{objectGuid2}",
                        deviceInfo, null, DormakabaControllerPlugin.GetEventTransition(args.Review.EventDescription),
                        Levels.Information, args.Review.EventTime);

                    eventData.PersistentId = args.Review.OriginId;
                    eventData.UserDefinedField1 = args.Review.ReferenceNumber;

                    // Only granted access is changed here. The zero keyplan downgrades it to an
                    // online update, while a real keyplan attaches the door and area, each 0 when
                    // DoorMain or AreaMain is null.
                    if (DormakabaControllerPlugin.GetEventTransition(args.Review.EventDescription) == IXLAVO.Integriti.Integration.Interface.Transitions.Access_granted) {
                        if (nilGuid.Equals(args.Review.Keyplan)) {
                            eventData.EventTransition = IXLAVO.Integriti.Integration.Interface.Transitions.OnlineUpdate;
                        }
                        else {
                            //We have a real keyplan
                            eventData.DoorId = args.Review.DoorMain.GetValueOrDefault();
                            eventData.AreaID = args.Review.AreaMain.GetValueOrDefault();
                        }
                    }

                    loggingOracle.WriteReview(eventData);

                    // This checks the transition as possibly rewritten above, so a granted event
                    // downgraded by the zero keyplan never writes this second record.
                    if (eventData.EventTransition == IXLAVO.Integriti.Integration.Interface.Transitions.Access_granted)
                    {
                        var onlineUpdate = new EventData($"IR#{objectGuid}:{args.Review.EventDescription.DisplayString()}DORMA",
                            deviceInfo, null, IXLAVO.Integriti.Integration.Interface.Transitions.OnlineUpdate,
                        Levels.Information, args.Review.EventTime);
                        onlineUpdate.PersistentId = args.Review.OriginId;
                        loggingOracle.WriteReview(onlineUpdate);
                    }

                }
                catch (Exception ex)
                {
                    // Catching per event stops one bad review from dropping the rest of the
                    // snapshot, which has already been cleared from the buffer.
                    loggingOracle.WriteExceptionToLog($"Failed to forward event to Integriti, for dorm event: {args}", ex);
                }
            }
        }

    }
}
