using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.Integration.Interface;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;

namespace App.Schematics
{
    public partial class ActionMenuRegistry : RegistryBase
    {
        [Serializable]
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// The `as` cast gives null when the object is not an IntegratedDeviceEndpoint, so the
            /// answer for any other type depends on how Util treats a null endpoint.
            /// </summary>
            internal bool IsIntercomDoorCommandAllowed(DBObject actionableObject) =>
                IXLAVO.Integriti.Integration.Client.Util.CanPerformIntercomDoorCommand(actionableObject as IntegratedDeviceEndpoint);

            /// <summary>
            /// Passes null as the second argument, so no specific preset is chosen here; the `as`
            /// cast yields null for anything that is not an IntegratedDevice.
            /// </summary>
            internal void GoToPtzPreset(DBObject dbObject) =>
                ActionHelpers.GoToPresetOnDevice(dbObject as IntegratedDevice, null);

            /// <summary>
            /// Predicate paired with GoToPtzPreset; both cast to IntegratedDevice, so they judge
            /// and act on the same object.
            /// </summary>
            internal bool CanSendDeviceToPtz(DBObject actionableObject)
            {
                var device = actionableObject as IntegratedDevice;
                return IXLAVO.Integriti.Integration.Client.Util.CanSendDeviceToPtzPreset(device);
            }

            /// <summary>
            /// Works on the whole selection rather than one object; the null DateTimeOffset means
            /// no point in time is given, and Primary is the find mode used.
            /// </summary>
            internal void ShowAssetCctvFootage(IEnumerable<DBObject> objects) =>
                ActionHelpers.ShowAssociatedCctvFootage(objects, default(DateTimeOffset?), new FindOptions(ActionType2.Primary));

            /// <summary>
            /// The selection is zoomed to on the schematics map with Primary find options and the
            /// unsigned constant 25 passed unchanged to the helper.
            /// </summary>
            internal void ShowAssetsOnMap(IEnumerable<DBObject> objects) =>
                ActionHelpers.ZoomToItemsOnSchematicsMap(objects, new FindOptions(ActionType2.Primary), 25u);

            /// <summary>
            /// Opens the call queue panel through the shared ClientMetadataHolder instance;
            /// IsIntercomCallQueueVisible is the matching visibility check.
            /// </summary>
            internal void ShowIntercomCallQueue(DBObject actionableObject) =>
                ClientMetadataHolder.Instance.CreateIntercomPanel(actionableObject as IntegratedDevice);

            internal bool IsIntercomCallQueueVisible(DBObject actionableObject) =>
                IXLAVO.Integriti.Integration.Client.Util.CanShowIntercomCallQueue(actionableObject as IntegratedDevice);

            /// <summary>
            /// Starts a call to the device; CanCreateIntercomCall is the check that uses the
            /// CreateCall command.
            /// </summary>
            internal void CallIntercomPoint(DBObject actionableObject) =>
                ActionHelpers.InitialiseIntercomCallForDevice(actionableObject as IntegratedDevice);

            /// <summary>
            /// The three intercom call checks share one Util call and differ only in the
            /// IntercomCommand they pass: AnswerCall here, EndCall and CreateCall below.
            /// </summary>
            internal bool CanAnswerIntercomCall(DBObject actionableObject)
            {
                return IXLAVO.Integriti.Integration.Client.Util.CanPerformIntercomCommand(
                    actionableObject as IntegratedDevice,
                    InterfaceTypes.IntercomCommand.AnswerCall);
            }

            /// <summary>
            /// Plays intercom call answer command
            /// </summary>
            /// <param name="dbObject"></param>
            internal void AnswerIntercomCallForDevice(DBObject dbObject) =>
                IXLAVO.Integriti.Integration.Client.Util.AnswerIntercomCall(dbObject as IntegratedDevice);

            internal bool CanEndIntercomCall(DBObject actionableObject)
            {
                return IXLAVO.Integriti.Integration.Client.Util.CanPerformIntercomCommand(
                    actionableObject as IntegratedDevice,
                    InterfaceTypes.IntercomCommand.EndCall);
            }

            /// <summary>
            /// Plays intercom call end command
            /// </summary>
            /// <param name="dbObject"></param>
            internal void EndIntercomCallForDevice(DBObject dbObject) =>
                IXLAVO.Integriti.Integration.Client.Util.EndIntercomCall(dbObject as IntegratedDevice);

            internal bool CanCreateIntercomCall(DBObject actionableObject)
            {
                return IXLAVO.Integriti.Integration.Client.Util.CanPerformIntercomCommand(
                    actionableObject as IntegratedDevice,
                    InterfaceTypes.IntercomCommand.CreateCall);
            }

            /// <summary>
            /// Opens the layout with Primary find options; the new-tab variant below is identical
            /// except that it passes Secondary.
            /// </summary>
            internal void ShowCctvLayoutVideo(DBObject dbObject) =>
                ActionHelpers.ShowCctvLayout(dbObject as CCTVLayout, default(DateTimeOffset?), new FindOptions(ActionType2.Primary));

