/*
 * Restores and captures the main window's docking layout. ApplyLayout closes the open panels and
 * rebuilds managed panels from the layout's serialized list. It then restores the dock,
 * document-view and ribbon layouts and the form geometry, and on any failure logs and falls back
 * to ResetLayout. SaveLayout runs the reverse path into a Layout entity, persisting it only when
 * it has an ID. The layoutId field is set by both paths, cleared on a failed apply and read by
 * SaveTrackedLayout, while isBusy and defaultWindowState carry full-screen state between
 * EnterFullScreen and ExitFullScreen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client.UI.Docking;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
	public partial class DockPanelFactory : ClientControlHandlerBase
	{
		/// <summary>
		/// Applies the layout. Errors are logged, optionally shown to the user, and the default layout is loaded instead.
		/// </summary>
		public virtual void ApplyLayout(Layout lay, bool MessageBoxOnError)
		{
			//Load into the tool
			if (lay == null) return;
			// Only a non-empty ID replaces the tracked layoutId, so applying an unsaved layout
			// leaves SaveTrackedLayout pointing at the previously tracked one.
			if (lay.ID != Guid.Empty)
				layoutId = lay.ID;

			// Both controls enter update mode before anything changes, and the finally block ends
			// both updates even when loading throws.
			Manager.BeginUpdate();
			ViewPort.BeginUpdate();
			try
			{
				// Open panels are closed first so the restored layout data is not mixed with
				// panels already on screen.
				CloseAllPanels();

				// A null result, from blank or unreadable OpenWindows, or an empty DockLayoutData
				// sends control to ResetLayout instead of restoring dock data.
				var panelRestructs = DeserializeDockPanels(lay.OpenWindows, lay);


				if (panelRestructs != null && !string.IsNullOrEmpty(lay.DockLayoutData))
				{
					// Dock data is stored as plain text, as read through a StreamReader in
					// SaveLayout, and is passed through ActionHelpers.AddDockedAsTabbedDocument
					// before being read back as UTF-8.
					using (var ms = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(ActionHelpers.AddDockedAsTabbedDocument(lay.DockLayoutData))))
					{
						Manager.RestoreLayoutFromStream(ms);
					}

					// Only top-level panels, those with no ParentPanel, are gathered, and the loop
					// over Manager.Panels finishes before EnsurePanelOnScreen moves any of them.
					var panelsToRestore = new List<DockPanel>();
					foreach (DockPanel panel in Manager.Panels)
					{
						if (panel.ParentPanel == null)
						{
							panelsToRestore.Add(panel);
						}
					}
					foreach (var panel in panelsToRestore)
					{
						EnsurePanelOnScreen(panel);
					}

					if (!string.IsNullOrEmpty(lay.DocumentViewLayoutData))
					{
						// Document-view data is Base64, matching Convert.ToBase64String in
						// SaveLayout.
						using (var ms = new MemoryStream(Convert.FromBase64String(lay.DocumentViewLayoutData)))
						{
							ViewPort.RestoreLayoutFromStream(ms);

							// These options are set after the restore, so they override whatever
							// the saved view stream contained.
							ViewPort.DocumentProperties.AllowPin = true;
							ViewPort.DocumentProperties.MaxTabWidth = 500;
							ViewPort.EnableFreeLayoutMode = DefaultBoolean.True;
						}
					}

					// ConfigureDocument runs for each panel DeserializeDockPanels rebuilt, only
					// after both the dock and view layouts are restored.
					foreach (var panel in panelRestructs)
					{
						panel.ConfigureDocument();
					}

					// Sometimes this gets set as null.  Setting it here.
					if (Manager.ActivePanel == null)
					{
						// The saved panel is looked up by its Guid. An empty ActivePanelId falls
						// back to the first panel, or to null when no panels exist.
						Manager.ActivePanel = lay.ActivePanelId != Guid.Empty ? Manager.Panels[lay.ActivePanelId] : Manager.Panels.FirstOrDefault();
					}

				}
				else
				{
					// Even on this path, the form geometry, ribbon and permission steps below
					// still run.
					ResetLayout();
				}


				//Load the Main Form state
				MainForm.WindowState =  lay.WindowStateNormal ? FormWindowState.Normal : FormWindowState.Maximized;

				// Location and size use the invariant converter, matching ConvertToInvariantString
				// in SaveLayout, so the text parses the same under any culture.
				if (!string.IsNullOrEmpty(lay.FormLocation ))
				{
					System.ComponentModel.TypeConverter tc = TypeDescriptor.GetConverter(typeof(System.Drawing.Point));
					MainForm.DesktopLocation = (System.Drawing.Point)(tc.ConvertFromInvariantString(lay.FormLocation));
				}

				if (!string.IsNullOrEmpty(lay.FormSize))
				{
					System.ComponentModel.TypeConverter tc = TypeDescriptor.GetConverter(typeof(System.Drawing.Size));
					MainForm.Size = (System.Drawing.Size)(tc.ConvertFromInvariantString(lay.FormSize));
				}

				// Validate the position of the dialogue
				Rectangle formR = MainForm.Bounds;
				// The bounds shrink by 100 pixels on every side. A 1000x800 form at (0,0) is
				// tested as an 800x600 rectangle at (100,100), and if IsRectangleOnScreen rejects
				// it, the form moves to the primary screen's top-left corner.
				formR.Inflate(-100, -100);
				if (!IsRectangleOnScreen(formR))
				{
					MainForm.Location = Screen.PrimaryScreen.Bounds.Location;
				}

				//Load the Form
				if (Ribbon != null)
				{
					if (!string.IsNullOrEmpty(lay.RibbonFormLayoutData))
					{
						// Ribbon toolbar data is plain UTF-8 text, as SaveLayout stores it.
						using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(lay.RibbonFormLayoutData)))
						{
							Ribbon.Toolbar.RestoreLayoutFromStream(ms);
						}
					}
					Ribbon.Minimized = lay.RibbonControlMinimised;
				}

				// Both run after every restore step, so they act on panels the layout data brought
				// back.
				HideUnpermittedPanels();
				CloseTaskProgressPanels();

				// This hook for derived classes is reached only when every earlier step succeeded.
				OnLayoutApplied(lay);

				if (lay.CurrentSite != null)
				{
					((ISiteHandler)NavigationState.Instance).ApplyNavigationGroup(lay.CurrentSite);
				}
			}
			catch (Exception ex)
			{
				Log.WriteException(LogLevel.ERROR, ex, "Unable to load layout {0}", lay.Name);

				// Clearing the tracked ID keeps SaveTrackedLayout from writing into the layout
				// that failed to load.
				layoutId = Guid.Empty;

				if (MessageBoxOnError)
					XtraMessageBox.Show(TS.TranslateFS("Error loading layout '{0}':\r\n{1}", lay?.Name ?? TS.Translate("<Unknown>"), ex.Message), TS.Translate("Error Loading Layout"));

				// Attempt a load of the default layout
				try
				{
					// A failure of the fallback is swallowed so that the original error stays the
					// one reported.
					ResetLayout();
				}
				catch
				{
				}
			}
			finally
			{
				// Runs on success and failure alike: both updates end, then panel visibility and
				// the ribbon caption are refreshed.
				Manager.EndUpdate();
				ViewPort.EndUpdate();
				RefreshPanelVisibility();
				UpdateRibbonCaption();
			}


		}

		/// <summary>
		/// Returns null when the data is blank or cannot be read as a List&lt;ManagedDockPanel&gt;
		/// with knownTypes. Otherwise it returns the panels that rebuilt, with a failing panel
		/// logged and skipped, so the list may be shorter than the stored one or empty.
		/// </summary>
		private List<ManagedDockPanel> DeserializeDockPanels(string RawData, Layout lay)
		{
			if (RawData == null || string.IsNullOrWhiteSpace(RawData))
				return null;

			List<ManagedDockPanel> managedDockPanels = null;

			try
			{
				managedDockPanels = SerializeHelper.DeserializeItem<List<ManagedDockPanel>>(RawData, knownTypes);
			}
			catch (Exception e)
			{
				Log.WriteException(LogLevel.WARNING, e, "Unable to deserialize Layout information");
			}

			if (managedDockPanels == null)
				return null;

			List<ManagedDockPanel> ret = new List<ManagedDockPanel>();

			foreach (var panel in managedDockPanels)
			{
				try
				{
					using (var autoLog = new AutoLog(LogLevel.DEBUG, string.Format("Restored Dock Panel '{0}' from XML", panel)))
					{
						autoLog.IgnoreIfShorterThanMS(500);
						autoLog.WarningIfLongerThanMS(2000);

						var restructuredPanel = ResolvePanelType(panel);

						restructuredPanel.IsLayoutPanel = true;
						// Locked is the inverse of the session's CanModifyLayout feature check, so
						// users without that permission get locked layout panels.
						restructuredPanel.Locked = !ClientContext.ClientSession.Permissions.IsFeaturePermitted(DelegateCache.Instance.CanModifyLayout);

						restructuredPanel.CreatePanel();


						if (restructuredPanel is CCTVDockPanel panel2)
						{
							// Restored CCTV panels always start in live playback.
							panel2.CCTVFrame.SetPlayback(IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PlaybackCommand.Live);
						}
						ret.Add(restructuredPanel);
					}
				}
				catch (Exception e)
				{
					Log.WriteException(LogLevel.ERROR, e, $"Error restoring Dock Panel '{panel}' from XML");
				}
			}

			return ret;
		}

		// This can be used to upgrade panels to newer versions
		private ManagedDockPanel ResolvePanelType(ManagedDockPanel panel)
		{
			// This checks if its a FilteredEntityListDockPanel of type FinalizedAlerts and replaces it with a FinalizedAlertsDockPanel
			if (panel is FilteredEntityListDockPanel filterPanel
				&& filterPanel.FilteredListName.Equals("FinalizedAlerts"))
			{
				// The replacement carries over only PanelId.
				return new FinalizedAlertsDockPanel() { PanelId = panel.PanelId };
			}

			return panel;
		}

		// Close any progress panels restored with the layout.
		private void CloseTaskProgressPanels()
		{
			// Panels are collected first and closed afterwards, so Manager.Panels is not changed
			// while it is enumerated.
			var progressPanels = new List<DockPanel>();
			foreach (DockPanel panel in Manager.Panels)
			{
				if (panel.Tag is TaskProgressDockPanel)
				{
					progressPanels.Add(panel);
				}
			}

			foreach (var panel in progressPanels)
			{
				panel.Close();
			}
		}


		public void SaveTrackedLayout()
		{
			// Re-fetches the tracked layout by ID and saves the current state into it, and does
			// nothing when no layout is tracked.
			if (layoutId != Guid.Empty)
			{
				Layout l = ClientContext.ClientSession.DataServices.GetObjectById<Layout>(layoutId);
				SaveLayout(l);
			}
		}

		public void SaveLayoutById(Guid lay)
		{
			Layout l = ClientContext.ClientSession.DataServices.GetObjectById<Layout>(lay);
			SaveLayout(l);
		}

		public void SavePersonalLayoutOnExit(bool IntegrationUpdated) 
		{
			// Saves only when the current layout is a PersonalLayout flagged UpdateOnExit.
			var currentLayout = GetLayout() as PersonalLayout;

			if (currentLayout != null && currentLayout.UpdateOnExit)
				SaveLayout(currentLayout);
		}

		/// <summary>
		/// Save the layout to the specified layout. Works for the currently open layout
		/// </summary>
		public void SaveLayout(Layout lay)
		{
			if (lay == null) return;

			// Saving makes this the tracked layout, even when its ID is empty.
			layoutId = lay.ID;

			// SerializeDockPanels closes hidden managed panels as a side effect, so saving also
			// changes which panels are open.
			lay.OpenWindows = SerializeDockPanels();
			lay.ActivePanelId = Manager.ActivePanel?.ID ?? Guid.Empty;

			//Save each list
			using (MemoryStream lms = new MemoryStream())
			{
				Manager.SaveLayoutToStream(lms);
				// The stream is rewound before reading; without it the reader would start at the
				// end and return an empty string.
				lms.Seek(0, SeekOrigin.Begin);
				StreamReader r = new StreamReader(lms);
				lay.DockLayoutData = r.ReadToEnd();
			}

			using (var ms = new MemoryStream())
			{
				ViewPort.SaveLayoutToStream(ms);
				lay.DocumentViewLayoutData = Convert.ToBase64String(ms.ToArray());
			}

			// While minimized, geometry and window state are not overwritten, so the values from
			// the last non-minimized save remain.
			if (MainForm.WindowState != FormWindowState.Minimized)
			{
				// Store the form location.
				System.ComponentModel.TypeConverter tc;
				tc = TypeDescriptor.GetConverter(typeof(System.Drawing.Point));
				lay.FormLocation = tc.ConvertToInvariantString(MainForm.DesktopLocation);

				tc = TypeDescriptor.GetConverter(typeof(System.Drawing.Size));
				lay.FormSize = tc.ConvertToInvariantString(MainForm.Size);

				lay.WindowStateNormal = MainForm.WindowState == FormWindowState.Normal;
			}

			if (Ribbon != null)
			{
				using (MemoryStream lms = new MemoryStream())
				{
					Ribbon.Toolbar.SaveLayoutToStream(lms);
					lms.Seek(0, SeekOrigin.Begin);
					StreamReader r = new StreamReader(lms);
					lay.RibbonFormLayoutData = r.ReadToEnd();
				}
				lay.RibbonControlMinimised = Ribbon.Minimized;
			}

			lay.CurrentSite = NavigationState.Instance?.FocussedSite;

			// Runs before persistence, so derived classes can add data to lay that gets saved with
			// it.
			OnSavingLayout(lay);

			// A layout with an empty ID is filled in but not saved here.
			if (lay.ID != Guid.Empty)
				ClientContext.ClientSession.DataServices.SaveEntity(lay);
		}

		protected virtual void OnSavingLayout(Layout lay)
		{
		}

		protected virtual void OnLayoutApplied(Layout lay)
		{
		}

		/// <summary>
		/// Close hidden managed panels that are not kept and serialize the managed panels to XML
		/// </summary>
		string SerializeDockPanels()
		{
			// Hidden panels, other than review, navigation and action ones, are closed first so
			// they are left out of the serialized list.
			CloseHiddenManagedPanels();

			// Only panels whose Tag is a ManagedDockPanel are written here; other panels exist
			// only in DockLayoutData.
			return SerializeHelper.SerializeItem(Manager.Panels.Select(x => x.Tag).OfType<ManagedDockPanel>().ToList(), knownTypes, false);
		}

		private void CloseHiddenManagedPanels()
		{
			//Close all hidden managed panels except review, navigation and action panels
			var hiddenPanels = new List<ManagedDockPanel>();
			// Candidates are gathered first, because closing inside this loop would alter
			// HiddenPanels during enumeration.
			foreach (DockPanel panel in Manager.HiddenPanels)
			{
				if (panel.Tag == null)
				{
					continue;
				}
				if (panel.Tag is ReviewDockPanel)
				{
					continue;
				}
				if (panel.Tag is NavigationDockPanel)
				{
					continue;
				}
				if (panel.Tag is ActionDockPanel)
				{
					continue;
				}

				if (panel.Tag is ManagedDockPanel)
				{
					hiddenPanels.Add(panel.Tag as ManagedDockPanel);
				}
			}

			foreach (ManagedDockPanel panel in hiddenPanels)
			{
				panel.Close();
			}
		}

		public void ToggleFullScreen()
		{
			MainForm.SuspendLayout();
			try
			{
				// isBusy acts as the full-screen flag: when set, the toggle exits full screen,
				// otherwise it enters it.
				if (isBusy)
				{
					ExitFullScreen(false);
					return;
				}
				EnterFullScreen();
			}
			finally
			{
				MainForm.ResumeLayout();
			}
		}

		public void EnterFullScreen()
		{
			isBusy = true;
			// The current state is kept for ExitFullScreen. The window is set to Normal, made
			// borderless and then maximized again, so it maximizes without a border.
			defaultWindowState = MainForm.WindowState;
			MainForm.WindowState = FormWindowState.Normal;
			MainForm.FormBorderStyle = FormBorderStyle.None;
			MainForm.WindowState = FormWindowState.Maximized;

			if (Ribbon != null)
			{
				Ribbon.Visible = false;
			}
		}

		public void ExitFullScreen(bool ForceShowRibbon = false)
		{
			// When ForceShowRibbon is true, exit runs even outside full screen, restoring the
			// sizable border, the window state last stored in defaultWindowState and the ribbon.
			if (!isBusy && !ForceShowRibbon)
				return;

			isBusy = false;
			MainForm.WindowState = FormWindowState.Normal;
			MainForm.FormBorderStyle = FormBorderStyle.Sizable;
			MainForm.WindowState = defaultWindowState;

			if (Ribbon != null)
			{
				Ribbon.Visible = true;
			}
		}

		public virtual void OnLoadStarted()
		{
		}

		public virtual void OnLoadCompleted()
		{
		}

		[Serializable]
		private sealed partial class DelegateCache
		{
			public static Func<DockPanel, object> PanelTagSelector;
			public static Predicate<FeaturePermissions> ReviewPermissionCheck;
			public static Func<DockPanel, bool> IsReviewPanelFilter;
			public static Predicate<FeaturePermissions> FullReviewPermissionCheck;
			public static Func<DockPanel, bool> IsUnfilteredReviewFilter;
			public static Predicate<FeaturePermissions> SendActionPermissionCheck;
			public static Func<DockPanel, bool> IsActionPanelFilter;
			public static Predicate<FeaturePermissions> AuditPermissionCheck;
			public static Func<DockPanel, bool> IsAuditPanelFilter;
			public static Func<FinalizedAlertsDockPanel, bool> FinalizedAlertsFilter;
			public static Func<FinalizedAlertsDockPanel> FinalizedAlertsPanelFactory;
			public static Func<WebBrowserDockPanel> WebBrowserPanelFactory;
			public static Func<FilteredReviewDockPanel> FilteredReviewPanelFactory;
			public static Func<FilteredFinalizedAlertsDockPanel> FilteredFinalizedAlertsPanelFactory;
			public static Func<FilteredAlertViewDockPanel> FilteredAlertViewPanelFactory;
			public static Func<FilteredGuardTourDockPanel> FilteredGuardTourPanelFactory;
			public static Func<FilterStackDockPanel> FilterStackPanelFactory;
			public static Func<MusterViewDockPanel, bool> IsMusterViewPanel;
			public static Func<MusterViewDockPanel> MusterViewPanelFactory;
			public static Func<ModuleDashboardDockPanel> ModuleDashboardPanelFactory;
			public static Func<SchematicsMapDockPanel, bool> IsSchematicsMapPanel;
			public static Func<SchematicsMapDockPanel> SchematicsMapPanelFactory;
			public static Func<SchematicsMapDockPanel, bool> HasSchematicsMap;
			public static Func<IntegratedDeviceWithAssociation, bool> IsIntegratedDeviceMatch;
			public static Func<CCTVDockPanel, bool> IsCctvPanel;
			public static Func<CCTVDockPanel> CctvPanelFactory;
			public static Func<SurroundingCamerasDockPanel, bool> IsSurroundingCamerasPanel;
			public static Func<SurroundingCamerasDockPanel> SurroundingCamerasPanelFactory;
			public static Func<DBObject, bool> IsActiveDbObject;
			public static Func<TypedIdentifier, Type> IdentifierTypeSelector;
			public static Func<TypedIdentifier, object> IdentifierValueSelector;
			public static Func<TypedIdentifier, bool> IsIdentifierSet;
			public static Func<TypedIdentifier, long> GetIdentifierNumber;
			public static Func<IntegratedDeviceEndpoint, IntegratedDeviceWithAssociation> IntegratedDeviceConverter;
			public static Func<CCTVLayout, bool> IsCctvLayout;
			public static Predicate<FeaturePermissions> FeaturePermissionCheck;
			public static Func<DockPanel, object> PanelTagGetter;
			/// <summary>
			/// The shared instance through which instance members are reached, as
			/// DeserializeDockPanels does.
			/// </summary>
			public static readonly DelegateCache Instance = new DelegateCache();

			internal object GetControlTag(DockPanel dockPanel)
			{
				return dockPanel.Tag;
			}

			internal bool HasReviewPermission(FeaturePermissions permissions)
			{
				// Compares by enum order: any level above None passes. HasFullReviewPermission
				// requires a level above FiltersOnly, so FiltersOnly passes this check but not
				// that one.
				return permissions.SeeReviewPermissions > ViewReviewPermission.None;
			}

			internal bool IsReviewPanel(DockPanel dockPanel)
			{
				return dockPanel.Tag is ReviewDockPanel;
			}

			internal bool HasFullReviewPermission(FeaturePermissions permissions)
			{
				return permissions.SeeReviewPermissions > ViewReviewPermission.FiltersOnly;
			}

			internal bool IsUnfilteredReviewPanel(DockPanel dockPanel)
			{
				// Accepts review panels except FilteredReviewDockPanel ones.
				return dockPanel.Tag is ReviewDockPanel && !(dockPanel.Tag is FilteredReviewDockPanel);
			}

			internal bool CanSendAction(FeaturePermissions permissions)
			{
				return permissions.SendAction;
			}

			internal bool IsActionPanel(DockPanel dockPanel)
			{
				return dockPanel.Tag is ActionDockPanel;
			}

			internal bool CanSeeAudit(FeaturePermissions permissions)
			{
				return permissions.CanSeeAudit;
			}

			internal bool IsAuditInvestigationPanel(DockPanel dockPanel)
			{
				return dockPanel.Tag is AuditInvestigationDockPanel;
			}

			internal bool AlwaysAllowFinalizedAlerts(FinalizedAlertsDockPanel panel)
			{
				// Accepts every panel, so filtering with it removes nothing.
				return true;
			}

			internal FinalizedAlertsDockPanel CreateFinalizedAlertsPanel()
			{
				// Each factory call returns a new panel with default settings.
				return new FinalizedAlertsDockPanel();
			}

			internal WebBrowserDockPanel CreateWebBrowserPanel()
			{
				return new WebBrowserDockPanel();
			}

			internal FilteredReviewDockPanel CreateFilteredReviewPanel()
			{
				return new FilteredReviewDockPanel();
			}
		}
	}
}
