/*
 * Fills in a review from its XML node by choosing, from the review's type, which child elements to
 * read. Each case looks up child elements by keys from ResourceStrings. It resolves element
 * references to persisted objects through LoadById with the caller's session and reads numbers
 * through ReadInt. Whatever resolves is passed, together with the review, to holder delegates: in
 * most cases SingletonHolder106 gets the main object's ID, SingletonHolder0098 a second ID,
 * SingletonHolder372 and SharedInstanceHolderBB further IDs, Holder87 a transition and
 * SingletonHolder0752 an extra value. Objects that load as null and numbers equal to -1 are
 * skipped, so a node with fewer children fills fewer of these.
 */
using System;
using System.Xml;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using static IXLAVO.Integriti.DbObjects.ReviewBase;

namespace Singletons
{
    internal partial class RequestHandler2
    {
        /// <summary>
        /// Reads the items a review refers to from its XML node and stores them on the review.
        /// </summary>
        void AssignReviewReferences(Review review, XmlNode node, ISession session)
        {
            // Every case ends the method with either return or break. Nothing follows the switch,
            // so the two have the same effect, and an early return only marks the last reference
            // that case fills. Code added after the switch would run only on the break paths,
            // including those where the last reference was missing.
            switch (review.Type) // Start by seeing the review type
            {
                // The six door cases resolve only the element under the shared entity key and pass
                // that entity's ID to SingletonHolder106. No second object and no transition is
                // read for these types.
                case ReviewTypes.DoorAlarmSet:
                case ReviewTypes.DoorOutOfRange:
                case ReviewTypes.HoldOpenChanged:
                case ReviewTypes.DoorUnlocked:
                case ReviewTypes.DoorLocked:
                case ReviewTypes.DoorHeld:
                    // The XmlNode string indexer returns the first child element with that name,
                    // or null when there is none. Only the object LoadById returns is checked for
                    // null before its ID is used.
                    Entity doorEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    if (doorEntity != null)
                    {
                        SingletonHolder106.Invoke(review, doorEntity.ID);
                        return;
                    }
                    break;
                // For these two types the auxiliary takes the first slot (SingletonHolder106) and
                // the entity the second (SingletonHolder0098). Both lookups run before either is
                // passed on, and each is applied independently, so one can be set while the other
                // is null.
                case ReviewTypes.HoldOpenTimeOut:
                case ReviewTypes.AuxActivated:
                    Auxiliary auxiliary = LoadById<Auxiliary>(node[ResourceStrings.FromMilliseconds(148279)], session);
                    Entity auxiliaryEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);

                    if (auxiliary != null)
                    {
                        SingletonHolder106.Invoke(review, auxiliary.ID);
                    }
                    if (auxiliaryEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, auxiliaryEntity.ID);
                        return;
                    }

                    break;
                // All four area cases pass the area and the entity. Only the entry-delay and
                // exit-delay types go on to read a transition, so AreaAlarmSet and AreaAlarmUnset
                // end after the two IDs.
                case ReviewTypes.AreaAlarmUnset:
                case ReviewTypes.AreaAlarmSet:
                case ReviewTypes.AreaEntryDelay:
                case ReviewTypes.AreaExitDelay:
                    Area area = LoadById<Area>(node[ResourceStrings.FromMilliseconds(148298)], session);
                    Entity areaEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);

