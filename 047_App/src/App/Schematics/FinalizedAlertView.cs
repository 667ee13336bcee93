/*
 * A grid control, built on ActionListControl, that lists finalized alerts and narrows them by how
 * recently they were updated and by the operator's alert groups. Load, the duration spinner and
 * the time-unit combo all schedule RefreshGridView through one shared throttle. RefreshGridView
 * rebuilds the filter and then either binds a new Alert query or swaps the filter on the existing
 * one. The right-click menu is rebuilt from the current row's instance commands just before it
 * opens, and its items dispatch against the focused row and the selection. The pause button
 * toggles RefreshHost.IsBusy.
 */
namespace App.Schematics;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

public class FinalizedAlertView : ActionListControl
{
	private FilterExpression _filterexpression = null;
	private IContainer components;
	private BarManager barManager;
	private Bar toolsBar;
	private BarDockControl barDockControlTop;
	private BarDockControl barDockControlBottom;
	private BarDockControl barDockControlLeft;
	private BarDockControl barDockControlRight;
	private PopupMenu contextMenu;
	private BarStaticItem m_staticTextLabel;
	private BarEditItem m_timeUnitSelectionBarEditItem;
	private RepositoryItemImageComboBox repositoryItemImageComboBox1;
	private BarEditItem m_durationSelectionBarEditItem;
	private RepositoryItemSpinEdit repositoryItemSpinEdit1;
	private BarButtonItem btnOpenFinalizedAlertButton;
	private BarButtonItem btnPauseButton;
	private BarButtonItem btnPrintFinalizedAlertDetails;
	/// <summary>
	/// Holds the command buttons currently in the context menu, so each rebuild can unhook and
	/// remove them before adding new ones.
	/// </summary>
	private List<BarItem> m_contextMenuBarItems = new List<BarItem>();
	/// <summary>
	/// Shared by Load and both toolbar editors, so rapid changes collapse into fewer refreshes;
	/// StopRefreshTimer disposes it.
	/// </summary>
	private ThrottledAction _throttleLoads = new ThrottledAction(TimeSpan.FromMilliseconds(300));
	/// <summary>
	/// Filled in the constructor by RefreshUserGroupList and used by the group clause of the grid
	/// filter.
	/// </summary>
	private List<AlertGroup> m_userGroups = new List<AlertGroup>();

