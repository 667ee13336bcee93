/*
 * Provides the availability checks and actions that action-menu entries run against a selected
 * DBObject or a set of them. Each check returns false for objects of the wrong type, and each
 * single-object action returns without effect for them. The visitor checks gate a visit's
 * lifecycle on its CheckInTime and CheckOutTime, then defer to VisitorManagerOperations for the
 * permission decision. The three small binder classes each hold one public field that must be
 * assigned before their method is used as a delegate, and ActionCache holds static delegate slots.
 */
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;
using System;
using System.Collections.Generic;
using System.Linq;
namespace App.Schematics
{
	public partial class ActionMenuRegistry : RegistryBase
	{
		private sealed partial class DelegateCache
		{
			/// <summary>
			/// The dbObject argument is ignored. The first call stores a delegate to
			/// Instance.CanForceCloseConnections in ForceCloseFilter through the null-coalescing
			/// assignment, and later calls reuse that stored delegate.
			/// </summary>
			internal bool HasForceClosePermission(DBObject dbObject)
			{
				return ClientContext.ClientSession.Permissions.IsFeaturePermitted(ForceCloseFilter ?? (ForceCloseFilter = Instance.CanForceCloseConnections));
			}

			/// <summary>
			/// Reads the one flag that HasForceClosePermission hands to IsFeaturePermitted as its
			/// filter.
			/// </summary>
			internal bool CanForceCloseConnections(FeaturePermissions permissions)
			{
				return permissions.CanForceCloseClientConnections;
			}

			/// <summary>
			/// Returns true only for a CommunicationService whose RunMode is anything other than
			/// Managed_Service. Null and every other type give false.
			/// </summary>
			internal bool IsCommsServiceActive(DBObject dbObject)
			{
				CommunicationService communicationService = dbObject as CommunicationService;
				return communicationService != null && communicationService.RunMode != CommsServiceRunMode.Managed_Service;
			}

			/// <summary>
			/// The three mobile-device checks share one shape: a type test, a state test, then the
			/// session's Edit permission on the MobileDevice type. This one accepts only the
			/// Unauthorised state, and the next two test membership in the deactivated and
			/// activated state sets.
			/// </summary>
			internal bool CanEditMobileDevice(DBObject dbObject)
			{
				MobileDevice mobileDevice = dbObject as MobileDevice;
				return mobileDevice != null && mobileDevice.State == MobileDevice.DeviceState.Unauthorised && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(MobileDevice)).Edit;
			}

			internal bool CanEditDeactivatedDevice(DBObject dbObject)
			{
				MobileDevice mobileDevice = dbObject as MobileDevice;
				return mobileDevice != null && MobileDevice.DeactivatedDeviceStates.Contains(mobileDevice.State) && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(MobileDevice)).Edit;
			}

