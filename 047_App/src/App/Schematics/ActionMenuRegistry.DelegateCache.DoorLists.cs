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
            internal void SendDoorList(IEnumerable<DBObject> entities)
            {
                // This goes through UnlockEntities with a DoorListAction left at its defaults. The
                // neighbouring entries set Genre and OnAssert explicitly and use
                // InvokeEntityAction.
                ActionHelpers.UnlockEntities(entities, new DoorListAction());
            }

            internal bool CanSendDoorList2(DBObject entity)
            {
                // The `??` builds the predicate delegate on the first call and stores it in the
                // field. Later calls reuse it instead of allocating a new delegate each time the
                // menu is evaluated.
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(cccc55c550ff1aa669ffcb16508501a49 ?? (cccc55c550ff1aa669ffcb16508501a49 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowed)));
            }

            /// <summary>
            /// Each menu entry has its own predicate method and cached delegate field, even where
            /// the bodies are identical. Changing the permission for one entry therefore leaves the
            /// others untouched.
            /// </summary>
            internal bool IsSendActionAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void SendDoorListAssertOne(IEnumerable<DBObject> entities)
            {
                // Only OnAssert is set here, so Genre keeps whatever default DoorListAction has.
                // Because no timed genre is set, only SendAction is checked.
                ActionHelpers.InvokeEntityAction(entities, new DoorListAction
                {
                    OnAssert = ActionPredicate.On,
                });
            }

            internal bool CanSendDoorListAssertOne(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c8899a799747af5eb650a4ee46f7ef975 ?? (c8899a799747af5eb650a4ee46f7ef975 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedAssertOne)));
            }

            internal bool IsSendActionAllowedAssertOne(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void SendDoorListGenreOne(IEnumerable<DBObject> entities)
            {
                // LockTemporarily with OnAssert On is the timed counterpart of
                // SendDoorListAssertOne. It is offered only under the override permission checked
                // in CanSendDoorListGenreOne.
                ActionHelpers.InvokeEntityAction(entities, new DoorListAction
                {
                    Genre = DoorActionGenre.LockTemporarily,
                    OnAssert = ActionPredicate.On,
                });
            }

            internal bool CanSendDoorListGenreOne(DBObject entity)
            {
                // The override check runs only when the send-action check passes, because the `if`
                // short-circuits. A temporary lock is offered only when the operator holds both
                // SendAction and SendOverrideCommands. Either one alone returns false.
                if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(c63099689a829070e71b9f8b3b1ccdbaf ?? (c63099689a829070e71b9f8b3b1ccdbaf = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedGenreOne))))
                {
                    return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c67413480c0f83d4e3c45252a7b240358 ?? (c67413480c0f83d4e3c45252a7b240358 = new Predicate<FeaturePermissions>(Instance.IsSendOverrideAllowedGenreOne)));
                }

                return false;
            }

            internal bool IsSendActionAllowedGenreOne(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// This is the second of the two gates for timed door actions, checked only after
            /// SendAction.
            /// </summary>
            internal bool IsSendOverrideAllowedGenreOne(FeaturePermissions permissions)
            {
                return permissions.SendOverrideCommands;
            }

            internal void SendDoorListGenreOneAssertTwo(IEnumerable<DBObject> entities)
            {
                // This matches SendDoorListGenreOne except OnAssert is Off. The gate is
                // CanSendDoorListGenreOneAssertTwo.
                ActionHelpers.InvokeEntityAction(entities, new DoorListAction
                {
                    Genre = DoorActionGenre.LockTemporarily,
                    OnAssert = ActionPredicate.Off,
                });
            }

            internal bool CanSendDoorListGenreOneAssertTwo(DBObject entity)
            {
                // A timed lock with OnAssert Off needs the same pair of permissions as the timed
                // lock with OnAssert On.
                if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(c42849484a626f26bb031e76755732e5f ?? (c42849484a626f26bb031e76755732e5f = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedGenreOneAssertTwo))))
                {
                    return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c701530368f4cb4407e07bb3258f44f0b ?? (c701530368f4cb4407e07bb3258f44f0b = new Predicate<FeaturePermissions>(Instance.IsSendOverrideAllowedGenreOneAssertTwo)));
                }

                return false;
            }

            internal bool IsSendActionAllowedGenreOneAssertTwo(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// This is the override half of the gate for the timed lock with OnAssert Off.
            /// </summary>
            internal bool IsSendOverrideAllowedGenreOneAssertTwo(FeaturePermissions permissions)
            {
                return permissions.SendOverrideCommands;
            }

            internal void SendDoorListGenreTwo(IEnumerable<DBObject> entities)
            {
                // UnlockTemporarily with OnAssert On. Its gate is CanSendDoorListGenreTwo, which
                // also requires override permission.
                ActionHelpers.InvokeEntityAction(entities, new DoorListAction
                {
                    Genre = DoorActionGenre.UnlockTemporarily,
                    OnAssert = ActionPredicate.On,
                });
            }

            internal bool CanSendDoorListGenreTwo(DBObject entity)
            {
                // A timed unlock is gated like a timed lock: SendAction, then
                // SendOverrideCommands.
                if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(c5b4a5b69ab8b52bdc33b3529dc17927d ?? (c5b4a5b69ab8b52bdc33b3529dc17927d = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedGenreTwo))))
                {
                    return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c44894fd3a1ba1bf80daf440e04376122 ?? (c44894fd3a1ba1bf80daf440e04376122 = new Predicate<FeaturePermissions>(Instance.IsSendOverrideAllowedGenreTwo)));
                }

                return false;
            }

            internal bool IsSendActionAllowedGenreTwo(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// This is the override half of the gate for the timed unlock.
            /// </summary>
            internal bool IsSendOverrideAllowedGenreTwo(FeaturePermissions permissions)
            {
                return permissions.SendOverrideCommands;
            }

            internal bool CanSendDoorListBasic(DBObject entity)
            {
                // Only SendAction is checked. The entity argument is not consulted, so the result
                // is the same for every selected object.
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c9d88035bf7035b93647bac322f9c2559 ?? (c9d88035bf7035b93647bac322f9c2559 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedBasic)));
            }

            internal bool IsSendActionAllowedBasic(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal bool CanSendDoorListMenu(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(ca020567d7742a1faeb1f22b14cd7a480 ?? (ca020567d7742a1faeb1f22b14cd7a480 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedDoorListA)));
            }

            internal bool IsSendActionAllowedDoorListA(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal bool CanSendDoorListAlt(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c259555347038516a5eef22f514987725 ?? (c259555347038516a5eef22f514987725 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedDoorListB)));
            }

            internal bool IsSendActionAllowedDoorListB(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal bool CanSendDoorListExtra(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c16e362bee8d22354ea28f20de47fe14b ?? (c16e362bee8d22354ea28f20de47fe14b = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedExtra)));
            }

            internal bool IsSendActionAllowedExtra(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal bool CanSendDoorListLast(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(cb0b4cd0514f0e87c86bd59d2834ffc5c ?? (cb0b4cd0514f0e87c86bd59d2834ffc5c = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedLast)));
            }

            internal bool IsSendActionAllowedLast(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void SendFloorLiftAssertTwo(IEnumerable<DBObject> entities)
            {
                // OnAssert Off is passed through InvokeFloorLiftAction. The same values are also
                // sent through ApplyFloorLiftAction by SendFloorLiftAssertTwoAlt.
                ActionHelpers.InvokeFloorLiftAction(entities, new FloorLiftAction
                {
                    OnAssert = ActionPredicate.Off,
                });
            }

            internal bool CanSendFloorLiftAssertTwo(DBObject entity)
            {
                // Only SendAction is checked. The entity is not queried for support, unlike the
                // restore gates.
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c4a9fbc0b4b95282aa3f309f5e4da73db ?? (c4a9fbc0b4b95282aa3f309f5e4da73db = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftAssertTwo)));
            }

            internal bool IsSendActionAllowedFloorLiftAssertTwo(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void SendFloorLiftAssertOne(IEnumerable<DBObject> entities)
            {
                // OnAssert On through InvokeFloorLiftAction. The ApplyFloorLiftAction counterpart
                // is SendFloorLiftAssertOneAlt.
                ActionHelpers.InvokeFloorLiftAction(entities, new FloorLiftAction
                {
                    OnAssert = ActionPredicate.On,
                });
            }

            internal bool CanSendFloorLiftAssertOne(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c5c4dd1463cd7a2ab97392c4bf3f1c742 ?? (c5c4dd1463cd7a2ab97392c4bf3f1c742 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftAssertOne)));
            }

            internal bool IsSendActionAllowedFloorLiftAssertOne(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void SendFloorLiftRestore(IEnumerable<DBObject> entities)
            {
                // The restore action is sent with OnAssert On. CanSendFloorLiftRestore checks
                // support for exactly this shape.
                ActionHelpers.InvokeFloorLiftAction(entities, new FloorLiftRestoreAction
                {
                    OnAssert = ActionPredicate.On,
                });
            }

            internal bool CanSendFloorLiftRestore(DBObject entity)
            {
                // The support check runs only after the SendAction check passes. An operator
                // without SendAction never reaches the controller query for this entity.
                if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(cee639a4c765322b71ceca255f2f670de ?? (cee639a4c765322b71ceca255f2f670de = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftRestore))))
                {
                    // The permission check alone does not decide this item. The entity must also
                    // accept a FloorLiftRestoreAction with OnAssert On. That is the same action
                    // shape SendFloorLiftRestore sends, so the two should be changed together.
                    return IXLAVO.Integriti.Integration.Client.Util.CanSupportControllerAction(entity, new FloorLiftRestoreAction
                    {
                        OnAssert = ActionPredicate.On,
                    });
                }

                return false;
            }

            internal bool IsSendActionAllowedFloorLiftRestore(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal bool CanSendFloorLiftRestoreAlt(DBObject entity)
            {
                // Only SendAction is checked. There is no controller support check, unlike
                // CanSendFloorLiftRestore.
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(cae25f80f538d832fd995a0e9ac7ce0e9 ?? (cae25f80f538d832fd995a0e9ac7ce0e9 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftRestoreAlt)));
            }

            internal bool IsSendActionAllowedFloorLiftRestoreAlt(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal bool CanSendFloorLiftRestoreB(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c19fa68d234c8772f6b7bf49371abe2e7 ?? (c19fa68d234c8772f6b7bf49371abe2e7 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftRestoreB)));
            }

            internal bool IsSendActionAllowedFloorLiftRestoreB(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal bool CanSendFloorLiftRestoreC(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c67661f3c10e29f7d3d612e84899f8ecb ?? (c67661f3c10e29f7d3d612e84899f8ecb = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftRestoreC)));
            }

            internal bool IsSendActionAllowedFloorLiftRestoreC(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal bool CanSendFloorLiftRestoreD(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(ca6a9a1f4755094ca399948ed079a7cca ?? (ca6a9a1f4755094ca399948ed079a7cca = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftRestoreD)));
            }

            internal bool IsSendActionAllowedFloorLiftRestoreD(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void SendFloorLiftAssertTwoAlt(IEnumerable<DBObject> entities)
            {
                // This uses ApplyFloorLiftAction rather than InvokeFloorLiftAction, with the same
                // action values as SendFloorLiftAssertTwo.
                ActionHelpers.ApplyFloorLiftAction(entities, new FloorLiftAction
                {
                    OnAssert = ActionPredicate.Off,
                });
            }

            internal bool CanSendFloorLiftAlt(DBObject entity)
            {
                // Only SendAction is checked. The entity argument does not affect the result.
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c68c2ea7326f2c56be3a834f5e7d3d948 ?? (c68c2ea7326f2c56be3a834f5e7d3d948 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftAlt)));
            }

            internal bool IsSendActionAllowedFloorLiftAlt(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void SendFloorLiftAssertOneAlt(IEnumerable<DBObject> entities)
            {
                // ApplyFloorLiftAction with OnAssert On, the counterpart of
                // SendFloorLiftAssertOne.
                ActionHelpers.ApplyFloorLiftAction(entities, new FloorLiftAction
                {
                    OnAssert = ActionPredicate.On,
                });
            }

            internal bool CanSendFloorLiftAltB(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(cfeca9e7e381451215763d584269a43a1 ?? (cfeca9e7e381451215763d584269a43a1 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftAltB)));
            }

            internal bool IsSendActionAllowedFloorLiftAltB(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal void SendFloorLiftRestoreAlt(IEnumerable<DBObject> entities)
            {
                // ApplyFloorLiftAction with the restore action. Its gate is
                // CanSendFloorLiftRestoreAltB.
                ActionHelpers.ApplyFloorLiftAction(entities, new FloorLiftRestoreAction
                {
                    OnAssert = ActionPredicate.On,
                });
            }

            internal bool CanSendFloorLiftRestoreAltB(DBObject entity)
            {
                // As in CanSendFloorLiftRestore, this is two gates: SendAction first, then whether
                // the entity supports the action.
                if (ClientContext.ClientSession.Permissions.IsFeaturePermitted(cca9f2ca9077483fa661b8f5fb13af8d5 ?? (cca9f2ca9077483fa661b8f5fb13af8d5 = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftRestoreAltB))))
                {
                    // This mirrors the support check in CanSendFloorLiftRestore for the restore
                    // action that SendFloorLiftRestoreAlt sends. Keep the OnAssert value in step
                    // with that method.
                    return IXLAVO.Integriti.Integration.Client.Util.CanSupportControllerAction(entity, new FloorLiftRestoreAction
                    {
                        OnAssert = ActionPredicate.On,
                    });
                }

                return false;
            }

            internal bool IsSendActionAllowedFloorLiftRestoreAltB(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal bool CanSendFloorLiftRestoreAltC(DBObject entity)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(c7e8b114a5e0932ba27ceaf5c12de7dae ?? (c7e8b114a5e0932ba27ceaf5c12de7dae = new Predicate<FeaturePermissions>(Instance.IsSendActionAllowedFloorLiftRestoreAltC)));
            }

            internal bool IsSendActionAllowedFloorLiftRestoreAltC(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }
        }
    }
}
