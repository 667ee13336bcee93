/*
 * Edits one AutomationPrimitive through a BindingSource that feeds the detail editors on the left
 * and a property grid for its Programming object on the right. Setting DataSource reapplies
 * highlighting, rebinds every editor, and leaves the address and controller editable only while
 * the item is new. When the type combo box finishes binding, the BindingComplete handler pushes
 * the current Programming object into the grid and retitles that group. Layout methods pass
 * through to the layout control, whose default layout is captured on load so it can be restored
 * later.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.ORM;
using IXLAVO.UI;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Quavotra.DbObjects;

namespace App.Schematics
{
	/// <summary>
	/// Control to handle editing and viewing automation primitives
	/// </summary>
	public class AutomationPrimitiveEditor : XtraUserControl, IDataBoundEditor, ILayoutEditor
	{
		/// <summary>
		/// Holds the edited item, or null when DataSource was given anything other than an
		/// AutomationPrimitive.
		/// </summary>
		private AutomationPrimitive m_dataSource;
		/// <summary>
		/// Built from the layout, property grid and binding source, so it can only be created once
		/// InitializeComponent has made all three.
		/// </summary>
		private LayoutBinder m_propEditorHandler;
		/// <summary>
		/// Owns the binding source, which is released through this container in Dispose.
		/// </summary>
		private IContainer components;
		private BindingSource m_bindingSource;
		private IRDataLayoutControl m_layout;
		private MemoEdit editNotes;
		private LayoutControlGroup layoutRoot;
		private LayoutControlItem layoutNotes;
		private LayoutControlItem layoutController;
		private SearchablePropertyGrid m_propertyGrid;
		private TextEdit editName;
		private TextEdit editAddress;
		private LayoutControlItem layoutAddress;
		private LayoutControlItem layoutName;
		private LayoutControlGroup layoutGroupDetails;
		private LayoutControlItem layoutProperties;
		private IRHyperlinkEdit editActor;
		private DateEdit editDateModified;
		private DateEdit editDateCreated;
		private LayoutControlItem layoutDateCreated;
		private LayoutControlItem layoutDateModified;
		private LayoutControlItem layoutActor;
		private IRHyperlinkEdit editController;
		private IRHyperlinkEdit editSite;
		private LayoutControlItem layoutSite;
		/// <summary>
		/// Bound to AutoType with OnPropertyChanged, so each selection is written to the item at
		/// once; its BindingComplete drives the programming grid.
		/// </summary>
		private ImageComboBoxEdit imageComboBoxEdit1;
		private LayoutControlItem layoutType;
		private LayoutControlGroup layoutGroupSetup;
		private LayoutControlGroup layoutGroupProgramming;
		private SplitterItem splitterItem1;

		/// <summary>
		/// Contruct the edit automation primitive control
		/// </summary>
		public AutomationPrimitiveEditor()
		{
			// Must come first, because every control field is null until it runs.
			InitializeComponent();

			m_propEditorHandler = new LayoutBinder(m_layout, m_propertyGrid, m_bindingSource);
			m_layout.ShowCustomization += new EventHandler(M_layout_ShowCustomization);

			// The combo box needs its enum items filled before an index can be selected.
			ActionHelpers.PopulateEnumItems(imageComboBoxEdit1, typeof(AutomationPrimitive.AutomationType));
			imageComboBoxEdit1.SelectedIndex = 0;
		}

		/// <summary>
		/// Raised when the customization form is shown
		/// </summary>
		public event EventHandler CustomizationShown;

		/// <summary>
		/// Handle the layout on show customization event
		/// </summary>
		private void M_layout_ShowCustomization(object sender, EventArgs e)
		{
			// The layout control is the sender, but subscribers receive its customization form as
			// the sender.
			if (CustomizationShown != null)
				CustomizationShown(((LayoutControl)sender).CustomizationForm, new EventArgs());
		}

		/// <summary>
		/// Determines if any auto populated fields should be highlighted in the editor form
		/// </summary>
		public IControlHighlighter HighLighting { get; set; }

		/// <summary>
		/// Reset Binding Source
		/// </summary>
		public void RefreshBindings()
		{
			// Passing false resets values only, not the schema; re-reading the values raises
			// BindingComplete again, so the programming grid is refreshed too.
			m_bindingSource.ResetBindings(false);
		}

		/// <summary>
		/// Gets or sets the item to edit
		/// </summary>
		public object DataSource
		{
			get { return m_dataSource; }
			set
			{
				// The as-cast turns any other type into null, and the editors are then bound to
				// null.
				this.m_dataSource = value as AutomationPrimitive;
				OnDataSourceChanged();
			}
		}

		/// <summary>
		/// Store the default layout on load
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// Capturing the default before base.OnLoad raises Load means a layout restored by a
			// Load handler does not become the default.
			m_layout.SetDefaultLayout();
			base.OnLoad(e);
		}

		///<summary>
		/// Gets the layout control
		///</summary>
		public DevExpress.XtraLayout.LayoutControl LayoutControl
		{
			get { return m_layout; }
		}

		/// <summary>
		/// Restore default layout
		/// </summary>
		public void RestoreDefaultLayout2()
		{
			m_layout.RestoreDefaultLayout();
		}

		/// <summary>
		/// Save the current layout to a string
		/// </summary>
		public string SaveLayout()
		{
			return m_layout.SaveLayoutToString();
		}

		/// <summary>
		/// Restore a layout from a string
		/// </summary>
		public void LoadLayout(string layoutXml)
		{
			m_layout.RestoreLayoutFromString(layoutXml);
		}

		/// <summary>
		/// Sets whether the layout can be modified by the user
		/// </summary>
		public void SetCustomizationAllowed(bool allowCustomization)
		{
			m_layout.AllowCustomization = allowCustomization;
		}

		/// <summary>
		/// Show the customisation form
		/// </summary>
		public void ToggleCustomizationForm()
		{
			// Shows the form when customization mode is off and hides it otherwise, so each call
			// flips the state.
			if (!((ILayoutControl)m_layout).EnableCustomizationMode)
			{
				m_layout.ShowCustomizationForm();
				return;
			}
			m_layout.HideCustomizationForm();
		}

		/// <summary>
		/// On data source changed.
		/// </summary>
		protected virtual void OnDataSourceChanged()
		{
			// When HighLighting is null, the grid keeps whatever highlighter it was given earlier.
			if (HighLighting != null)
			{
				HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());

				//Connect to the property grid so it can support highlighting
				m_propertyGrid.HighLighting = HighLighting;
			}

			// Rebinding makes each editor's binding complete, which in turn reloads the
			// programming grid.
			m_bindingSource.DataSource = m_dataSource;

			// An existing item keeps its address and controller fixed; only a new one can set
			// them.
			editAddress.Properties.ReadOnly = !ORMUtilities.IsNew(m_dataSource);
			editController.Properties.ReadOnly = !ORMUtilities.IsNew(m_dataSource);
		}

		/// <summary>
		/// Handle the type image combo box value changed event
		/// </summary>
		void OnTypeLogicEngineBasic(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Handle binding complete event of the binding source
		/// </summary>
		private void OnBindCompleted(object sender, BindingCompleteEventArgs e)
		{
			// BindingComplete fires for every bound editor; only the type editor's binding
			// refreshes the grid, so it is not redone once per field.
			if (e.Binding.Control == imageComboBoxEdit1)
			{
				if (m_dataSource == null)
					UpdateProgrammingEditor(null);
				else
					UpdateProgrammingEditor(m_dataSource.Programming);
			}
		}

		void UpdateProgrammingEditor(AutomationProgramming automationProgramming)
		{
			m_propertyGrid.SelectedObject = automationProgramming;

			// With no programming the title is "Automation Programming"; otherwise the enum
			// description of its Type fills "{0} Programming".
			if (automationProgramming == null)
				layoutGroupProgramming.Text = TS.Translate("Automation Programming");
			else
				layoutGroupProgramming.Text = TS.TranslateFS("{0} Programming", EnumDescriptionTypeConverter.GetEnumDescription(automationProgramming.Type));
		}

		/// <summary>
		/// Releases resources used by this control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			// The base call disposes the child controls.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Create and lay out the child controls
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.m_bindingSource = new BindingSource(this.components);
			this.m_layout = new IRDataLayoutControl();
			this.editActor = new IRHyperlinkEdit();
			this.editDateModified = new DateEdit();
			this.editDateCreated = new DateEdit();
			this.editName = new TextEdit();
			this.editAddress = new TextEdit();
			this.m_propertyGrid = new SearchablePropertyGrid();
			this.editNotes = new MemoEdit();
			this.editController = new IRHyperlinkEdit();
			this.editSite = new IRHyperlinkEdit();
			this.imageComboBoxEdit1 = new ImageComboBoxEdit();
			this.layoutRoot = new LayoutControlGroup();
			this.layoutGroupDetails = new LayoutControlGroup();
			this.layoutController = new LayoutControlItem();
			this.layoutAddress = new LayoutControlItem();
			this.layoutName = new LayoutControlItem();
			this.layoutNotes = new LayoutControlItem();
			this.layoutDateCreated = new LayoutControlItem();
			this.layoutDateModified = new LayoutControlItem();
			this.layoutActor = new LayoutControlItem();
			this.layoutSite = new LayoutControlItem();
			this.splitterItem1 = new SplitterItem();
			this.layoutGroupSetup = new LayoutControlGroup();
			this.layoutType = new LayoutControlItem();
			this.layoutGroupProgramming = new LayoutControlGroup();
			this.layoutProperties = new LayoutControlItem();
			((ISupportInitialize)(this.m_bindingSource)).BeginInit();
			((ISupportInitialize)(this.m_layout)).BeginInit();
			this.m_layout.SuspendLayout();
			((ISupportInitialize)(this.editActor.Properties)).BeginInit();
			((ISupportInitialize)(this.editDateModified.Properties.CalendarTimeProperties)).BeginInit();
			((ISupportInitialize)(this.editDateModified.Properties)).BeginInit();
			((ISupportInitialize)(this.editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
			((ISupportInitialize)(this.editDateCreated.Properties)).BeginInit();
			((ISupportInitialize)(this.editName.Properties)).BeginInit();
			((ISupportInitialize)(this.editAddress.Properties)).BeginInit();
			((ISupportInitialize)(this.editNotes.Properties)).BeginInit();
			((ISupportInitialize)(this.editController.Properties)).BeginInit();
			((ISupportInitialize)(this.editSite.Properties)).BeginInit();
			((ISupportInitialize)(this.imageComboBoxEdit1.Properties)).BeginInit();
			((ISupportInitialize)(this.layoutRoot)).BeginInit();
			((ISupportInitialize)(this.layoutGroupDetails)).BeginInit();
			((ISupportInitialize)(this.layoutController)).BeginInit();
			((ISupportInitialize)(this.layoutAddress)).BeginInit();
			((ISupportInitialize)(this.layoutName)).BeginInit();
			((ISupportInitialize)(this.layoutNotes)).BeginInit();
			((ISupportInitialize)(this.layoutDateCreated)).BeginInit();
			((ISupportInitialize)(this.layoutDateModified)).BeginInit();
			((ISupportInitialize)(this.layoutActor)).BeginInit();
			((ISupportInitialize)(this.layoutSite)).BeginInit();
			((ISupportInitialize)(this.splitterItem1)).BeginInit();
			((ISupportInitialize)(this.layoutGroupSetup)).BeginInit();
			((ISupportInitialize)(this.layoutType)).BeginInit();
			((ISupportInitialize)(this.layoutGroupProgramming)).BeginInit();
			((ISupportInitialize)(this.layoutProperties)).BeginInit();
			this.SuspendLayout();
			// 
			// m_bindingSource
			// 
			this.m_bindingSource.DataSource = typeof(AutomationPrimitive);
			this.m_bindingSource.BindingComplete += new BindingCompleteEventHandler(this.OnBindCompleted);
			// 
			// m_layout
			// 
			this.m_layout.Controls.Add(this.editActor);
			this.m_layout.Controls.Add(this.editDateModified);
			this.m_layout.Controls.Add(this.editDateCreated);
			this.m_layout.Controls.Add(this.editName);
			this.m_layout.Controls.Add(this.editAddress);
			this.m_layout.Controls.Add(this.m_propertyGrid);
			this.m_layout.Controls.Add(this.editNotes);
			this.m_layout.Controls.Add(this.editController);
			this.m_layout.Controls.Add(this.editSite);
			this.m_layout.Controls.Add(this.imageComboBoxEdit1);
			this.m_layout.Dock = DockStyle.Fill;
			this.m_layout.IsPerformingLayoutOperation = false;
			this.m_layout.Location = new Point(0, 0);
			this.m_layout.Name = "m_layout";
			this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1110, 303, 499, 479);
			this.m_layout.Root = this.layoutRoot;
			this.m_layout.Size = new Size(810, 542);
			this.m_layout.TabIndex = 0;
			this.m_layout.Text = TS.Translate("layoutControl1");
			// 
			// editActor
			// 
			this.editActor.DataBindings.Add(new Binding("EditValue", this.m_bindingSource, "ModifiedBy", true));
			this.editActor.Location = new Point(15, 163);
			this.editActor.Name = "m_editActor";
			this.editActor.Properties.ReadOnly = true;
			this.editActor.Size = new Size(288, 20);
			this.editActor.StyleController = this.m_layout;
			this.editActor.TabIndex = 14;
			// 
			// editDateModified
			// 
			this.editDateModified.DataBindings.Add(new Binding("EditValue", this.m_bindingSource, "ModifiedDate", true));
			this.editDateModified.EditValue = null;
			this.editDateModified.Location = new Point(159, 203);
			this.editDateModified.Name = "m_editDateModified";
			this.editDateModified.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			this.editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			this.editDateModified.Properties.ReadOnly = true;
			this.editDateModified.Size = new Size(144, 20);
			this.editDateModified.StyleController = this.m_layout;
			this.editDateModified.TabIndex = 13;
			// 
			// editDateCreated
			// 
			this.editDateCreated.DataBindings.Add(new Binding("EditValue", this.m_bindingSource, "CreationDate", true));
			this.editDateCreated.EditValue = null;
			this.editDateCreated.Location = new Point(15, 203);
			this.editDateCreated.Name = "m_editDateCreated";
			this.editDateCreated.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			this.editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
				new EditorButton()});
			this.editDateCreated.Properties.ReadOnly = true;
			this.editDateCreated.Size = new Size(140, 20);
			this.editDateCreated.StyleController = this.m_layout;
			this.editDateCreated.TabIndex = 12;
			// 
			// editName
			// 
			this.editName.DataBindings.Add(new Binding("EditValue", this.m_bindingSource, "Name", true));
			this.editName.Location = new Point(15, 113);
			this.editName.Name = "m_editName";
			this.editName.Properties.Appearance.Font = new Font("Tahoma", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.editName.Properties.Appearance.Options.UseFont = true;
			this.editName.Size = new Size(288, 30);
			this.editName.StyleController = this.m_layout;
			this.editName.TabIndex = 11;
			// 
			// editAddress
			// 
			this.editAddress.DataBindings.Add(new Binding("EditValue", this.m_bindingSource, "Address", true));
			this.editAddress.Location = new Point(232, 71);
			this.editAddress.Name = "m_editAddress";
			this.editAddress.Properties.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.editAddress.Properties.Appearance.Options.UseFont = true;
			this.editAddress.Size = new Size(71, 22);
			this.editAddress.StyleController = this.m_layout;
			this.editAddress.TabIndex = 10;
			// 
			// m_propertyGrid
			// 
			this.m_propertyGrid.DisplayMode = ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
			this.m_propertyGrid.EnableContextMenu = false;
			this.m_propertyGrid.HighLighting = null;
			this.m_propertyGrid.Location = new Point(320, 87);
			this.m_propertyGrid.MultiSelectEditMode = false;
			this.m_propertyGrid.Name = "m_propertyGrid";
			this.m_propertyGrid.SelectedObject = null;
			this.m_propertyGrid.SelectedObjects = new object[0];
			this.m_propertyGrid.ShowRootCategories = true;
			this.m_propertyGrid.Size = new Size(473, 438);
			this.m_propertyGrid.TabIndex = 9;
			// 
			// editNotes
			// 
			this.editNotes.DataBindings.Add(new Binding("EditValue", this.m_bindingSource, "Notes", true));
			this.editNotes.Location = new Point(15, 243);
			this.editNotes.Name = "m_editNotes";
			this.editNotes.Size = new Size(288, 284);
			this.editNotes.StyleController = this.m_layout;
			this.editNotes.TabIndex = 8;
			// 
			// editController
			// 
			this.editController.DataBindings.Add(new Binding("EditValue", this.m_bindingSource, "Controller", true));
			this.editController.Location = new Point(15, 71);
			this.editController.Name = "m_editController";
			this.editController.Properties.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.editController.Properties.Appearance.Options.UseFont = true;
			this.editController.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Right),
				new EditorButton()});
			this.editController.Properties.ReadOnly = false;
			this.editController.Size = new Size(213, 22);
			this.editController.StyleController = this.m_layout;
			this.editController.TabIndex = 6;
			// 
			// editSite
			// 
			this.editSite.DataBindings.Add(new Binding("EditValue", this.m_bindingSource, "Site", true));
			this.editSite.Location = new Point(15, 31);
			this.editSite.Name = "SiteIRHyperlinkEdit";
			this.editSite.Properties.ReadOnly = true;
			this.editSite.Size = new Size(288, 20);
			this.editSite.StyleController = this.m_layout;
			this.editSite.TabIndex = 16;
			// 
			// imageComboBoxEdit1
			// 
			this.imageComboBoxEdit1.DataBindings.Add(new Binding("EditValue", this.m_bindingSource, "AutoType", true, DataSourceUpdateMode.OnPropertyChanged));
			this.imageComboBoxEdit1.Location = new Point(404, 35);
			this.imageComboBoxEdit1.Name = "TypeImageComboBoxEdit";
			this.imageComboBoxEdit1.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			this.imageComboBoxEdit1.Size = new Size(389, 20);
			this.imageComboBoxEdit1.StyleController = this.m_layout;
			this.imageComboBoxEdit1.TabIndex = 23;
			this.imageComboBoxEdit1.EditValueChanged += new EventHandler(this.OnTypeLogicEngineBasic);
			// 
			// layoutRoot
			// 
			this.layoutRoot.CustomizationFormText = TS.Translate("Main Layout Group");
			this.layoutRoot.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.layoutRoot.Items.AddRange(new BaseLayoutItem[] {
				this.layoutGroupDetails,
				this.layoutGroupSetup,
				this.layoutGroupProgramming,
				this.splitterItem1});
			this.layoutRoot.Location = new Point(0, 0);
			this.layoutRoot.Name = "Root";
			this.layoutRoot.Size = new Size(810, 542);
			this.layoutRoot.Text = TS.Translate("Main Layout Group");
			this.layoutRoot.TextVisible = false;
			// 
			// layoutGroupDetails
			// 
			this.layoutGroupDetails.CustomizationFormText = TS.Translate("layoutControlGroup1");
			this.layoutGroupDetails.Items.AddRange(new BaseLayoutItem[] {
				this.layoutController,
				this.layoutAddress,
				this.layoutName,
				this.layoutNotes,
				this.layoutDateCreated,
				this.layoutDateModified,
				this.layoutActor,
				this.layoutSite});
			this.layoutGroupDetails.Location = new Point(0, 0);
			this.layoutGroupDetails.Name = "layoutControlGroup1";
			this.layoutGroupDetails.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutGroupDetails.Size = new Size(298, 522);
			this.layoutGroupDetails.TextVisible = false;
			// 
			// layoutController
			// 
			this.layoutController.Control = this.editController;
			this.layoutController.CustomizationFormText = TS.Translate("Controller");
			this.layoutController.Location = new Point(0, 40);
			this.layoutController.Name = "layoutController";
			this.layoutController.Size = new Size(217, 42);
			this.layoutController.Text = TS.Translate("Controller");
			this.layoutController.TextLocation = Locations.Top;
			this.layoutController.TextSize = new Size(81, 13);
			// 
			// layoutAddress
			// 
			this.layoutAddress.Control = this.editAddress;
			this.layoutAddress.CustomizationFormText = TS.Translate("ID");
			this.layoutAddress.Location = new Point(217, 40);
			this.layoutAddress.MaxSize = new Size(75, 42);
			this.layoutAddress.MinSize = new Size(75, 42);
			this.layoutAddress.Name = "layoutAddress";
			this.layoutAddress.Size = new Size(75, 42);
			this.layoutAddress.SizeConstraintsType = SizeConstraintsType.Custom;
			this.layoutAddress.Text = TS.Translate("ID");
			this.layoutAddress.TextLocation = Locations.Top;
			this.layoutAddress.TextSize = new Size(81, 13);
			// 
			// layoutName
			// 
			this.layoutName.Control = this.editName;
			this.layoutName.CustomizationFormText = TS.Translate("Name");
			this.layoutName.Location = new Point(0, 82);
			this.layoutName.Name = "layoutName";
			this.layoutName.Size = new Size(292, 50);
			this.layoutName.Text = TS.Translate("Name");
			this.layoutName.TextLocation = Locations.Top;
			this.layoutName.TextSize = new Size(81, 13);
			// 
			// layoutNotes
			// 
			this.layoutNotes.Control = this.editNotes;
			this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
			this.layoutNotes.Location = new Point(0, 212);
			this.layoutNotes.Name = "layoutNotes";
			this.layoutNotes.Size = new Size(292, 304);
			this.layoutNotes.Text = TS.Translate("Notes");
			this.layoutNotes.TextLocation = Locations.Top;
			this.layoutNotes.TextSize = new Size(81, 13);
			// 
			// layoutDateCreated
			// 
			this.layoutDateCreated.Control = this.editDateCreated;
			this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
			this.layoutDateCreated.Location = new Point(0, 172);
			this.layoutDateCreated.Name = "layoutDateCreated";
			this.layoutDateCreated.Size = new Size(144, 40);
			this.layoutDateCreated.Text = TS.Translate("Created");
			this.layoutDateCreated.TextLocation = Locations.Top;
			this.layoutDateCreated.TextSize = new Size(81, 13);
			// 
			// layoutDateModified
			// 
			this.layoutDateModified.Control = this.editDateModified;
			this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
			this.layoutDateModified.Location = new Point(144, 172);
			this.layoutDateModified.Name = "layoutDateModified";
			this.layoutDateModified.Size = new Size(148, 40);
			this.layoutDateModified.Text = TS.Translate("Modified");
			this.layoutDateModified.TextLocation = Locations.Top;
			this.layoutDateModified.TextSize = new Size(81, 13);
			// 
			// layoutActor
			// 
			this.layoutActor.Control = this.editActor;
			this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
			this.layoutActor.Location = new Point(0, 132);
			this.layoutActor.Name = "layoutActor";
			this.layoutActor.Size = new Size(292, 40);
			this.layoutActor.Text = TS.Translate("Last Changed By");
			this.layoutActor.TextLocation = Locations.Top;
			this.layoutActor.TextSize = new Size(81, 13);
			// 
			// layoutSite
			// 
			this.layoutSite.Control = this.editSite;
			this.layoutSite.CustomizationFormText = TS.Translate("Site");
			this.layoutSite.Location = new Point(0, 0);
			this.layoutSite.Name = "ItemForSite";
			this.layoutSite.Size = new Size(292, 40);
			this.layoutSite.Text = TS.Translate("Site");
			this.layoutSite.TextLocation = Locations.Top;
			this.layoutSite.TextSize = new Size(81, 13);
			// 
			// splitterItem1
			// 
			this.splitterItem1.AllowHotTrack = true;
			this.splitterItem1.Location = new Point(298, 0);
			this.splitterItem1.Name = "splitterItem1";
			this.splitterItem1.Size = new Size(5, 522);
			// 
			// layoutGroupSetup
			// 
			this.layoutGroupSetup.CustomizationFormText = TS.Translate("Automation Setup");
			this.layoutGroupSetup.Items.AddRange(new BaseLayoutItem[] {
				this.layoutType});
			this.layoutGroupSetup.Location = new Point(303, 0);
			this.layoutGroupSetup.Name = "layoutGroupCommsTaskBasic";
			this.layoutGroupSetup.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.layoutGroupSetup.Size = new Size(487, 52);
			this.layoutGroupSetup.Text = TS.Translate("Automation Setup");
			// 
			// layoutType
			// 
			this.layoutType.Control = this.imageComboBoxEdit1;
			this.layoutType.CustomizationFormText = TS.Translate("Type");
			this.layoutType.Location = new Point(0, 0);
			this.layoutType.Name = "ItemForType";
			this.layoutType.Size = new Size(477, 24);
			this.layoutType.Text = TS.Translate("Type");
			this.layoutType.TextSize = new Size(81, 13);
			// 
			// layoutGroupProgramming
			// 
			this.layoutGroupProgramming.CustomizationFormText = TS.Translate("Programming Details");
			this.layoutGroupProgramming.Items.AddRange(new BaseLayoutItem[] {
				this.layoutProperties});
			this.layoutGroupProgramming.Location = new Point(303, 52);
			this.layoutGroupProgramming.Name = "layoutGroupProgramming";
			this.layoutGroupProgramming.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
			this.layoutGroupProgramming.Size = new Size(487, 470);
			this.layoutGroupProgramming.Text = TS.Translate("Automation Programming");
			// 
			// layoutProperties
			// 
			this.layoutProperties.Control = this.m_propertyGrid;
			this.layoutProperties.CustomizationFormText = TS.Translate("Properties");
			this.layoutProperties.Location = new Point(0, 0);
			this.layoutProperties.Name = "layoutProperties";
			this.layoutProperties.Size = new Size(477, 442);
			this.layoutProperties.Text = TS.Translate("Properties");
			this.layoutProperties.TextLocation = Locations.Top;
			this.layoutProperties.TextSize = new Size(0, 0);
			this.layoutProperties.TextVisible = false;
			// 
			// AutomationPrimitiveEditor
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.m_layout);
			this.Name = "EditAutomationPrimitive";
			this.Size = new Size(810, 542);
			((ISupportInitialize)(this.m_bindingSource)).EndInit();
			((ISupportInitialize)(this.m_layout)).EndInit();
			this.m_layout.ResumeLayout(false);
			((ISupportInitialize)(this.editActor.Properties)).EndInit();
			((ISupportInitialize)(this.editDateModified.Properties.CalendarTimeProperties)).EndInit();
			((ISupportInitialize)(this.editDateModified.Properties)).EndInit();
			((ISupportInitialize)(this.editDateCreated.Properties.CalendarTimeProperties)).EndInit();
			((ISupportInitialize)(this.editDateCreated.Properties)).EndInit();
			((ISupportInitialize)(this.editName.Properties)).EndInit();
			((ISupportInitialize)(this.editAddress.Properties)).EndInit();
			((ISupportInitialize)(this.editNotes.Properties)).EndInit();
			((ISupportInitialize)(this.editController.Properties)).EndInit();
			((ISupportInitialize)(this.editSite.Properties)).EndInit();
			((ISupportInitialize)(this.imageComboBoxEdit1.Properties)).EndInit();
			((ISupportInitialize)(this.layoutRoot)).EndInit();
			((ISupportInitialize)(this.layoutGroupDetails)).EndInit();
			((ISupportInitialize)(this.layoutController)).EndInit();
			((ISupportInitialize)(this.layoutAddress)).EndInit();
			((ISupportInitialize)(this.layoutName)).EndInit();
			((ISupportInitialize)(this.layoutNotes)).EndInit();
			((ISupportInitialize)(this.layoutDateCreated)).EndInit();
			((ISupportInitialize)(this.layoutDateModified)).EndInit();
			((ISupportInitialize)(this.layoutActor)).EndInit();
			((ISupportInitialize)(this.layoutSite)).EndInit();
			((ISupportInitialize)(this.splitterItem1)).EndInit();
			((ISupportInitialize)(this.layoutGroupSetup)).EndInit();
			((ISupportInitialize)(this.layoutType)).EndInit();
			((ISupportInitialize)(this.layoutGroupProgramming)).EndInit();
			((ISupportInitialize)(this.layoutProperties)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
