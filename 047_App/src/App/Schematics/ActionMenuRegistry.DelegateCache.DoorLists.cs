/*
 * Provides the door-list and lift menu actions of the nested DelegateCache, together with the
 * checks that decide whether each menu item may be offered. Each handler builds a DoorListAction,
 * FloorLiftAction or FloorLiftRestoreAction with its own Genre and OnAssert settings, or none, and
 * passes the entities to an ActionHelpers method that sends it. Each Can method calls the
 * session's Permissions.IsFeaturePermitted with a predicate over FeaturePermissions. That
 * predicate is an Is...Allowed method that reads one flag, SendAction or SendOverrideCommands. It
 * is created on the first call and kept in a matching delegate field for later calls. Override
 * items chain two such checks, and restore items add a controller support test after the
 * permission check.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;

namespace App.Schematics {
    public partial class ActionMenuRegistry : RegistryBase
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Sends a DoorListAction with no Genre or OnAssert set, so the action type's own
            /// defaults apply. It goes through UnlockEntities, while every other door-list handler
            /// here uses InvokeEntityAction.
            /// </summary>
            internal void UnlockDoorListsTimed(IEnumerable<DBObject> entities)
            {
                ActionHelpers.UnlockEntities(entities, new DoorListAction());
            }

            /// <summary>
            /// On the first call, the ?? finds IsUnlockDoorListsTimedAllowedDelegate null, builds a
            /// Predicate bound to Instance.IsUnlockDoorListsTimedAllowed and stores it. Later calls
            /// reuse the stored delegate, so repeated menu checks do not allocate a new Predicate
            /// each time.
            /// </summary>
            internal bool CanUnlockDoorListsTimed(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsUnlockDoorListsTimedAllowedDelegate ?? (IsUnlockDoorListsTimedAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsUnlockDoorListsTimedAllowed)));
            }

            /// <summary>
            /// The timed unlock is permitted on the SendAction flag alone. No other
            /// FeaturePermissions flag is read.
            /// </summary>
            internal bool IsUnlockDoorListsTimedAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Sends OnAssert On with no Genre set. OverrideDoorListsLocked sends the same OnAssert
            /// value with Genre LockTemporarily added, so the Genre is the only difference in the
            /// action these two build.
            /// </summary>
            internal void LockDoorLists(IEnumerable<DBObject> entities)
            {
                ActionHelpers.InvokeEntityAction(entities, new DoorListAction
                {
                    OnAssert = ActionPredicate.On,
                });
            }

            /// <summary>
            /// Uses the same lazy caching as CanUnlockDoorListsTimed, with its own field
            /// IsLockDoorListsAllowedDelegate. The predicate it supplies reads only SendAction.
            /// </summary>
            internal bool CanLockDoorLists(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsLockDoorListsAllowedDelegate ?? (IsLockDoorListsAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsLockDoorListsAllowed)));
            }

            /// <summary>
            /// Reads the same single flag as the timed unlock check. Lock and unlock therefore
            /// stand or fall together for a given session.
            /// </summary>
            internal bool IsLockDoorListsAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Passes its action to InvokeEntityAction, as LockDoorLists does, so both reach the
            /// controller by the same route.
            /// </summary>
            internal void OverrideDoorListsLocked(IEnumerable<DBObject> entities)
            {
                // LockTemporarily with OnAssert On is the timed counterpart of
                // LockDoorLists. It is offered only under the override permission checked
                // in CanOverrideDoorListsLocked.
                ActionHelpers.InvokeEntityAction(entities, new DoorListAction
                {
                    Genre = DoorActionGenre.LockTemporarily,
                    OnAssert = ActionPredicate.On,
                });
            }

            /// <summary>
            /// Written as nested checks rather than one expression. The SendOverrideCommands check,
            /// and the creation of its cached delegate, happen only after the SendAction check has
            /// returned true. If the SendAction check refuses, the method returns false and
            /// IsSendOverrideAllowedForOverrideLockedDelegate may stay null.
            /// </summary>
            internal bool CanOverrideDoorListsLocked(DBObject entity)
            {
                if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSendActionAllowedForOverrideLockedDelegate ?? (IsSendActionAllowedForOverrideLockedDelegate = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedForOverrideLocked))))
                {
                    // This second call decides the result once the first has passed. A session
                    // with SendAction but without SendOverrideCommands gets false here.
                    return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSendOverrideAllowedForOverrideLockedDelegate ?? (IsSendOverrideAllowedForOverrideLockedDelegate = new Predicate<FeaturePermissions>(Instance.IsSendOverrideAllowedForOverrideLocked)));
                }

                // Reached only when the SendAction check returns false.
                return false;
            }

            /// <summary>
            /// This is the first of the two predicates for the locked override item, and it reads
            /// SendAction.
            /// </summary>
            internal bool IsSendActionAllowedForOverrideLocked(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Second predicate for the locked override item. It reads SendOverrideCommands, the
            /// flag that sets override items apart from plain lock and unlock.
            /// </summary>
            internal bool IsSendOverrideAllowedForOverrideLocked(FeaturePermissions permissions)
            {
                return permissions.SendOverrideCommands;
            }

            internal void OverrideDoorListsUnlocked(IEnumerable<DBObject> entities)
            {
                // This matches OverrideDoorListsLocked except OnAssert is Off. The gate is
                // CanOverrideDoorListsUnlocked.
                ActionHelpers.InvokeEntityAction(entities, new DoorListAction
                {
                    Genre = DoorActionGenre.LockTemporarily,
                    OnAssert = ActionPredicate.Off,
                });
            }

            /// <summary>
            /// Uses the same two-step gate as CanOverrideDoorListsLocked, but with its own pair of
            /// delegate fields. The two items therefore never share a cached delegate, even though
            /// their predicates read the same flags.
            /// </summary>
            internal bool CanOverrideDoorListsUnlocked(DBObject entity)
            {
                if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSendActionAllowedForOverrideUnlockedDelegate ?? (IsSendActionAllowedForOverrideUnlockedDelegate = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedForOverrideUnlocked))))
                {
                    // Evaluated only after SendAction has been permitted. Its result is returned
                    // unchanged.
                    return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSendOverrideAllowedForOverrideUnlockedDelegate ?? (IsSendOverrideAllowedForOverrideUnlockedDelegate = new Predicate<FeaturePermissions>(Instance.IsSendOverrideAllowedForOverrideUnlocked)));
                }

                // Returned when the SendAction check fails. The override check is then skipped.
                return false;
            }

            /// <summary>
            /// Reads SendAction for the unlocked override item and mirrors
            /// IsSendActionAllowedForOverrideLocked.
            /// </summary>
            internal bool IsSendActionAllowedForOverrideUnlocked(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Reads SendOverrideCommands for the unlocked override item and mirrors
            /// IsSendOverrideAllowedForOverrideLocked.
            /// </summary>
            internal bool IsSendOverrideAllowedForOverrideUnlocked(FeaturePermissions permissions)
            {
                return permissions.SendOverrideCommands;
            }

            /// <summary>
            /// Of the three override handlers, only this one uses UnlockTemporarily. The two
            /// override items both use LockTemporarily and differ only in OnAssert.
            /// </summary>
            internal void RemoveDoorListsOverride(IEnumerable<DBObject> entities)
            {
                // UnlockTemporarily with OnAssert On. Its gate is CanRemoveDoorListsOverride, which
                // also requires override permission.
                ActionHelpers.InvokeEntityAction(entities, new DoorListAction
                {
                    Genre = DoorActionGenre.UnlockTemporarily,
                    OnAssert = ActionPredicate.On,
                });
            }

            /// <summary>
            /// The order is SendAction first, then SendOverrideCommands. A false from either step
            /// makes the menu item unavailable.
            /// </summary>
            internal bool CanRemoveDoorListsOverride(DBObject entity)
            {
                if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSendActionAllowedForRemoveOverrideDelegate ?? (IsSendActionAllowedForRemoveOverrideDelegate = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedForRemoveOverride))))
                {
                    // Reached only after SendAction is permitted. The SendOverrideCommands
                    // delegate is built lazily here on first use.
                    return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSendOverrideAllowedForRemoveOverrideDelegate ?? (IsSendOverrideAllowedForRemoveOverrideDelegate = new Predicate<FeaturePermissions>(Instance.IsSendOverrideAllowedForRemoveOverride)));
                }

                // Returned without evaluating the override predicate.
                return false;
            }

            /// <summary>
            /// The first predicate for removing an override reads SendAction.
            /// </summary>
            internal bool IsSendActionAllowedForRemoveOverride(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// The second predicate for removing an override reads SendOverrideCommands.
            /// </summary>
            internal bool IsSendOverrideAllowedForRemoveOverride(FeaturePermissions permissions)
            {
                return permissions.SendOverrideCommands;
            }

            /// <summary>
            /// Isolate, sticky isolate and deisolate are each gated on SendAction alone, each
            /// through its own lazily stored delegate field.
            /// </summary>
            internal bool CanIsolateInputs(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsIsolateInputsAllowedDelegate ?? (IsIsolateInputsAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsIsolateInputsAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsIsolateInputsAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Has the same shape as CanIsolateInputs, but keeps a separate cached delegate in
            /// IsStickyIsolateInputsAllowedDelegate.
            /// </summary>
            internal bool CanStickyIsolateInputs(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsStickyIsolateInputsAllowedDelegate ?? (IsStickyIsolateInputsAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsStickyIsolateInputsAllowed)));
            }

            /// <summary>
            /// Reads SendAction only, like the plain isolate check.
            /// </summary>
            internal bool IsStickyIsolateInputsAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// The deisolate item is gated on the same flag as isolating, so a session that can
            /// isolate inputs can also deisolate them.
            /// </summary>
            internal bool CanDeisolateInputs(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsDeisolateInputsAllowedDelegate ?? (IsDeisolateInputsAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsDeisolateInputsAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsDeisolateInputsAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Permission-only gate for freeing all on a lift car entity, with lazy delegate
            /// caching as elsewhere.
            /// </summary>
            internal bool CanFreeAllLiftCar(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsFreeAllLiftCarAllowedDelegate ?? (IsFreeAllLiftCarAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsFreeAllLiftCarAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsFreeAllLiftCarAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Permission-only gate for securing all on a lift car entity.
            /// </summary>
            internal bool CanSecureAllLiftCar(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSecureAllLiftCarAllowedDelegate ?? (IsSecureAllLiftCarAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsSecureAllLiftCarAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsSecureAllLiftCarAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void DesecureLiftCars(IEnumerable<DBObject> entities)
            {
                // OnAssert Off is passed through InvokeFloorLiftAction. The same values are also
                // sent through ApplyFloorLiftAction by DesecureLiftFloors.
                ActionHelpers.InvokeFloorLiftAction(entities, new FloorLiftAction
                {
                    OnAssert = ActionPredicate.Off,
                });
            }

            /// <summary>
            /// Gated on SendAction through IsDesecureLiftCarsAllowedDelegate. Unlike the restore
            /// items, no controller support test follows.
            /// </summary>
            internal bool CanDesecureLiftCars(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsDesecureLiftCarsAllowedDelegate ?? (IsDesecureLiftCarsAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsDesecureLiftCarsAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsDesecureLiftCarsAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void SecureLiftCars(IEnumerable<DBObject> entities)
            {
                // OnAssert On through InvokeFloorLiftAction. The ApplyFloorLiftAction counterpart
                // is SecureLiftFloors.
                ActionHelpers.InvokeFloorLiftAction(entities, new FloorLiftAction
                {
                    OnAssert = ActionPredicate.On,
                });
            }

            /// <summary>
            /// Has the same single-step gate as CanDesecureLiftCars, but with its own delegate
            /// field.
            /// </summary>
            internal bool CanSecureLiftCars(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSecureLiftCarsAllowedDelegate ?? (IsSecureLiftCarsAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsSecureLiftCarsAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsSecureLiftCarsAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void RestoreLiftCars(IEnumerable<DBObject> entities)
            {
                // The restore action is sent with OnAssert On. CanRestoreLiftCars checks
                // support for exactly this shape.
                ActionHelpers.InvokeFloorLiftAction(entities, new FloorLiftRestoreAction
                {
                    OnAssert = ActionPredicate.On,
                });
            }

            internal bool CanRestoreLiftCars(DBObject entity)
            {
                // The SendAction gate comes first, so CanSupportControllerAction runs only for
                // sessions already allowed to send actions.
                if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsRestoreLiftCarsAllowedDelegate ?? (IsRestoreLiftCarsAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsRestoreLiftCarsAllowed))))
                {
                    // The permission check alone does not decide this item. The entity must also
                    // accept a FloorLiftRestoreAction with OnAssert On. That is the same action
                    // shape RestoreLiftCars sends, so the two should be changed together.
                    return IXLAVO.Integriti.Integration.Client.Util.CanSupportControllerAction(entity, new FloorLiftRestoreAction
                    {
                        OnAssert = ActionPredicate.On,
                    });
                }

                // Returned when the permission check fails. CanSupportControllerAction is then
                // never called, and no FloorLiftRestoreAction is built.
                return false;
            }

            /// <summary>
            /// Reads SendAction only. The support check in CanRestoreLiftCars supplies the second
            /// condition.
            /// </summary>
            internal bool IsRestoreLiftCarsAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal bool CanFreeAllLiftCarList(DBObject entity)
            {
                // Only SendAction is checked. There is no controller support check, unlike
                // CanRestoreLiftCars.
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsFreeAllLiftCarListAllowedDelegate ?? (IsFreeAllLiftCarListAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsFreeAllLiftCarListAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsFreeAllLiftCarListAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Permission-only gate for securing all on a lift car list, matching
            /// CanFreeAllLiftCarList.
            /// </summary>
            internal bool CanSecureAllLiftCarList(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSecureAllLiftCarListAllowedDelegate ?? (IsSecureAllLiftCarListAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsSecureAllLiftCarListAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsSecureAllLiftCarListAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Permission-only gate for freeing all on a lift floor entity.
            /// </summary>
            internal bool CanFreeAllLiftFloor(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsFreeAllLiftFloorAllowedDelegate ?? (IsFreeAllLiftFloorAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsFreeAllLiftFloorAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsFreeAllLiftFloorAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Permission-only gate for securing all on a lift floor entity.
            /// </summary>
            internal bool CanSecureAllLiftFloor(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSecureAllLiftFloorAllowedDelegate ?? (IsSecureAllLiftFloorAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsSecureAllLiftFloorAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsSecureAllLiftFloorAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void DesecureLiftFloors(IEnumerable<DBObject> entities)
            {
                // This uses ApplyFloorLiftAction rather than InvokeFloorLiftAction, with the same
                // action values as DesecureLiftCars.
                ActionHelpers.ApplyFloorLiftAction(entities, new FloorLiftAction
                {
                    OnAssert = ActionPredicate.Off,
                });
            }

            /// <summary>
            /// Gated on SendAction alone. The choice between ApplyFloorLiftAction and
            /// InvokeFloorLiftAction is made in the handler, not here.
            /// </summary>
            internal bool CanDesecureLiftFloors(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsDesecureLiftFloorsAllowedDelegate ?? (IsDesecureLiftFloorsAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsDesecureLiftFloorsAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsDesecureLiftFloorsAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void SecureLiftFloors(IEnumerable<DBObject> entities)
            {
                // ApplyFloorLiftAction with OnAssert On, the counterpart of
                // SecureLiftCars.
                ActionHelpers.ApplyFloorLiftAction(entities, new FloorLiftAction
                {
                    OnAssert = ActionPredicate.On,
                });
            }

            /// <summary>
            /// Single-step permission gate with its own field, IsSecureLiftFloorsAllowedDelegate.
            /// </summary>
            internal bool CanSecureLiftFloors(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSecureLiftFloorsAllowedDelegate ?? (IsSecureLiftFloorsAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsSecureLiftFloorsAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsSecureLiftFloorsAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void RestoreLiftFloors(IEnumerable<DBObject> entities)
            {
                // ApplyFloorLiftAction with the restore action. Its gate is
                // CanRestoreLiftFloors.
                ActionHelpers.ApplyFloorLiftAction(entities, new FloorLiftRestoreAction
                {
                    OnAssert = ActionPredicate.On,
                });
            }

            internal bool CanRestoreLiftFloors(DBObject entity)
            {
                // As in CanRestoreLiftCars, this is two gates: SendAction first, then whether
                // the entity supports the action.
                if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsRestoreLiftFloorsAllowedDelegate ?? (IsRestoreLiftFloorsAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsRestoreLiftFloorsAllowed))))
                {
                    // This mirrors the support check in CanRestoreLiftCars for the restore
                    // action that RestoreLiftFloors sends. Keep the OnAssert value in step
                    // with that method.
                    return IXLAVO.Integriti.Integration.Client.Util.CanSupportControllerAction(entity, new FloorLiftRestoreAction
                    {
                        OnAssert = ActionPredicate.On,
                    });
                }

                // Returned when SendAction is refused. The support test for the floor restore
                // action is skipped.
                return false;
            }

            /// <summary>
            /// Reads SendAction only. It is the first of the two conditions in
            /// CanRestoreLiftFloors.
            /// </summary>
            internal bool IsRestoreLiftFloorsAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Permission-only gate for freeing all on a lift floor list. Like
            /// CanFreeAllLiftCarList, it adds no controller support check.
            /// </summary>
            internal bool CanFreeAllLiftFloorList(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsFreeAllLiftFloorListAllowedDelegate ?? (IsFreeAllLiftFloorListAllowedDelegate = new Predicate<FeaturePermissions>(Instance.IsFreeAllLiftFloorListAllowed)));
            }

            /// <summary>
            /// Reads SendAction only.
            /// </summary>
            internal bool IsFreeAllLiftFloorListAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }
        }
    }
}