            internal void ShowCctvLayoutVideoInNewTab(DBObject dbObject) =>
                ActionHelpers.ShowCctvLayout(dbObject as CCTVLayout, default(DateTimeOffset?), new FindOptions(ActionType2.Secondary));

            /// <summary>
            /// Changes the shared current layout set only for an EditorLayoutSet with a positive
            /// ID; any other object, or an ID of 0 or less, leaves the store untouched.
            /// </summary>
            internal void SetCurrentLayoutSetId(DBObject dbObject)
            {
                if(dbObject is EditorLayoutSet ls)
                {
                    // Example: a layout set whose ID is 0 is ignored, and one with ID 12 makes
                    // LayoutContext.LayoutSetStore.CurrentLayoutSetID equal 12.
                    if(ls.ID > 0)
                        LayoutContext.LayoutSetStore.CurrentLayoutSetID = ls.ID;
                }
            }

            /// <summary>
            /// The actionable object is ignored; the result depends only on the session's feature
            /// permissions, with IsSendPinsPermitted passed as the selector.
            /// </summary>
            internal bool CanSendPinsPermission(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSendPinsPermitted);

            internal bool IsSendPinsPermitted(FeaturePermissions c) => c.CanSendPINs;

            /// <summary>
            /// Like the other permission checks, the object argument is unused and the session
            /// permissions decide through IsGrantAmnestyAllowed.
            /// </summary>
            internal bool CanGrantAmnesty(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsGrantAmnestyAllowed);

            internal bool IsGrantAmnestyAllowed(FeaturePermissions c) => c.AllowGrantAmnestyFromContextMenu;

            /// <summary>
            /// The door activity and user activity reports call the same form method and differ
            /// only in the boolean, true here and false below.
            /// </summary>
            internal void ShowUserDoorActivityReport(IEnumerable<DBObject> objects)
            {
                ActivityReportForm.ShowActivityReport(objects, true);
            }

            internal void ShowUserActivityReport(IEnumerable<DBObject> objects)
            {
                ActivityReportForm.ShowActivityReport(objects, false);
            }

            internal bool CanImportDataPermission(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsImportDataAllowed);

            internal bool IsImportDataAllowed(FeaturePermissions c) => c.CanImportData;

            /// <summary>
            /// Reads the same CanImportData flag as CanImportDataPermission, so both checks always
            /// return the same answer.
            /// </summary>
            internal bool CanImportDataSecondary(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsImportDataSecondaryAllowed);

            internal bool IsImportDataSecondaryAllowed(FeaturePermissions c) => c.CanImportData;

            /// <summary>
            /// Builds an AreaAction of type SetArmedInstant with OnAssert set to EntryDelay and
            /// hands the whole selection to the helper in a single call.
            /// </summary>
            internal void ForceArmAreas(IEnumerable<DBObject> dbObjects)
            {
                var setAction = new AreaAction{AreaActionType = AreaActionTypes.SetArmedInstant, OnAssert = ActionPredicate.EntryDelay};
                ActionHelpers.InvokeEntityAction(dbObjects, setAction);
            }

            /// <summary>
            /// Every area, area-list and auxiliary check in the rest of this class reads the single
            /// SendAction permission, so one flag enables or hides all of them together.
            /// </summary>
            internal bool CanForceArmAreas(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsForceArmAreasAllowed);

            internal bool IsForceArmAreasAllowed(FeaturePermissions c) => c.SendAction;

            internal bool CanArmAreas(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsArmAreasAllowed);

            internal bool IsArmAreasAllowed(FeaturePermissions c) => c.SendAction;

            /// <summary>
            /// Uses the same AreaActionType as ForceArmAreas, SetArmedInstant; the only difference
            /// is OnAssert set to UserSpecified.
            /// </summary>
            internal void DisarmAreas(IEnumerable<DBObject> dbObjects)
            {
                var setAction = new AreaAction{AreaActionType = AreaActionTypes.SetArmedInstant, OnAssert = ActionPredicate.UserSpecified};
                ActionHelpers.InvokeEntityAction(dbObjects, setAction);
            }

            internal bool CanDisarmAreas(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsDisarmAreasAllowed);

            internal bool IsDisarmAreasAllowed(FeaturePermissions c) => c.SendAction;

            /// <summary>
            /// SetUnsetFull paired with EntryDelay; Disarm24HourAreas below uses SetUnsetFull with
            /// UserSpecified.
            /// </summary>
            internal void Arm24HourAreas(IEnumerable<DBObject> dbObjects)
            {
                var setAction = new AreaAction{AreaActionType = AreaActionTypes.SetUnsetFull, OnAssert = ActionPredicate.EntryDelay};
                ActionHelpers.InvokeEntityAction(dbObjects, setAction);
            }

            internal bool CanArm24HourAreas(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsArm24HourAreasAllowed);

