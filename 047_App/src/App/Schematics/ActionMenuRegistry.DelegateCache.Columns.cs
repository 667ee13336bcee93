/*
 * Holds a shared set of small helper methods that set up grid column editors and test feature
 * availability for the action menu registry. Each void method takes an ItemEditor and writes fixed
 * values to it: translated labels, widths, sort direction and position, default visibility, view
 * weight, colouring, refresh or column type. Each bool method returns either a flag from a
 * permissions object or the result of ActionHelpers.IsDeviceTypeAvailable for one or two device
 * types. The class keeps no fields, so every instance behaves the same and the methods may be
 * called in any order. When two methods write the same property on one column, the later call's
 * value is the one left.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Util;
using System;
using System.ComponentModel;

namespace App.Schematics
{
    public partial class ActionMenuRegistry : RegistryBase
    {
		private sealed partial class DelegateCache
		{
			/// <summary>
			/// Shared instance used as the default target; because the class has no fields, calls
			/// made through it carry nothing from one column to the next.
			/// </summary>
			public static readonly DelegateCache Instance = new DelegateCache();

			/// <summary>
			/// Public constructor with no body; a new instance behaves exactly like Instance since
			/// there is no state to differ.
			/// </summary>
			public DelegateCache()
			{
			}

			/// <summary>
			/// Returns the definition's EntityType unchanged; a null customField throws
			/// NullReferenceException at the property read.
			/// </summary>
			internal Type GetCustomFieldEntityType(CustomFieldDefinition customField)
			{
				return customField.EntityType;
			}

			internal void ConfigureSiteNameColumn(ItemEditor column)
			{
				// Only the label changes; width, sort and visibility keep whatever values the
				// column already had.
				column.DisplayName = TS.Translate("Site");
			}

			internal void ConfigureAutoFillSiteColumn(ItemEditor column)
			{
				// Pairs auto-fill with a weight of 100, the highest ViewIndexWeight assigned in
				// this class (the others are 90, 85 and 80).
				column.IsAutoFillColumn = true;
				column.ViewIndexWeight = 100;
			}

			internal bool HasEnrolControllersPermission(FeaturePermissions permissions)
			{
				// Passes the EnrolControllers flag through as-is; a null permissions argument
				// throws.
				return permissions.EnrolControllers;
			}

			internal void SetWideColumnWidth(ItemEditor column)
			{
				column.ColumnWidth = 160;
			}

			internal void ConfigureSecondaryColumn(ItemEditor column)
			{
				// The only method here that sets VisibleIndex, and the only one using width 140.
				column.VisibleIndex = 1;
				column.ColumnWidth = 140;
			}

			internal void ConfigureSortedWideColumn(ItemEditor column)
			{
				// Width 160 with ascending sort at position 0; ConfigureWideSecondarySortColumn
				// differs only in using sort position 1.
				column.ColumnWidth = 160;
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void ConfigureEntitySiteNameColumn(ItemEditor column)
			{
				// Makes the same single label assignment as ConfigureSiteNameColumn.
				column.DisplayName = TS.Translate("Site");
			}

			internal void SetStandardColumnWidth(ItemEditor column)
			{
				column.ColumnWidth = 160;
			}

			internal void ConfigureStatusColumn(ItemEditor column)
			{
				// The status-style columns share weight 90, a translated label and
				// AllowCustomColors; among ConfigureStatusColumn, ConfigureStatusTimestampColumn
				// and ConfigureExtendedStatusColumn only the label text differs.
				column.ViewIndexWeight = 90;
				column.DisplayName = TS.Translate("Status");
				column.AllowCustomColors = true;
			}

			internal void ConfigureStatusTimestampColumn(ItemEditor column)
			{
				column.ViewIndexWeight = 90;
				column.DisplayName = TS.Translate("Status Timestamp");
				column.AllowCustomColors = true;
			}

			internal void ConfigureTimeSinceUpdateColumn(ItemEditor column)
			{
				column.ViewIndexWeight = 90;
				column.DisplayName = TS.Translate("Time Since Update");
				// AutoRefresh is added here, unlike the other weight-90 columns; the only other
				// method that sets it is ConfigureDescendingSortColumn.
				column.AutoRefresh = true;
				column.AllowCustomColors = true;
			}

			internal void ConfigureSortedTypedColumn(ItemEditor column)
			{
				// Sets ColumnType to CacheMode.Primary plus an ascending sort at position 0;
				// ConfigureCustomFieldDefinitionEntityTypeColumn and ConfigureSortedTypedColumnB
				// assign the same three values.
				column.ColumnType = CacheMode.Primary;
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void ConfigureExtendedStatusColumn(ItemEditor column)
			{
				column.ViewIndexWeight = 90;
				column.DisplayName = TS.Translate("Extended Status");
				column.AllowCustomColors = true;
			}

			internal void ConfigureWideSecondarySortColumn(ItemEditor column)
			{
				column.ColumnWidth = 160;
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 1;
			}

			internal void ConfigureOperatorTypeColumn(ItemEditor column)
			{
				// 240 is the widest width used in this class; the other widths assigned are 20,
				// 50, 60, 80, 100, 140, 160 and 170.
				column.ColumnWidth = 240;
				column.DisplayName = TS.Translate("Operator Type");
			}

			internal void ConfigureNarrowColumn(ItemEditor column)
			{
				column.ColumnWidth = 50;
			}

			internal void ConfigureOperatorPasswordExpiredColumn(ItemEditor column)
			{
				// Same single assignment as ConfigureNarrowColumn: width 50 and nothing else.
				column.ColumnWidth = 50;
			}

			internal void SetSecondarySortAscending(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 1;
			}

			internal void ConfigureHiddenMapCoordinatesColumn(ItemEditor column)
			{
				// Hidden by default with a translated label; this pair of assignments recurs in
				// ConfigureDoorStateHasPositionColumn and in the B, C and D variants.
				column.DefaultVisible = false;
				column.DisplayName = TS.Translate("Has Map Coordinates");
			}

			internal void ConfigureManufacturerColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Manufacturer");
			}

			internal void ConfigureInsideAreaColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Inside Area");
			}

			internal void ConfigureOutsideAreaColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Outside Area");
			}

			internal void ConfigureDoorStateHasPositionColumn(ItemEditor column)
			{
				column.DefaultVisible = false;
				column.DisplayName = TS.Translate("Has Map Coordinates");
			}

			internal void ConfigureDoorTypeColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Door Type");
			}

			internal void ConfigureDescendingSortColumn(ItemEditor column)
			{
				// Sorts descending at position 0 and also turns on AutoRefresh, so the column is
				// both first in the sort order and set to refresh automatically.
				column.SortDirection = ListSortDirection.Descending;
				column.SortIndex = 0;
				column.AutoRefresh = true;
			}

			internal void EnableAutoFillColumn(ItemEditor column)
			{
				column.IsAutoFillColumn = true;
			}

			internal void ConfigureDefaultWidthColumn(ItemEditor column)
			{
				column.ColumnWidth = 160;
			}

			internal void ConfigureWidth60Column(ItemEditor column)
			{
				column.ColumnWidth = 60;
			}

			internal void ConfigureControllerColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Controller");
			}

			internal void ConfigureEntityColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Entity");
			}

			internal void ConfigureServerColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Server");
			}

			internal void ConfigureIntegratedDeviceColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Integrated Device");
			}

			internal void ConfigureSystemWarningDetailsColumn(ItemEditor column)
			{
				// Sets only auto-fill, the same as EnableAutoFillColumn, with no weight change;
				// compare ConfigureAutoFillSiteColumn, which also assigns weight 100.
				column.IsAutoFillColumn = true;
			}

			internal void ConfigureAscendingFirstColumn(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void ConfigureLastRunTimeColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Last Run Time");
			}

			internal void ConfigureLastRunResultColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Last Run Result");
			}

			internal void ConfigureHiddenLastStartTimeColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Last Start Time");
				// Label plus hidden by default, unlike ConfigureLastRunTimeColumn and
				// ConfigureLastRunResultColumn, which change only the label.
				column.DefaultVisible = false;
			}

			internal void ConfigureIntegratedDeviceNameColumn(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 1;
			}

			internal void ConfigureIntegratedDeviceStatusStateColumn(ItemEditor column)
			{
				// Weight 80 ranks below the 90 used by the generic status columns and the 85 used
				// by ConfigureSummaryColumn.
				column.ViewIndexWeight = 80;
				column.DisplayName = TS.Translate("Status");
				column.AllowCustomColors = true;
			}

			internal void ConfigureSummaryColumn(ItemEditor column)
			{
				column.ViewIndexWeight = 85;
				column.DisplayName = TS.Translate("Summary");
				column.AllowCustomColors = true;
			}

			internal void SetViewIndexWeight90(ItemEditor column)
			{
				column.ViewIndexWeight = 90;
			}

			internal bool HasIntegratedSystemFeature()
			{
				// The result comes entirely from ActionHelpers.IsDeviceTypeAvailable with
				// typeof(IntegratedSystem); nothing is stored here, so each call asks again.
				return ActionHelpers.IsDeviceTypeAvailable(typeof(IntegratedSystem));
			}

			internal void ConfigureHiddenMapCoordinatesColumnB(ItemEditor column)
			{
				column.DefaultVisible = false;
				column.DisplayName = TS.Translate("Has Map Coordinates");
			}

			internal void SortAscendingFirst(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void SortAscendingFirstB(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void SortAscendingFirstC(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal bool HasLockerDeviceFeature()
			{
				// Same pattern as HasIntegratedSystemFeature, testing typeof(LockerDevice)
				// instead.
				return ActionHelpers.IsDeviceTypeAvailable(typeof(LockerDevice));
			}

			internal bool HasRtlsDeviceFeature()
			{
				return ActionHelpers.IsDeviceTypeAvailable(typeof(RTLSSystemDevice));
			}

			internal void SortAscendingFirstD(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void ConfigureLocationColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Location");
			}

			internal void ConfigureIsMovingColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Is Moving");
			}

			internal void ConfigureBatteryVoltageColumn(ItemEditor column)
			{
				column.DisplayName = TS.Translate("Battery Voltage");
			}

			internal void ConfigureStateColumn(ItemEditor column)
			{
				column.ViewIndexWeight = 80;
				column.DisplayName = TS.Translate("State");
				// Uses the same weight-80 colourable shape as
				// ConfigureIntegratedDeviceStatusStateColumn, with the label "State" instead of
				// "Status".
				column.AllowCustomColors = true;
			}

			internal void ConfigureSummaryColumnB(ItemEditor column)
			{
				column.ViewIndexWeight = 85;
				column.DisplayName = TS.Translate("Summary");
				column.AllowCustomColors = true;
			}

			internal void ConfigureHiddenMapCoordinatesColumnC(ItemEditor column)
			{
				column.DefaultVisible = false;
				column.DisplayName = TS.Translate("Has Map Coordinates");
			}

			internal bool HasBiometricReaderFeature()
			{
				// Asks about one type only; unlike HasCctvOrIntercomFeature, there is no fallback
				// type.
				return ActionHelpers.IsDeviceTypeAvailable(typeof(BiometricReaderDevice));
			}

			internal bool HasMobileCredentialPoolFeature()
			{
				return ActionHelpers.IsDeviceTypeAvailable(typeof(MobileCredentialPool));
			}

			internal bool HasScannerFeature()
			{
				return ActionHelpers.IsDeviceTypeAvailable(typeof(ScannerDevice));
			}

			internal bool HasCctvOrIntercomFeature()
			{
				// For example, if CCTVCamera is available the negated test is false and the method
				// returns true without querying IntercomPointDevice. If CCTVCamera is unavailable,
				// the result is whatever the intercom check returns.
				if (!ActionHelpers.IsDeviceTypeAvailable(typeof(CCTVCamera)))
				{
					return ActionHelpers.IsDeviceTypeAvailable(typeof(IntercomPointDevice));
				}
				return true;
			}

			internal void ConfigureSecondarySortAscendingB(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 1;
			}

			internal void ConfigureEditorLayoutSetNameColumn(ItemEditor column)
			{
				column.ColumnWidth = 160;
			}

			internal void SortSecondaryAscending(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 1;
			}

			internal void ConfigureCustomFieldDefinitionEntityTypeColumn(ItemEditor column)
			{
				column.ColumnType = CacheMode.Primary;
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void ConfigureWidth100Column(ItemEditor column)
			{
				column.ColumnWidth = 100;
			}

			internal void ConfigureVisibleWidth60Column(ItemEditor column)
			{
				column.ColumnWidth = 60;
				// Sets DefaultVisible to true explicitly along with width 60;
				// ConfigureWidth60Column sets only the width and leaves visibility as it was.
				column.DefaultVisible = true;
			}

			internal void ConfigureVisibleWidth20Column(ItemEditor column)
			{
				// Width 20 is the narrowest used here; ConfigureUnibusModuleFirmwareVersionColumn
				// and ConfigureVisibleWidth20ColumnB make the same two assignments.
				column.ColumnWidth = 20;
				column.DefaultVisible = true;
			}

			internal void ConfigureVisibleWidth50Column(ItemEditor column)
			{
				column.ColumnWidth = 50;
				column.DefaultVisible = true;
			}

			internal void ConfigureUnibusModuleFirmwareVersionColumn(ItemEditor column)
			{
				column.ColumnWidth = 20;
				column.DefaultVisible = true;
			}

			internal void ConfigureVisibleWidth20ColumnB(ItemEditor column)
			{
				column.ColumnWidth = 20;
				column.DefaultVisible = true;
			}

			internal void SortSecondaryAscendingB(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 1;
			}

			internal void ConfigureSortedTypedColumnB(ItemEditor column)
			{
				column.ColumnType = CacheMode.Primary;
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void SortSecondaryAscendingC(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 1;
			}

			internal void SortAscendingFirstE(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void SortSecondaryAscendingD(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 1;
			}

			internal void SortAscendingFirstF(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void ConfigureStatusColumnB(ItemEditor column)
			{
				// Unlike ConfigureStatusColumn, no ViewIndexWeight is assigned, so the column
				// keeps whatever weight it already had.
				column.DisplayName = TS.Translate("Status");
				column.AllowCustomColors = true;
			}

			internal void ConfigureTypeTwoVisibleColumn(ItemEditor column)
			{
				// The only method here that uses CacheMode.Secondary; every other ColumnType
				// assignment uses CacheMode.Primary.
				column.ColumnType = CacheMode.Secondary;
				column.DefaultVisible = true;
			}

			internal void ConfigureWidth80Column(ItemEditor column)
			{
				column.ColumnWidth = 80;
			}

			internal void ConfigureWidth170DescendingColumn(ItemEditor column)
			{
				// Width 170 with a descending sort at position 1, so it orders rows only after
				// whichever column holds sort position 0.
				column.ColumnWidth = 170;
				column.SortDirection = ListSortDirection.Descending;
				column.SortIndex = 1;
			}

			internal void EnableAutoFillColumnB(ItemEditor column)
			{
				column.IsAutoFillColumn = true;
			}

			internal void ConfigureWidth80ColumnB(ItemEditor column)
			{
				column.ColumnWidth = 80;
			}

			internal void ConfigureDescendingWidth80Column(ItemEditor column)
			{
				// Descending sort at position 0 with width 80; it sets no AutoRefresh, unlike
				// ConfigureDescendingSortColumn.
				column.SortDirection = ListSortDirection.Descending;
				column.SortIndex = 0;
				column.ColumnWidth = 80;
			}

			internal void ConfigureWidth80ColumnC(ItemEditor column)
			{
				column.ColumnWidth = 80;
			}

			internal void ConfigureHiddenMapCoordinatesColumnD(ItemEditor column)
			{
				column.DefaultVisible = false;
				column.DisplayName = TS.Translate("Has Map Coordinates");
			}

			internal void ConfigureWidth160ColumnC(ItemEditor column)
			{
				column.ColumnWidth = 160;
			}

			internal void ConfigureWidth160ColumnD(ItemEditor column)
			{
				column.ColumnWidth = 160;
			}

			internal void ConfigureWidth170Column(ItemEditor column)
			{
				column.ColumnWidth = 170;
			}

			internal void ConfigureWidth170ColumnB(ItemEditor column)
			{
				column.ColumnWidth = 170;
			}

			internal void HideColumnByDefault(ItemEditor column)
			{
				// Sets only DefaultVisible to false and leaves the label unchanged, unlike the
				// map-coordinates methods.
				column.DefaultVisible = false;
			}

			internal void ConfigureSchematicMapNameColumn(ItemEditor column)
			{
				// Assigns SortIndex before SortDirection, the reverse of most sort methods here,
				// but ends with the same values as SortAscendingFirst.
				column.SortIndex = 0;
				column.SortDirection = ListSortDirection.Ascending;
			}

			internal void SortFirstAscendingB(ItemEditor column)
			{
				column.SortIndex = 0;
				column.SortDirection = ListSortDirection.Ascending;
			}

			internal void SortFirstAscendingC(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				column.SortIndex = 0;
			}

			internal void SortSecondaryAscendingE(ItemEditor column)
			{
				column.SortDirection = ListSortDirection.Ascending;
				// Ascending sort at position 1; these are the same values as
				// SetSecondarySortAscending and the other SortSecondaryAscending variants.
				column.SortIndex = 1;
			}
		}
    }
}