                    if (area != null)
                    {
                        SingletonHolder106.Invoke(review, area.ID);
                    }
                    if (areaEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, areaEntity.ID);
                    }
                    if (review.Type == ReviewTypes.AreaEntryDelay || review.Type == ReviewTypes.AreaExitDelay)
                    {
                        // A result of -1 is treated as "no transition" and skipped. Any other
                        // number is cast to Transitions and passed to Holder87.
                        var areaTransition = ReadInt(node[ResourceStrings.FromMilliseconds(27300)]);
                        if (areaTransition != -1)
                        {
                            Holder87.Invoke(review, (Transitions)areaTransition);
                            return;
                        }

                    }
                    break;
                // TestRequired fills three slots. The area goes to SingletonHolder106, the entity
                // to SingletonHolder0098, and the number read from its own key to
                // SingletonHolder0752, which receives an int here.
                case ReviewTypes.TestRequired:

                    Area testArea = LoadById<Area>(node[ResourceStrings.FromMilliseconds(148298)], session);
                    Entity testEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    var testValue = ReadInt(node[ResourceStrings.FromMilliseconds(148307)]);



                    if (testArea != null)
                    {
                        SingletonHolder106.Invoke(review, testArea.ID);
                    }
                    if (testEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, testEntity.ID);
                    }
                    if (testValue != -1)
                    {
                        SingletonHolder0752.Invoke(review, testValue);
                        return;
                    }


                    break;
                // Sequenced actions use the module entity as the first reference and the shared
                // entity element as the second.
                case ReviewTypes.SequencedActionSet:
                case ReviewTypes.SequencedActionUnSet:

                    ModuleEntity sequenceModule = LoadById<ModuleEntity>(node[ResourceStrings.FromMilliseconds(148332)], session);
                    Entity sequenceEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);

                    if (sequenceModule != null)
                    {
                        SingletonHolder106.Invoke(review, sequenceModule.ID);
                    }
                    if (sequenceEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, sequenceEntity.ID);
                        return;
                    }
                    break;
                // A disabled user is the only reference for this type and goes into the first
                // slot. Users read in the other cases go into the second slot,
                // SingletonHolder0098.
                case ReviewTypes.UserDisabled:
                    User disabledUser = LoadById<User>(node[ResourceStrings.FromMilliseconds(26507)], session);
                    if (disabledUser != null)
                    {
                        SingletonHolder106.Invoke(review, disabledUser.ID);
                        return;

                    }
                    break;

                // Keycard usage reads the module, the card number and the transition before using
                // any of them. Each is passed on only if it resolved or differs from -1.
                case ReviewTypes.UserKeycardUsed:

                    ModuleEntity keycardModule = LoadById<ModuleEntity>(node[ResourceStrings.FromMilliseconds(148332)], session);
                    var keycardNumber = ReadInt(node[ResourceStrings.FromMilliseconds(148345)]);
                    var keycardTransition = ReadInt(node[ResourceStrings.FromMilliseconds(27300)]);
                    if (keycardModule != null)
                    {
                        SingletonHolder106.Invoke(review, keycardModule.ID);
                    }
                    if (keycardNumber != -1)
                    {
                        // The card number is passed by ref to SharedHolder1162.Call, and the
                        // call's result, not the raw number, goes to SelfHolder012.
                        SelfHolder012.Invoke(review, SharedHolder1162.Call(ref keycardNumber));
                    }
                    if (keycardTransition != -1)
                    {
                        Holder87.Invoke(review, (Transitions)keycardTransition);
                    }

                    // ParseReference combines the reference element with the value Holder1252
                    // returns for the review. It runs only after the module, number and transition
                    // have been passed on.
                    object keycardReference = ParseReference(node[ResourceStrings.FromMilliseconds(148370)], Holder1252.Invoke(review));
                    if (keycardReference != null)
                    {
                        // The parsed reference is held as object, so SingletonHolder0752 receives
                        // it whatever its runtime type. A null result leaves that slot unset.
                        SingletonHolder0752.Invoke(review, keycardReference);
                        return;
                    }
                    break;

                // Scheduled check failures refer to a single comms task, passed to the first slot.
                case ReviewTypes.SchedCheckFailure:

                    CommsTask commsTask = LoadById<CommsTask>(node[ResourceStrings.FromMilliseconds(148387)], session);
                    if (commsTask != null)
                    {
                        SingletonHolder106.Invoke(review, commsTask.ID);
                        return;
                    }
                    break;

                // DoorControlRequest has two layouts, chosen by whether the user element resolves.
                // With a user, the entity, user and area fill the first three slots, and
                // DefaultHolder029 then receives ReviewTypes.DoorHeldActivated. Without a user, a
                // door read under a different key, the entity and a number are used instead.
                case ReviewTypes.DoorControlRequest:
                    Entity requestEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    User requestUser = LoadById<User>(node[ResourceStrings.FromMilliseconds(26507)], session);
                    Area requestArea;

                    if (requestUser != null)
                    {
                        // The area is loaded only on the user path, the only path that reads it.
                        requestArea = LoadById<Area>(node[ResourceStrings.FromMilliseconds(148298)], session);


                        if (requestEntity != null)
                        {
                            SingletonHolder106.Invoke(review, requestEntity.ID);
                        }
                        if (requestUser != null)
                        {
                            SingletonHolder0098.Invoke(review, requestUser.ID);
                        }
                        if (requestArea != null)
                        {
                            SingletonHolder372.Invoke(review, requestArea.ID);
                        }
                        // This call runs on every path where the user resolved, even when the
                        // entity or the area was missing.
                        DefaultHolder029.Invoke(review, ReviewTypes.DoorHeldActivated);
                        return;
                    }
                    // Without a user, the door comes from its own key rather than the shared
                    // entity key. The entity therefore moves to the second slot, and a number goes
                    // to SingletonHolder0752.
                    Entity requestDoor = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(27915)], session);

                    // This is the same key the TestRequired case reads its number from, and -1
                    // again means nothing is passed.
                    var requestValue = ReadInt(node[ResourceStrings.FromMilliseconds(148307)]);
                    if (requestDoor != null)
                    {
                        SingletonHolder106.Invoke(review, requestDoor.ID);
                    }
                    if (requestEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, requestEntity.ID);
                    }
                    if (requestValue != -1)
                    {
                        SingletonHolder0752.Invoke(review, requestValue);
                        return;
                    }
                    break;
                // Lock alarms load a Door under the door key as the first reference, then the
                // entity and the transition. This follows the same pattern as the area delay
                // cases.
                case ReviewTypes.LockAlarmSet:
                    Door lockDoor = LoadById<Door>(node[ResourceStrings.FromMilliseconds(46820)], session);
                    Entity lockEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    var lockTransition = ReadInt(node[ResourceStrings.FromMilliseconds(27300)]);

                    if (lockDoor != null)
                    {
                        SingletonHolder106.Invoke(review, lockDoor.ID);
                    }
                    if (lockEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, lockEntity.ID);
                    }
                    if (lockTransition != -1)
                    {
                        Holder87.Invoke(review, (Transitions)lockTransition);
                        return;
                    }

                    break;
                // Lift floor requests use the two-reference layout: the lift floor first, the
                // shared entity second.
                case ReviewTypes.LiftFloorControlRequest:
                    LiftFloor liftFloor = LoadById<LiftFloor>(node[ResourceStrings.FromMilliseconds(148406)], session);
                    Entity liftFloorEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    if (liftFloor != null)
                    {
                        SingletonHolder106.Invoke(review, liftFloor.ID);
                    }
                    if (liftFloorEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, liftFloorEntity.ID);
                        return;
                    }
                    break;
                // Timer deferrals follow the same two-reference layout, with the GeneralTimer
                // first.
                case ReviewTypes.TimerExpDefer:
                    GeneralTimer timer = LoadById<GeneralTimer>(node[ResourceStrings.FromMilliseconds(148417)], session);
                    Entity timerEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    if (timer != null)
                    {
                        SingletonHolder106.Invoke(review, timer.ID);
                    }
                    if (timerEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, timerEntity.ID);
                        return;
                    }
                    break;
                // Variable changes follow the same layout, with the GeneralVariable first.
                case ReviewTypes.VariableSet:
                    GeneralVariable variable = LoadById<GeneralVariable>(node[ResourceStrings.FromMilliseconds(148442)], session);
                    Entity variableEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    if (variable != null)
                    {
                        SingletonHolder106.Invoke(review, variable.ID);
                    }
                    if (variableEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, variableEntity.ID);
                        return;
                    }
                    break;
                // Holiday changes follow the same layout, with the Holiday first.
                case ReviewTypes.HolidayChanged:
                    Holiday holiday = LoadById<Holiday>(node[ResourceStrings.FromMilliseconds(148473)], session);
                    Entity holidayEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);

                    if (holiday != null)
                    {
                        SingletonHolder106.Invoke(review, holiday.ID);
                    }
                    if (holidayEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, holidayEntity.ID);
                        return;
                    }
                    break;
                // The mask and tamper cases read the input, the entity and the transition, and
                // pass on each one independently. After the transition they end with break rather
                // than return.
                case ReviewTypes.InputUnMasked:
                case ReviewTypes.InputMasked:
                case ReviewTypes.DigitalTamper:
                    Input maskInput = LoadById<Input>(node[ResourceStrings.FromMilliseconds(148488)], session);
                    Entity maskEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    var maskTransition = ReadInt(node[ResourceStrings.FromMilliseconds(27300)]);

                    if (maskInput != null)
                    {
                        SingletonHolder106.Invoke(review, maskInput.ID);
                    }
                    if (maskEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, maskEntity.ID);
                    }
                    if (maskTransition != -1)
                    {
                        Holder87.Invoke(review, (Transitions)maskTransition);
                    }

                    break;
                // Card control completion fills four ID slots (module, user, lift car, lift floor)
                // and returns whether or not any of them resolved.
                case ReviewTypes.UserCardControlCompleted:
                    ModuleEntity cardModule = LoadById<ModuleEntity>(node[ResourceStrings.FromMilliseconds(148332)], session);
                    User cardUser = LoadById<User>(node[ResourceStrings.FromMilliseconds(26507)], session);
                    LiftCar cardLiftCar = LoadById<LiftCar>(node[ResourceStrings.FromMilliseconds(148499)], session);
                    LiftFloor cardLiftFloor = LoadById<LiftFloor>(node[ResourceStrings.FromMilliseconds(148406)], session);

                    if (cardModule != null)
                    {
                        SingletonHolder106.Invoke(review, cardModule.ID);
                    }
                    if (cardUser != null)
                    {
                        SingletonHolder0098.Invoke(review, cardUser.ID);
                    }
                    if (cardLiftCar != null)
                    {
                        SingletonHolder372.Invoke(review, cardLiftCar.ID);
                    }
                    if (cardLiftFloor != null)
                    {
                        SharedInstanceHolderBB.Invoke(review, cardLiftFloor.ID);
                    }
                    return;
                // The user element is fetched and tested for null before LoadById. So the case
                // returns whenever the element exists, even if it names no loadable user. When the
                // element is absent, the case ends by break with only the lift car set.
                case ReviewTypes.LiftCarTimedOut:
                    LiftCar timedOutCar = LoadById<LiftCar>(node[ResourceStrings.FromMilliseconds(148499)], session);
                    if (timedOutCar != null)
                    {
                        SingletonHolder106.Invoke(review, timedOutCar.ID);
                    }
                    var timedOutUserNode = node[ResourceStrings.FromMilliseconds(26507)];
                    if (timedOutUserNode != null)
                    {
                        var timedOutUser = LoadById<User>(timedOutUserNode, session);
                        if (timedOutUser != null)
                        {
                            SingletonHolder0098.Invoke(review, timedOutUser.ID);
                        }
                        return;
                    }
                    break;
                // Call requests record only the input. No entity or transition is read.
                case ReviewTypes.LiftCarCallRequest:
                    Input callInput = LoadById<Input>(node[ResourceStrings.FromMilliseconds(148488)], session);
                    if (callInput != null)
                    {
                        SingletonHolder106.Invoke(review, callInput.ID);
                    }
                    break;
                // For set codes, the entity takes the first slot and the macro the second. This
                // reverses the object-then-entity order of most cases.
                case ReviewTypes.SetCodeUsed:
                    Entity setCodeEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    Macro macro = LoadById<Macro>(node[ResourceStrings.FromMilliseconds(148508)], session);

                    if (setCodeEntity != null)
                    {
                        SingletonHolder106.Invoke(review, setCodeEntity.ID);
                    }
                    if (macro != null)
                    {
                        SingletonHolder0098.Invoke(review, macro.ID);
                        return;
                    }
                    break;
                // Input activations fill three ID slots: the input, the entity, and then the area
                // in SingletonHolder372.
                case ReviewTypes.InputActivated:
                    Input activatedInput = LoadById<Input>(node[ResourceStrings.FromMilliseconds(148488)], session);
                    Entity activatedEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    Area activatedArea = LoadById<Area>(node[ResourceStrings.FromMilliseconds(148298)], session);

                    if (activatedInput != null)
                    {
                        SingletonHolder106.Invoke(review, activatedInput.ID);
                    }
                    if (activatedEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, activatedEntity.ID);
                    }
                    if (activatedArea != null)
                    {
                        SingletonHolder372.Invoke(review, activatedArea.ID);
                        return;
                    }
                    break;

                // Seven calendar and area-schedule types share the module lookup. The transition
                // is read only for CalendarPeriodActivated, so the other six end with only the
                // module set.
                case ReviewTypes.CalendarPeriodActivated:
                case ReviewTypes.AreaOpenDueTimeout:
                case ReviewTypes.AreaCloseDueTimeout:
                case ReviewTypes.AreaOpenDuePreAlert:
                case ReviewTypes.AreaCloseDuePreAlert:
                case ReviewTypes.AreaOpenedOutsideSchedule:
                case ReviewTypes.AreaClosedOutsideSchedule:

                    ModuleEntity calendarModule = LoadById<ModuleEntity>(node[ResourceStrings.FromMilliseconds(148332)], session);

                    if (calendarModule != null)
                    {
                        SingletonHolder106.Invoke(review, calendarModule.ID);
                    }
                    int calendarTransition;

                    if (review.Type == ReviewTypes.CalendarPeriodActivated)
                    {
                        calendarTransition = ReadInt(node[ResourceStrings.FromMilliseconds(27300)]);

                        if (calendarTransition != -1)
                        {
                            Holder87.Invoke(review, (Transitions)calendarTransition);
                            return;
                        }

                    }
                    break;
                case ReviewTypes.SetCodeInvalid:

                    ModuleEntity invalidModule = LoadById<ModuleEntity>(node[ResourceStrings.FromMilliseconds(148332)], session);
                    // LiftHolder80 turns the code element into a string. Null or empty text counts
                    // as absent and is not passed on.
                    string invalidCode = LiftHolder80.Invoke(node[ResourceStrings.FromMilliseconds(148519)]);

                    if (invalidModule != null)
                    {
                        SingletonHolder106.Invoke(review, invalidModule.ID);
                    }
                    if (!string.IsNullOrEmpty(invalidCode))
                    {
                        SingletonHolder0752.Invoke(review, invalidCode);
                        return;
                    }
                    break;
                // Arming conditions pass the code text to SingletonHolder0752 and the condition
                // text to SelfHolder012, each only when it is non-empty. The module still takes
                // the first slot.
                case ReviewTypes.ArmingConditionActivated:

                    ModuleEntity armingModule = LoadById<ModuleEntity>(node[ResourceStrings.FromMilliseconds(148332)], session);
                    string armingCode = LiftHolder80.Invoke(node[ResourceStrings.FromMilliseconds(148519)]);
                    string armingCondition = LiftHolder80.Invoke(node[ResourceStrings.FromMilliseconds(148532)]);
                    if (armingModule != null)
                    {
                        SingletonHolder106.Invoke(review, armingModule.ID);
                    }
                    if (!string.IsNullOrEmpty(armingCode))
                    {
                        SingletonHolder0752.Invoke(review, armingCode);
                    }
                    if (!string.IsNullOrEmpty(armingCondition))
                    {
                        SelfHolder012.Invoke(review, armingCondition);
                        return;
                    }
                    break;
                // Ethernet events read two Entity references under different keys: the source
                // element goes to the first slot, the shared entity element to the second.
                case ReviewTypes.Ethernet:
                    Entity ethernetSource = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148541)], session);
                    Entity ethernetEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    if (ethernetSource != null)
                    {
                        SingletonHolder106.Invoke(review, ethernetSource.ID);
                    }
                    if (ethernetEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, ethernetEntity.ID);
                        return;
                    }
                    break;
                // Schedules use the two-reference layout, with the Schedule first.
                case ReviewTypes.Schedule:
                    Schedule schedule = LoadById<Schedule>(node[ResourceStrings.FromMilliseconds(148566)], session);
                    Entity scheduleEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);

                    if (schedule != null)
                    {
                        SingletonHolder106.Invoke(review, schedule.ID);
                    }
                    if (scheduleEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, scheduleEntity.ID);
                        return;
                    }
                    break;
                // The module here is loaded under a key that the other ModuleEntity lookups do not
                // use.
                case ReviewTypes.AreaArmed:
                    ModuleEntity armedModule = LoadById<ModuleEntity>(node[ResourceStrings.FromMilliseconds(148583)], session);
                    Entity armedEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    if (armedModule != null)
                    {
                        SingletonHolder106.Invoke(review, armedModule.ID);
                    }
                    if (armedEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, armedEntity.ID);
                        return;
                    }
                    break;
                // Weekly calendar entries use the two-reference layout, with the TimePeriod first.
                case ReviewTypes.WeeklyCalendar:
                    TimePeriod timePeriod = LoadById<TimePeriod>(node[ResourceStrings.FromMilliseconds(148594)], session);
                    Entity timePeriodEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);

                    if (timePeriod != null)
                    {
                        SingletonHolder106.Invoke(review, timePeriod.ID);
                    }
                    if (timePeriodEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, timePeriodEntity.ID);
                        return;
                    }
                    break;
                // The held object is tried as a Door, then as a LiftCar under the lift car key,
                // then as a ModuleEntity under the module key, stopping at the first that
                // resolves. Only when the door resolves is a Location loaded and passed to
                // SharedHolder0922. For example, with no door element but a lift car element
                // present, the lift car's ID takes the first slot and no location is set.
                case ReviewTypes.DoorHeldActivated:
                    Entity heldEntity = LoadById<Door>(node[ResourceStrings.FromMilliseconds(46820)], session);
                    if (heldEntity == null)
                    {
                        heldEntity = LoadById<LiftCar>(node[ResourceStrings.FromMilliseconds(148499)], session);
                        if (heldEntity == null)
                        {
                            heldEntity = LoadById<ModuleEntity>(node[ResourceStrings.FromMilliseconds(148332)], session);
                        }
                    }
                    else
                    {
                        Location heldLocation = LoadById<Location>(node[ResourceStrings.FromMilliseconds(148615)], session);
                        if (heldLocation != null)
                        {
                            SharedHolder0922.Invoke(review, heldLocation.ID);
                        }
                    }

                    User heldUser = LoadById<User>(node[ResourceStrings.FromMilliseconds(26507)], session);
                    Area heldArea = LoadById<Area>(node[ResourceStrings.FromMilliseconds(148298)], session);
                    // The input element is loaded as a plain Entity here, not as an Input as in
                    // other cases. It goes to the fourth slot, SharedInstanceHolderBB.
                    Entity heldInput = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148488)], session);
                    var heldTransition = ReadInt(node[ResourceStrings.FromMilliseconds(27300)]);

                    if (heldEntity != null)
                    {
                        SingletonHolder106.Invoke(review, heldEntity.ID);
                    }
                    if (heldUser != null)
                    {
                        SingletonHolder0098.Invoke(review, heldUser.ID);
                    }
                    if (heldArea != null)
                    {
                        SingletonHolder372.Invoke(review, heldArea.ID);
                    }
                    if (heldInput != null)
                    {
                        SharedInstanceHolderBB.Invoke(review, heldInput.ID);
                    }
                    if (heldTransition != -1)
                    {
                        Holder87.Invoke(review, (Transitions)heldTransition);
                        return;
                    }
                    break;

                // Custom function activations read input, entity and transition, and add a state
                // from their own element. The state text from LiftHolder80 is passed through
                // Holder07 and compared by SingletonHolder0932 against two resource strings.
                case ReviewTypes.FunctionCustomActivated:
                    Input customInput = LoadById<Input>(node[ResourceStrings.FromMilliseconds(148488)], session);
                    Entity customEntity = LoadById<Entity>(node[ResourceStrings.FromMilliseconds(148270)], session);
                    XmlNode customNode = node[ResourceStrings.FromMilliseconds(148632)];
                    var customTransition = ReadInt(node[ResourceStrings.FromMilliseconds(27300)]);
                    if (customInput != null)
                    {
                        SingletonHolder106.Invoke(review, customInput.ID);
                    }
                    if (customEntity != null)
                    {
                        SingletonHolder0098.Invoke(review, customEntity.ID);
                    }
                    if (customTransition != -1)
                    {
                        Holder87.Invoke(review, (Transitions)customTransition);
                    }
                    string customState;
                    if (customNode != null)
                    {
                        customState = Holder07.Invoke(LiftHolder80.Invoke(customNode));
                        // A value is passed on only when the state matches one of the two strings,
                        // and that value is whether it matched the first. For example, matching
                        // the first string passes true, matching only the second passes false, and
                        // matching neither passes nothing.
                        if (SingletonHolder0932.Call(customState, ResourceStrings.FromMilliseconds(145737)) || SingletonHolder0932.Call(customState, ResourceStrings.FromMilliseconds(148657)))
                        {
                            SingletonHolder0752.Invoke(review, SingletonHolder0932.Call(customState, ResourceStrings.FromMilliseconds(145737)));
                            return;
                        }
                    }
                    break;
                // The health case mirrors the custom one with three differences. The area, not an
                // entity, takes the second slot, the state text skips Holder07, and the case
                // always ends by passing FunctionCustomActivated to DefaultHolder029.
                case ReviewTypes.FunctionAlarmHealthOk:
                    Input healthInput = LoadById<Input>(node[ResourceStrings.FromMilliseconds(148488)], session);
                    Area healthArea = LoadById<Area>(node[ResourceStrings.FromMilliseconds(148298)], session);
                    XmlNode healthNode = node[ResourceStrings.FromMilliseconds(148632)];
                    var healthTransition = ReadInt(node[ResourceStrings.FromMilliseconds(27300)]);
                    if (healthInput != null)
                    {
                        SingletonHolder106.Invoke(review, healthInput.ID);
                    }
                    if (healthArea != null)
                    {
                        SingletonHolder0098.Invoke(review, healthArea.ID);
                    }
                    if (healthTransition != -1)
                    {
                        Holder87.Invoke(review, (Transitions)healthTransition);
                    }
                    string healthState;
                    if (healthNode != null)
                    {
                        healthState = LiftHolder80.Invoke(healthNode);
                        if (SingletonHolder0932.Call(healthState, ResourceStrings.FromMilliseconds(145737)) || SingletonHolder0932.Call(healthState, ResourceStrings.FromMilliseconds(148657)))
                        {
                            // Unlike the custom case, a match here does not return, so execution
                            // continues to the DefaultHolder029 call.
                            SingletonHolder0752.Invoke(review, SingletonHolder0932.Call(healthState, ResourceStrings.FromMilliseconds(145737)));
                        }
                    }

                    // This runs even when no input, area, transition or state was found.
                    DefaultHolder029.Invoke(review, ReviewTypes.FunctionCustomActivated);
                    return;
                // Any type not listed above reads a transition. Only when it is not -1 does it
                // load the controller and pass on both values; otherwise nothing is passed on for
                // the review.
                default:
                    var controllerTransition = ReadInt(node[ResourceStrings.FromMilliseconds(27300)]);

                    if (controllerTransition != -1)
                    {
                        var controller = LoadById<Controller>(node[ResourceStrings.FromMilliseconds(147226)], session);
                        // The first slot here receives what CodeReader.Invoke derives from the
                        // loaded controller, rather than an ID read directly from an object.
                        SingletonHolder106.Invoke(review, CodeReader.Invoke(controller));

                        Holder87.Invoke(review, (Transitions)controllerTransition);
                    }
                    break;
            }
        }
    }
}
