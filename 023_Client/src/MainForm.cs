/*
 * Hosts the client's main ribbon window. The constructor builds the panel shell, integration,
 * ribbon, navigation and status bar, and starts the inactivity timer and heartbeat. OnLoad applies
 * the operator's starting layout, and Shown starts status and alert tracking and enforces password
 * and two-factor rules. Closing, minimizing, restoring down, docking, theme changes and the
 * slideshow button are gated by the session's feature permissions. Quit, log out, form closing,
 * the login form's confirm path and failed password or two-factor prompts all end in Shutdown, and
 * a flag keeps that teardown to a single run.
 */
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using Message = System.Windows.Forms.Message;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Schematics;
using Singletons;

namespace Client
{
	public sealed class MainForm : RibbonForm
	{
		private DockPanelFactory shellContext;

		/// <summary>
		/// Set by the first Shutdown call, so later calls from close events and buttons return at
		/// once instead of stopping services and logging out twice.
		/// </summary>
		private bool isShutDown;

		private ClientControlReceiver layoutManager;

		private AlertStatusFlasher siteFilter;

		private InactivityTimeoutManager clientServices;

		private LogoutForm loginForm;

		/// <summary>
		/// When true, CanClose lets the window close whatever the close permission says; log out
		/// and the login form's Yes result set it before shutting down and restarting.
		/// </summary>
		private bool restartRequested;

		/// <summary>
		/// Windows system-command codes carried in the WParam of WM_SYSCOMMAND; WndProc compares
		/// against them to block minimize and restore-down.
		/// </summary>
		private const int SC_MINIMIZE = 61472;

		private const int SC_RESTORE = 61728;

		private const int SC_CLOSE = 61536;

		private const int WM_SYSCOMMAND = 274;

		private IContainer components;

		private RibbonControl ribbonControl;

		private ApplicationMenu applicationMenu;

		private RibbonStatusBar ribbonStatusBar;

		private CustomDockManager dockManager;

		private DocumentManager documentManager;

		private TabbedView tabbedView;

		private BarButtonItem btnViewMode;

		private DefaultLookAndFeel defaultLookAndFeel;

		private BarStaticItem lblVersionInfo;

		private BarStaticItem lblLoginStatus;

		private BarButtonItem btnChangePassword;

		private BarButtonItem btnLogOut;

		private BarButtonItem btnQuit;

		private BarButtonItem btnShowLogViewer;

		private BarButtonItem btnSilenceNoise;

		private BarButtonItem btnSlideShowSettings;

		private BarStaticItem barStaticItem1;

		private BarButtonItem btnUnclaimedAlerts;

		private BarButtonItem btnClaimedAlerts;

		private BarEditItem barItemSiteEdit;

		private RepositoryItemTreeListLookUpEdit repositoryItemSiteTree;

		private DevExpress.XtraTreeList.TreeList siteTreeList;

		private TreeListColumn colName;

		private BarButtonItem barBtnUnfiltered;

		private BarButtonItem barBtnFilterToSite;

		private BarButtonItem barBtnFilterToSubsites;

		private BarHeaderItem barHeaderItem1;

		private SkinDropDownButtonItem applicationTheme;

		private SkinPaletteDropDownButtonItem applicationThemePalette;

		private BarButtonItem btnSystemWarnings;

		/// <summary>
		/// Started at the end of the constructor and stopped in Shutdown.
		/// </summary>
		private ServerHeartbeat statusPoller = new ServerHeartbeat();

		public MainForm()
		{
			// Must run first, because every later step uses the designer-created controls such as
			// the ribbon, dock manager and status bar items.
			InitializeComponent();
			((BarManager)Ribbon.Manager).ShowScreenTipsInMenus = true;
			// Created up front so a logout command received at any time has a form to hand it to.
			CreateLoginForm();
			ApplyOperatorTheme();
			// Creates shellContext, which OnLoad, the full-screen check below and every
			// panel-opening button depend on.
			InitializeShell();
			InitializeIntegration();
			// The extra ribbon pages are only built when an entity registry exists; otherwise only
			// the designer items appear.
			if(EntityInfo.HasRegistry)
			{
				MainRibbonBuilder builder = new(this);
				builder.BuildRibbon(Ribbon);
			}
			// The ribbon starts collapsed; ResetLayoutToDefault is the place that expands it
			// again.
			ribbonControl.Minimized = true;
			InitializeNavigation();
			InitializeStatusBar();
			((BarItem)btnSystemWarnings).Visibility = BarItemVisibility.Never;
			clientServices = new();
			clientServices.StartTimer();
			statusPoller.StartHeartbeat();
			// Forces the dock manager to finish initialising here, before OnLoad applies a saved
			// layout to it.
			dockManager.ForceInitialize();
			// The session's settings are decrypted and deserialized; a null result leaves the
			// window out of full screen.
			ClientSettings startupSettings = SerializeHelper.DeserializeItem<ClientSettings>(new IXLAVO.Util.EasyCrypto
			{
				UseTimecodedHeader = true
			}.Decrypt(ClientSession.Current.SerializeSettings(), "<STARTUP_SETTINGS_KEY>", null));
			// Full screen is entered only when it is requested and the connection mode is not
			// Default.
			if(startupSettings != null && startupSettings.Fullscreen && startupSettings.Mode != ClientSettings.ConnectionMode.Default)
			{
				shellContext.EnterFullScreen();
			}
			FormStateRestorer.Attach(this);
		}

		private void CreateLoginForm()
		{
			loginForm = new();
			((Form)loginForm).FormClosed += new FormClosedEventHandler(OnLoginFormClosed);
		}

		/// <summary>
		/// Only a Yes result ends the session. The handler is unhooked first so it cannot fire
		/// again during teardown. Errors thrown by Shutdown are swallowed so that
		/// Application.Restart still runs. Any other result swaps in a fresh login form for later
		/// logout commands.
		/// </summary>
		private void OnLoginFormClosed(object sender, FormClosedEventArgs e)
		{
			LogoutForm closedLoginForm = sender as LogoutForm;
			if(closedLoginForm == null)
				return;
			if(((Form)closedLoginForm).DialogResult == DialogResult.Yes)
			{
				((Form)loginForm).FormClosed -= new FormClosedEventHandler(OnLoginFormClosed);
				ClientSession.Current.DetachDisconnectHandler();
				try
				{
					restartRequested = true;
					Shutdown();
				}
				catch(Exception)
				{
				}
				Application.Restart();
				return;
			}
			CreateLoginForm();
		}

