/*
 * Hosts a form for editing one TimePeriod object. Its fields are bound through a BindingSource,
 * and the same object is shown in a property grid, an overrides control, a time-period chart and
 * an element list. Setting DataSource hands the object out to each child control in
 * RefreshDisplay. Selection events link the chart and the element list in both directions.
 * Choosing an override points both of them at that override's periods. Layout saving, restoring
 * and customization go straight through to the wrapped layout control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.UI;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Editor for a schedule, its time periods, overrides, holidays and properties.
    /// </summary>
    public class ScheduleEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor
    {
        /// <summary>
        /// Holds any object, but only a TimePeriod feeds the overrides, chart and element list; the
        /// bound fields and grid take whatever is set.
        /// </summary>
        private object m_dataSource;
        private LayoutBinder m_binder;
        private IControlHighlighter m_highlighting;
        private System.ComponentModel.IContainer components;
        private IRDataLayoutControl m_layout;
        private LayoutControlGroup m_rootGroup;
        private MemoEdit m_editNotes;
        private BindingSource bindingSource;
        private LayoutControlItem layoutNotes;
        private SplitterItem splitter;
        private TextEdit m_editName;
        private TextEdit m_editAddress;
        private LayoutControlItem layoutAddress;
        private LayoutControlItem layoutName;
        private IRHyperlinkEdit m_editActor;
        private DateEdit m_editDateModified;
        private DateEdit m_editDateCreated;
        private LayoutControlItem layoutActor;
        private LayoutControlItem layoutDateCreated;
        private LayoutControlItem layoutDateModified;
        private TabbedControlGroup tabbedControlGroup1;
        private HolidaysControl m_holidays;
        private IRHyperlinkEdit m_editSite;
        private CheckEdit m_checkIsUtc;
        private LayoutControlItem itemForSite;
        private LayoutControlItem itemForIsUtc;
        private SplitContainerControl splitContainerControl1;
        private TimePeriodsSetControl m_editTimePeriodElements;
        private TimePeriodDisplay m_timePeriodDisplay;
        private LayoutControlGroup holidaysGroup;
        private LayoutControlItem layoutHolidays;
        private LayoutControlGroup tpGroup;
        private LayoutControlItem layoutControlItemTP;
        private TimePeriodOverrideControl m_editOverrides;
        private LayoutControlItem layoutScheduleOverrides;
        private SplitterItem splitterItem1;
        private LayoutControlGroup propertiesGroup;
        private SearchablePropertyGrid m_propertyGrid;
        private LayoutControlItem layoutPropertyGrid;

        /// <summary>
        /// One palette is handed to both the chart and the element list in the constructor, so both
        /// draw from the same colors.
        /// </summary>
        private Color[] m_displayColors = new Color[]
        {
            Color.FromArgb(100, 100, 20, 210),
            Color.FromArgb(150, 20, 140, 190),
            Color.FromArgb(150, 180, 20, 190),
            Color.FromArgb(150, 5, 255, 200),
            Color.FromArgb(150, 200, 140, 190),
            Color.FromArgb(150, 230, 10, 140),
            Color.FromArgb(150, 200, 200, 10),
            Color.FromArgb(150, 250, 50, 200),
            Color.FromArgb(150, 180, 20, 50),
            Color.FromArgb(170, 5, 20, 200),
            Color.FromArgb(130, 200, 1, 80),
            Color.FromArgb(190, 167, 120, 40),
            Color.FromArgb(150, 2, 200, 10),
            Color.FromArgb(150, 100, 20, 130),
            Color.FromArgb(150, 180, 255, 190),
            Color.FromArgb(150, 5, 100, 200),
            Color.FromArgb(150, 20, 140, 255),
            Color.FromArgb(150, 230, 20, 10)
        };

        public ScheduleEditor()
        {
            InitializeComponent();

            // Runs after InitializeComponent, so it replaces the designer's choice of the
            // Properties tab.
            tabbedControlGroup1.SelectedTabPage = tpGroup;
            // Created only after InitializeComponent, because it needs the constructed layout,
            // grid and binding source.
            m_binder = new LayoutBinder(m_layout, m_propertyGrid, bindingSource);
            m_layout.ShowCustomization += new EventHandler(m_layout_ShowCustomization);
            m_timePeriodDisplay.DisplayColors = m_displayColors;
            m_editTimePeriodElements.DisplayColors = m_displayColors;
        }

        /// <summary>
        /// Fires when the layout customization form is shown; the sender is the form.
        /// </summary>
        public event EventHandler CustomizationShown;

        /// <summary>
        /// Re-raises the event with the customization form as sender rather than the layout
        /// control.
        /// </summary>
        private void m_layout_ShowCustomization(object sender, EventArgs e)
        {
            if (CustomizationShown != null)
                CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
        }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                // Compares by reference, so assigning the same object again does nothing;
                // ReloadBindings is the way to re-read its values.
                if (m_dataSource != value)
                {
                    m_dataSource = value;
                    RefreshDisplay();
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Called ahead of base.OnLoad, so it runs before any Load handlers.
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        public LayoutControl LayoutControl
        {
            get { return m_layout; }
        }

        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            return m_layout.SaveLayoutToString();
        }

        public void LoadLayout(string layout)
        {
            m_layout.RestoreLayoutFromString(layout);
            // Grid rows are refreshed after the restore.
            m_propertyGrid.RefreshRows();
        }

        public void SetCustomizationAllowed(bool allow)
        {
            m_layout.AllowCustomization = allow;
        }

        public void ToggleCustomizationForm()
        {
            // The layout's customization mode flag is treated as the current open or closed state
            // of the form.
            if (!((ILayoutControl)m_layout).EnableCustomizationMode)
            {
                m_layout.ShowCustomizationForm();
                return;
            }
            m_layout.HideCustomizationForm();
        }

        public IControlHighlighter HighLighting
        {
            get { return m_highlighting; }
            set { m_highlighting = value; }
        }

        public void ReloadBindings()
        {
            bindingSource.ResetBindings(false);
        }

        protected virtual void RefreshDisplay()
        {
            if (HighLighting != null)
            {
                // Highlighting is applied on each refresh, but only when a highlighter has been
                // set beforehand.
                HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
                m_propertyGrid.HighLighting = HighLighting;
            }

            // A failed cast gives null, which clears the overrides, chart and element list while
            // the binding source and grid still get the object.
            var timePeriod = m_dataSource as TimePeriod;
            m_editOverrides.DataSource = timePeriod;
            m_timePeriodDisplay.DataSource = timePeriod?.Periods;
            m_editTimePeriodElements.DataSource = timePeriod?.Periods;
            bindingSource.DataSource = m_dataSource;
            m_propertyGrid.SelectedObject = m_dataSource;

            // The check runs only here: 17 periods show the warning, 16 do not. Periods added
            // later, or an override's periods, are not checked.
            if (m_timePeriodDisplay.DataSource != null && m_timePeriodDisplay.DataSource.Count > 16)
                MessageBox.Show(TS.Translate("Only the first 16 time periods are operational"), TS.Translate("Too Many Time Periods"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void m_editTimePeriodElements_SelectedItemChanged(object sender, EventArgs e)
        {
            // Other EventArgs types are ignored rather than throwing.
            var args = e as TimePeriodsSetControl.RowIndexEventArgs;
            if (args != null)
                m_timePeriodDisplay.HighlightItem(args.Item);
        }

        private void m_editTimePeriodElements_ElementsChanged(object sender, EventArgs e)
        {
            // The chart does not follow element edits by itself, so it is redrawn after each
            // change.
            m_timePeriodDisplay.RefreshBlocks();
        }

        private void m_timePeriodDisplay_ItemSelected(object sender, EventArgs e)
        {
            var args = e as TimePeriodDisplay.ItemEventArgs;
            // Mirrors the handler above: picking a block in the chart selects its row in the list.
            if (args != null)
                m_editTimePeriodElements.SelectElement(args.Item);
        }

        private void m_editOverrides_SelectedOverrideChanged(object sender, EventArgs e)
        {
            TimePeriodOverride selected = m_editOverrides.SelectedOverride;
            // With no override selected, the list and chart keep whatever periods they showed
            // last; the base schedule's periods are not put back.
            if (selected == null)
                return;

            // Only the list and chart switch over; the binding source and grid stay on the base
            // object.
            m_editTimePeriodElements.DataSource = selected.Periods;
            m_timePeriodDisplay.DataSource = selected.Periods;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The binding source starts out typed to TimePeriod, so the field bindings can resolve
        /// names such as Name, Address, IsUTC and Holidays before a real object is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IRDataLayoutControl();
            this.m_editOverrides = new TimePeriodOverrideControl();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_timePeriodDisplay = new TimePeriodDisplay();
            this.m_editTimePeriodElements = new TimePeriodsSetControl();
            this.m_holidays = new HolidaysControl();
            this.m_editActor = new IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editAddress = new DevExpress.XtraEditors.TextEdit();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.m_editSite = new IRHyperlinkEdit();
            this.m_checkIsUtc = new DevExpress.XtraEditors.CheckEdit();
            this.m_rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitter = new DevExpress.XtraLayout.SplitterItem();
            this.layoutAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.tpGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemTP = new DevExpress.XtraLayout.LayoutControlItem();
            this.holidaysGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutHolidays = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemForIsUtc = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutScheduleOverrides = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.propertiesGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.layoutPropertyGrid = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).BeginInit();
            this.splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).BeginInit();
            this.splitContainerControl1.Panel2.SuspendLayout();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editSite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkIsUtc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rootGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.holidaysGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutHolidays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemForIsUtc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutScheduleOverrides)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertiesGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.TimePeriod);
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.m_propertyGrid);
            this.m_layout.Controls.Add(this.m_editOverrides);
            this.m_layout.Controls.Add(this.splitContainerControl1);
            this.m_layout.Controls.Add(this.m_holidays);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editAddress);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.m_editSite);
            this.m_layout.Controls.Add(this.m_checkIsUtc);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Nullable<System.Drawing.Rectangle>(new System.Drawing.Rectangle(598, 216, 597, 651));
            this.m_layout.Root = this.m_rootGroup;
            this.m_layout.Size = new System.Drawing.Size(1715, 622);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            // 
            // m_editOverrides
            // 
            this.m_editOverrides.DataSource = null;
            this.m_editOverrides.Location = new System.Drawing.Point(424, 26);
            this.m_editOverrides.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_editOverrides.Name = "m_editOverrides";
            this.m_editOverrides.Size = new System.Drawing.Size(384, 586);
            this.m_editOverrides.TabIndex = 26;
            this.m_editOverrides.SelectedOverrideChanged += new System.EventHandler(this.m_editOverrides_SelectedOverrideChanged);
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(826, 39);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.m_timePeriodDisplay);
            this.splitContainerControl1.Panel1.Text = TS.Translate("Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.m_editTimePeriodElements);
            this.splitContainerControl1.Panel2.Text = TS.Translate("Panel2");
            this.splitContainerControl1.Size = new System.Drawing.Size(876, 571);
            this.splitContainerControl1.SplitterPosition = 190;
            this.splitContainerControl1.TabIndex = 25;
            this.splitContainerControl1.Text = TS.Translate("splitContainerControl1");
            // 
            // m_timePeriodDisplay
            // 
            this.m_timePeriodDisplay.DataSource = null;
            this.m_timePeriodDisplay.DisplayColors = null;
            this.m_timePeriodDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_timePeriodDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_timePeriodDisplay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_timePeriodDisplay.Name = "m_timePeriodDisplay";
            this.m_timePeriodDisplay.Size = new System.Drawing.Size(876, 190);
            this.m_timePeriodDisplay.TabIndex = 0;
            this.m_timePeriodDisplay.ItemSelected += new System.EventHandler(this.m_timePeriodDisplay_ItemSelected);
            // 
            // m_editTimePeriodElements
            // 
            this.m_editTimePeriodElements.AutoSize = true;
            this.m_editTimePeriodElements.DisplayColors = null;
            this.m_editTimePeriodElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editTimePeriodElements.Location = new System.Drawing.Point(0, 0);
            this.m_editTimePeriodElements.Name = "m_editTimePeriodElements";
            this.m_editTimePeriodElements.Size = new System.Drawing.Size(876, 371);
            this.m_editTimePeriodElements.TabIndex = 0;
            this.m_editTimePeriodElements.ElementsChanged += new System.EventHandler(this.m_editTimePeriodElements_ElementsChanged);
            this.m_editTimePeriodElements.SelectedItemChanged += new System.EventHandler(this.m_editTimePeriodElements_SelectedItemChanged);
            // 
            // m_holidays
            // 
            this.m_holidays.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.bindingSource, "Holidays", true));
            this.m_holidays.Location = new System.Drawing.Point(826, 39);
            this.m_holidays.Margin = new System.Windows.Forms.Padding(2);
            this.m_holidays.Name = "ctlHolidays1";
            this.m_holidays.Size = new System.Drawing.Size(876, 571);
            this.m_holidays.TabIndex = 21;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(11, 158);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(399, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 20;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(215, 198);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(195, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 19;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(11, 198);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(200, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 18;
            // 
            // m_editAddress
            // 
            this.m_editAddress.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Address", true));
            this.m_editAddress.Location = new System.Drawing.Point(11, 66);
            this.m_editAddress.Name = "m_editAddress";
            this.m_editAddress.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editAddress.Properties.Appearance.Options.UseFont = true;
            this.m_editAddress.Size = new System.Drawing.Size(399, 22);
            this.m_editAddress.StyleController = this.m_layout;
            this.m_editAddress.TabIndex = 0;
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(11, 262);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(399, 350);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 2;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(11, 108);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(399, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 1;
            // 
            // m_editSite
            // 
            this.m_editSite.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Site", true));
            this.m_editSite.Location = new System.Drawing.Point(11, 26);
            this.m_editSite.Name = "SiteIRHyperlinkEdit";
            this.m_editSite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editSite.Properties.ReadOnly = false;
            this.m_editSite.Size = new System.Drawing.Size(399, 20);
            this.m_editSite.StyleController = this.m_layout;
            this.m_editSite.TabIndex = 24;
            // 
            // m_checkIsUtc
            // 
            this.m_checkIsUtc.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "IsUTC", true));
            this.m_checkIsUtc.Location = new System.Drawing.Point(11, 222);
            this.m_checkIsUtc.Name = "IsUTCCheckEdit";
            this.m_checkIsUtc.Properties.Caption = TS.Translate("Defined in UTC Time");
            this.m_checkIsUtc.Size = new System.Drawing.Size(399, 20);
            this.m_checkIsUtc.StyleController = this.m_layout;
            this.m_checkIsUtc.TabIndex = 22;
            // 
            // m_rootGroup
            // 
            this.m_rootGroup.CustomizationFormText = TS.Translate("Main Layout Group");
            this.m_rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.m_rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutNotes,
            this.splitter,
            this.layoutAddress,
            this.layoutName,
            this.layoutActor,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.tabbedControlGroup1,
            this.itemForSite,
            this.itemForIsUtc,
            this.layoutScheduleOverrides,
            this.splitterItem1});
            this.m_rootGroup.Name = "Root";
            this.m_rootGroup.Size = new System.Drawing.Size(1715, 622);
            this.m_rootGroup.Text = TS.Translate("Main Layout Group");
            this.m_rootGroup.TextVisible = false;
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 236);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(403, 370);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(93, 13);
            // 
            // splitter
            // 
            this.splitter.AllowHotTrack = true;
            this.splitter.CustomizationFormText = TS.Translate("Splitter");
            this.splitter.Location = new System.Drawing.Point(403, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(10, 606);
            // 
            // layoutAddress
            // 
            this.layoutAddress.Control = this.m_editAddress;
            this.layoutAddress.CustomizationFormText = TS.Translate("ID");
            this.layoutAddress.Location = new System.Drawing.Point(0, 40);
            this.layoutAddress.Name = "layoutAddress";
            this.layoutAddress.Size = new System.Drawing.Size(403, 42);
            this.layoutAddress.Text = TS.Translate("ID");
            this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutAddress.TextSize = new System.Drawing.Size(93, 13);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 82);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(403, 50);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(93, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 132);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(403, 40);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(93, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 172);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(204, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(93, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(204, 172);
            this.layoutDateModified.Name = "laboutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(199, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(93, 13);
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.BestFitWeight = 50;
            this.tabbedControlGroup1.CustomizationFormText = TS.Translate("tabbedControlGroup1");
            this.tabbedControlGroup1.Location = new System.Drawing.Point(811, 0);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.tabbedControlGroup1.SelectedTabPage = this.propertiesGroup;
            this.tabbedControlGroup1.Size = new System.Drawing.Size(886, 606);
            this.tabbedControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, -2, 2, -2);
            this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tpGroup,
            this.holidaysGroup,
            this.propertiesGroup});
            // 
            // tpGroup
            // 
            this.tpGroup.CustomizationFormText = TS.Translate("TimePeriods");
            this.tpGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemTP});
            this.tpGroup.Location = new System.Drawing.Point(0, 0);
            this.tpGroup.Name = "tpGroup";
            this.tpGroup.Size = new System.Drawing.Size(880, 575);
            this.tpGroup.Text = TS.Translate("Time Periods");
            // 
            // layoutControlItemTP
            // 
            this.layoutControlItemTP.Control = this.splitContainerControl1;
            this.layoutControlItemTP.CustomizationFormText = TS.Translate("layoutControlItemTP");
            this.layoutControlItemTP.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemTP.Name = "layoutControlItemTP";
            this.layoutControlItemTP.Size = new System.Drawing.Size(880, 575);
            this.layoutControlItemTP.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemTP.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemTP.TextVisible = false;
            // 
            // holidaysGroup
            // 
            this.holidaysGroup.CustomizationFormText = TS.Translate("Holidays");
            this.holidaysGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutHolidays});
            this.holidaysGroup.Location = new System.Drawing.Point(0, 0);
            this.holidaysGroup.Name = "HolidaysGroup";
            this.holidaysGroup.Size = new System.Drawing.Size(880, 575);
            this.holidaysGroup.Text = TS.Translate("Holidays");
            // 
            // layoutHolidays
            // 
            this.layoutHolidays.Control = this.m_holidays;
            this.layoutHolidays.CustomizationFormText = TS.Translate("layoutControlItem2");
            this.layoutHolidays.Location = new System.Drawing.Point(0, 0);
            this.layoutHolidays.Name = "layoutControlItem2";
            this.layoutHolidays.Size = new System.Drawing.Size(880, 575);
            this.layoutHolidays.TextSize = new System.Drawing.Size(0, 0);
            this.layoutHolidays.TextVisible = false;
            // 
            // itemForSite
            // 
            this.itemForSite.Control = this.m_editSite;
            this.itemForSite.CustomizationFormText = TS.Translate("Site");
            this.itemForSite.Location = new System.Drawing.Point(0, 0);
            this.itemForSite.Name = "ItemForSite";
            this.itemForSite.Size = new System.Drawing.Size(403, 40);
            this.itemForSite.Text = TS.Translate("Site");
            this.itemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.itemForSite.TextSize = new System.Drawing.Size(93, 13);
            // 
            // itemForIsUtc
            // 
            this.itemForIsUtc.Control = this.m_checkIsUtc;
            this.itemForIsUtc.CustomizationFormText = TS.Translate("Is UTC");
            this.itemForIsUtc.Location = new System.Drawing.Point(0, 212);
            this.itemForIsUtc.Name = "ItemForIsUTC";
            this.itemForIsUtc.Size = new System.Drawing.Size(403, 24);
            this.itemForIsUtc.Text = TS.Translate("Is UTC");
            this.itemForIsUtc.TextSize = new System.Drawing.Size(0, 0);
            this.itemForIsUtc.TextVisible = false;
            // 
            // layoutScheduleOverrides
            // 
            this.layoutScheduleOverrides.Control = this.m_editOverrides;
            this.layoutScheduleOverrides.Location = new System.Drawing.Point(413, 0);
            this.layoutScheduleOverrides.Name = "layoutScheduleOverrides";
            this.layoutScheduleOverrides.Size = new System.Drawing.Size(388, 606);
            this.layoutScheduleOverrides.Text = TS.Translate("Schedule Overrides");
            this.layoutScheduleOverrides.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutScheduleOverrides.TextSize = new System.Drawing.Size(93, 13);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(801, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 606);
            // 
            // propertiesGroup
            // 
            this.propertiesGroup.CustomizationFormText = TS.Translate("Properties");
            this.propertiesGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutPropertyGrid});
            this.propertiesGroup.Location = new System.Drawing.Point(0, 0);
            this.propertiesGroup.Name = "PropertiesGroup";
            this.propertiesGroup.Size = new System.Drawing.Size(880, 575);
            this.propertiesGroup.Text = TS.Translate("Properties");
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categories;
            this.m_propertyGrid.EditingValue = null;
            this.m_propertyGrid.EnableContextMenu = true;
            this.m_propertyGrid.HighLighting = null;
            this.m_propertyGrid.Location = new System.Drawing.Point(826, 39);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.SelectedObject = null;
            this.m_propertyGrid.SelectedObjects = new object[0];
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(876, 571);
            this.m_propertyGrid.TabIndex = 27;
            // 
            // layoutPropertyGrid
            // 
            this.layoutPropertyGrid.Control = this.m_propertyGrid;
            this.layoutPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.layoutPropertyGrid.Name = "layoutControlItem1";
            this.layoutPropertyGrid.Size = new System.Drawing.Size(880, 575);
            this.layoutPropertyGrid.TextSize = new System.Drawing.Size(0, 0);
            this.layoutPropertyGrid.TextVisible = false;
            // 
            // ScheduleEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditSchedule";
            this.Size = new System.Drawing.Size(1715, 622);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel1)).EndInit();
            this.splitContainerControl1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1.Panel2)).EndInit();
            this.splitContainerControl1.Panel2.ResumeLayout(false);
            this.splitContainerControl1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editSite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_checkIsUtc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rootGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tpGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.holidaysGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutHolidays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemForIsUtc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutScheduleOverrides)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertiesGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