            internal bool IsArm24HourAreasAllowed(FeaturePermissions c) => c.SendAction;

            internal void Disarm24HourAreas(IEnumerable<DBObject> dbObjects)
            {
                var setAction = new AreaAction{AreaActionType = AreaActionTypes.SetUnsetFull, OnAssert = ActionPredicate.UserSpecified};
                ActionHelpers.InvokeEntityAction(dbObjects, setAction);
            }

            internal bool CanDisarm24HourAreas(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsDisarm24HourAreasAllowed);

            internal bool IsDisarm24HourAreasAllowed(FeaturePermissions c) => c.SendAction;

            /// <summary>
            /// Same type and predicate as ForceArmAreas, but built as an AreaListAction so it is
            /// sent for area lists rather than areas.
            /// </summary>
            internal void ForceArmAreaLists(IEnumerable<DBObject> dbObjects)
            {
                var setAction = new AreaListAction
                {
                    AreaActionType = AreaActionTypes.SetArmedInstant,
                    OnAssert = ActionPredicate.EntryDelay
                };
                ActionHelpers.InvokeEntityAction(dbObjects, setAction);
            }

            internal bool CanForceArmAreaLists(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsForceArmAreaListsAllowed);

            internal bool IsForceArmAreaListsAllowed(FeaturePermissions c) => c.SendAction;

            internal bool CanArmAreaLists(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsArmAreaListsAllowed);

            internal bool IsArmAreaListsAllowed(FeaturePermissions c) => c.SendAction;

            /// <summary>
            /// Area-list counterpart of DisarmAreas: SetArmedInstant with OnAssert set to
            /// UserSpecified.
            /// </summary>
            internal void DisarmAreaLists(IEnumerable<DBObject> dbObjects)
            {
                var setAction = new AreaListAction
                {
                    AreaActionType = AreaActionTypes.SetArmedInstant,
                    OnAssert = ActionPredicate.UserSpecified
                };
                ActionHelpers.InvokeEntityAction(dbObjects, setAction);
            }

            internal bool CanDisarmAreaLists(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsDisarmAreaListsAllowed);

            internal bool IsDisarmAreaListsAllowed(FeaturePermissions c) => c.SendAction;

            /// <summary>
            /// Area-list counterpart of Arm24HourAreas: SetUnsetFull with EntryDelay.
            /// </summary>
            internal void Arm24HourAreaLists(IEnumerable<DBObject> dbObjects)
            {
                var setAction = new AreaListAction
                {
                    AreaActionType = AreaActionTypes.SetUnsetFull,
                    OnAssert = ActionPredicate.EntryDelay
                };
                ActionHelpers.InvokeEntityAction(dbObjects, setAction);
            }

            internal bool CanArm24HourAreaLists(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsArm24HourAreaListsAllowed);

            internal bool IsArm24HourAreaListsAllowed(FeaturePermissions c) => c.SendAction;

            /// <summary>
            /// Area-list counterpart of Disarm24HourAreas: SetUnsetFull with UserSpecified.
            /// </summary>
            internal void Disarm24HourAreaLists(IEnumerable<DBObject> dbObjects)
            {
                var setAction = new AreaListAction
                {
                    AreaActionType = AreaActionTypes.SetUnsetFull,
                    OnAssert = ActionPredicate.UserSpecified
                };
                ActionHelpers.InvokeEntityAction(dbObjects, setAction);
            }

            internal bool CanDisarm24HourAreaLists(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsDisarm24HourAreaListsAllowed);

            internal bool IsDisarm24HourAreaListsAllowed(FeaturePermissions c) => c.SendAction;

            /// <summary>
            /// The selector has the same name as the FeaturePermissions property it reads and is
            /// passed as a method group, so the object argument plays no part.
            /// </summary>
            internal bool CanViewControllerDataPermission(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(CanViewControllerData);

            internal bool CanViewControllerData(FeaturePermissions c) => c.CanViewControllerData;

            internal bool CanSendAuxActionPermission(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsSendAuxActionAllowed);

            internal bool IsSendAuxActionAllowed(FeaturePermissions c) => c.SendAction;

            /// <summary>
            /// Passes a freshly constructed AuxAction with no properties set, so any timing comes
            /// from its defaults or from ActionHelpers.TurnOnAux.
            /// </summary>
            internal void TurnOnAuxTimed(IEnumerable<DBObject> dbObjects)
            {
                ActionHelpers.TurnOnAux(dbObjects, new AuxAction());
            }

            /// <summary>
            /// Gated by SendAction, the same flag as CanSendAuxActionPermission, so the two checks
            /// agree for every session.
            /// </summary>
            internal bool CanTurnOnAuxTimed(DBObject actionableObject) =>
                ClientContext.ClientSession.Permissions.IsFeaturePermitted(IsTurnOnAuxTimedPermitted);

            internal bool IsTurnOnAuxTimedPermitted(FeaturePermissions c) => c.SendAction;
        }
    }
}
