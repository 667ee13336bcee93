/*
 * Nested helpers of DockPanelFactory whose methods have the shape of predicates, factories and
 * setters for finding, creating or updating dock panels. DelegateCache holds members that need no
 * state of their own. Each other class carries its state in public fields (a filter object, entity
 * type, flag or Factory reference), and the caller must set those fields before any method runs.
 * Match methods compare a candidate panel with that state, Create methods build a new panel from
 * it, and Apply or Set methods write it into an existing panel. Several Create methods first close
 * the factory's active document while Initialized is false.
 */
using WindowOpenTarget = App.Schematics.ActionType2;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using DevExpress.XtraBars.Docking;
using IXLAVO.Integriti.Client.UI.Docking;
namespace App.Schematics
{
	public partial class DockPanelFactory : ClientControlHandlerBase
	{
		private sealed partial class DelegateCache
		{
			/// <summary>
			/// Each Create method here returns a new panel with default settings on every call;
			/// nothing is reused between calls.
			/// </summary>
			internal IXLAVO.Integriti.Client.UI.Docking.FilteredFinalizedAlertsDockPanel CreateFilteredFinalizedAlertsPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.FilteredFinalizedAlertsDockPanel();
			}
			internal IXLAVO.Integriti.Client.UI.Docking.FilteredAlertViewDockPanel CreateFilteredAlertViewPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.FilteredAlertViewDockPanel();
			}
			internal IXLAVO.Integriti.Client.UI.Docking.FilteredGuardTourDockPanel CreateFilteredGuardTourPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.FilteredGuardTourDockPanel();
			}
			internal IXLAVO.Integriti.Client.UI.Docking.FilterStackDockPanel CreateFilterStackPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.FilterStackDockPanel();
			}
			/// <summary>
			/// Reads the panel's own IsDefaultPanel flag, so a null panel throws a
			/// NullReferenceException rather than returning false.
			/// </summary>
			internal bool IsDefaultMusterPanel(IXLAVO.Integriti.Client.UI.Docking.MusterViewDockPanel panel)
			{
				return panel.IsDefaultPanel;
			}
			internal IXLAVO.Integriti.Client.UI.Docking.MusterViewDockPanel CreateMusterViewPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.MusterViewDockPanel();
			}
			internal IXLAVO.Integriti.Client.UI.Docking.ModuleDashboardDockPanel CreateModuleDashboardPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.ModuleDashboardDockPanel();
			}
			/// <summary>
			/// Same test as IsDefaultSchematicsMapPanel below; both return the panel's
			/// IsDefaultPanel flag.
			/// </summary>
			internal bool IsDefaultSchematicsPanel(IXLAVO.Integriti.Client.UI.Docking.SchematicsMapDockPanel panel)
			{
				return panel.IsDefaultPanel;
			}
			internal IXLAVO.Integriti.Client.UI.Docking.SchematicsMapDockPanel CreateSchematicsMapPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.SchematicsMapDockPanel();
			}
			internal bool IsDefaultSchematicsMapPanel(IXLAVO.Integriti.Client.UI.Docking.SchematicsMapDockPanel panel)
			{
				return panel.IsDefaultPanel;
			}
			/// <summary>
			/// Goes through device.Device, so both the wrapper and its inner Device must be
			/// non-null.
			/// </summary>
			internal bool IsDeviceValid(IXLAVO.Integriti.Integration.Common.DTO.IntegratedDeviceWithAssociation device)
			{
				return device.Device.DeviceValid;
			}
			internal bool IsDefaultCctvPanel(IXLAVO.Integriti.Client.UI.Docking.CCTVDockPanel panel)
			{
				return panel.IsDefaultPanel;
			}
			internal IXLAVO.Integriti.Client.UI.Docking.CCTVDockPanel CreateCctvPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.CCTVDockPanel();
			}
			internal bool IsDefaultSurroundingCamerasPanel(IXLAVO.Integriti.Client.UI.Docking.SurroundingCamerasDockPanel panel)
			{
				return panel.IsDefaultPanel;
			}
			internal IXLAVO.Integriti.Client.UI.Docking.SurroundingCamerasDockPanel CreateSurroundingCamerasPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.SurroundingCamerasDockPanel();
			}
			/// <summary>
			/// The is checks also match subclasses of the three types, so those are excluded too. A
			/// null dbObject fails all three checks and returns true.
			/// </summary>
			internal bool IsNotDeviceSchematicOrLayout(IXLAVO.ORM.DBObject dbObject)
			{
				return !(dbObject is IXLAVO.Integriti.DbObjects.IntegratedDevice) && !(dbObject is IXLAVO.Integriti.DbObjects.Schematics.Schematic) && !(dbObject is IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout);
			}
			internal System.Type GetIdentifierType(IXLAVO.ORM.TypedIdentifier identifier)
			{
				return identifier.Type;
			}
			internal object GetIdentifierValue(IXLAVO.ORM.TypedIdentifier identifier)
			{
				return identifier.ID;
			}
			/// <summary>
			/// Guard for GetLongIdentifier: unboxing needs the exact type, so a boxed int such as 5
			/// fails this test, and casting it with (long) would throw InvalidCastException.
			/// </summary>
			internal bool IsLongIdentifier(IXLAVO.ORM.TypedIdentifier identifier)
			{
				return identifier.ID is long;
			}
			internal long GetLongIdentifier(IXLAVO.ORM.TypedIdentifier identifier)
			{
				return (long)identifier.ID;
			}
			/// <summary>
			/// Wraps the endpoint together with its DefaultPtzPreset and passes -1L as a fixed
			/// third argument.
			/// </summary>
			internal IXLAVO.Integriti.Integration.Common.DTO.IntegratedDeviceWithAssociation CreateIntegratedDeviceWithAssociation(IXLAVO.Integriti.DbObjects.IntegratedDeviceEndpoint device)
			{
				return new IXLAVO.Integriti.Integration.Common.DTO.IntegratedDeviceWithAssociation(device, device.DefaultPtzPreset, -1L);
			}
			/// <summary>
			/// Returns false for an empty Devices collection and throws if Devices is null.
			/// </summary>
			internal bool HasLayoutDevices(IXLAVO.Integriti.DbObjects.Integrations.CCTVLayout layout)
			{
				return layout.Devices.Any();
			}
			internal bool CanModifyLayout(IXLAVO.Integriti.DbObjects.Permissions.FeaturePermissions permissions)
			{
				return permissions.CanModifyLayout;
			}
			internal object GetDockPanelTag(DevExpress.XtraBars.Docking.DockPanel dockPanel)
			{
				return dockPanel.Tag;
			}
		}
		/// <summary>
		/// Holds one screen point so ContainsPoint can be tested against each screen in turn.
		/// </summary>
		private sealed class PointFilter
		{
			public System.Drawing.Point ScreenPoint;
			public PointFilter()
			{
			}

			/// <summary>
			/// Rectangle.Contains includes the left and top edges but not the right and bottom
			/// ones. For bounds (0,0,1920,1080), the point (1920,500) is false here and belongs to
			/// a screen that starts at x=1920.
			/// </summary>
			internal bool ContainsPoint(System.Windows.Forms.Screen screen)
			{
				return screen.Bounds.Contains(ScreenPoint);
			}
		}
		private sealed class RectangleFilter
		{
			public System.Drawing.Rectangle ScreenRect;
			public RectangleFilter()
			{
			}

			/// <summary>
			/// IntersectsWith needs a real overlap. A ScreenRect starting at x=1920 only touches a
			/// screen that spans 0 to 1920, so it returns false for that screen.
			/// </summary>
			internal bool IntersectsRect(System.Windows.Forms.Screen screen)
			{
				return screen.Bounds.IntersectsWith(ScreenRect);
			}
		}
		/// <summary>
		/// State for finding or creating an entity list panel for EntityType. Factory is used on
		/// every create, so it must be set.
		/// </summary>
		private sealed class EntityListPanelContext
		{
			public bool AllowAssignableTypes;
			public System.Type EntityType;
			public bool Initialized;
			public DockPanelFactory Factory;
			public EntityListPanelContext()
			{
			}

			/// <summary>
			/// Panels whose Type is null never match. With AllowAssignableTypes, a panel typed to a
			/// base class or interface of EntityType matches; for example, a panel of DBObject
			/// matches an EntityType of IntegratedDevice. Without it, only the exact type matches.
			/// </summary>
			internal bool MatchesEntityType(IXLAVO.Integriti.Client.UI.Docking.EntityListDockPanel panel)
			{
				return panel.Type != null && (AllowAssignableTypes && panel.Type.IsAssignableFrom(EntityType) || !AllowAssignableTypes && EntityType.Equals(panel.Type));
			}

			/// <summary>
			/// While Initialized is false, the active document is closed before the new panel is
			/// built. ViewMode comes from Factory.IsPanelTypeAllowed(EntityType) when the panel is
			/// created.
			/// </summary>
			internal IXLAVO.Integriti.Client.UI.Docking.EntityListDockPanel CreateEntityListPanel()
			{
				if (!Initialized)
				{
					Factory.CloseActiveDocument();
				}
				return new IXLAVO.Integriti.Client.UI.Docking.EntityListDockPanel	{
																					Type = EntityType,
																					ViewMode = Factory.IsPanelTypeAllowed(EntityType)
																				};
			}
		}
		/// <summary>
		/// Same pattern as the other panel contexts. Factory is only dereferenced while Initialized
		/// is false, so it may be left unset once Initialized is true.
		/// </summary>
		private sealed class ActionPanelContext
		{
			public bool Initialized;
			public DockPanelFactory Factory;
			public ActionPanelContext()
			{
			}

			/// <summary>
			/// The active document is closed before construction, so the new panel is created after
			/// that document is gone.
			/// </summary>
			internal IXLAVO.Integriti.Client.UI.Docking.ActionDockPanel CreateActionPanel()
			{
				if (!Initialized)
				{
					Factory.CloseActiveDocument();
				}
				return new IXLAVO.Integriti.Client.UI.Docking.ActionDockPanel();
			}
		}
		/// <summary>
		/// Same close-then-create pattern, applied to the audit investigation panel.
		/// </summary>
		private sealed class AuditInvestigationPanelContext
		{
			public bool Initialized;
			public DockPanelFactory Factory;
			public AuditInvestigationPanelContext()
			{
			}

			internal IXLAVO.Integriti.Client.UI.Docking.AuditInvestigationDockPanel CreateAuditInvestigationPanel()
			{
				if (!Initialized)
				{
					Factory.CloseActiveDocument();
				}
				return new IXLAVO.Integriti.Client.UI.Docking.AuditInvestigationDockPanel();
			}
		}
		/// <summary>
		/// Same close-then-create pattern, applied to the performance monitoring history panel.
		/// </summary>
		private sealed class PerformanceHistoryPanelContext
		{
			public bool Initialized;
			public DockPanelFactory Factory;
			public PerformanceHistoryPanelContext()
			{
			}

			internal IXLAVO.Integriti.Client.UI.Docking.PerformanceMonitoringHistoryDockPanel CreatePerformanceHistoryPanel()
			{
				if (!Initialized)
				{
					Factory.CloseActiveDocument();
				}
				return new IXLAVO.Integriti.Client.UI.Docking.PerformanceMonitoringHistoryDockPanel();
			}
		}
		/// <summary>
		/// Same close-then-create pattern, applied to the system changes panel.
		/// </summary>
		private sealed class SystemChangesPanelContext
		{
			public bool Initialized;
			public DockPanelFactory Factory;
			public SystemChangesPanelContext()
			{
			}

			internal IXLAVO.Integriti.Client.UI.Docking.SystemChangesDockPanel CreateSystemChangesPanel()
			{
				if (!Initialized)
				{
					Factory.CloseActiveDocument();
				}
				return new IXLAVO.Integriti.Client.UI.Docking.SystemChangesDockPanel();
			}
		}
		/// <summary>
		/// Same close-then-create pattern, applied to the system warning panel.
		/// </summary>
		private sealed class SystemWarningPanelContext
		{
			public bool Initialized;
			public DockPanelFactory Factory;
			public SystemWarningPanelContext()
			{
			}

			internal IXLAVO.Integriti.Client.UI.Docking.SystemWarningDockPanel CreateSystemWarningPanel()
			{
				if (!Initialized)
				{
					Factory.CloseActiveDocument();
				}
				return new IXLAVO.Integriti.Client.UI.Docking.SystemWarningDockPanel();
			}
		}
		/// <summary>
		/// State for matching or creating an alert view panel. UseNullView selects panels with an
		/// unsaved view instead of the view in AlertViewFilter.
		/// </summary>
		private sealed class AlertViewPanelContext
		{
			public bool ClaimedOnly;
			public bool UseNullView;
			public IXLAVO.Integriti.DbObjects.Alert.AlertView AlertViewFilter;
			public AlertViewPanelContext()
			{
			}

			internal bool MatchesAlertView(IXLAVO.Integriti.Client.UI.Docking.AlertViewDockPanel panel)
			{
				// A panel must have a View and the same ClaimedOnly value. It then matches either
				// because UseNullView is set and its view IsNew(), or because its view ID equals
				// AlertViewFilter's. For example, a panel with ClaimedOnly true never matches a
				// context with ClaimedOnly false, even when the view IDs are equal.
				return panel.View != null && panel.ClaimedOnly == ClaimedOnly && (UseNullView && panel.View.IsNew() || AlertViewFilter != null && AlertViewFilter.ID == panel.View.ID);
			}

			/// <summary>
			/// When UseNullView is set, View is null whatever AlertViewFilter holds.
			/// </summary>
			internal IXLAVO.Integriti.Client.UI.Docking.AlertViewDockPanel CreateAlertViewPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.AlertViewDockPanel	{
																					View = UseNullView ? null : AlertViewFilter,
																					ClaimedOnly = ClaimedOnly
																				};
			}
		}
		private sealed class WebBrowserPanelContext
		{
			public bool UrlLocked;
			public string BrowserUrl;
			public WebBrowserPanelContext()
			{
			}

			/// <summary>
			/// The panel argument is ignored, so the result depends only on UrlLocked and is the
			/// same for every panel.
			/// </summary>
			internal bool IsBrowserUrlUnlocked(IXLAVO.Integriti.Client.UI.Docking.WebBrowserDockPanel panel)
			{
				return !UrlLocked;
			}

			/// <summary>
			/// Overwrites the panel's BrowserUrl with the context's value, which may be null.
			/// </summary>
			internal void SetBrowserUrl(IXLAVO.Integriti.Client.UI.Docking.WebBrowserDockPanel panel)
			{
				panel.BrowserUrl = BrowserUrl;
			}
		}
		private sealed class ChallengeResponsePanelContext
		{
			public IXLAVO.Integriti.DbObjects.ChallengeDefinition ChallengeDefinitionFilter;
			public ChallengeResponsePanelContext()
			{
			}

			/// <summary>
			/// ChallengeDefinitionFilter must be non-null. Panels that have no ChallengeDefinition
			/// never match.
			/// </summary>
			internal bool MatchesChallengeDefinition(IXLAVO.Integriti.Client.UI.Docking.ChallengeRepsonseDockPanel panel)
			{
				return panel.ChallengeDefinition != null && panel.ChallengeDefinition.ID == ChallengeDefinitionFilter.ID;
			}

			internal IXLAVO.Integriti.Client.UI.Docking.ChallengeRepsonseDockPanel CreateChallengeResponsePanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.ChallengeRepsonseDockPanel	{
																						ChallengeDefinition = ChallengeDefinitionFilter
																					};
			}
		}
		private sealed class EditEntityContext
		{
			public System.Type EntityType;
			public EditEntityContext()
			{
			}

			/// <summary>
			/// Exact type equality only, with no assignable types as in MatchesEntityType.
			/// EntityType must be set, or this throws.
			/// </summary>
			internal bool MatchesType(IXLAVO.Integriti.Client.UI.Docking.EntityListDockPanel panel)
			{
				return EntityType.Equals(panel.Type);
			}
		}
		private sealed class FilteredEntityListContext
		{
			public string FilteredListName;
			public bool Initialized;
			public DockPanelFactory Factory;
			public FilteredEntityList ViewModeSource;
			public FilteredEntityListContext() {}

			internal bool MatchesFilteredListName(IXLAVO.Integriti.Client.UI.Docking.FilteredEntityListDockPanel panel)
			{
				// string.Equals is an ordinal, case-sensitive comparison, so "Doors" does not
				// match "doors". A null FilteredListName throws, and a panel with a null name
				// returns false.
				return FilteredListName.Equals(panel.FilteredListName);
			}

			/// <summary>
			/// ViewModeSource must be set even when Initialized is true, because its ViewMode is
			/// read on every create.
			/// </summary>
			internal IXLAVO.Integriti.Client.UI.Docking.FilteredEntityListDockPanel CreateFilteredEntityListPanel()
			{
				if (!Initialized)
				{
					Factory.CloseActiveDocument();
				}
				return new IXLAVO.Integriti.Client.UI.Docking.FilteredEntityListDockPanel	{
																						FilteredListName = FilteredListName,
																						ViewMode = ViewModeSource.ViewMode
																					};
			}
		}
		/// <summary>
		/// FilterValue must be non-null for every Match method here. Panels are compared by filter
		/// identity, not by reference. Each Apply method assigns FilterValue to a panel's Filter,
		/// so that panel then matches this closure.
		/// </summary>
		private sealed class FilterClosure
		{
			public IXLAVO.Integriti.DbObjects.DBObjectFilter FilterValue;
			public FilterClosure()
			{
			}

			internal bool MatchesReviewFilter(IXLAVO.Integriti.Client.UI.Docking.FilteredReviewDockPanel panel)
			{
				// When panel.Filter is null, the ?. operator passes null to Equals instead of
				// throwing.
				return FilterValue.GetIdentity().Equals(panel.Filter?.GetIdentity());
			}

			internal void ApplyReviewFilter(IXLAVO.Integriti.Client.UI.Docking.FilteredReviewDockPanel panel)
			{
				panel.Filter = FilterValue;
			}

			internal bool MatchesFinalizedAlertsFilter(IXLAVO.Integriti.Client.UI.Docking.FilteredFinalizedAlertsDockPanel panel)
			{
				return FilterValue.GetIdentity().Equals(panel.Filter?.GetIdentity());
			}

			internal void ApplyFinalizedAlertsFilter(IXLAVO.Integriti.Client.UI.Docking.FilteredFinalizedAlertsDockPanel panel)
			{
				panel.Filter = FilterValue;
			}

			internal bool MatchesAlertViewFilter(IXLAVO.Integriti.Client.UI.Docking.FilteredAlertViewDockPanel panel)
			{
				return FilterValue.GetIdentity().Equals(panel.Filter?.GetIdentity());
			}

			internal void ApplyAlertViewFilter(IXLAVO.Integriti.Client.UI.Docking.FilteredAlertViewDockPanel panel)
			{
				panel.Filter = FilterValue;
			}

			internal bool MatchesGuardTourFilter(IXLAVO.Integriti.Client.UI.Docking.FilteredGuardTourDockPanel panel)
			{
				return FilterValue.GetIdentity().Equals(panel.Filter?.GetIdentity());
			}

			internal void ApplyGuardTourFilter(IXLAVO.Integriti.Client.UI.Docking.FilteredGuardTourDockPanel panel)
			{
				panel.Filter = FilterValue;
			}

			internal bool MatchesFilterStackFilter(IXLAVO.Integriti.Client.UI.Docking.FilterStackDockPanel panel)
			{
				return FilterValue.GetIdentity().Equals(panel.Filter?.GetIdentity());
			}

			internal void ApplyFilterStackFilter(IXLAVO.Integriti.Client.UI.Docking.FilterStackDockPanel panel)
			{
				panel.Filter = FilterValue;
			}
		}
		private sealed class IntegratedDeviceClosure
		{
			public IXLAVO.Integriti.DbObjects.IntegratedDevice IntegratedDeviceFilter;
			public IntegratedDeviceClosure()
			{
			}

			/// <summary>
			/// Compares the stored device ID with IntegratedDeviceFilter's. CreateIntercomPanel
			/// sets that same ID, so a panel created here matches this closure later.
			/// </summary>
			internal bool MatchesIntegratedDevice(IXLAVO.Integriti.Client.UI.Docking.IntercomDockPanel panel)
			{
				return panel.IntegratedDeviceId == IntegratedDeviceFilter.ID;
			}

			internal IXLAVO.Integriti.Client.UI.Docking.IntercomDockPanel CreateIntercomPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.IntercomDockPanel	{
																				IntegratedDeviceId = IntegratedDeviceFilter.ID
																			};
			}
		}
		private sealed class LiftViewClosure
		{
			public IXLAVO.Integriti.DbObjects.LiftView LiftViewFilter;
			public LiftViewClosure()
			{
			}

			/// <summary>
			/// The LiftViewId written by CreateLiftViewPanel is the value this test compares, so
			/// the two stay in step.
			/// </summary>
			internal bool MatchesLiftView(IXLAVO.Integriti.Client.UI.Docking.LiftViewDockPanel panel)
			{
				return panel.LiftViewId == LiftViewFilter.ID;
			}

			internal IXLAVO.Integriti.Client.UI.Docking.LiftViewDockPanel CreateLiftViewPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.LiftViewDockPanel	{
																				LiftViewId = LiftViewFilter.ID
																			};
			}
		}
		private sealed class MusterViewClosure
		{
			public IXLAVO.Integriti.DbObjects.MusterView MusterViewFilter;
			public IXLAVO.Integriti.Client.UI.Docking.MusterViewDockPanel PanelFilter;
			public FindOptions FindCriteria;
			public MusterViewClosure() {}

			internal bool MatchesMusterView(IXLAVO.Integriti.Client.UI.Docking.MusterViewDockPanel panel)
			{
				// Builds a TypedIdentifier from MusterViewFilter and compares it with the panel's
				// MusterViewId. MusterViewFilter must be non-null.
				return new IXLAVO.ORM.TypedIdentifier(MusterViewFilter).Equals(panel.MusterViewId);
			}

			internal bool MatchesPanelId(IXLAVO.Integriti.Client.UI.Docking.MusterViewDockPanel panel)
			{
				// When there is no PanelFilter and FindMode is Any, every panel passes. Otherwise
				// the panel's PanelId is compared with PanelFilter?.PanelId, which is null when
				// PanelFilter is unset.
				return PanelFilter != null || FindCriteria.FindMode != WindowOpenTarget.Any ? (PanelFilter?.PanelId == panel.PanelId) : true;
			}

			/// <summary>
			/// Writes the raw ID that MatchesMusterView compares as a TypedIdentifier.
			/// </summary>
			internal void ApplyMusterView(IXLAVO.Integriti.Client.UI.Docking.MusterViewDockPanel panel)
			{
				panel.MusterViewId = MusterViewFilter.ID;
			}
		}
		private sealed class VisitorManagementClosure
		{
			public IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration VisitorConfigurationFilter;
			public VisitorManagementClosure()
			{
			}

			internal bool MatchesVisitorConfiguration(IXLAVO.Integriti.Client.UI.Docking.VisitorManagementDockPanel panel)
			{
				// VisitorConfigurationFilter must be non-null. The create method stores the same
				// ID, so panels it builds match this test.
				return panel.VisitorManagementConfigurationID == VisitorConfigurationFilter.ID;
			}

			internal IXLAVO.Integriti.Client.UI.Docking.VisitorManagementDockPanel CreateVisitorManagementPanel()
			{
				return new IXLAVO.Integriti.Client.UI.Docking.VisitorManagementDockPanel	{
																						VisitorManagementConfigurationID = VisitorConfigurationFilter.ID
																					};
			}
		}
		private sealed class NavigationClosure
		{
			public bool Initialized;
			public DockPanelFactory Factory;
			public NavigationClosure()
			{
			}

			/// <summary>
			/// Same close-then-create pattern as the panel contexts above, applied to the
			/// navigation panel.
			/// </summary>
			internal IXLAVO.Integriti.Client.UI.Docking.NavigationDockPanel CreateNavigationPanel()
			{
				if (!Initialized)
				{
					Factory.CloseActiveDocument();
				}
				return new IXLAVO.Integriti.Client.UI.Docking.NavigationDockPanel();
			}
		}
		private sealed partial class ReviewClosure
		{
			/// <summary>
			/// The flag is paired with a nullable Category, so the closure can hold the flag with
			/// no category value.
			/// </summary>
			public bool CategoryFilterEnabled;
			public System.Nullable<IXLAVO.Integriti.DbObjects.ReviewBase.Categories> Category;
			public ReviewClosure()
			{
			}
		}
	}
}