	/// <summary>
	/// FinalizedAlertView constructor
	/// Initializes UI elements and sets up initial values for controls.
	/// </summary>
	public FinalizedAlertView()
	{
		InitializeComponent();
		// The permission check is skipped in the designer; a refusal here only shows a message,
		// and RefreshGridView itself returns before loading anything.
		if(LicenseManager.UsageMode != LicenseUsageMode.Designtime)
		{
			// We check the if we should allow the current operator to view the Alert UI
			if(!ClientContext.ClientSession.Permissions.IsFeaturePermitted(f => f.CanViewFinalizedAlerts))
			{
				XtraMessageBox.Show(TS.Translate("Viewing of finalized Alerts is not permitted for the currently logged in operator"), TS.Translate("Unable to View Finalized Alerts"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		RefreshUserGroupList();
		base.GridView.DoubleClick += new EventHandler(this.GridView_DoubleClick);
		base.GridView.MouseUp += new MouseEventHandler(this.GridView_MouseUp);
		ActionHelpers.PopulateEnumItems((RepositoryItemImageComboBox)this.m_timeUnitSelectionBarEditItem.Edit, typeof(TimePeriods));
		this.m_timeUnitSelectionBarEditItem.EditValue = TimePeriods.Hours;
		this.m_durationSelectionBarEditItem.EditValue = 1;
	}

	public int DurationValue
	{
		// The spinner allows whole numbers from 1 to 3650, so the conversion normally yields an
		// int in that range.
		get => Convert.ToInt32(this.m_durationSelectionBarEditItem.EditValue);
		set => this.m_durationSelectionBarEditItem.EditValue = value;
	}

	public TimePeriods TimeUnit
	{
		// Unboxes EditValue directly, so it must hold a TimePeriods value; the constructor sets
		// Hours.
		get => (TimePeriods)this.m_timeUnitSelectionBarEditItem.EditValue;
		set => this.m_timeUnitSelectionBarEditItem.EditValue = value;
	}

	public override bool LiveRefreshPaused
	{
		// Reads as not paused when there is no RefreshHost; the setter goes through OnPauseTick,
		// which ignores unchanged values.
		get => RefreshHost?.IsBusy ?? false;
		set => OnPauseTick(value);
	}


	public string LayoutXml
	{
		get
		{
			// The stream is rewound after saving so the reader starts at the beginning of the
			// layout XML.
			using var stream = new System.IO.MemoryStream();
			GridView.SaveLayoutToStream(stream);
			stream.Seek(0, System.IO.SeekOrigin.Begin);
			return new System.IO.StreamReader(stream).ReadToEnd();
		}
		set
		{
			// The setter encodes the XML as UTF-8 and lets the base class restore the layout from
			// that stream.
			var stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(value));
			base.RestoreLayoutFromStream(stream);
		}
	}

	public FilterExpression ExtraFilter
	{
		get => _filterexpression;
		set
		{
			// Setting the extra filter refreshes at once rather than through the throttle.
			_filterexpression = value;
			RefreshGridView();
		}
	}

	private void ctlOperatorGrid_Load(object sender, EventArgs e)
	{
		// Skips loading when the control has no parent form or the entity registry is not yet
		// available.
		if(this.ParentForm == null || !EntityInfo.HasRegistry)
		{
			return;
		}
		_throttleLoads.Debounce(() =>
		{
			this.RefreshGridView();
		}, false);
	}

	private void RefreshUserGroupList()
	{
		m_userGroups = ClientContext.ClientSession.DataServices.ListAll<AlertGroup>();
	}

	/// <summary>
	/// This is the main refresh command to get data.
	/// </summary>
	private void RefreshGridView()
	{
		// Check if they have permissions to view Finalized alerts
		if (!ClientContext.ClientSession.Permissions.IsFeaturePermitted(p => p.CanViewFinalizedAlerts))
		{
			return;
		}

		this.RefreshType = EntityRefreshTypes.Alerts;
		// With the defaults of 1 and Hours, the time clause compares DateTimeUpdated, using
		// greater-or-equal, against a dynamic time built from those two values.
		var filterExp = Filter.And
		(
			Filter.Equal("State", Alert.AlertStates.Finalized)
		);
		var timeFilter = Filter.Or(
			Filter.DynamicTime(OperatorType.GreaterOrEqual, "DateTimeUpdated",
								this.TimeUnit, this.DurationValue)
		);
		// The group clause that follows admits alerts whose Groups hold no AlertGroup ID at all,
		// or that share a group with m_userGroups.
		filterExp.SubExpressions.Add(timeFilter);

		// Users can only see Alerts that have been given a GroupOrOwner
		filterExp.SubExpressions.Add(
			Filter.Or(
				Filter.Not(Filter.CollectionContains("Groups", Filter.Subquery(typeof(AlertGroup), "ID"))),
				Filter.CollectionContains("Groups", m_userGroups)
			)
		);

		if (this.ExtraFilter != null)
		{
			filterExp.SubExpressions.Add(this.ExtraFilter);
		}
		// The first refresh binds a ListQuery over Alert; later refreshes only replace
		// FilterExpression on that binding.
		if (this.AssignedType != typeof(Alert))
		{
			this.SetDataSource(new App.Grid.ListQuery(typeof(Alert), filterExp));
		}
		else
		{
			this.FilterExpression = filterExp;
		}
	}

	/// <summary>
	/// Runs before the context menu opens; if the current entity is not a DBObject, the menu keeps
	/// its previous items.
	/// </summary>
	private void OnViewDisplaySettingsChanged(object sender, CancelEventArgs e)
	{
		var dbObject = this.CurrentEntity as DBObject;
		if (dbObject == null)
		{
			return;
		}
		this.barManager.BeginUpdate();
		try
		{
			foreach (var item in m_contextMenuBarItems)
			{
				// Handlers are unhooked before the items are removed, so a rebuilt menu never
				// fires a click twice.
				item.ItemClick -= new ItemClickEventHandler(this.OnContextMenuItemClick);
				this.barManager.Items.Remove(item);
			}
			m_contextMenuBarItems.Clear();

			foreach (var cmd in EntityInfo.Registry.GetInstanceCommands(dbObject))
			{
				var button = new DevExpress.XtraBars.BarButtonItem(barManager, cmd.Caption);
				button.Tag = cmd.Command;
				button.ItemClick += new ItemClickEventHandler(this.OnContextMenuItemClick);
				button.ImageOptions.Image = cmd.Icon;
				button.ImageOptions.SvgImage = cmd.IconSvg;
				button.ImageOptions.SvgImageColorizationMode = DevExpress.Utils.SvgImageColorizationMode.CommonPalette;
				m_contextMenuBarItems.Add(button);

				var persistInfo = this.contextMenu.AddItem(button);
				persistInfo.BeginGroup = cmd.BeginsGroup;
				// Commands flagged Disable get a bold font.
				if (cmd.CommandType.HasFlag(CommandFlags.Disable))
				{
					persistInfo.Item.ItemAppearance.Normal.Font = new System.Drawing.Font(persistInfo.Font, System.Drawing.FontStyle.Bold);
				}
			}

		}
		finally
		{
			barManager.EndUpdate();
		}
	}

	private void GridView_MouseUp(object sender, MouseEventArgs e)
	{
		var hitInfo = base.GridView.CalcHitInfo(e.Location);
		// Only right clicks on a data cell open the menu; negative row handles, which are not data
		// rows, are ignored.
		if (e.Button != MouseButtons.Right ||
			!hitInfo.InRowCell || hitInfo.RowHandle < 0
			)
		{
			return;
		}
		contextMenu.ShowPopup(Control.MousePosition);
	}

	private void OnContextMenuItemClick(object sender, ItemClickEventArgs e)
	{
		try
		{
			// Buttons built in OnViewDisplaySettingsChanged carry their command in Tag; any other
			// tag does nothing.
			var buttonInfo = e.Item.Tag as EntityTarget;
			if (buttonInfo == null)
			{
				return;
			}
			var focusedRowObject = GridView.GetFocusedRow();
			var selectedObjectsCollection = GetSelectedObjectsList<DBObject>();
			ActionHelpers.DispatchCommand(buttonInfo, focusedRowObject, selectedObjectsCollection);
		}
		catch (System.Security.SecurityException security)
		{
			System.Windows.Forms.MessageBox.Show(security.Message,TS.Translate("Cannot issue control action"));
		}
	}

	private void GridView_DoubleClick(object sender, EventArgs e)
	{
		// Passes null when the current entity is not an Alert.
		ClientMetadataHolder.Instance.ShowObject(this.CurrentEntity as Alert);
	}

	private void ViewDurationRefreshTimer_EditValueChanged(object sender, EventArgs e)
	{
		// Duration edits use DebounceWithNagles with an extra argument, while time-unit edits and
		// Load use plain Debounce.
		this._throttleLoads.DebounceWithNagles(() =>
		{
			this.RefreshGridView();
		}, 60000u);
	}

	private void TimeUnitsComboBox_EditValueChanged(object sender, EventArgs e)
	{
		this._throttleLoads.Debounce(() =>
		{
			this.RefreshGridView();
		}, false);
	}

	private void OpenFinalisedAlert_Click(object sender, ItemClickEventArgs e)
	{
		ClientMetadataHolder.Instance.ShowObject(GridView.GetFocusedRow());
	}

	private void OnPrintFinalizedAlerts(object sender, ItemClickEventArgs e)
	{
		// The print title is built from the display name of the host's element type.
		DBObjectTypeInfo dbInfo = DBObjectTypeInfo.Get(RefreshHost.ElementType);
		String printDocumentTitle = TS.TranslateFS("DorteVio Integriti {0} Listing", dbInfo.DisplayName);
		ActionHelpers.ResetGridView(((BaseView)GridView).GridControl, ((UserLookAndFeel)this.LookAndFeel).ActiveLookAndFeel, printDocumentTitle);
	}

	private void OnPauseTick(object sender, ItemClickEventArgs e)
	{
		LiveRefreshPaused = !LiveRefreshPaused;
	}

	private void OnPauseTick(bool tickEnabled)
	{
		// Returns when there is no host or the state already matches, so the hint and image change
		// only on a real transition. A paused view shows the play image.
		if (RefreshHost == null || RefreshHost.IsBusy == tickEnabled)
		{
			return;
		}

		// Update the Label text to show the current pause state
		this.btnPauseButton.Hint = TS.TranslateFS(
			"Live Refresh is {0}.\r\nPress to {1} live refresh.",
			tickEnabled ? TS.Translate("Paused") : TS.Translate("Enabled"),
			tickEnabled ? TS.Translate("enable") : TS.Translate("pause"));

		// Update the button image to match to the state
		this.btnPauseButton.ImageOptions.Image =
			tickEnabled ? ImageResources.DBEdit_Play_16x16 :
			ImageResources.DBEdit_Pause_16x16;

		RefreshHost.IsBusy = tickEnabled;
	}

	/// <summary>
	/// Stops the timer for any spinners or updaters that may need to update when data changes
	/// </summary>
	public void StopRefreshTimer()
	{
		// Dispose calls this whatever the value of disposing, before disposing the components.
		this._throttleLoads.Dispose();
	}

	protected override void Dispose(bool disposing)
	{
		StopRefreshTimer();
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Sets up the toolbar (pause, duration, time unit, open, print), the context menu whose
	/// BeforePopup rebuilds its items, and the Load handler.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.barManager = new DevExpress.XtraBars.BarManager(this.components);
		this.toolsBar = new DevExpress.XtraBars.Bar();
		this.btnPauseButton = new DevExpress.XtraBars.BarButtonItem();
		this.m_durationSelectionBarEditItem = new DevExpress.XtraBars.BarEditItem();
		this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
		this.m_timeUnitSelectionBarEditItem = new DevExpress.XtraBars.BarEditItem();
		this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
		this.btnOpenFinalizedAlertButton = new DevExpress.XtraBars.BarButtonItem();
		this.btnPrintFinalizedAlertDetails = new DevExpress.XtraBars.BarButtonItem();
		this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
		this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
		this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
		this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
		this.m_staticTextLabel = new DevExpress.XtraBars.BarStaticItem();
		this.contextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
		((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.contextMenu)).BeginInit();
		this.SuspendLayout();
		// 
		// barManager
		// 
		this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
			this.toolsBar});
		this.barManager.DockControls.Add(this.barDockControlTop);
		this.barManager.DockControls.Add(this.barDockControlBottom);
		this.barManager.DockControls.Add(this.barDockControlLeft);
		this.barManager.DockControls.Add(this.barDockControlRight);
		this.barManager.Form = this;
		this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.m_timeUnitSelectionBarEditItem,
			this.m_durationSelectionBarEditItem,
			this.btnOpenFinalizedAlertButton,
			this.btnPauseButton,
			this.btnPrintFinalizedAlertDetails});
		this.barManager.MaxItemId = 31;
		this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemImageComboBox1,
			this.repositoryItemSpinEdit1});
		// 
		// toolsBar
		// 
		this.toolsBar.BarName = "Tools";
		this.toolsBar.DockCol = 0;
		this.toolsBar.DockRow = 0;
		this.toolsBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
		this.toolsBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.btnPauseButton, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.m_durationSelectionBarEditItem),
			new DevExpress.XtraBars.LinkPersistInfo(this.m_timeUnitSelectionBarEditItem),
			new DevExpress.XtraBars.LinkPersistInfo(this.btnOpenFinalizedAlertButton),
			new DevExpress.XtraBars.LinkPersistInfo(this.btnPrintFinalizedAlertDetails)});
		this.toolsBar.OptionsBar.AllowQuickCustomization = false;
		this.toolsBar.OptionsBar.DrawDragBorder = false;
		this.toolsBar.OptionsBar.UseWholeRow = true;
		this.toolsBar.Text = TS.Translate("Tools");
		// 
		// btnPauseButton
		// 
		this.btnPauseButton.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
		this.btnPauseButton.Caption = TS.Translate("Live Refresh Pause/Enable");
		this.btnPauseButton.Id = 29;
		this.btnPauseButton.ImageOptions.Image = ImageResources.DBEdit_Pause_16x16;
		this.btnPauseButton.Name = "btnPauseButton1";
		this.btnPauseButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPauseTick);
		// 
		// m_durationSelectionBarEditItem
		// 
		this.m_durationSelectionBarEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
		this.m_durationSelectionBarEditItem.Caption = TS.Translate("Last Updated:");
		this.m_durationSelectionBarEditItem.Edit = this.repositoryItemSpinEdit1;
		this.m_durationSelectionBarEditItem.Hint = "Number Of Time Units";
		this.m_durationSelectionBarEditItem.Id = 27;
		this.m_durationSelectionBarEditItem.Name = "m_durationSelectionBarEditItem";
		this.m_durationSelectionBarEditItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
		this.m_durationSelectionBarEditItem.EditValueChanged += new System.EventHandler(this.ViewDurationRefreshTimer_EditValueChanged);
		// 
		// repositoryItemSpinEdit1
		// 
		this.repositoryItemSpinEdit1.AutoHeight = false;
		this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
		this.repositoryItemSpinEdit1.IsFloatValue = false;
		this.repositoryItemSpinEdit1.Mask.EditMask = "N00";
		this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
			3650,
			0,
			0,
			0});
		this.repositoryItemSpinEdit1.MinValue = new decimal(new int[] {
			1,
			0,
			0,
			0});
		this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
		// 
		// m_timeUnitSelectionBarEditItem
		// 
		this.m_timeUnitSelectionBarEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
		this.m_timeUnitSelectionBarEditItem.Edit = this.repositoryItemImageComboBox1;
		this.m_timeUnitSelectionBarEditItem.Hint = "Time Units";
		this.m_timeUnitSelectionBarEditItem.Id = 26;
		this.m_timeUnitSelectionBarEditItem.Name = "m_timeUnitSelectionBarEditItem";
		this.m_timeUnitSelectionBarEditItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
		this.m_timeUnitSelectionBarEditItem.Size = new System.Drawing.Size(80, 0);
		this.m_timeUnitSelectionBarEditItem.EditValueChanged += new System.EventHandler(this.TimeUnitsComboBox_EditValueChanged);
		// 
		// repositoryItemImageComboBox1
		// 
		this.repositoryItemImageComboBox1.AutoHeight = false;
		this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
		this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
		// 
		// btnOpenFinalizedAlertButton
		// 
		this.btnOpenFinalizedAlertButton.Caption = TS.Translate("Open");
		this.btnOpenFinalizedAlertButton.Id = 28;
		this.btnOpenFinalizedAlertButton.ImageOptions.Image = ImageResources.DBEdit_Alert_Summary_16x16;
		this.btnOpenFinalizedAlertButton.Name = "btnOpenFinalizedAlertButton1";
		this.btnOpenFinalizedAlertButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
		this.btnOpenFinalizedAlertButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OpenFinalisedAlert_Click);
		// 
		// btnPrintFinalizedAlertDetails
		// 
		this.btnPrintFinalizedAlertDetails.Caption = TS.Translate("Print/Export CSV");
		this.btnPrintFinalizedAlertDetails.Id = 30;
		this.btnPrintFinalizedAlertDetails.ImageOptions.Image = ImageResources.DBEdit_Print_16x16;
		this.btnPrintFinalizedAlertDetails.Name = "btnPrintFinalizedAlertDetails";
		this.btnPrintFinalizedAlertDetails.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
		this.btnPrintFinalizedAlertDetails.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPrintFinalizedAlerts);
		// 
		// barDockControlTop
		// 
		this.barDockControlTop.CausesValidation = false;
		this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
		this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
		this.barDockControlTop.Manager = this.barManager;
		this.barDockControlTop.Size = new System.Drawing.Size(831, 24);
		// 
		// barDockControlBottom
		// 
		this.barDockControlBottom.CausesValidation = false;
		this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.barDockControlBottom.Location = new System.Drawing.Point(0, 334);
		this.barDockControlBottom.Manager = this.barManager;
		this.barDockControlBottom.Size = new System.Drawing.Size(831, 0);
		// 
		// barDockControlLeft
		// 
		this.barDockControlLeft.CausesValidation = false;
		this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
		this.barDockControlLeft.Location = new System.Drawing.Point(0, 24);
		this.barDockControlLeft.Manager = this.barManager;
		this.barDockControlLeft.Size = new System.Drawing.Size(0, 310);
		// 
		// barDockControlRight
		// 
		this.barDockControlRight.CausesValidation = false;
		this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
		this.barDockControlRight.Location = new System.Drawing.Point(831, 24);
		this.barDockControlRight.Manager = this.barManager;
		this.barDockControlRight.Size = new System.Drawing.Size(0, 310);
		// 
		// m_staticTextLabel
		// 
		this.m_staticTextLabel.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
		this.m_staticTextLabel.Caption = TS.Translate("Ago");
		this.m_staticTextLabel.Id = 22;
		this.m_staticTextLabel.Name = "m_staticTextLabel";
		// 
		// contextMenu
		// 
		this.contextMenu.Manager = this.barManager;
		this.contextMenu.Name = "m_contextMenu";
		this.contextMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.OnViewDisplaySettingsChanged);
		// 
		// FinalizedAlertView
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.barDockControlLeft);
		this.Controls.Add(this.barDockControlRight);
		this.Controls.Add(this.barDockControlBottom);
		this.Controls.Add(this.barDockControlTop);
		this.Margin = new System.Windows.Forms.Padding(4);
		this.Name = "ctlFinalizedAlertView";
		this.Size = new System.Drawing.Size(831, 334);
		this.Load += new System.EventHandler(this.ctlOperatorGrid_Load);
		this.Controls.SetChildIndex(this.barDockControlTop, 0);
		this.Controls.SetChildIndex(this.barDockControlBottom, 0);
		this.Controls.SetChildIndex(this.barDockControlRight, 0);
		this.Controls.SetChildIndex(this.barDockControlLeft, 0);
		((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.contextMenu)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