			internal bool CanEditActivatedDevice(DBObject dbObject)
			{
				MobileDevice mobileDevice = dbObject as MobileDevice;
				return mobileDevice != null && MobileDevice.ActivatedDeviceStates.Contains(mobileDevice.State) && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(MobileDevice)).Edit;
			}

			/// <summary>
			/// Passes the whole selection at once with a Highlight find option.
			/// </summary>
			internal void ShowCustomItemsOnMap(IEnumerable<DBObject> items)
			{
				ActionHelpers.ZoomToItemsOnSchematicsMap(items, new FindOptions(ActionType2.Highlight), 25u);
			}

			internal void ShowVisitorManagement(DBObject dbObject)
			{
				// For any object that is not a VisitorManagerVisitConfiguration, the as cast hands
				// null to the panel factory.
				ClientMetadataHolder.Instance.CreateVisitorManagementPanel(dbObject as VisitorManagementConfiguration);
			}

			/// <summary>
			/// Does not look at dbObject. It needs both the VisitorManagement licence feature and
			/// View permission on the VisitorManagerVisit type.
			/// </summary>
			internal bool CanViewVisitorVisits(DBObject dbObject)
			{
				return global::App.Mqtt.LicenseExtensions.HasFeature(ClientContext.ClientSession.SoftwareLicenseInfo, FeatureType.VisitorManagement) && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(VisitorManagerVisit)).View;
			}

			internal void CheckInVisit(DBObject dbObject)
			{
				// The visit actions are only reached when their matching Can check passed, but
				// they still bail out quietly on a non-visit object.
				VisitorManagerVisit visitorManagerVisit = dbObject as VisitorManagerVisit;
				if (visitorManagerVisit == null)
				{
					return;
				}
				VisitorManagerOperations.CheckInVisitor(visitorManagerVisit);
			}

			/// <summary>
			/// Check-in is offered only while both times are empty. A visit with CheckInTime set,
			/// or one checked out without ever being checked in, gives false before any permission
			/// is consulted.
			/// </summary>
			internal bool CanCheckInVisit(DBObject dbObject)
			{
				VisitorManagerVisit visitorManagerVisit = dbObject as VisitorManagerVisit;
				if (visitorManagerVisit != null && !visitorManagerVisit.CheckInTime.HasValue)
				{
					if (!visitorManagerVisit.CheckOutTime.HasValue)
					{
						return VisitorManagerOperations.CanManageVisits();
					}
				}
				return false;
			}

			internal void CheckOutVisit(DBObject dbObject)
			{
				VisitorManagerVisit visitorManagerVisit = dbObject as VisitorManagerVisit;
				if (visitorManagerVisit == null)
				{
					return;
				}
				VisitorManagerOperations.CheckOutVisitor(visitorManagerVisit);
			}

			/// <summary>
			/// Check-out needs a visit that is checked in and not yet checked out, so each visit
			/// passes through check-in then check-out in that order.
			/// </summary>
			internal bool CanCheckOutVisit(DBObject dbObject)
			{
				VisitorManagerVisit visitorManagerVisit = dbObject as VisitorManagerVisit;
				if (visitorManagerVisit != null && visitorManagerVisit.CheckInTime.HasValue)
				{
					if (!visitorManagerVisit.CheckOutTime.HasValue)
					{
						return VisitorManagerOperations.CanManageVisits();
					}
				}
				return false;
			}

			internal void AddCardToVisit(DBObject dbObject)
			{
				VisitorManagerVisit visitorManagerVisit = dbObject as VisitorManagerVisit;
				if (visitorManagerVisit == null)
				{
					return;
				}
				VisitorManagerOperations.AssignCredentials(visitorManagerVisit);
			}

			/// <summary>
			/// Uses the same checked-in window as check-out, but is gated by card-management
			/// permission instead of visit management.
			/// </summary>
			internal bool CanAddCardToVisit(DBObject dbObject)
			{
				VisitorManagerVisit visitorManagerVisit = dbObject as VisitorManagerVisit;
				if (visitorManagerVisit != null && visitorManagerVisit.CheckInTime.HasValue)
				{
					if (!visitorManagerVisit.CheckOutTime.HasValue)
					{
						return VisitorManagerOperations.CanUseCardManagement();
					}
				}
				return false;
			}

			internal void SendMessageToHost(DBObject dbObject)
			{
				VisitorManagerVisit visitorManagerVisit = dbObject as VisitorManagerVisit;
				if (visitorManagerVisit == null)
				{
					return;
				}
				VisitorManagerOperations.StoreHostMessageSender(visitorManagerVisit);
			}

			/// <summary>
			/// Also requires a HostUser, so a visit with no host never offers the notify action
			/// even while it is in progress.
			/// </summary>
			internal bool CanNotifyHost(DBObject dbObject)
			{
				VisitorManagerVisit visitorManagerVisit = dbObject as VisitorManagerVisit;
				if (visitorManagerVisit != null && visitorManagerVisit.HostUser != null && visitorManagerVisit.CheckInTime.HasValue)
				{
					if (!visitorManagerVisit.CheckOutTime.HasValue)
					{
						return VisitorManagerOperations.CanManageContactHost();
					}
				}
				return false;
			}
		}

		/// <summary>
		/// ColumnConfig must be assigned before ApplyColumnConfig runs, or the method throws a
		/// NullReferenceException.
		/// </summary>
		private sealed class ColumnBinder
		{
			public ExtraColumnConfig ColumnConfig;

			public ColumnBinder()
			{
			}

			internal void ApplyColumnConfig(ItemEditor column)
			{
				column.DefaultVisible = ColumnConfig.VisibleByDefault;
				column.DisplayName = ColumnConfig.CustomColumnCaption;
			}
		}

		private sealed class CanExecuteContext
		{
			public DBObject DbObject;

			public CanExecuteContext()
			{
			}

			/// <summary>
			/// A command with no CanExecutePredicate is always allowed. Otherwise the predicate
			/// receives the DbObject captured in this context, which must be set first.
			/// </summary>
			internal bool CanExecuteAction(CommandDefinition command)
			{
				return command.CanExecutePredicate == null || command.CanExecutePredicate(DbObject);
			}
		}

		private sealed class PluginCommandBinder
		{
			public PluginCommand Command;

			public PluginCommandBinder()
			{
			}

			/// <summary>
			/// A device that is not an IntegratedDevice reaches the dialog as null, paired with the
			/// Command field set on this binder.
			/// </summary>
			internal void RunPluginCommand(DBObject device)
			{
				InvokeCommandForm.ShowCommandDialog(device as IntegratedDevice, Command);
			}
		}

		/// <summary>
		/// Static delegate slots shared by all users of the registry. Slots typed
		/// Action&lt;DBObject&gt; take one object, slots typed
		/// Action&lt;IEnumerable&lt;DBObject&gt;&gt; take a selection, and SimpleAction01 takes no
		/// argument.
		/// </summary>
		private static class ActionCache
		{
			public static Action<IEnumerable<DBObject>> BulkAction01;

			public static Action<IEnumerable<DBObject>> BulkAction02;

			public static Action<IEnumerable<DBObject>> BulkAction03;

			public static Action<IEnumerable<DBObject>> BulkAction04;

			public static Action<DBObject> ItemAction01;

			public static Action<IEnumerable<DBObject>> BulkAction05;

			public static Action<IEnumerable<DBObject>> BulkAction06;

			public static Action<IEnumerable<DBObject>> BulkAction07;

			public static Action<IEnumerable<DBObject>> BulkAction08;

			public static Action<IEnumerable<DBObject>> BulkAction09;

			public static Action<IEnumerable<DBObject>> BulkAction10;

			public static Action<IEnumerable<DBObject>> BulkAction11;

			public static Action<IEnumerable<DBObject>> BulkAction12;

			public static Action<IEnumerable<DBObject>> BulkAction13;

			public static Action<IEnumerable<DBObject>> BulkAction14;

			public static Action<IEnumerable<DBObject>> BulkAction15;

			public static Action<IEnumerable<DBObject>> BulkAction16;

			public static Action<IEnumerable<DBObject>> BulkAction17;

			public static Action<DBObject> ItemAction02;

			public static Action<IEnumerable<DBObject>> BulkAction18;

			public static Action<IEnumerable<DBObject>> BulkAction19;

			public static Action<DBObject> ItemAction03;

			public static Action<IEnumerable<DBObject>> BulkAction20;

			public static Action<IEnumerable<DBObject>> BulkAction21;

			public static Action<IEnumerable<DBObject>> BulkAction22;

			public static Action<IEnumerable<DBObject>> BulkAction23;

			public static Action<IEnumerable<DBObject>> BulkAction24;

			public static System.Action SimpleAction01;

			public static Action<IEnumerable<DBObject>> BulkAction25;

			public static Action<DBObject> ItemAction04;

			public static Action<IEnumerable<DBObject>> BulkAction26;

			public static Action<IEnumerable<DBObject>> BulkAction27;
		}
	}
}
