/*
 * A WinForms user control that edits a list entity, with bound fields for site, address, name,
 * notes and read-only audit data on the left, and on the right tabs holding a list picker and a
 * property grid. Assigning DataSource calls RefreshList. RefreshList binds the entity, loads the
 * available entities for its item types and site partition, and records the items that are not
 * among them. RefreshNested later rebuilds the entity's Items from those recorded items plus the
 * picker's chosen entities. Moving the site to another partition asks the user first, then either
 * reloads the list or reverts the site. The layout methods pass straight through to the layout
 * control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
	public class ListEntityEditor : DevExpress.XtraEditors.XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
	{
		#region fields

		private IListEntity m_dataSource;
		private LayoutBinder m_listManager;
		/// <summary>
		/// Partition of the last load; with the initial 0, a first entity in partition 0 reloads
		/// only if the picker list is null or empty.
		/// </summary>
		private int m_lastSiteID = 0;
		IControlHighlighter m_highlighting;
		/// <summary>
		/// Row version captured at the last load, compared against the database to detect changed
		/// entity types.
		/// </summary>
		private long m_lastEntityTypeRowVersion;
		private IContainer components;
		private IRDataLayoutControl m_layout;
		private LayoutControlGroup Root;
		private EditListControl m_list;
		private MemoEdit m_editNotes;
		private BindingSource m_entityBindingSource;
		private LayoutControlItem layoutNotes;
		private SplitterItem splitterItem1;
		private TextEdit m_editName;
		private TextEdit m_editAddress;
		private LayoutControlItem layoutAddress;
		private LayoutControlItem layoutName;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlGroup layoutControlGroup2;
		private IRHyperlinkEdit m_editActor;
		private DateEdit m_editDateModified;
		private DateEdit m_editDateCreated;
		private LayoutControlItem layoutActor;
		private LayoutControlItem layoutDateCreated;
		private LayoutControlItem layoutDateModified;
		private IRHyperlinkEdit SiteIRHyperlinkEdit;
		private LayoutControlItem ItemForSite;
		private TabbedControlGroup tabbedControlGroup1;
		private LayoutControlGroup rootGroup;
		private SearchablePropertyGrid m_propertyGridAdvancedProperties;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlGroup layoutControlGroup4;
		private LayoutControlItem layoutListItems;
		/// <summary>
		/// Items absent from the loaded available entities, re-added first by RefreshNested.
		/// </summary>
		private List<Entity> m_dataSourceCopy = new List<Entity>();

		#endregion

		#region constructor / destructor
		public ListEntityEditor()
		{
			// Must run first, since the binder and the event hooks below use the controls it
			// creates.
			InitializeComponent();
			m_listManager = new LayoutBinder(m_layout, m_propertyGridAdvancedProperties, m_entityBindingSource);
			m_layout.ShowCustomization += HandleCustomizationClicked;
			SiteIRHyperlinkEdit.EditValueChanging += HandleChangingSite;
		}

		/// <summary>
		/// Dispose of the GUI Conponents
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region delegates events

		/// <summary>
		/// Acts only when both old and new values are SiteKeyword with different PartitionID and
		/// the data source is a GlobalEntity. The new site is assigned before the prompt so that
		/// RefreshList reads the new partition. Clearing Entities makes its empty-list check force
		/// a reload. On No, the old site is restored and the edit is cancelled.
		/// </summary>
		void HandleChangingSite(object sender, EventArgs e)
		{
			if (e is ChangingEventArgs)
			{
				var args = e as ChangingEventArgs;
				var oldSiteKeyword = args.OldValue as SiteKeyword;
				if (oldSiteKeyword != null)
				{
					var newSiteKeyword = args.NewValue as SiteKeyword;
					if (newSiteKeyword != null)
					{
						if (oldSiteKeyword.PartitionID != newSiteKeyword.PartitionID)
						{
							var entity = DataSource as GlobalEntity;
							if (entity != null)
							{
								entity.Site = (SiteKeyword)args.NewValue;
								if (XtraMessageBox.Show(TS.Translate("There are unsaved changes to " + m_dataSource.ItemType.Name + " entities changing between partitions will require the list to be refreshed, losing any unsaved entities in the list. Are you sure you want to continue?"), TS.Translate("Unsaved List changing partitions"), MessageBoxButtons.YesNo) == DialogResult.Yes)
								{
									if (m_list.Entities == null)
									{
										return;
									}
									m_list.Entities.Clear();
									RefreshList();
								}
								else
								{
									entity.Site = (SiteKeyword)args.OldValue;
									args.Cancel = true;
								}
							}
						}
					}
				}
			}
		}

		public event EventHandler CustomizationShown;
		/// <summary>
		/// Re-raises with the layout control's customization form as sender, so sender must be a
		/// LayoutControl.
		/// </summary>
		void HandleCustomizationClicked(object sender, EventArgs e)
		{
			if (CustomizationShown != null)
			{
				CustomizationShown(((DevExpress.XtraLayout.LayoutControl)sender).CustomizationForm, new EventArgs());
			}
		}
		#endregion
		#region properties

		public object DataSource
		{
			get { return m_dataSource; }
			set
			{
				// Values that are not IListEntity, including null, are ignored and the previous
				// source stays in place.
				if (!(value is IListEntity))
				{
					return;
				}
				m_dataSource = (IListEntity)value;
				RefreshList();
			}
		}


		#endregion

		#region overrides

		protected override void OnLoad(EventArgs e)
		{
			m_layout.SetDefaultLayout();
			base.OnLoad(e);
		}

		#endregion

		#region ILayoutEditor Members

		/// <summary>
		/// Gets the layoutcontrol for the entity gui
		/// </summary>
		/// <value>The layout control.</value>
		public DevExpress.XtraLayout.LayoutControl LayoutControl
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
			// The grid rows are refreshed because a restored layout can change what the grid
			// shows.
			m_propertyGridAdvancedProperties.RefreshRows();
		}

		public void SetCustomizationAllowed(bool allow)
		{
			m_layout.AllowCustomization = allow;
		}

		public void ToggleCustomizationForm()
		{
			if (!((ILayoutControl)m_layout).EnableCustomizationMode)
			{
				m_layout.ShowCustomizationForm();
			}
			else
			{
				m_layout.HideCustomizationForm();
			}
		}
		public IControlHighlighter HighLighting
		{
			get { return m_highlighting; }
			set { m_highlighting = value; }
		}

		#endregion

		#region Private Methods

		public new void ResetBindings()
		{
			// Passing false refreshes bound values only and does not re-read the property schema.
			m_entityBindingSource.ResetBindings(false);
		}

		/// <summary>
		/// Updates the include list box to show the current entries
		/// </summary>
		protected virtual void RefreshList()
		{
			if (HighLighting != null)
			{
				HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());
				m_propertyGridAdvancedProperties.HighLighting = HighLighting;
			}

			m_entityBindingSource.DataSource = m_dataSource;
			m_propertyGridAdvancedProperties.SelectedObject = m_dataSource;

			var itemTypes = new List<Type>();
			var entityTypes = new List<EntityType>();
			if (!m_dataSource.ItemType.IsAbstract)
			{
				itemTypes.Add(m_dataSource.ItemType);
				entityTypes.Add(EntityManager.GetEntityType(m_dataSource.ItemType));
			}
			else
			{
				// For an abstract item type, the concrete types come from the allowed types of the
				// Items property; if there are none, the method returns before InListEntities and
				// m_dataSourceCopy are updated.
				var abstractitemTypes =
					ActionHelpers.GetAllowedTypes(TypeDescriptor.GetProperties(m_dataSource)["Items"], true);
				if (abstractitemTypes.Count() == 0)
				{
					return;
				}
				itemTypes.AddRange(abstractitemTypes);
				foreach (var type in itemTypes)
				{
					entityTypes.Add(EntityManager.GetEntityType(type));
				}
			}

			var entity = DataSource as GlobalEntity;
			if (entity != null)
			{
				// Reloads when the picker has nothing, the entity types changed since
				// m_lastEntityTypeRowVersion, or the site moved to another partition; otherwise
				// the loaded list is reused.
				if (m_list.Entities == null || m_list.Entities.Count == 0 ||
					ClientContext.ClientSession.Services.UtilityServices.DatabaseEntityTypeHasChanges(m_lastEntityTypeRowVersion, entityTypes) || entity.Site.PartitionID != m_lastSiteID)
				{
					m_lastSiteID = entity.Site.PartitionID;
					m_lastEntityTypeRowVersion =
						ClientContext.ClientSession.Services.UtilityServices.GetEntityTypeMaxRowVersion(entityTypes);
					var list = ClientContext.ClientSession.DataServices.GetListOfEntities(itemTypes,
						entity.Site.PartitionID);
					m_list.Entities = RemoveDuplicates(list, entity.Site.PartitionID == 0);
				}
			}
			m_list.InListEntities = m_dataSource.Items;
			// Items whose ID is missing from the available entities are kept in m_dataSourceCopy
			// so RefreshNested can add them back. While no available entities have been loaded,
			// every item is kept this way.
			m_dataSourceCopy.Clear();
			foreach (Entity obj in m_dataSource.Items)
			{
				if (m_list.Entities == null || !m_list.Entities.Cast<Entity>().Any(o => o.ID.Equals(obj.ID)))
				{
					m_dataSourceCopy.Add(obj);
				}
			}
		}

		private IList RemoveDuplicates(IList newList, bool isGlobalPartition)
		{
			// Items whose ID matches nothing in newList; with Items {1, 2, 5} and newList {1, 2,
			// 3} this yields {5}.
			IList tempList = m_dataSource.Items.Cast<Entity>().Where(i => newList.Cast<Entity>().All(j => j.ID != i.ID)).ToList();
			// In partition 0, or when nothing is missing, newList is returned untouched. Otherwise
			// Yes removes the missing items from the entity, and No appends them to newList so
			// they still show.
			if (tempList.Count != 0 && !isGlobalPartition)
			{
				var deleteInPartition = XtraMessageBox.Show(TS.Translate("There are " + m_dataSource.ItemType.Name + " entities from a different partition in this list. These entities will not be able to be actioned successfully. Selecting 'Yes' will remove all " + m_dataSource.ItemType.Name + "s from other partitions from the list. Are you sure you want to continue?"),
					TS.Translate("List has entities from a different partition"), MessageBoxButtons.YesNo) == DialogResult.Yes;
				foreach (var toRemove in tempList)
				{
					if (deleteInPartition)
					{
						m_dataSource.Items.Remove(toRemove);
					}
					else
					{
						newList.Add(toRemove);
					}
				}
				return newList;
			}
			return newList;
		}

		public void RefreshNested()
		{
			// Order matters: the items kept by RefreshList come first, then each picked entity
			// after its changes are accepted.
			m_dataSource.Items.Clear();
			foreach (Entity added in m_dataSourceCopy)
			{
				m_dataSource.Items.Add(added);
			}
			foreach (Entity entity in m_list.InListEntities)
			{
				ORMUtilities.AcceptEntityChanges(entity);
				m_dataSource.Items.Add(entity);
			}
		}

		public ValidationOutcome GetLayoutOptions()
		{
			// These three return fixed results and perform no checks.
			return ValidationOutcome.Clean;
		}

		public SaveResult GetMarginOptions()
		{
			return SaveResult.Completed;
		}

		public SaveResult GetPaddingOptions()
		{
			return SaveResult.Completed;
		}

		#endregion

		/// <summary>
		/// The Begin/EndInit calls bracket the setup so each component applies its settings once.
		/// Editors bind EditValue through m_entityBindingSource to Name, Address, Notes, Site,
		/// ModifiedBy, CreationDate and ModifiedDate.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListEntityEditor));
			this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
			this.m_propertyGridAdvancedProperties = new SearchablePropertyGrid();
			this.m_editActor = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
			this.m_entityBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
			this.m_editName = new DevExpress.XtraEditors.TextEdit();
			this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
			this.m_editAddress = new DevExpress.XtraEditors.TextEdit();
			this.m_list = new EditListControl();
			this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
			this.SiteIRHyperlinkEdit = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutAddress = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
			this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
			this.rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutListItems = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
			this.m_layout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_entityBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rootGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutListItems)).BeginInit();
			this.SuspendLayout();
			// 
			// m_layout
			// 
			this.m_layout.Controls.Add(this.m_propertyGridAdvancedProperties);
			this.m_layout.Controls.Add(this.m_editActor);
			this.m_layout.Controls.Add(this.m_editDateModified);
			this.m_layout.Controls.Add(this.m_editName);
			this.m_layout.Controls.Add(this.m_editDateCreated);
			this.m_layout.Controls.Add(this.m_editAddress);
			this.m_layout.Controls.Add(this.m_list);
			this.m_layout.Controls.Add(this.m_editNotes);
			this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
			this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_layout.IsPerformingLayoutOperation = false;
			this.m_layout.Location = new System.Drawing.Point(0, 0);
			this.m_layout.Name = "m_layout";
			this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(629, 331, 627, 517);
			this.m_layout.Root = this.Root;
			this.m_layout.Size = new System.Drawing.Size(837, 542);
			this.m_layout.TabIndex = 0;
			this.m_layout.Text = TS.Translate("layoutControl1");
			// 
			// m_propertyGridAdvancedProperties
			// 
			this.m_propertyGridAdvancedProperties.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Basic;
			this.m_propertyGridAdvancedProperties.EnableContextMenu = false;
			this.m_propertyGridAdvancedProperties.HighLighting = null;
			this.m_propertyGridAdvancedProperties.Location = new System.Drawing.Point(354, 49);
			this.m_propertyGridAdvancedProperties.MultiSelectEditMode = false;
			this.m_propertyGridAdvancedProperties.Name = "m_propertyGridAdvancedProperties";
			this.m_propertyGridAdvancedProperties.SelectedObject = null;
			this.m_propertyGridAdvancedProperties.SelectedObjects = new object[0];
			this.m_propertyGridAdvancedProperties.ShowRootCategories = true;
			this.m_propertyGridAdvancedProperties.Size = new System.Drawing.Size(456, 466);
			this.m_propertyGridAdvancedProperties.TabIndex = 27;
			// 
			// m_editActor
			// 
			this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_entityBindingSource, "ModifiedBy", true));
			this.m_editActor.Location = new System.Drawing.Point(15, 163);
			this.m_editActor.Name = "m_editActor";
			this.m_editActor.Properties.ReadOnly = true;
			this.m_editActor.Size = new System.Drawing.Size(312, 20);
			this.m_editActor.StyleController = this.m_layout;
			this.m_editActor.TabIndex = 20;
			// 
			// m_entityBindingSource
			// 
			this.m_entityBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Entity);
			// 
			// m_editDateModified
			// 
			this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_entityBindingSource, "ModifiedDate", true));
			this.m_editDateModified.EditValue = null;
			this.m_editDateModified.Location = new System.Drawing.Point(173, 203);
			this.m_editDateModified.Name = "m_editDateModified";
			this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_editDateModified.Properties.ReadOnly = true;
			this.m_editDateModified.Size = new System.Drawing.Size(154, 20);
			this.m_editDateModified.StyleController = this.m_layout;
			this.m_editDateModified.TabIndex = 19;
			// 
			// m_editName
			// 
			this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_entityBindingSource, "Name", true));
			this.m_editName.Location = new System.Drawing.Point(15, 113);
			this.m_editName.Name = "m_txtName";
			this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_editName.Properties.Appearance.Options.UseFont = true;
			this.m_editName.Size = new System.Drawing.Size(312, 30);
			this.m_editName.StyleController = this.m_layout;
			this.m_editName.TabIndex = 10;
			// 
			// m_editDateCreated
			// 
			this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_entityBindingSource, "CreationDate", true));
			this.m_editDateCreated.EditValue = null;
			this.m_editDateCreated.Location = new System.Drawing.Point(15, 203);
			this.m_editDateCreated.Name = "m_editDateCreated";
			this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_editDateCreated.Properties.ReadOnly = true;
			this.m_editDateCreated.Size = new System.Drawing.Size(154, 20);
			this.m_editDateCreated.StyleController = this.m_layout;
			this.m_editDateCreated.TabIndex = 18;
			// 
			// m_editAddress
			// 
			this.m_editAddress.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_entityBindingSource, "Address", true));
			this.m_editAddress.Location = new System.Drawing.Point(15, 71);
			this.m_editAddress.Name = "m_editAddress";
			this.m_editAddress.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_editAddress.Properties.Appearance.Options.UseFont = true;
			this.m_editAddress.Size = new System.Drawing.Size(312, 22);
			this.m_editAddress.StyleController = this.m_layout;
			this.m_editAddress.TabIndex = 9;
			// 
			// m_list
			// 
			this.m_list.Entities = null;
			this.m_list.Location = new System.Drawing.Point(354, 49);
			this.m_list.Name = "m_list";
			this.m_list.InListEntities = ((System.Collections.IList)(resources.GetObject("m_list.SelectedEntities")));
			this.m_list.Size = new System.Drawing.Size(456, 466);
			this.m_list.TabIndex = 8;
			// 
			// m_editNotes
			// 
			this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_entityBindingSource, "Notes", true));
			this.m_editNotes.Location = new System.Drawing.Point(15, 243);
			this.m_editNotes.Name = "m_editNotes";
			this.m_editNotes.Size = new System.Drawing.Size(312, 284);
			this.m_editNotes.StyleController = this.m_layout;
			this.m_editNotes.TabIndex = 7;
			// 
			// SiteIRHyperlinkEdit
			// 
			this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.m_entityBindingSource, "Site", true));
			this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(15, 31);
			this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
			this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
			this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(312, 20);
			this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
			this.SiteIRHyperlinkEdit.TabIndex = 26;
			// 
			// Root
			// 
			this.Root.CustomizationFormText = TS.Translate("Main Layout Group");
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutControlGroup1,
            this.layoutControlGroup2});
			this.Root.Location = new System.Drawing.Point(0, 0);
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(837, 542);
			this.Root.Text = TS.Translate("Main Layout Group");
			this.Root.TextVisible = false;
			// 
			// splitterItem1
			// 
			this.splitterItem1.AllowHotTrack = true;
			this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
			this.splitterItem1.Location = new System.Drawing.Point(322, 0);
			this.splitterItem1.Name = "splitterItem1";
			this.splitterItem1.Size = new System.Drawing.Size(5, 522);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutAddress,
            this.layoutName,
            this.layoutNotes,
            this.layoutActor,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.ItemForSite});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(322, 522);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutAddress
			// 
			this.layoutAddress.Control = this.m_editAddress;
			this.layoutAddress.CustomizationFormText = TS.Translate("ID");
			this.layoutAddress.Location = new System.Drawing.Point(0, 40);
			this.layoutAddress.Name = "layoutAddress";
			this.layoutAddress.Size = new System.Drawing.Size(316, 42);
			this.layoutAddress.Text = TS.Translate("ID");
			this.layoutAddress.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutAddress.TextSize = new System.Drawing.Size(81, 13);
			// 
			// layoutName
			// 
			this.layoutName.Control = this.m_editName;
			this.layoutName.CustomizationFormText = TS.Translate("Name");
			this.layoutName.Location = new System.Drawing.Point(0, 82);
			this.layoutName.Name = "layoutName";
			this.layoutName.Size = new System.Drawing.Size(316, 50);
			this.layoutName.Text = TS.Translate("Name");
			this.layoutName.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutName.TextSize = new System.Drawing.Size(81, 13);
			// 
			// layoutNotes
			// 
			this.layoutNotes.Control = this.m_editNotes;
			this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
			this.layoutNotes.Location = new System.Drawing.Point(0, 212);
			this.layoutNotes.Name = "layoutNotes";
			this.layoutNotes.Size = new System.Drawing.Size(316, 304);
			this.layoutNotes.Text = TS.Translate("Notes");
			this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
			// 
			// layoutActor
			// 
			this.layoutActor.Control = this.m_editActor;
			this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
			this.layoutActor.Location = new System.Drawing.Point(0, 132);
			this.layoutActor.Name = "layoutActor";
			this.layoutActor.Size = new System.Drawing.Size(316, 40);
			this.layoutActor.Text = TS.Translate("Last Changed By");
			this.layoutActor.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
			// 
			// layoutDateCreated
			// 
			this.layoutDateCreated.Control = this.m_editDateCreated;
			this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
			this.layoutDateCreated.Location = new System.Drawing.Point(0, 172);
			this.layoutDateCreated.Name = "layoutDateCreated";
			this.layoutDateCreated.Size = new System.Drawing.Size(158, 40);
			this.layoutDateCreated.Text = TS.Translate("Created");
			this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
			// 
			// layoutDateModified
			// 
			this.layoutDateModified.Control = this.m_editDateModified;
			this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
			this.layoutDateModified.Location = new System.Drawing.Point(158, 172);
			this.layoutDateModified.Name = "layoutDateModified";
			this.layoutDateModified.Size = new System.Drawing.Size(158, 40);
			this.layoutDateModified.Text = TS.Translate("Modified");
			this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
			// 
			// ItemForSite
			// 
			this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
			this.ItemForSite.CustomizationFormText = TS.Translate("Site");
			this.ItemForSite.Location = new System.Drawing.Point(0, 0);
			this.ItemForSite.Name = "ItemForSite";
			this.ItemForSite.Size = new System.Drawing.Size(316, 40);
			this.ItemForSite.Text = TS.Translate("Site");
			this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Left;
			this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.CustomizationFormText = TS.Translate("layoutControlGroup2");
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1});
			this.layoutControlGroup2.Location = new System.Drawing.Point(327, 0);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup2.Size = new System.Drawing.Size(490, 522);
			this.layoutControlGroup2.TextVisible = false;
			// 
			// tabbedControlGroup1
			// 
			this.tabbedControlGroup1.CustomizationFormText = TS.Translate("tabbedControlGroup1");
			this.tabbedControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.tabbedControlGroup1.Name = "tabbedControlGroup1";
			this.tabbedControlGroup1.SelectedTabPage = this.layoutControlGroup4;
			this.tabbedControlGroup1.SelectedTabPageIndex = 0;
			this.tabbedControlGroup1.Size = new System.Drawing.Size(484, 516);
			this.tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup4,
            this.rootGroup});
			// 
			// rootGroup
			// 
			this.rootGroup.CustomizationFormText = TS.Translate("Tab2");
			this.rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
			this.rootGroup.Location = new System.Drawing.Point(0, 0);
			this.rootGroup.Name = "layoutControlGroup5";
			this.rootGroup.Size = new System.Drawing.Size(460, 470);
			this.rootGroup.Text = TS.Translate("Advanced");
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.m_propertyGridAdvancedProperties;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(460, 470);
			this.layoutControlItem1.Text = TS.Translate("Properties");
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlGroup4
			// 
			this.layoutControlGroup4.CustomizationFormText = TS.Translate("Tab1");
			this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutListItems});
			this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup4.Name = "layoutControlGroup4";
			this.layoutControlGroup4.Size = new System.Drawing.Size(460, 470);
			this.layoutControlGroup4.Text = TS.Translate("List Items");
			// 
			// layoutListItems
			// 
			this.layoutListItems.Control = this.m_list;
			this.layoutListItems.CustomizationFormText = TS.Translate("List Items");
			this.layoutListItems.Location = new System.Drawing.Point(0, 0);
			this.layoutListItems.Name = "layoutListItems";
			this.layoutListItems.Size = new System.Drawing.Size(460, 470);
			this.layoutListItems.Text = TS.Translate("List Items");
			this.layoutListItems.TextLocation = DevExpress.Utils.Locations.Left;
			this.layoutListItems.TextSize = new System.Drawing.Size(0, 0);
			this.layoutListItems.TextVisible = false;
			// 
			// ListEntityEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_layout);
			this.Name = "EditListEntity";
			this.Size = new System.Drawing.Size(837, 542);
			((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
			this.m_layout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_entityBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editAddress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutAddress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rootGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutListItems)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
