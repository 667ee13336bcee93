/*
 * Supplies the small methods that ActionMenuRegistry stores as delegates. There are column setup
 * routines that change an ItemEditor's sort position, sort direction, default visibility, weight,
 * image type or display name. There are permission and license predicates, and availability checks
 * that take one DBObject and cast it to an integration type. There are also handlers that open
 * windows or run commands for one object or a whole selection. The only state these methods touch
 * is the pair of predicate fields SendActionFilter and SendActionEdgeFilter, which are filled on
 * first use and reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.Client.UI.Modules.ReviewList;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;
using IXLAVO.Util;
using IntegrationUtil = IXLAVO.Integriti.Integration.Client.Util;

namespace App.Schematics
{
    public partial class ActionMenuRegistry : RegistryBase
    {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Makes the column an image column and puts it at sort position 0 ascending, so it
            /// leads the sort. ConfigureTypeColumnDefault applies the same three settings.
            /// </summary>
            internal void ConfigureTypeColumnAscending(ItemEditor column)
            {
                column.ColumnType = CacheMode.Image;
                column.SortDirection = ListSortDirection.Ascending;
                column.SortIndex = 0;
            }

            /// <summary>
            /// Turns default visibility off and gives the column the TS.Translate text for "Has Map
            /// Coordinates". The input-state, area-state and custom-item-instance HasPosition
            /// configurators below set the same pair of values.
            /// </summary>
            internal void HideMapCoordinatesColumn(ItemEditor column)
            {
                column.DefaultVisible = false;
                column.DisplayName = TS.Translate("Has Map Coordinates");
            }

            internal void ConfigureInputStateHasPositionColumn(ItemEditor column)
            {
                column.DefaultVisible = false;
                column.DisplayName = TS.Translate("Has Map Coordinates");
            }

            /// <summary>
            /// Weight 90 matches SetWeightAndAllowColors and SetUserCountWeightAndName, and is 10
            /// below the value SetViewWeightHundred uses.
            /// </summary>
            internal void SetUserCountColumnWeight(ItemEditor column)
            {
                column.ViewIndexWeight = 90;
                column.DisplayName = TS.Translate("User Count");
            }

            internal void ConfigureAreaStateHasPositionColumn(ItemEditor column)
            {
                column.DefaultVisible = false;
                column.DisplayName = TS.Translate("Has Map Coordinates");
            }

            internal void SetWeightAndAllowColors(ItemEditor column)
            {
                column.ViewIndexWeight = 90;
                column.AllowCustomColors = true;
            }

            /// <summary>
            /// Sort positions count from 0. A list that applies this to one column and
            /// SortSecondAscending to another gets the pair at positions 0 and 1.
            /// SortThirdAscending and SortFourthAscending continue the series with 2 and 3.
            /// </summary>
            internal void SortFirstAscending(ItemEditor column)
            {
                column.SortIndex = 0;
                column.SortDirection = ListSortDirection.Ascending;
            }

            internal void SortSecondAscending(ItemEditor column)
            {
                column.SortIndex = 1;
                column.SortDirection = ListSortDirection.Ascending;
            }

            /// <summary>
            /// Changes only the position and leaves whatever sort direction the column already had.
            /// SetSortIndexFirst does the same for position 0.
            /// </summary>
            internal void SetSortIndexSecond(ItemEditor column)
            {
                column.SortIndex = 1;
            }

            internal void SetSortIndexFirst(ItemEditor column)
            {
                column.SortIndex = 0;
            }

            internal void AllowCustomColors(ItemEditor column)
            {
                column.AllowCustomColors = true;
            }

            internal void ResetSortFirstAscending(ItemEditor column)
            {
                column.SortIndex = 0;
                column.SortDirection = ListSortDirection.Ascending;
            }

            internal void AllowColorOverride(ItemEditor column)
            {
                column.AllowCustomColors = true;
            }

            /// <summary>
            /// Gives position 0 descending, the same result as the guard tour end-date and
            /// display-theme enabled configurators.
            /// </summary>
            internal void SortFirstDescending(ItemEditor column)
            {
                column.SortDirection = ListSortDirection.Descending;
                column.SortIndex = 0;
            }

            internal void SetUserCountWeightAndName(ItemEditor column)
            {
                column.ViewIndexWeight = 90;
                column.DisplayName = TS.Translate("User Count");
            }

            internal void SetTypeDisplayName(ItemEditor column)
            {
                column.DisplayName = TS.Translate("Type");
            }

            internal void SetViewWeightHundred(ItemEditor column)
            {
                column.ViewIndexWeight = 100;
            }

            internal void ConfigureCustomItemInstanceHasPositionColumn(ItemEditor column)
            {
                column.DefaultVisible = false;
                column.DisplayName = TS.Translate("Has Map Coordinates");
            }

            internal void ConfigureTypeColumnDefault(ItemEditor column)
            {
                column.ColumnType = CacheMode.Image;
                column.SortDirection = ListSortDirection.Ascending;
                column.SortIndex = 0;
            }

            internal void ConfigureGuardTourDefinitionNameColumn(ItemEditor column)
            {
                column.SortIndex = 0;
                column.SortDirection = ListSortDirection.Ascending;
            }

            internal void SortSecondDescending(ItemEditor column)
            {
                column.SortIndex = 1;
                column.SortDirection = ListSortDirection.Descending;
            }

            internal void ConfigureGuardTourInstanceTourEndDateColumn(ItemEditor column)
            {
                column.SortIndex = 0;
                column.SortDirection = ListSortDirection.Descending;
            }

            internal void ConfigureDisplayThemeEnabledColumn(ItemEditor column)
            {
                column.SortIndex = 0;
                column.SortDirection = ListSortDirection.Descending;
            }

            /// <summary>
            /// Unlike the type-column configurators, which take position 0, this image column sorts
            /// at position 1 ascending, after whichever column holds position 0.
            /// </summary>
            internal void ConfigureDisplayThemeTargetTypeColumn(ItemEditor column)
            {
                column.SortIndex = 1;
                column.SortDirection = ListSortDirection.Ascending;
                column.ColumnType = CacheMode.Image;
            }

            internal void SortThirdAscending(ItemEditor column)
            {
                column.SortIndex = 2;
                column.SortDirection = ListSortDirection.Ascending;
            }

            internal void SortFourthAscending(ItemEditor column)
            {
                column.SortIndex = 3;
                column.SortDirection = ListSortDirection.Ascending;
            }

            /// <summary>
            /// Grants only when CanAdministerServers is true. HasServerAdminAccess returns the same
            /// flag.
            /// </summary>
            internal bool HasServerAdminPermission(FeaturePermissions permissions)
            {
                return permissions.CanAdministerServers;
            }

            internal void SortSecondAscendingPair(ItemEditor column)
            {
                column.SortDirection = ListSortDirection.Ascending;
                column.SortIndex = 1;
            }

            /// <summary>
            /// Combines position 0 ascending with AllowCustomColors, so a single callback covers
            /// both changes.
            /// </summary>
            internal void SortFirstAscendingColors(ItemEditor column)
            {
                column.SortDirection = ListSortDirection.Ascending;
                column.SortIndex = 0;
                column.AllowCustomColors = true;
            }

            internal void ConfigureMediaFileDataNameColumn(ItemEditor column)
            {
                column.SortDirection = ListSortDirection.Ascending;
                column.SortIndex = 1;
            }

            internal void ConfigureEvidenceItemNameColumn(ItemEditor column)
            {
                column.SortDirection = ListSortDirection.Ascending;
                column.SortIndex = 1;
            }

            internal void ConfigureEvidenceItemTypeColumn(ItemEditor column)
            {
                column.SortDirection = ListSortDirection.Ascending;
                column.SortIndex = 0;
            }

            internal void ConfigureDoorScheduleStartTimeColumn(ItemEditor column)
            {
                column.SortDirection = ListSortDirection.Ascending;
                column.SortIndex = 0;
            }

            internal void SortSecondAscendingRow(ItemEditor column)
            {
                column.SortDirection = ListSortDirection.Ascending;
                column.SortIndex = 1;
            }

            internal void ConfigureDoorScheduleStateColumn(ItemEditor column)
            {
                column.AllowCustomColors = true;
            }

            /// <summary>
            /// Reads the license from ClientContext.ClientSession on every call rather than holding
            /// a copy. It is true only when the IntegrationPlugins feature is present.
            /// </summary>
            internal bool HasSoftwareLicense()
            {
                return global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.IntegrationPlugins);
            }

            internal void ConfigureVisitorManagementConfigurationNameColumn(ItemEditor column)
            {
                column.SortDirection = ListSortDirection.Ascending;
                column.SortIndex = 0;
            }

            /// <summary>
            /// Leaves the column untouched. This method and the five empty methods after it give a
            /// valid callback where no setting changes.
            /// </summary>
            internal void LeaveColumnUnchanged(ItemEditor column)
            {
            }

            internal void LeaveColumnAsIs(ItemEditor column)
            {
            }

            internal void KeepColumnDefaults(ItemEditor column)
            {
            }

            internal void SkipColumnChanges(ItemEditor column)
            {
            }

            internal void IgnoreColumnSettings(ItemEditor column)
            {
            }

            internal void PassColumnThrough(ItemEditor column)
            {
            }

            internal void SetVisitorStateName(ItemEditor column)
            {
                column.DisplayName = TS.Translate("Visitor State");
            }

            internal void SetCredentialsName(ItemEditor column)
            {
                column.DisplayName = TS.Translate("Credentials");
            }

            internal bool HasServerAdminAccess(FeaturePermissions permissions)
            {
                return permissions.CanAdministerServers;
            }

            internal void ConfigureServerPerformanceMonitoringSnapshotSnapshotTimeColumn(ItemEditor column)
            {
                column.SortIndex = 0;
                column.SortDirection = ListSortDirection.Ascending;
            }

            /// <summary>
            /// Both parts must hold. A null TargetType gives false, and so does a PropertyName that
            /// is null, empty or only whitespace such as "  ".
            /// </summary>
            internal bool HasTargetTypeAndProperty(ExtraColumnConfig config)
            {
                return config.TargetType != null && !string.IsNullOrWhiteSpace(config.PropertyName);
            }

            internal Type GetTargetType(ExtraColumnConfig config)
            {
                return config.TargetType;
            }

            /// <summary>
            /// Counts the entries ReflectionHelper.GetInheritanceChain returns for
            /// entityInfo.EntityType. A null entityInfo throws NullReferenceException.
            /// </summary>
            internal int CountEntityInheritance(EntityInfo entityInfo)
            {
                return ReflectionHelper.GetInheritanceChain(entityInfo.EntityType).Count;
            }

            internal bool ShowInContextMenu(PluginCommand command)
            {
                return command.ShowInContextMenu;
            }

            /// <summary>
            /// The as-cast turns null, or any object that is not an IntegratedDevice, into null
            /// before it reaches CanIntegratedDeviceInvokeCommand. CanDeviceInvokeCommandNow does
            /// the same.
            /// </summary>
            internal bool CanDeviceInvokeCommand(DBObject dbObject)
            {
                return IntegrationUtil.CanIntegratedDeviceInvokeCommand(dbObject as IntegratedDevice);
            }

            /// <summary>
            /// OfType drops null items and every object that is not an Entity, so a selection with
            /// no entities passes an empty sequence. The window is opened with 1 and
            /// RecentReviewUnits.Hours.
            /// </summary>
            internal void ShowReviewListHours(IEnumerable<DBObject> objects)
            {
                RecentActivityForm.OpenActivityWindow(objects.OfType<Entity>(), 1, RecentReviewUnits.Hours);
            }

            /// <summary>
            /// Passes null for the time together with Default find options.
            /// </summary>
            internal void SetDefaultDateFilter(IEnumerable<DBObject> objects)
            {
                ActionHelpers.ShowAssociatedCctvFootage(objects, default(DateTimeOffset?), new FindOptions(ActionType2.Default));
            }

            /// <summary>
            /// Passes the fixed value 25u with Default options. ApplyDefaultPageLimit makes the
            /// identical call.
            /// </summary>
            internal void ApplyPageSizeLimit(IEnumerable<DBObject> objects)
            {
                ActionHelpers.ZoomToItemsOnSchematicsMap(objects, new FindOptions(ActionType2.Default), 25u);
            }

            /// <summary>
            /// A NamedAction whose Action is null gets the TS.Translate text for "No Action
            /// Defined" instead of a member call on null. Otherwise it gets the description for the
            /// Start edge.
            /// </summary>
            internal string GetActionDescriptionStart(NamedAction namedAction)
            {
                if (namedAction.Action == null)
                {
                    return TS.Translate("No Action Defined");
                }
                return namedAction.Action.GetActionDescription(ActionEdgeType.Start);
            }

            /// <summary>
            /// dbObject is never read; the answer comes from the session permissions alone. The
            /// first call builds a predicate bound to Instance.IsSendActionDefaultAllowed and
            /// stores it in SendActionFilter. Later calls reuse that stored delegate instead of
            /// allocating a new one.
            /// </summary>
            internal bool CanSendActionDefault(DBObject dbObject)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(SendActionFilter ?? (SendActionFilter = new Predicate<FeaturePermissions>(Instance.IsSendActionDefaultAllowed)));
            }

            internal bool IsSendActionDefaultAllowed(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            /// <summary>
            /// Wraps the action with the Start edge. Unlike GetActionDescriptionStart there is no
            /// null check, so a null Action is handed to ActionEdgeDescriptor as it is.
            /// </summary>
            internal EntityTarget CreateActionEdgeDefault(NamedAction namedAction)
            {
                return new ActionEdgeDescriptor(namedAction.Action, ActionEdgeType.Start);
            }

            /// <summary>
            /// Counterpart of GetActionDescriptionStart for the End edge, with the same fallback
            /// text when Action is null.
            /// </summary>
            internal string GetActionDescriptionEnd(NamedAction namedAction)
            {
                if (namedAction.Action == null)
                {
                    return TS.Translate("No Action Defined");
                }
                return namedAction.Action.GetActionDescription(ActionEdgeType.End);
            }

            /// <summary>
            /// Uses the same caching as CanSendActionDefault, but through SendActionEdgeFilter and
            /// HasSendActionEdgePermission. Both paths end up testing permissions.SendAction.
            /// </summary>
            internal bool CanSendActionEdge(DBObject dbObject)
            {
                return ClientContext.ClientSession.Permissions.IsFeaturePermitted(SendActionEdgeFilter ?? (SendActionEdgeFilter = new Predicate<FeaturePermissions>(Instance.HasSendActionEdgePermission)));
            }

            internal bool HasSendActionEdgePermission(FeaturePermissions permissions)
            {
                return permissions.SendAction;
            }

            internal EntityTarget CreateActionEdgeAlt(NamedAction namedAction)
            {
                return new ActionEdgeDescriptor(namedAction.Action, ActionEdgeType.End);
            }

            /// <summary>
            /// An object that is not a ScheduledTask reaches RunScheduledTaskExternalPrograms as
            /// null through the as-cast.
            /// </summary>
            internal void ScheduleTaskFromObject(DBObject dbObject)
            {
                ActionHelpers.RunScheduledTaskExternalPrograms(dbObject as ScheduledTask);
            }

            /// <summary>
            /// Returns false for null or non-device input, and for a device whose
            /// PersistedConnectionRunMode is Disabled. Any other run mode counts as runnable.
            /// </summary>
            internal bool IsDeviceConnectionRunnable(DBObject dbObject)
            {
                IntegratedDevice device = dbObject as IntegratedDevice;
                return device != null && device.PersistedConnectionRunMode != PersistedConnectionRunMode.Disabled;
            }

            internal void ApplyDefaultPageLimit(IEnumerable<DBObject> objects)
            {
                ActionHelpers.ZoomToItemsOnSchematicsMap(objects, new FindOptions(ActionType2.Default), 25u);
            }

            /// <summary>
            /// Opens the command dialog for the cast device, with null as the second argument.
            /// </summary>
            internal void ClearDevicePluginCommand(DBObject dbObject)
            {
                InvokeCommandForm.ShowCommandDialog(dbObject as IntegratedDevice, null);
            }

            internal bool CanDeviceInvokeCommandNow(DBObject dbObject)
            {
                return IntegrationUtil.CanIntegratedDeviceInvokeCommand(dbObject as IntegratedDevice);
            }

            internal bool CanDeviceSynchronise(DBObject dbObject)
            {
                return IntegrationUtil.CanDeviceSynchroniseEntities(dbObject as IntegratedDevice);
            }

            /// <summary>
            /// dbObject must be an IntegratedDevice. Otherwise the as-cast yields null and reading
            /// PluginGuid throws NullReferenceException.
            /// </summary>
            internal void OpenDevicePluginGuid(DBObject dbObject)
            {
                ShowIntegrationSettingsForm.ShowForPlugin((dbObject as IntegratedDevice).PluginGuid);
            }

            internal bool CanShowDeviceSettings(DBObject dbObject)
            {
                return IntegrationUtil.CanIntegratedDeviceShowSettings(dbObject as IntegratedDevice);
            }

            /// <summary>
            /// ToList walks the selection once before GetAssociatedDevices receives it.
            /// ApplyAssociatedDevicesCompact differs only by passing Compact find options.
            /// </summary>
            internal void ApplyAssociatedDevicesDefault(IEnumerable<DBObject> objects)
            {
                ActionHelpers.ShowCctvFootagePanel(IntegrationUtil.GetAssociatedDevices(objects.ToList()), default(DateTimeOffset?), new FindOptions(ActionType2.Default), null);
            }

            internal bool CanShowEndpointVideo(DBObject dbObject)
            {
                return IntegrationUtil.CanShowVideo(dbObject as IntegratedDeviceEndpoint);
            }

            internal void ApplyAssociatedDevicesCompact(IEnumerable<DBObject> objects)
            {
                ActionHelpers.ShowCctvFootagePanel(IntegrationUtil.GetAssociatedDevices(objects.ToList()), default(DateTimeOffset?), new FindOptions(ActionType2.Compact), null);
            }

            internal bool CanShowVideoForEndpoint(DBObject dbObject)
            {
                return IntegrationUtil.CanShowVideo(dbObject as IntegratedDeviceEndpoint);
            }

            /// <summary>
            /// Shows footage from surrounding cameras for the cast endpoint, passing null for the
            /// time.
            /// </summary>
            internal void ApplyEndpointDate(DBObject dbObject)
            {
                ActionHelpers.ShowSurroundingCamerasFootage(dbObject as IntegratedDeviceEndpoint, default(DateTimeOffset?));
            }

            internal bool CanShowDeviceViewer(DBObject dbObject)
            {
                return IntegrationUtil.CanShowIntegratedDeviceViewer(dbObject as IntegratedDeviceEndpoint);
            }

            internal bool CanShowEndpointVideoNow(DBObject dbObject)
            {
                return IntegrationUtil.CanShowVideo(dbObject as IntegratedDeviceEndpoint);
            }

            /// <summary>
            /// The &amp;&amp; short-circuits: without Create permission on EvidenceItem the
            /// integration check is never called and the result is false. Both must pass. For
            /// example, create allowed but CanExportCCTVFootage false still gives false.
            /// </summary>
            internal bool CanExportFootage(DBObject dbObject)
            {
                return ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(EvidenceItem)).Create
                    && IntegrationUtil.CanExportCCTVFootage(dbObject as IntegratedDeviceEndpoint);
            }

            /// <summary>
            /// UnlockIntercomDoor and LockIntercomDoor pass the as-cast endpoint straight through.
            /// CanPerformIntercomDoor is the matching availability check.
            /// </summary>
            internal void UnlockIntercomDoor(DBObject dbObject)
            {
                IntegrationUtil.UnlockAssociatedIntercomDoor(dbObject as IntegratedDeviceEndpoint);
            }

            internal bool CanPerformIntercomDoor(DBObject dbObject)
            {
                return IntegrationUtil.CanPerformIntercomDoorCommand(dbObject as IntegratedDeviceEndpoint);
            }

            internal void LockIntercomDoor(DBObject dbObject)
            {
                IntegrationUtil.LockAssociatedIntercomDoor(dbObject as IntegratedDeviceEndpoint);
            }
        }
    }
}
