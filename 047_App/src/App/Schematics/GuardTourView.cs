/*
 * Lists guard tour instances in a grid: tours that are active, or whose end date falls within the
 * last few days chosen in the toolbar, limited to known tour definitions and optionally to one
 * definition and an external filter. Any change that affects the list goes through one shared
 * throttle, which then calls RecreateFilter on the UI thread. The right-click menu is rebuilt
 * before each popup from the registry commands for the hovered object's type. Double-click opens a
 * tour summary, and Delete removes the selected rows after the user confirms. The grid layout
 * round-trips as a UTF-8 XML string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using System.Security;

namespace App.Schematics
{
    public class GuardTourView : ActionListControl
    {
        /// <summary>
        /// External filter, joined with AND to the built expression when it is not null.
        /// </summary>
        FilterExpression m_actionFilter;
        /// <summary>
        /// When set, limits the list to this one definition; when null, all cached definitions are
        /// allowed.
        /// </summary>
        GuardTourDefinition m_guardTour = null;

        /// <summary>
        /// Lazily filled with every GuardTourDefinition on the first RecreateFilter and never
        /// re-queried afterwards, so definitions created later are not in the AnyOf clause.
        /// </summary>
        List<GuardTourDefinition> m_criticalLocations = null;

        private System.ComponentModel.IContainer components;
        private BarManager m_barManager;
        private Bar mainMenuBar;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem btnStartTour;
        private PopupMenu m_contextMenu;
        private BarButtonItem barButtonItem1;
        private BarEditItem m_dayCounter;
        private RepositoryItemSpinEdit spinEditDayCounter;
        private BarButtonItem btnDelete;

        /// <summary>
        /// Shared by every refresh trigger, so several changes within 300 ms end in a single
        /// RecreateFilter.
        /// </summary>
        ThrottledAction m_throttle = new ThrottledAction(TimeSpan.FromMilliseconds(300));
        /// <summary>
        /// Items added to the context menu for the last hovered object, kept so they can be
        /// unhooked and removed before the next popup.
        /// </summary>
        List<BarItem> m_currentSourceActions = new List<BarItem>();

        public GuardTourView()
        {
            InitializeComponent();
            gridView.MouseUp += new MouseEventHandler(gridView_MouseUp);
            gridView.DoubleClick += gridView_DoubleClick;
            gridView.CustomColumnDisplayText += gridView_CustomColumnDisplayText;
            // Without a registry the code below cannot reach ClientContext, so the control stops
            // here with Delete left at its designer visibility.
            if (!EntityInfo.HasRegistry)
                return;

            btnDelete.Visibility = ClientContext.ClientSession.ApplicationType == ClientApplicationType.Status ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        public int DayCounter
        {
            // EditValue is an object, so Convert.ToInt32 accepts whatever boxed number the editor
            // stores; it starts at 0 and the spin editor caps it at 30.
            get { return Convert.ToInt32(m_dayCounter.EditValue); }
            set { m_dayCounter.EditValue = value; }
        }

        public string LayoutXml
        {
            get
            {
                using (MemoryStream s = new MemoryStream())
                {
                    gridView.SaveLayoutToStream(s);
                    // SaveLayoutToStream leaves the position at the end, so without this rewind
                    // ReadToEnd would return an empty string.
                    s.Seek(0, SeekOrigin.Begin);

                    var input = new StreamReader(s);
                    return input.ReadToEnd();
                }
            }
            set
            {
                // Encodes as UTF-8 to match the getter, whose StreamReader decodes as UTF-8 by
                // default.
                MemoryStream columnStream = new MemoryStream(Encoding.UTF8.GetBytes(value));
                RestoreLayoutFromStream(columnStream);
            }
        }

        public FilterExpression ExternalFilter
        {
            get { return m_actionFilter; }
            set
            {
                m_actionFilter = value;
                m_throttle.Debounce(() => RecreateFilter(), false);
            }
        }

        public void SetDefinition(GuardTourDefinition definition)
        {
            m_guardTour = definition;
            m_throttle.Debounce(() =>
            {
                RecreateFilter();
            }, false);
        }

        void popupMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If the pointer is not over a DBObject, the menu is left with the items from the
            // previous popup.
            DBObject hvr = base.HoveredObject as DBObject;
            if (hvr == null)
                return;

            m_barManager.BeginUpdate();
            try
            {
                // Removing the old items and handlers first keeps repeated popups from piling up
                // duplicate entries or double-firing clicks.
                foreach (var item in m_currentSourceActions)
                {
                    item.ItemClick -= OnActionItemClicked;
                    m_barManager.Items.Remove(item);
                }
                m_currentSourceActions.Clear();

                foreach (CommandDefinition sourceAction in EntityInfo.Registry.GetStaticCommands(hvr.GetType()))
                {
                    var theCommand = new BarButtonItem(m_barManager, sourceAction.Caption);
                    // The command is stored in Tag, and OnActionItemClicked reads it back from
                    // there.
                    theCommand.Tag = sourceAction.Command;
                    theCommand.ItemClick += OnActionItemClicked;
                    theCommand.ImageOptions.Image = sourceAction.Icon;
                    theCommand.ImageOptions.SvgImage = sourceAction.IconSvg;
                    theCommand.ImageOptions.SvgImageColorizationMode = SvgImageColorizationMode.Full;
                    m_currentSourceActions.Add(theCommand);

                    m_contextMenu.AddItem(theCommand).BeginGroup = sourceAction.BeginsGroup;
                }

            }
            finally
            {
                m_barManager.EndUpdate();
            }
        }

        void OnActionItemClicked(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Items whose Tag is not an EntityTarget do nothing.
                EntityTarget action = e.Item.Tag as EntityTarget;
                if (action == null)
                    return;

                var row = this.gridView.GetFocusedRow();
                List<DBObject> selected = GetSelectedRows<DBObject>();
                ActionHelpers.DispatchCommand(action, row, selected);
            }
            catch (SecurityException ex)
            {
                MessageBox.Show(ex.Message, TS.Translate("Cannot issue control action"));
            }
        }

        void gridView_MouseUp(object sender, MouseEventArgs e)
        {
            var hitInfo = gridView.CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Right)
            {
                // A row handle of 0 or more means a data row, so right-clicks on group rows,
                // headers or empty space show no menu.
                if (hitInfo.InRowCell && hitInfo.RowHandle >= 0)
                {
                    m_contextMenu.ShowPopup(Control.MousePosition);
                }
            }
        }

        private void GuardTourView_Load(object sender, EventArgs e)
        {
            // When the control is not hosted in a form, or has no registry, no query is started.
            if (ParentForm == null || !EntityInfo.HasRegistry)
                return;

            m_throttle.Debounce(() => RecreateFilter(), false);
        }

        void RecreateFilter()
        {
            // The throttle may fire on another thread; Invoke re-runs this method on the UI thread
            // and waits for it to finish.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(RecreateFilter));
                return;
            }

            // With DayCounter = 7, this matches active tours OR tours whose TourEndDate is within
            // the recent 7 days.
            FilterExpression expression =
                                       Filter.Or(
                                                  Filter.Equal("State", GuardTourState.Active),
                                                  Filter.DynamicTime(
                                                                     OperatorType.RecentTime, "TourEndDate", TimePeriods.Days, DayCounter)
                                                );
            if (m_criticalLocations == null)
                m_criticalLocations = ClientContext.ClientSession.DataServices.Query<GuardTourDefinition>().ToList();

            // Definitions are matched by ID here, while the single-definition clause below
            // compares the entity itself.
            expression = Filter.And(expression, Filter.AnyOf("Definition", m_criticalLocations.Select(l => l.ID)));

            if (m_guardTour != null)
                expression = Filter.And(expression, Filter.Equal("Definition", m_guardTour));

            if (ExternalFilter != null)
                expression = Filter.And(expression, ExternalFilter);

            // While the base is not yet bound to GuardTourInstance, a new ListQuery is set as the
            // data source; after that, only the filter expression is replaced.
            if (AssignedType != typeof(GuardTourInstance))
            {
                SetDataSource(new App.Grid.ListQuery(typeof(GuardTourInstance), expression));
                return;
            }
            base.FilterExpression = expression;
        }




        private void OnGuardTourQuickStart(object sender, ItemClickEventArgs e)
        {
            try
            {
                // m_guardTour is passed even when it is null.
                StartNewTourForm.StartNewTour(m_guardTour);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(TS.TranslateFS("Unable to start the given tour: {0}", ex.Message),
                            TS.Translate("Unable To Start Tour"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void spinEditDayCounter_EditValueChanged(object sender, EventArgs e)
        {
            // Posting the editor pushes the spin value into m_dayCounter at once, so its
            // EditValueChanged fires without waiting for focus to leave.
            m_barManager.ActiveEditItemLink.PostEditor();
        }

        private void m_dayCounter_EditValueChanged(object sender, EventArgs e)
        {
            // Unlike the other triggers, this one goes through DebounceWithNagles, with 1000 × 60
            // = 60000 ms as its second argument.
            m_throttle.DebounceWithNagles(() => RecreateFilter(), 1000 * 60);
        }

        private void gridView_DoubleClick(object sender, EventArgs e)
        {
            // DoubleClick carries no position, so the current mouse position is converted into
            // grid coordinates.
            Point pt = gridView.GridControl.PointToClient(Control.MousePosition);
            var hit = gridView.CalcHitInfo(pt);

            if (hit.RowHandle < 0)
                return;

            // A row that is not a GuardTourInstance gives null, and then null is also passed as
            // the step group.
            GuardTourInstance instance = gridView.GetRow(hit.RowHandle) as GuardTourInstance;
            
            GuardTourSummaryForm.ShowSummary(instance, instance?.TourStepGroup);
        }

        void gridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName.Equals("TourEndDate"))
            {
                // A value equal to DateTimeOffset.MaxValue is shown as "-" instead of as a date.
                if ((e?.Value is DateTimeOffset) && ((DateTimeOffset)e.Value) == DateTimeOffset.MaxValue)
                {
                    e.DisplayText = "-";
                }
            }
        }

        private void btnDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var selection = GetSelectedRows<DBObject>();

                // An empty selection returns without showing a prompt.
                if (selection.Count == 0)
                    return;

                // The count fills {0}; with 3 rows selected, the prompt says it will delete 3
                // item(s).
                const string header = @"You are about to permanently delete {0} item(s). All references to these item(s) will be set to null prior to deletion. Proceed?";

                if (DialogResult.Yes != MessageBox.Show(TS.TranslateFS(header, selection.Count), TS.Translate("Confirm Deletion"),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;

                // The wait form closes when the scope is disposed, including when DeleteObjects
                // throws.
                using (new WaitFormScope(TS.Translate("Deleting items, please wait"), ""))
                {
                    ClientContext.ClientSession.DataServices.DeleteObjects(selection);
                }
            }
            catch (SecurityException ex)
            {
                MessageBox.Show(TS.TranslateFS("Unable to complete delete request:\r\n{0}", ex.Message), TS.Translate("Error Deleting Items"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(TS.Translate("Unable to delete the selected items\r\nTry removing any references these entities may contain, and try again."), TS.Translate("Error Deleting Items"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "An error occurred while deleting items");
            }
        }

        /// <summary>The tours listed now.</summary>
        public int ShownTourCount
        {
            // Reads the base class's DisplayedCount.
            get { return DisplayedCount; }
        }

        /// <summary>Follows tour changes on the server and lists the tours anew.</summary>
        public void StartSubscribingForTours()
        {
            // Switches the base refresh mode to Default, then rebuilds the filter through the
            // throttle.
            RefreshType = EntityRefreshTypes.Default;
            m_throttle.Debounce(() => RecreateFilter(), false);
        }

        /// <summary>A hidden view stops following tour changes; shown again it lists the tours anew.</summary>
        public void SubscribeAndRefresh(bool visible)
        {
            // Hiding only updates visibility; showing the view also resubscribes and rebuilds the
            // list.
            UpdateVisibility(visible);
            if (visible)
                StartSubscribingForTours();
        }

        /// <summary>
        /// Public so an owner can stop pending throttled rebuilds before the control itself is
        /// disposed.
        /// </summary>
        public void DisposeThrottle()
        {
            m_throttle.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // The throttle is disposed on both the disposing and the finalizer path, before the
            // designer components.
            DisposeThrottle();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the day counter starts at 0 with a maximum of 30, Delete begins a new
        /// group on the main bar, and the menu and Load handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_barManager = new BarManager(this.components);
            this.mainMenuBar = new Bar();
            this.btnStartTour = new BarButtonItem();
            this.m_dayCounter = new BarEditItem();
            this.spinEditDayCounter = new RepositoryItemSpinEdit();
            this.btnDelete = new BarButtonItem();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.barButtonItem1 = new BarButtonItem();
            this.m_contextMenu = new PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditDayCounter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_contextMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // m_barManager
            // 
            this.m_barManager.Bars.AddRange(new Bar[] {
            this.mainMenuBar});
            this.m_barManager.DockControls.Add(this.barDockControlTop);
            this.m_barManager.DockControls.Add(this.barDockControlBottom);
            this.m_barManager.DockControls.Add(this.barDockControlLeft);
            this.m_barManager.DockControls.Add(this.barDockControlRight);
            this.m_barManager.Form = this;
            this.m_barManager.Items.AddRange(new BarItem[] {
            this.btnStartTour,
            this.barButtonItem1,
            this.m_dayCounter,
            this.btnDelete});
            this.m_barManager.MaxItemId = 6;
            this.m_barManager.RepositoryItems.AddRange(new RepositoryItem[] {
            this.spinEditDayCounter});
            // 
            // mainMenuBar
            // 
            this.mainMenuBar.BarName = "Main menu";
            this.mainMenuBar.DockCol = 0;
            this.mainMenuBar.DockRow = 0;
            this.mainMenuBar.DockStyle = BarDockStyle.Top;
            this.mainMenuBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.btnStartTour),
            new LinkPersistInfo(this.m_dayCounter),
            new LinkPersistInfo(this.btnDelete, true)});
            this.mainMenuBar.OptionsBar.AllowQuickCustomization = false;
            this.mainMenuBar.OptionsBar.DrawDragBorder = false;
            this.mainMenuBar.OptionsBar.UseWholeRow = true;
            this.mainMenuBar.Text = TS.Translate("Main menu");
            // 
            // btnStartTour
            // 
            this.btnStartTour.Caption = TS.Translate("Start New Tour");
            this.btnStartTour.Id = 0;
            this.btnStartTour.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnStartTour.ImageOptions.SvgImageSize = new Size(16, 16);
            this.btnStartTour.Name = "btnStartTour";
            this.btnStartTour.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            this.btnStartTour.ItemClick += new ItemClickEventHandler(this.OnGuardTourQuickStart);
            // 
            // m_dayCounter
            // 
            this.m_dayCounter.Alignment = BarItemLinkAlignment.Right;
            this.m_dayCounter.Caption = TS.Translate("Show Finished Tours Days ago:  ");
            this.m_dayCounter.Edit = this.spinEditDayCounter;
            this.m_dayCounter.EditValue = 0;
            this.m_dayCounter.Id = 4;
            this.m_dayCounter.Name = "m_dayCounter";
            this.m_dayCounter.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            this.m_dayCounter.EditValueChanged += new EventHandler(this.m_dayCounter_EditValueChanged);
            // 
            // spinEditDayCounter
            // 
            this.spinEditDayCounter.AutoHeight = false;
            this.spinEditDayCounter.Buttons.AddRange(new EditorButton[] {
            new EditorButton(ButtonPredefines.Combo)});
            this.spinEditDayCounter.IsFloatValue = false;
            this.spinEditDayCounter.Mask.EditMask = "N00";
            this.spinEditDayCounter.MaxValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.spinEditDayCounter.Name = "spinEditDayCounter";
            this.spinEditDayCounter.EditValueChanged += new EventHandler(this.spinEditDayCounter_EditValueChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.Caption = TS.Translate("Delete");
            this.btnDelete.Id = 5;
            this.btnDelete.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            this.btnDelete.ImageOptions.SvgImageSize = new Size(16, 16);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            this.btnDelete.ItemClick += new ItemClickEventHandler(this.btnDelete_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Manager = this.m_barManager;
            this.barDockControlTop.Size = new Size(641, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 334);
            this.barDockControlBottom.Manager = this.m_barManager;
            this.barDockControlBottom.Size = new Size(641, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 31);
            this.barDockControlLeft.Manager = this.m_barManager;
            this.barDockControlLeft.Size = new Size(0, 303);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(641, 31);
            this.barDockControlRight.Manager = this.m_barManager;
            this.barDockControlRight.Size = new Size(0, 303);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Id = 3;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.Manager = this.m_barManager;
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.popupMenu_BeforePopup);
            // 
            // GuardTourView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ctlGuardTourView";
            this.Size = new Size(641, 334);
            this.Load += new EventHandler(this.GuardTourView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditDayCounter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_contextMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