		/// <summary>
		/// layoutManager is built here rather than in the constructor because it needs the
		/// shellContext made there. Dock redraw stays off while the layout loads, and window
		/// permissions are applied only after the layout is in place.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			layoutManager = new ClientControlReceiver(shellContext, this);
			using(new WaitFormScope(TS.TranslateFS("Loading Layout"), TS.Translate("Initializing Window Layout")))
			{
				SetDockRedraw(false);
				LoadInitialLayout();
				SetDockRedraw(true);
				ApplyWindowPermissions();
			}
		}

		/// <summary>
		/// Skipped in the designer, which has no live session. Without restore-down permission the
		/// form is forced maximized, the same rule that ResizeEnd and WndProc keep.
		/// </summary>
		private void ApplyWindowPermissions()
		{
			if(DesignMode)
				return;
			((Form)this).MinimizeBox = ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanMinimizeGateKeeper);
			this.CloseBox = ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanCloseGateKeeper);
			((Form)this).MaximizeBox = ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanRestoreDownGateKeeper);
			if(!((Form)this).MaximizeBox)
			{
				((Form)this).WindowState = FormWindowState.Maximized;
			}
			((BarItem)btnSlideShowSettings).Visibility = (ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanControlSlideshow)) ? BarItemVisibility.Always : BarItemVisibility.Never;
		}

		private void InitializeShell()
		{
			shellContext = new GateKeeperPanelFactory(dockManager, tabbedView, this, ribbonControl);
			ClientMetadataHolder.Initialize(shellContext);
			InitializeLayoutSet();
			// Remote client-control commands arrive through this event, possibly off the UI
			// thread; OnClientControlCommandReceived handles the thread switch.
			ClientSession.Current.Services.NotificationServices.ClientControlCommandReceived += new EventHandler<ClientControlCommandEventArgs>(OnClientControlCommandReceived);
		}

		private void InitializeIntegration()
		{
			IntegrationManager.InitializeIntegrationManager();
		}

		private void InitializeLayoutSet()
		{
			LayoutContext.LayoutSetStore.CurrentLayoutSetID = ClientSession.Current.Services.UtilityServices.GetLayoutSetForOperator(ClientSession.Current.CurrentOperator);
		}

		private void InitializeStatusBar()
		{
			// Clearing Info hides tooltips for bar items that render HTML captions, such as the
			// alert and warning counters.
			ToolTipController.DefaultController.GetActiveObjectInfo += delegate (object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
			{
				if(e.SelectedObject is BarItemLink barItemLink && barItemLink.Item.AllowHtmlText == DefaultBoolean.True)
				{
					e.Info = null;
				}
			};
			// The alert counter buttons are handed to the flasher here; MainForm_Shown later
			// attaches its alert query.
			siteFilter = new AlertStatusFlasher(btnUnclaimedAlerts, btnClaimedAlerts);
		}

		/// <summary>
		/// Uses the operator's saved skin and palette only when theme customising is permitted and
		/// a skin name is stored. Otherwise it falls back to the operator type's default skin with
		/// no palette; if the operator has no type, the skin name passed on is null.
		/// </summary>
		private void ApplyOperatorTheme()
		{
			bool flag = ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanCustomiseTheme);
			((BarItem)applicationTheme).Enabled = ((BarItem)applicationThemePalette).Enabled = flag;
			string text = ClientSession.Current.CurrentOperator.Theme;
			string text2 = ClientSession.Current.CurrentOperator.ThemePaletteName;
			if(string.IsNullOrEmpty(text) || !flag)
			{
				text = ClientSession.Current.CurrentOperator.OperatorType?.DefaultThemeName;
				text2 = null;
			}
			defaultLookAndFeel.LookAndFeel.SetSkinStyle(text, text2);
		}

		/// <summary>
		/// Any failure to store the theme is ignored, so the layout dialogs and the exit path carry
		/// on regardless.
		/// </summary>
		private void SaveOperatorTheme()
		{
			try
			{
				ClientSession.Current.Services.OperatorAdmin.UpdateCurrentOperatorTheme(defaultLookAndFeel.LookAndFeel.SkinName, defaultLookAndFeel.LookAndFeel.ActiveSvgPaletteName);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs once the window is visible, so any prompts it raises appear over the main form. num
		/// stays -1 unless the policy sets an expiry. Example: password set 80 days ago with a
		/// 90-day expiry gives (set + 90 − now).Days = 10, so the warning shows 10 days. An already
		/// expired password gives a negative number and no message.
		/// </summary>
		private void MainForm_Shown(object sender, EventArgs e)
		{
			ActionHelpers.UpdateRibbonVisibility(Ribbon);
			StartStatusUpdate();
			IAlertChangedQuery iAlertChangedQuery = ClientSession.Current.Services.AlertServices.CreateAlertChangedQuery();
			iAlertChangedQuery.InitializeGroups(ActionHelpers.GetAlertGroupIds());
			siteFilter.AttachQuery(iAlertChangedQuery);
			// A forced password change is only possible for built-in authentication; other modes
			// are not prompted.
			if(ClientSession.Current.CurrentOperator.PasswordExpired && ClientSession.Current.CurrentOperator.AuthenticationMode == AuthenticationMode.BuiltIn)
			{
				ShowChangePassword(true);
			}
			if(IsTwoFactorEnrollmentRequired())
			{
				EnrollTwoFactorAuth();
			}
			((BarItem)btnChangePassword).Enabled = ClientSession.Current.CurrentOperator.AuthenticationMode == AuthenticationMode.BuiltIn;
			SecurityPolicy securityPolicy = LoginParameters.DetermineRelevantSecurityPolicy(ClientSession.Current.DataServices.CreateQuery<SystemSettings>().FirstResult(), ClientSession.Current.CurrentOperator.OperatorType);
			int num = -1;
			if(securityPolicy != null && securityPolicy.AutomaticExpiryDays > 0)
			{
				num = (ClientSession.Current.CurrentOperator.DateTimePasswordLastSet.AddDays(securityPolicy.AutomaticExpiryDays) - DateTimeOffset.Now).Days;
			}
			if(num >= 0 && num < 14)
			{
				XtraMessageBox.Show(string.Format("Your password will expire in {0} days.", num), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Any dialog result other than OK ends the session and closes the window.
		/// </summary>
		private void EnrollTwoFactorAuth()
		{
			using XtraForm xtraForm = TwoFactorAuthHelper.ShowTwoFactorPrompt(ClientSession.Current.CurrentOperator);
			if(((Form)xtraForm).ShowDialog() != DialogResult.OK)
			{
				Shutdown();
				((Form)this).Close();
			}
		}

		/// <summary>
		/// True only when two-factor auth is switched on, the operator's relevant policy enforces
		/// it, and the operator is not enrolled; missing two-factor data counts as not enrolled.
		/// </summary>
		private bool IsTwoFactorEnrollmentRequired()
		{
			SystemSettings result = ClientSession.Current.DataServices.CreateQuery<SystemSettings>().FirstResult();
			if(result.TwoFactorAuthMode == TwoFactorAuthMode.None)
			{
				return false;
			}
			Operator currentOperator = ClientSession.Current.CurrentOperator;
			SecurityPolicy securityPolicy = LoginParameters.DetermineRelevantSecurityPolicy(result, currentOperator.OperatorType);
			if(securityPolicy != null && securityPolicy.Enforce2FA)
			{
				return !(currentOperator.TwoFactorAuthData?.Enrolled ?? false);
			}
			return false;
		}

		/// <summary>
		/// Runs UpdateStatusBar on a thread-pool task, which then marshals the caption updates back
		/// with BeginInvoke.
		/// </summary>
		private void StartStatusUpdate()
		{
			Task task = new(new System.Action(UpdateStatusBar));
			task.Start();
		}

		/// <summary>
		/// The navigation singleton is created with this form, then loaded and bound to the Current
		/// Site editor on the quick toolbar.
		/// </summary>
		private void InitializeNavigation()
		{
			NavigationState.CreateInstance(this);
			NavigationState.Instance.LoadNavigation();
			NavigationState.Instance.BindToolbarItem(barItemSiteEdit);
		}

		/// <summary>
		/// Calls the dock manager's non-public SetRedraw through reflection, passing the form and
		/// the flag. If the method is not found the call is skipped, but the form is refreshed
		/// either way.
		/// </summary>
		private void SetDockRedraw(bool redraw)
		{
			MethodInfo method = dockManager.GetType().GetMethod("SetRedraw", BindingFlags.Instance | BindingFlags.NonPublic);
			if(method != (MethodInfo)null)
			{
				method.Invoke(dockManager, new object[2] { this, redraw });
			}
			Refresh();
		}

		/// <summary>
		/// An Abort result from the dialog ends the session and closes the window.
		/// </summary>
		private void ShowChangePassword(bool forceChange = false)
		{
			using ChangePasswordForm changePasswordForm = new(forceChange);
			if(((Form)changePasswordForm).ShowDialog() == DialogResult.Abort)
			{
				Shutdown();
				((Form)this).Close();
			}
		}

		/// <summary>
		/// A close already cancelled by another handler is left alone. A close refused by CanClose
		/// is cancelled. Otherwise Shutdown runs before the form goes away.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(e.Cancel)
				return;
			if(!CanClose())
			{
				e.Cancel = true;
				return;
			}
			Shutdown();
		}

		/// <summary>
		/// Snaps the window back to maximized after a user resize when restore-down is not
		/// permitted.
		/// </summary>
		private void MainForm_ResizeEnd(object sender, System.EventArgs e)
		{
			if(!CanRestore() && ((Form)this).WindowState != FormWindowState.Maximized)
			{
				((Form)this).WindowState = FormWindowState.Maximized;
			}
		}

		/// <summary>
		/// Setting Result to zero and not calling the base swallows the command. Restore is only
		/// blocked while maximized, so restoring from minimized still works.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if(m.Msg != WM_SYSCOMMAND)
			{
				base.WndProc(ref m);
				return;
			}
			if(m.WParam.ToInt32() == SC_MINIMIZE && !CanMinimize())
			{
				m.Result = IntPtr.Zero;
				return;
			}
			if(m.WParam.ToInt32() == SC_RESTORE && !CanRestore() && ((Form)this).WindowState == FormWindowState.Maximized)
			{
				m.Result = IntPtr.Zero;
				return;
			}
			base.WndProc(ref m);
		}

		private bool CanClose()
		{
			if(!restartRequested)
			{
				return ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanCloseGateKeeper);
			}
			return true;
		}

		private bool CanMinimize()
		{
			return ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanMinimizeGateKeeper);
		}

		private bool CanRestore()
		{
			return ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanRestoreDownGateKeeper);
		}

		/// <summary>
		/// Background timers, the alert flasher and integration are stopped first. If the
		/// connection is lost, the app exits without saving or logging out, since both go through
		/// server services. Otherwise theme and layout are saved before CloseAllPanels, while the
		/// panels are still open, and logout comes last.
		/// </summary>
		private void Shutdown()
		{
			if(isShutDown)
				return;
			isShutDown = true;
			clientServices.StopTimer();
			statusPoller.StopHeartbeat();
			siteFilter.Shutdown();
			IntegrationManager.Instance.Shutdown();
			if(!ClientSession.Current.IsConnected)
			{
				Application.Exit();
				return;
			}
			layoutManager.Dispose();
			SaveLayoutOnExit();
			shellContext.CloseAllPanels();
			foreach(Form item in base.OwnedForms)
			{
				item.Close();
			}
			ClientSession.Current.Services.OperatorAdmin.Logout();
		}

		/// <summary>
		/// Layout precedence: the operator's preferred layout, then the operator type's, then
		/// personal layouts if permitted; without that permission the layout is reset. An operator
		/// with no personal layouts for this application type gets a new one named Default, saved
		/// before it is applied.
		/// </summary>
		private void LoadInitialLayout()
		{
			Layout layout = ClientSession.Current.CurrentOperator.PreferredLayoutGateKeeper;
			if(layout == null && ClientSession.Current.CurrentOperator.OperatorType != null)
			{
				layout = ClientSession.Current.CurrentOperator.OperatorType.PreferredLayoutGateKeeper;
			}
			if(layout != null)
			{
				ApplyLayout(layout, false);
				return;
			}
			if(!ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanUsePersonalLayouts))
			{
				ClientMetadataHolder.Instance.ResetLayout();
				return;
			}
			List<PersonalLayout> source = ClientSession.Current.DataServices.Query<PersonalLayout>().Where(
				Filter.And(
				Filter.Equal("Operator", ClientSession.Current.CurrentOperator),
				Filter.Equal("ApplicationType", ClientSession.Current.ApplicationType)
				)).List();
			if(source.Count == 0)
			{
				PersonalLayout obj = new()
				{
					Operator = ClientSession.Current.CurrentOperator,
					IsDefaultLayout = true,
					UpdateOnExit = true,
					Name = "Default",
					ApplicationType = ClientSession.Current.ApplicationType
				};
				layout = obj;
				ClientSession.Current.DataServices.SaveEntity(layout);
			}
			else
			{
				layout = source.FirstOrDefault((PersonalLayout personalLayout) => personalLayout.IsDefaultLayout);
			}
			ApplyLayout(layout, false);
		}

		/// <summary>
		/// After the shell applies a layout, the site filter items are re-added to the quick
		/// toolbar, because applying a layout can leave them out.
		/// </summary>
		public void ApplyLayout(Layout layout, bool reload)
		{
			shellContext.ApplyLayout(layout, reload);
			EnsureQuickToolbarLinks();
		}

		private void EnsureQuickToolbarLinks()
		{
			RibbonQuickToolbarItemLinkCollection quickToolbarItemLinks = Ribbon?.QuickToolbarItemLinks;
			List<BarItem> list = new List<BarItem>
			{
				(BarItem)barItemSiteEdit,
				(BarItem)barBtnUnfiltered,
				(BarItem)barBtnFilterToSite,
				(BarItem)barBtnFilterToSubsites
			};
			if(quickToolbarItemLinks != null)
			{
				// Items are matched by Id, so an item already on the toolbar is never added twice.
				foreach(BarItem item in list.Where((BarItem barItem) => quickToolbarItemLinks.FirstOrDefault((BarItemLink link) => link.Item.Id == barItem.Id) == null))
				{
					quickToolbarItemLinks.Add(item);
				}
			}
		}

		private void SaveLayoutOnExit()
		{
			SaveOperatorTheme();
			shellContext.SavePersonalLayoutOnExit(false);
		}

		private void btnViewMode_DownChanged(object sender, ItemClickEventArgs e)
		{
			// The check button's state sets whether floating panel captions show only on mouse
			// hover.
			dockManager.DockingOptions.ShowCaptionOnMouseHover = ((BarBaseButtonItem)btnViewMode).Down;
		}

		private void btnShowLogViewer_ItemClick(object sender, ItemClickEventArgs e)
		{
			IXLAVO.Integriti.Client.Util.LaunchLogViewer();
		}

		private void btnChangePassword_ItemClick(object sender, ItemClickEventArgs e)
		{
			ShowChangePassword();
		}

		/// <summary>
		/// restartRequested is set before CanClose so that logging out is allowed even without
		/// close permission.
		/// </summary>
		private void btnLogOut_ItemClick(object sender, ItemClickEventArgs e)
		{
			restartRequested = true;
			if(CanClose())
			{
				Shutdown();
				Application.Restart();
			}
		}

		private void btnQuit_ItemClick(object sender, ItemClickEventArgs e)
		{
			if(CanClose())
			{
				Shutdown();
				((Form)this).Close();
			}
		}

		/// <summary>
		/// Without the dock-layout permission, every drag-to-dock is cancelled.
		/// </summary>
		private void dockManager_StartDocking(object sender, DevExpress.XtraBars.Docking.DockPanelCancelEventArgs e)
		{
			if(!ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanChangeDockLayouts))
			{
				e.Cancel = true;
			}
		}

		private void ribbonControl_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Only items whose Tag holds an EntityTarget run a command; all other clicks are left
			// to their own handlers.
			if(e.Item.Tag is EntityTarget actionCommand)
			{
				actionCommand.Execute();
			}
		}

		/// <summary>
		/// F11 toggles full screen and Escape leaves it; in both cases the key is still passed to
		/// the base for normal processing.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == Keys.F11)
			{
				ClientMetadataHolder.Instance.ToggleFullScreen();
			}
			else if(keyData == Keys.Escape)
			{
				ClientMetadataHolder.Instance.ExitFullScreen();
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// The theme is saved before the dialog opens. Personal layouts are filtered by operator
		/// only, not by application type.
		/// </summary>
		public void ShowPersonalLayoutMenu()
		{
			SaveOperatorTheme();
			ManageLayoutsForm.ShowManageDialog(ClientSession.Current.DataServices.Query<PersonalLayout>().Where(Filter.Equal("Operator", ClientSession.Current.CurrentOperator)).List(), ClientMetadataHolder.Instance.LayoutId);
		}

		/// <summary>
		/// Lists every system layout, with no application-type filter, after saving the theme.
		/// </summary>
		public void ShowSystemLayoutMenu()
		{
			SaveOperatorTheme();
			ManageLayoutsForm.ShowManageDialog(ClientSession.Current.DataServices.Query<SystemLayout>().List(), ClientMetadataHolder.Instance.LayoutId);
		}

		public void ResetPersonalLayouts()
		{
			SaveOperatorTheme();
			ClientMetadataHolder.Instance.SaveTrackedLayout();
		}

		public void ResetSystemLayouts()
		{
			SaveOperatorTheme();
			LayoutSaver.SaveAsNew();
		}

		/// <summary>
		/// Offers system layouts for this application type, plus the operator's personal layouts
		/// when permitted. Cancelling the selector returns null and nothing changes; a chosen
		/// layout is applied with reload true.
		/// </summary>
		public void LoadLayoutFromDatabase()
		{
			List<Layout> list = new List<Layout>();
			List<SystemLayout> collection = ClientSession.Current.DataServices.Query<SystemLayout>().Where(Filter.Equal("ApplicationType", ClientSession.Current.ApplicationType)).List();
			list.AddRange(collection);
			if(ClientSession.Current.Permissions.IsFeaturePermitted((FeaturePermissions permissions) => permissions.CanUsePersonalLayouts))
			{
				List<PersonalLayout> collection2 = ClientSession.Current.DataServices.Query<PersonalLayout>().Where(Filter.And(Filter.Equal("Operator", ClientSession.Current.CurrentOperator), Filter.Equal("ApplicationType", ClientSession.Current.ApplicationType))).List();
				list.AddRange(collection2);
			}
			Layout layout = LayoutSelector.Show(list);
			if(layout != null)
			{
				using(new WaitFormScope(TS.TranslateFS("Loading Layout"), TS.Translate("Loading Layout from Database")))
				{
					SetDockRedraw(false);
					ApplyLayout(layout, true);
					SetDockRedraw(true);
				}
			}
		}

		/// <summary>
		/// Panels are closed before the reset. Errors from resetting the stored layout are ignored
		/// so the in-memory reset still runs, and the ribbon is expanded at the end.
		/// </summary>
		public void ResetLayoutToDefault()
		{
			using(new WaitFormScope(TS.TranslateFS("Resetting Layout"), TS.Translate("Resetting layout to Default")))
			{
				SetDockRedraw(false);
				shellContext.CloseAllPanels();
				Layout layout = ClientMetadataHolder.Instance.GetLayout();
				try
				{
					if(layout != null)
					{
						ActionHelpers.ResetLayout(layout);
					}
				}
				catch
				{
				}
				ClientMetadataHolder.Instance.ResetLayout();
				Ribbon.Minimized = false;
				SetDockRedraw(true);
			}
		}

		private void btnSilenceNoise_ItemClick(object sender, ItemClickEventArgs e)
		{
			layoutManager.StopSound();
		}

		/// <summary>
		/// Replaces the slideshow settings with the toggled result.
		/// </summary>
		private void btnSlideShowSettings_ItemClick(object sender, ItemClickEventArgs e)
		{
			shellContext.SlideShowManager.Settings = SlideShowToggler.Toggle(shellContext.SlideShowManager.Settings);
		}

		/// <summary>
		/// The last argument picks the alert list: false for unclaimed here, true for claimed in
		/// the handler below.
		/// </summary>
		private void btnUnclaimedAlerts_ItemClick(object sender, ItemClickEventArgs e)
		{
			shellContext.OpenAlertViewPanel((AlertView)null, true, false);
		}

		private void btnClaimedAlerts_ItemClick(object sender, ItemClickEventArgs e)
		{
			shellContext.OpenAlertViewPanel((AlertView)null, true, true);
		}

		private void btnSystemWarnings_ItemClick(object sender, ItemClickEventArgs e)
		{
			shellContext.OpenSystemWarningPanel(false);
		}

		/// <summary>
		/// Only commands whose recipient list contains this connection's id are handled. Off the UI
		/// thread, the handler re-queues itself with BeginInvoke. Only logout commands, including
		/// subclasses, are acted on; others are ignored.
		/// </summary>
		private void OnClientControlCommandReceived(object sender, ClientControlCommandEventArgs e)
		{
			if(e.Command.ToClientIds != null && e.Command.ToClientIds.Contains(ClientSession.Current.ClientConnectionId))
			{
				if(((Control)this).InvokeRequired)
				{
					((Control)this).BeginInvoke((Delegate)new EventHandler<ClientControlCommandEventArgs>(OnClientControlCommandReceived), new object[2]
					{
						sender,
						e
					});
				}
				else if(typeof(ClientControlLogoutCommand).IsAssignableFrom(e.Command.GetType()))
				{
					HandleLogoutCommand(e.Command as ClientControlLogoutCommand);
				}
			}
		}

		private void HandleLogoutCommand(ClientControlLogoutCommand command)
		{
			loginForm.HandleLogoutCommand(command);
		}

		/// <summary>
		/// The three filter modes map to UpdateItemVisibility as unfiltered (false, false), site
		/// only (true, false) and site with sub-sites (true, true).
		/// </summary>
		private void barBtnUnfiltered_ItemClick(object sender, ItemClickEventArgs e)
		{
			((BarBaseButtonItem)barBtnUnfiltered).Down = true;
			NavigationState.Instance.UpdateItemVisibility(false, false);
		}

		private void barBtnFilterToSite_ItemClick(object sender, ItemClickEventArgs e)
		{
			((BarBaseButtonItem)barBtnFilterToSite).Down = true;
			NavigationState.Instance.UpdateItemVisibility(true, false);
		}

		private void barBtnFilterToSubsites_ItemClick(object sender, ItemClickEventArgs e)
		{
			((BarBaseButtonItem)barBtnFilterToSubsites).Down = true;
			NavigationState.Instance.UpdateItemVisibility(true, true);
		}

		/// <summary>
		/// A true Tag forces the unfiltered mode. Otherwise whichever filter button is down is
		/// clicked again, so the visible items follow the newly chosen site.
		/// </summary>
		private void barItemSiteEdit_EditValueChanged(object sender, EventArgs e)
		{
			if(((BarItem)barItemSiteEdit).Tag is bool resetFilter && resetFilter)
			{
				((BarBaseButtonItem)barBtnUnfiltered).Down = true;
				barBtnUnfiltered_ItemClick(null, null);
			}
			else if(((BarBaseButtonItem)barBtnUnfiltered).Down)
			{
				barBtnUnfiltered_ItemClick(null, null);
			}
			else if(((BarBaseButtonItem)barBtnFilterToSite).Down)
			{
				barBtnFilterToSite_ItemClick(null, null);
			}
			else if(((BarBaseButtonItem)barBtnFilterToSubsites).Down)
			{
				barBtnFilterToSubsites_ItemClick(null, null);
			}
		}

		/// <summary>
		/// Runs on the background task: it reads the connection and operator there, then updates
		/// the captions on the UI thread. An empty display name falls back to the user name.
		/// </summary>
		private void UpdateStatusBar()
		{
			System.Net.EndPoint remoteEndPoint = ClientSession.Current.CurrentConnection.RemoteEndPoint;
			Operator currentOperator = ClientSession.Current.CurrentOperator;
			string displayName = currentOperator.Name.Length > 0 ? currentOperator.Name : currentOperator.UserName;
			BeginInvoke((System.Action)delegate
			{
				((BarItem)lblLoginStatus).Caption = TS.TranslateFS("Logged In as {0} (Connected to {1})", new object[2] { displayName, remoteEndPoint });
				((BarItem)lblVersionInfo).Caption = TS.TranslateFS("Integriti Client Version: {0}", new object[1] { IXLAVO.Util.Misc.GetApplicationVersionString() });
			});
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup for the ribbon, application menu, status bar, and dock and document
		/// managers. The three filter buttons share GroupIndex 1, so checking one unchecks the
		/// others. The close, shown and resize-end handlers are wired at the end.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			SuperToolTip superToolTip1 = new SuperToolTip();
			ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
			ribbonControl = new RibbonControl();
			applicationMenu = new ApplicationMenu(components);
			barHeaderItem1 = new BarHeaderItem();
			applicationTheme = new SkinDropDownButtonItem();
			applicationThemePalette = new SkinPaletteDropDownButtonItem();
			btnChangePassword = new BarButtonItem();
			btnLogOut = new BarButtonItem();
			btnQuit = new BarButtonItem();
			btnViewMode = new BarButtonItem();
			lblVersionInfo = new BarStaticItem();
			lblLoginStatus = new BarStaticItem();
			btnShowLogViewer = new BarButtonItem();
			btnSilenceNoise = new BarButtonItem();
			btnSlideShowSettings = new BarButtonItem();
			barStaticItem1 = new BarStaticItem();
			btnUnclaimedAlerts = new BarButtonItem();
			btnClaimedAlerts = new BarButtonItem();
			barItemSiteEdit = new BarEditItem();
			repositoryItemSiteTree = new RepositoryItemTreeListLookUpEdit();
			siteTreeList = new DevExpress.XtraTreeList.TreeList();
			colName = new TreeListColumn();
			barBtnUnfiltered = new BarButtonItem();
			barBtnFilterToSite = new BarButtonItem();
			barBtnFilterToSubsites = new BarButtonItem();
			btnSystemWarnings = new BarButtonItem();
			ribbonStatusBar = new RibbonStatusBar();
			dockManager = new CustomDockManager(components);
			documentManager = new DocumentManager(components);
			tabbedView = new TabbedView(components);
			defaultLookAndFeel = new DefaultLookAndFeel(components);
			((ISupportInitialize)ribbonControl).BeginInit();
			((ISupportInitialize)applicationMenu).BeginInit();
			((ISupportInitialize)repositoryItemSiteTree).BeginInit();
			((ISupportInitialize)siteTreeList).BeginInit();
			((ISupportInitialize)dockManager).BeginInit();
			((ISupportInitialize)documentManager).BeginInit();
			((ISupportInitialize)tabbedView).BeginInit();
			SuspendLayout();
			// 
			// ribbonControl
			// 
			ribbonControl.ApplicationButtonDropDownControl = applicationMenu;
			ribbonControl.ApplicationButtonText = null;
			ribbonControl.Categories.AddRange(new BarManagerCategory[] { new BarManagerCategory("System", new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96")) });
			ribbonControl.EmptyAreaImageOptions.ImagePadding = new Padding(26, 24, 26, 24);
			ribbonControl.ExpandCollapseItem.Id = 0;
			ribbonControl.Items.AddRange(new BarItem[] {
				ribbonControl.ExpandCollapseItem,
				ribbonControl.SearchEditItem,
				btnViewMode,
				lblVersionInfo,
				lblLoginStatus,
				btnChangePassword,
				btnLogOut,
				btnQuit,
				btnShowLogViewer,
				btnSilenceNoise,
				btnSlideShowSettings,
				barStaticItem1,
				btnUnclaimedAlerts,
				btnClaimedAlerts,
				barItemSiteEdit,
				barBtnUnfiltered,
				barBtnFilterToSite,
				barBtnFilterToSubsites,
				applicationTheme,
				applicationThemePalette,
				barHeaderItem1,
				btnSystemWarnings });
			ribbonControl.Location = new Point(0, 0);
			ribbonControl.Margin = new Padding(3, 2, 3, 2);
			ribbonControl.MaxItemId = 133;
			ribbonControl.Name = "ribbonControl";
			ribbonControl.OptionsMenuMinWidth = 283;
			ribbonControl.PageHeaderItemLinks.Add(btnShowLogViewer);
			ribbonControl.PageHeaderItemLinks.Add(btnSilenceNoise);
			ribbonControl.PageHeaderItemLinks.Add(btnSlideShowSettings);
			ribbonControl.QuickToolbarItemLinks.Add(barItemSiteEdit);
			ribbonControl.QuickToolbarItemLinks.Add(barBtnUnfiltered);
			ribbonControl.QuickToolbarItemLinks.Add(barBtnFilterToSite);
			ribbonControl.QuickToolbarItemLinks.Add(barBtnFilterToSubsites);
			ribbonControl.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemSiteTree });
			ribbonControl.RibbonStyle = RibbonControlStyle.Office2013;
			ribbonControl.SearchItemShortcut = new BarShortcut(Keys.Q | Keys.Alt);
			ribbonControl.ShowPageHeadersInFormCaption = DefaultBoolean.False;
			ribbonControl.ShowQatLocationSelector = false;
			ribbonControl.ShowSearchItem = true;
			ribbonControl.Size = new Size(1357, 58);
			ribbonControl.StatusBar = ribbonStatusBar;
			ribbonControl.ItemClick += new ItemClickEventHandler(ribbonControl_ItemClick);
			// 
			// applicationMenu
			// 
			applicationMenu.ItemLinks.Add(barHeaderItem1);
			applicationMenu.ItemLinks.Add(applicationTheme);
			applicationMenu.ItemLinks.Add(applicationThemePalette);
			applicationMenu.ItemLinks.Add(btnChangePassword, true);
			applicationMenu.ItemLinks.Add(btnLogOut, true);
			applicationMenu.ItemLinks.Add(btnQuit, true);
			applicationMenu.Name = "m_applicationMenu";
			applicationMenu.Ribbon = ribbonControl;
			// 
			// barHeaderItem1
			// 
			barHeaderItem1.Caption = TS.Translate("Theme");
			barHeaderItem1.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			barHeaderItem1.Id = 130;
			barHeaderItem1.Name = "barHeaderItem1";
			// 
			// applicationTheme
			// 
			applicationTheme.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			applicationTheme.Id = 128;
			applicationTheme.Name = "m_applicationTheme";
			// 
			// applicationThemePalette
			// 
			applicationThemePalette.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			applicationThemePalette.Id = 129;
			applicationThemePalette.Name = "m_applicationThemePalette";
			// 
			// btnChangePassword
			// 
			btnChangePassword.Caption = TS.Translate("Change Password");
			btnChangePassword.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			btnChangePassword.Description = TS.Translate("Change the password of the current operator");
			btnChangePassword.Id = 67;
			btnChangePassword.ImageOptions.SvgImage = ImageResources.DBEdit_Password;
			btnChangePassword.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.Full;
			btnChangePassword.Name = "btnChangePassword";
			btnChangePassword.ItemClick += new ItemClickEventHandler(btnChangePassword_ItemClick);
			// 
			// btnLogOut
			// 
			btnLogOut.Caption = TS.Translate("Log Out");
			btnLogOut.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			btnLogOut.Description = TS.Translate("Log Out of Integriti");
			btnLogOut.Id = 68;
			btnLogOut.ImageOptions.SvgImage = ImageResources.DBEdit_LogOut;
			btnLogOut.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.Full;
			btnLogOut.Name = "btnLogOut";
			btnLogOut.ItemClick += new ItemClickEventHandler(btnLogOut_ItemClick);
			// 
			// btnQuit
			// 
			btnQuit.Caption = TS.Translate("Quit");
			btnQuit.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			btnQuit.Description = TS.Translate("Close the Application");
			btnQuit.Id = 69;
			btnQuit.ImageOptions.SvgImage = ImageResources.DBEdit_Exit;
			btnQuit.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.Full;
			btnQuit.Name = "btnQuit";
			btnQuit.ItemClick += new ItemClickEventHandler(btnQuit_ItemClick);
			// 
			// btnViewMode
			// 
			btnViewMode.ButtonStyle = BarButtonStyle.Check;
			btnViewMode.Caption = TS.Translate("Hide Floating Panel Titlebars");
			btnViewMode.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			btnViewMode.Id = 62;
			btnViewMode.Name = "m_btnViewMode";
			btnViewMode.VisibleInSearchMenu = false;
			btnViewMode.DownChanged += new ItemClickEventHandler(btnViewMode_DownChanged);
			// 
			// lblVersionInfo
			// 
			lblVersionInfo.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			lblVersionInfo.Id = 65;
			lblVersionInfo.Name = "lblVersionInfo";
			lblVersionInfo.VisibleInSearchMenu = false;
			// 
			// lblLoginStatus
			// 
			lblLoginStatus.Alignment = BarItemLinkAlignment.Right;
			lblLoginStatus.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			lblLoginStatus.Id = 66;
			lblLoginStatus.Name = "lblLoginStatus";
			lblLoginStatus.VisibleInSearchMenu = false;
			// 
			// btnShowLogViewer
			// 
			btnShowLogViewer.Caption = TS.Translate("Show Log Viewer");
			btnShowLogViewer.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			btnShowLogViewer.Id = 80;
			btnShowLogViewer.ImageOptions.Image = ImageResources.DBEdit_Log_Viewer_16x16;
			btnShowLogViewer.Name = "btnShowLogViewer";
			toolTipTitleItem1.Text = TS.Translate("Show Log Viewer");
			superToolTip1.Items.Add(toolTipTitleItem1);
			btnShowLogViewer.SuperTip = superToolTip1;
			btnShowLogViewer.ItemClick += new ItemClickEventHandler(btnShowLogViewer_ItemClick);
			// 
			// btnSilenceNoise
			// 
			btnSilenceNoise.Caption = TS.Translate("Silence Audio");
			btnSilenceNoise.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			btnSilenceNoise.Id = 91;
			btnSilenceNoise.ImageOptions.Image = ImageResources.mute_16x16;
			btnSilenceNoise.Name = "btnSilenceNoise";
			btnSilenceNoise.ItemClick += new ItemClickEventHandler(btnSilenceNoise_ItemClick);
			// 
			// btnSlideShowSettings
			// 
			btnSlideShowSettings.Caption = TS.Translate("Slide Show Settings");
			btnSlideShowSettings.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			btnSlideShowSettings.Id = 100;
			btnSlideShowSettings.ImageOptions.Image = ImageResources.DBEdit_Slide_Show_16x16;
			btnSlideShowSettings.Name = "btnSlideShowSettings";
			btnSlideShowSettings.ItemClick += new ItemClickEventHandler(btnSlideShowSettings_ItemClick);
			// 
			// barStaticItem1
			// 
			barStaticItem1.Alignment = BarItemLinkAlignment.Right;
			barStaticItem1.Caption = TS.Translate("Alerts -");
			barStaticItem1.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			barStaticItem1.Id = 101;
			barStaticItem1.ImageOptions.Image = ImageResources.DBEdit_Alert_16x16;
			barStaticItem1.Name = "barStaticItem1";
			barStaticItem1.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			// 
			// btnUnclaimedAlerts
			// 
			btnUnclaimedAlerts.Alignment = BarItemLinkAlignment.Right;
			btnUnclaimedAlerts.AllowHtmlText = DefaultBoolean.True;
			btnUnclaimedAlerts.Caption = TS.Translate("<backcolor=red><color=white><b> Unclaimed: 0 </b></color></backcolor>");
			btnUnclaimedAlerts.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			btnUnclaimedAlerts.Id = 102;
			btnUnclaimedAlerts.ItemInMenuAppearance.Normal.BackColor = Color.Red;
			btnUnclaimedAlerts.ItemInMenuAppearance.Normal.Options.UseBackColor = true;
			btnUnclaimedAlerts.Name = "btnUnclaimedAlerts";
			btnUnclaimedAlerts.VisibleInSearchMenu = false;
			btnUnclaimedAlerts.ItemClick += new ItemClickEventHandler(btnUnclaimedAlerts_ItemClick);
			// 
			// btnClaimedAlerts
			// 
			btnClaimedAlerts.Alignment = BarItemLinkAlignment.Right;
			btnClaimedAlerts.AllowHtmlText = DefaultBoolean.True;
			btnClaimedAlerts.Caption = TS.Translate("<backcolor=orange><color=white><b> Claimed: 0 </b></color></backcolor>");
			btnClaimedAlerts.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			btnClaimedAlerts.Id = 103;
			btnClaimedAlerts.ItemInMenuAppearance.Normal.BackColor = Color.FromArgb(255, 128, 0);
			btnClaimedAlerts.ItemInMenuAppearance.Normal.Options.UseBackColor = true;
			btnClaimedAlerts.Name = "btnClaimedAlerts";
			btnClaimedAlerts.VisibleInSearchMenu = false;
			btnClaimedAlerts.ItemClick += new ItemClickEventHandler(btnClaimedAlerts_ItemClick);
			// 
			// barItemSiteEdit
			// 
			barItemSiteEdit.Caption = TS.Translate("Current Site   ");
			barItemSiteEdit.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			barItemSiteEdit.Edit = repositoryItemSiteTree;
			barItemSiteEdit.EditWidth = 250;
			barItemSiteEdit.Id = 126;
			barItemSiteEdit.Name = "barItemSiteEdit";
			barItemSiteEdit.VisibleInSearchMenu = false;
			barItemSiteEdit.EditValueChanged += new EventHandler(barItemSiteEdit_EditValueChanged);
			// 
			// repositoryItemSiteTree
			// 
			repositoryItemSiteTree.AutoHeight = false;
			repositoryItemSiteTree.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
			repositoryItemSiteTree.DisplayMember = "Name";
			repositoryItemSiteTree.KeyMember = "Key";
			repositoryItemSiteTree.Name = "repositoryItemSiteTree";
			repositoryItemSiteTree.NullText = "No Site Selected";
			repositoryItemSiteTree.TreeList = siteTreeList;
			// 
			// siteTreeList
			// 
			siteTreeList.Columns.AddRange(new TreeListColumn[] { colName });
			siteTreeList.KeyFieldName = "Key";
			siteTreeList.Location = new Point(0, 0);
			siteTreeList.Name = "m_navBarTreeLookupEdit";
			siteTreeList.OptionsBehavior.PopulateServiceColumns = true;
			siteTreeList.OptionsView.ShowIndentAsRowStyle = true;
			siteTreeList.ParentFieldName = "ParentKey";
			siteTreeList.Size = new Size(400, 200);
			siteTreeList.TabIndex = 0;
			// 
			// colName
			// 
			colName.FieldName = "Name";
			colName.Name = "colName";
			colName.Visible = true;
			colName.VisibleIndex = 0;
			// 
			// barBtnUnfiltered
			// 
			barBtnUnfiltered.ButtonStyle = BarButtonStyle.Check;
			barBtnUnfiltered.Caption = TS.Translate("Unfiltered");
			barBtnUnfiltered.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			barBtnUnfiltered.GroupIndex = 1;
			barBtnUnfiltered.Id = 196;
			barBtnUnfiltered.ImageOptions.SvgImage = ImageResources.FilterDisable;
			barBtnUnfiltered.Name = "barBtnUnfiltered";
			barBtnUnfiltered.ItemClick += new ItemClickEventHandler(barBtnUnfiltered_ItemClick);
			// 
			// barBtnFilterToSite
			// 
			barBtnFilterToSite.ButtonStyle = BarButtonStyle.Check;
			barBtnFilterToSite.Caption = TS.Translate("Filter to Site");
			barBtnFilterToSite.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			barBtnFilterToSite.GroupIndex = 1;
			barBtnFilterToSite.Id = 197;
			barBtnFilterToSite.ImageOptions.SvgImage = ImageResources.FilterEnable;
			barBtnFilterToSite.Name = "barBtnFilterToSite";
			barBtnFilterToSite.ItemClick += new ItemClickEventHandler(barBtnFilterToSite_ItemClick);
			// 
			// barBtnFilterToSubsites
			// 
			barBtnFilterToSubsites.ButtonStyle = BarButtonStyle.Check;
			barBtnFilterToSubsites.Caption = TS.Translate("Filter to Sub-Sites");
			barBtnFilterToSubsites.CategoryGuid = new Guid("ae87c07c-3816-40c8-839c-4b3abaf19a96");
			barBtnFilterToSubsites.GroupIndex = 1;
			barBtnFilterToSubsites.Id = 198;
			barBtnFilterToSubsites.ImageOptions.SvgImage = ImageResources.FilterSubItems;
			barBtnFilterToSubsites.Name = "barBtnFilterToSubsites";
			barBtnFilterToSubsites.ItemClick += new ItemClickEventHandler(barBtnFilterToSubsites_ItemClick);
			// 
			// btnSystemWarnings
			// 
			btnSystemWarnings.Alignment = BarItemLinkAlignment.Right;
			btnSystemWarnings.AllowHtmlText = DefaultBoolean.True;
			btnSystemWarnings.Caption = TS.Translate("<backcolor=gold><color=black><b> System Warnings: 0 </b></color></backcolor>");
			btnSystemWarnings.Id = 132;
			btnSystemWarnings.ImageOptions.SvgImage = ImageResources.DBEdit_Warning;
			btnSystemWarnings.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.Full;
			btnSystemWarnings.Name = "btnSystemWarnings";
			btnSystemWarnings.VisibleInSearchMenu = false;
			btnSystemWarnings.ItemClick += new ItemClickEventHandler(btnSystemWarnings_ItemClick);
			// 
			// ribbonStatusBar
			// 
			ribbonStatusBar.ItemLinks.Add(lblVersionInfo);
			ribbonStatusBar.ItemLinks.Add(btnSystemWarnings, true);
			ribbonStatusBar.ItemLinks.Add(barStaticItem1);
			ribbonStatusBar.ItemLinks.Add(btnUnclaimedAlerts);
			ribbonStatusBar.ItemLinks.Add(btnClaimedAlerts);
			ribbonStatusBar.ItemLinks.Add(lblLoginStatus, true);
			ribbonStatusBar.Location = new Point(0, 533);
			ribbonStatusBar.Margin = new Padding(3, 2, 3, 2);
			ribbonStatusBar.Name = "ribbonStatusBar";
			ribbonStatusBar.Ribbon = ribbonControl;
			ribbonStatusBar.Size = new Size(1357, 24);
			// 
			// dockManager
			// 
			dockManager.Form = this;
			dockManager.TopZIndexControls.AddRange(new string[] {
				"DevExpress.XtraBars.BarDockControl",
				"DevExpress.XtraBars.StandaloneBarDockControl",
				"System.Windows.Forms.StatusBar",
				"DevExpress.XtraBars.Ribbon.RibbonStatusBar",
				"DevExpress.XtraBars.Ribbon.RibbonControl" });
			dockManager.StartDocking += new DevExpress.XtraBars.Docking.DockPanelCancelEventHandler(dockManager_StartDocking);
			// 
			// documentManager
			// 
			documentManager.MdiParent = this;
			documentManager.MenuManager = ribbonControl;
			documentManager.View = tabbedView;
			documentManager.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] { tabbedView });
			// 
			// tabbedView
			// 
			tabbedView.DocumentProperties.AllowPin = true;
			tabbedView.EnableFreeLayoutMode = DefaultBoolean.True;
			// 
			// MainForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(1357, 557);
			Controls.Add(ribbonStatusBar);
			Controls.Add(ribbonControl);
			IconOptions.Icon = (Icon)resources.GetObject("frmMain.IconOptions.Icon");
			IsMdiContainer = true;
			Margin = new Padding(3, 2, 3, 2);
			Name = "frmMain";
			Ribbon = ribbonControl;
			StatusBar = ribbonStatusBar;
			Text = TS.Translate("Northwind Integriti GateKeeper");
			WindowState = FormWindowState.Maximized;
			FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
			Shown += new EventHandler(MainForm_Shown);
			ResizeEnd += new EventHandler(MainForm_ResizeEnd);
			((ISupportInitialize)ribbonControl).EndInit();
			((ISupportInitialize)applicationMenu).EndInit();
			((ISupportInitialize)repositoryItemSiteTree).EndInit();
			((ISupportInitialize)siteTreeList).EndInit();
			((ISupportInitialize)dockManager).EndInit();
			((ISupportInitialize)documentManager).EndInit();
			((ISupportInitialize)tabbedView).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
