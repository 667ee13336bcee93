/*
 * A data-bound editing control for a visitor management configuration. It lays out name, site,
 * notes and audit fields, a categorized property grid, a grid of default visitor properties, and
 * two schedule action editors for check-in and check-out. Assigning DataSource runs
 * LoadConfiguration, which feeds the sub-editors, applies highlighting and binds both binding
 * sources. When the property grid loads, site time defaults and the RequiredFields choices are
 * filled in. RefreshNested copies the sub-editor and grid contents back into the object and checks
 * edit permission; GetMarginOptions saves it and restarts automatic checkout when the checkout
 * door or direction has changed.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using IXLAVO.Integriti.Client.UI.Editing;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Contexts;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.UI;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace App.Schematics
{
    public class EditVisitorManagementConfiguration : XtraUserControl, IDataBoundEditor, ILayoutEditor, IHighlightable
    {
        public EditVisitorManagementConfiguration()
        {
            InitializeComponent();

            LayoutBinder dataLayoutBinding = new LayoutBinder(m_layout, propertyGrid, bindingSource);

            // Customization events from the layout are re-raised through CustomizationShown, with
            // the customization form as the sender.
            m_layout.ShowCustomization += new EventHandler(TransferToIRLayout);
        }

        VisitorManagementConfiguration m_dataSource;

        /// <summary>
        /// Read only inside LoadConfiguration, so a highlighter assigned after DataSource has no
        /// effect until DataSource is assigned again.
        /// </summary>
        private IControlHighlighter m_highlighting;

        /// <summary>
        /// Get/Set the HighLighting control. Set before DataSource
        /// </summary>
        public IControlHighlighter HighLighting
        {
            get
            {
                return m_highlighting;
            }

            set
            {
                m_highlighting = value;
            }
        }

        /// <summary>
        /// SetDefaultLayout runs before base.OnLoad raises Load, so the designer arrangement
        /// becomes the layout that RestoreDefaultLayout2 returns to.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            m_layout.SetDefaultLayout();
            base.OnLoad(e);
        }

        public void RefreshBindings()
        {
            // Passing false tells each source that only the values changed, not the property
            // schema, so bound editors reread their current values.
            bindingSource.ResetBindings(false);
            bindingSource2.ResetBindings(false);
        }

        public object DataSource
        {
            get
            {
                return m_dataSource;
            }
            set
            {
                // Every assignment reloads all editors; a value that is not a
                // VisitorManagementConfiguration becomes null through the as cast.
                m_dataSource = value as VisitorManagementConfiguration;

                LoadConfiguration();
            }
        }

        /// <summary>
        /// Requires a non-null m_dataSource. The schedule editors get their actions first, then
        /// highlighting is applied, and binding comes last, ending with the property grid's
        /// SelectedObject.
        /// </summary>
        protected virtual void LoadConfiguration()
        {
            // Setup Schedule Sub Controls
            ctlEditScheduleActionsCheckIn.DataSource = m_dataSource.CheckInAction;
            ctlEditScheduleActionsCheckOut.DataSource = m_dataSource.CheckOutAction;

            // Apply Highlighting
            if (HighLighting != null)
            {
                HighLighting.ApplyToControls(m_layout.Controls.Cast<Control>());

                propertyGrid.HighLighting = HighLighting;
            }

            // Bind data
            bindingSource.DataSource = m_dataSource;
            // The grid of default visitor properties reads from bindingSource2, so this list is
            // what the grid shows.
            bindingSource2.DataSource = m_dataSource.Properties;
            propertyGrid.SelectedObject = m_dataSource;
        }

        /// <summary>
        /// Wired to the property grid's Load event. For an unsaved configuration it copies the
        /// site's start and end times as defaults, which requires Site to be set. It then offers
        /// User properties visible at list level as RequiredFields choices, keyed by property name
        /// and sorted by display name.
        /// </summary>
        private void ctlEditEventGenerator_Load(object sender, EventArgs e)
        {
            if (m_dataSource.IsNew())
            {
                SiteDefaults siteDefaults = ClientContext.ClientSession.Services.UtilityServices.DefaultsForSite(m_dataSource.Site.ID);
                // Only the time of day is kept; an unset site time becomes DateTime.MinValue, so
                // the default is 00:00:00.
                m_dataSource.DefaultScheduledStartTime = ConvertToTimeSpan(siteDefaults.SiteStartTime);
                m_dataSource.DefaultScheduledEndTime = ConvertToTimeSpan(siteDefaults.SiteEndTime);
            }

            var enumerationsAsList = new List<DBObjectPropertyDescriptor>();
            foreach (var property in DBObjectTypeInfo.Get(typeof(User)).Properties)
            {
                try
                {
                    // A property whose Visibility throws is skipped by the empty catch rather than
                    // stopping the loop.
                    if (!property.Visibility.HasFlag(VisLevel.List))
                        continue;
                    enumerationsAsList.Add(property);
                }
                catch (Exception)
                {
                }
            }

            // Example: a property named Surname with display name Last Name becomes the entry
            // Surname → Last Name. ToDictionary throws ArgumentException if two properties share a
            // name.
            Dictionary<object, string> requiredFieldsSource = enumerationsAsList
                .OrderBy(property => property.DisplayName)
                .ToDictionary(property => (object)property.Name, property => property.DisplayName);

            ComboBoxEditorBaseAttribute.SetComboBoxAttributeItems(m_dataSource, "RequiredFields", requiredFieldsSource);
        }

        public event EventHandler CustomizationShown;

        void TransferToIRLayout(object sender, EventArgs e)
        {
            CustomizationShown?.Invoke(((LayoutControl)sender).CustomizationForm, new EventArgs());
        }

        public LayoutControl LayoutControl
        {
            get
            {
                return m_layout;
            }
        }

        public void RestoreDefaultLayout2()
        {
            m_layout.RestoreDefaultLayout();
        }

        public string SaveLayout()
        {
            string xml = m_layout.SaveLayoutToString();

            return xml;
        }

        public void LoadLayout(string xml)
        {
            m_layout.RestoreLayoutFromString(xml);
            propertyGrid.RefreshRows();
        }

        public void SetCustomizationAllowed(bool show)
        {
            m_layout.AllowCustomization = show;
        }

        /// <summary>
        /// The current state is read through the ILayoutControl interface, so one call opens the
        /// form and the next call closes it.
        /// </summary>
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
            propertyGrid.RefreshRows();
        }

        /// <summary>
        /// Pulls the edited check-in and check-out actions and the grid rows back into m_dataSource
        /// before the permission test. The object is therefore already updated when the exception
        /// is thrown.
        /// </summary>
        public void RefreshNested()
        {

            m_dataSource.CheckInAction = ctlEditScheduleActionsCheckIn.DataSource;
            m_dataSource.CheckOutAction = ctlEditScheduleActionsCheckOut.DataSource;
            RefreshVisitorProperties();

            if (!ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(VisitorManagementConfiguration)).Edit)
            {
                throw new Exception(TS.Translate("Unable to Save. Operator missing Visitor Management Configuration Operator Type Permissions."));
            }
        }

        public ValidationOutcome GetLayoutOptions()
        {
            // No layout validation is done; the result is always Clean.
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            var originalVisitorManagementConfiguration = ClientContext.ClientSession.DataServices.GetObjectById<VisitorManagementConfiguration>(m_dataSource.ID);
            // A stored copy is loaded only to compare the door and direction against the edits.
            // For a configuration with no stored copy the door counts as changed, so automatic
            // checkout is created for it after the save.
            var failedUpdateIfChangedAutoCheckoutDoor = originalVisitorManagementConfiguration == null || m_dataSource.AutoCheckoutDoor != originalVisitorManagementConfiguration.AutoCheckoutDoor;
            // Direction counts as changed only when a stored copy exists; for a new configuration
            // the door flag alone triggers the restart.
            var failedUpdateIfChangedAutoCheckoutDoorDirection = originalVisitorManagementConfiguration != null && m_dataSource.AutoCheckoutDoorDirection != originalVisitorManagementConfiguration.AutoCheckoutDoorDirection;

            // Three cases. First, a door is set and it is new or changed, or the direction
            // changed: end, save, then create. Second, the door is cleared: end and save. Third,
            // the door is unchanged: save only. Example: stored door X direction In, edited door X
            // direction Out gives door flag false and direction flag true, so checkout is ended,
            // saved and recreated.
            if (m_dataSource.AutoCheckoutDoor != null && (failedUpdateIfChangedAutoCheckoutDoor || failedUpdateIfChangedAutoCheckoutDoorDirection))
            {
                ClientContext.ClientSession.Services.VisitorManagementServices.EndAutoCheckout();
                ClientContext.ClientSession.DataServices.SaveEntity(m_dataSource);
                // Created only after SaveEntity returns; if the save throws, automatic checkout
                // stays ended.
                ClientContext.ClientSession.Services.VisitorManagementServices.CreateAutoCheckout();
            }
            else
            {
                if (m_dataSource.AutoCheckoutDoor == null)
                {
                    ClientContext.ClientSession.Services.VisitorManagementServices.EndAutoCheckout();
                    ClientContext.ClientSession.DataServices.SaveEntity(m_dataSource);
                }
                else
                {
                    ClientContext.ClientSession.DataServices.SaveEntity(m_dataSource);
                }
            }


            // Every branch that returns reports Saved; failures surface only as exceptions from
            // the services.
            return SaveResult.Saved;
        }

        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }

        TimeSpan ConvertToTimeSpan(InherritableProperty<DateTime?> dateTime)
        {
            // Example: a value at 08:30 on any day gives 08:30:00; a null value gives
            // TimeSpan.Zero.
            return (dateTime.Value ?? DateTime.MinValue).TimeOfDay;
        }

        /// <summary>
        /// Shows a dialog editing a fresh default-property entry. Cancelling returns false and
        /// leaves the list unchanged. On OK the new entry is placed first and the existing entries
        /// follow, so [A, B] plus N becomes [N, A, B]. If Properties is null, the entry is dropped
        /// but true is still returned.
        /// </summary>
        private bool LoadVisitorPropertiesSettings()
        {
            using (VisitorDefaultPropertiesForm dialog = new VisitorDefaultPropertiesForm())
            {
                dialog.ContextType = typeof(VisitorManagementContext);
                dialog.DataSource = new VisitorManagementDefaultProperties();
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                else
                {
                    var visitorManagementDefaultProperties = dialog.DataSource;

                    List<VisitorManagementDefaultProperties> list = new List<VisitorManagementDefaultProperties>() { visitorManagementDefaultProperties };
                    if (m_dataSource?.Properties != null)
                    {
                        list.AddRange(m_dataSource.Properties);
                        m_dataSource.Properties = list;
                        // Properties now holds a new list instance, so the grid's source must be
                        // pointed at it before the bindings are reset.
                        bindingSource2.DataSource = m_dataSource.Properties;
                        RefreshBindings();
                    }
                    return true;
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The result is ignored; the grid reflects the change through the rebinding done
            // inside.
            LoadVisitorPropertiesSettings();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            gridViewVisitProperties.DeleteSelectedRows();
            // The grid after deletion becomes the source of truth, so Properties is rebuilt from
            // its remaining rows.
            RefreshVisitorProperties();
        }

        private void RefreshVisitorProperties()
        {
            List<VisitorManagementDefaultProperties> visitorManagementDefaultProperties = new List<VisitorManagementDefaultProperties>();
            // The list follows the view's current row order. A row that is not a
            // VisitorManagementDefaultProperties is added as null by the as cast.
            for (int i = 0; i < gridViewVisitProperties.RowCount; i++)
            {
                visitorManagementDefaultProperties.Add(gridViewVisitProperties.GetRow(i) as VisitorManagementDefaultProperties);
            }
            m_dataSource.Properties = visitorManagementDefaultProperties;
        }

        /// <summary>
        /// Wired to the grid control's Load event. It hides any column whose FieldName exactly
        /// equals a listed name, using case-sensitive string equality. Nothing is hidden while in
        /// the designer.
        /// </summary>
        private void gridViewVisitProperties_Load(object sender, EventArgs e)
        {
            List<string> gridColumnNames = new List<string>()
            {
                "Configuration"
            };
            if (DesignMode)
                return;
            foreach (var gridColumn in gridViewVisitProperties.Columns.Cast<GridColumn>().Where(gridColumn => gridColumnNames.Any(gridColumnName => gridColumnName.Equals(gridColumn.FieldName))))
            {
                gridColumn.Visible = false;
            }
        }

        private void propertyGrid_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            string fieldName = e.RowProperties.FieldName;

            // Only these two fields get a custom editor; for any other field Handled stays false
            // and the grid keeps its default editor. A new repository item and handler are created
            // each time the event fires.
            switch (fieldName)
            {
                case "CustomField":

                    RepositoryItemIRHyperlinkEdit repositoryItemIrHyperlinkEditForCustomField = new RepositoryItemIRHyperlinkEdit();
                    repositoryItemIrHyperlinkEditForCustomField.ButtonPressed += repositoryItemIrHyperlinkEdit_ButtonPressedForCustomField;
                    e.RepositoryItem = repositoryItemIrHyperlinkEditForCustomField;

                    e.Handled = true;

                    break;

                case "ContactHostCommunicationService":

                    RepositoryItemIRHyperlinkEdit repositoryItemIrHyperlinkEditForCommService = new RepositoryItemIRHyperlinkEdit();
                    repositoryItemIrHyperlinkEditForCommService.ButtonPressed += repositoryItemIrHyperlinkEdit_ButtonPressedForCommService;
                    e.RepositoryItem = repositoryItemIrHyperlinkEditForCommService;

                    e.Handled = true;

                    break;
            }
        }

        void repositoryItemIrHyperlinkEdit_ButtonPressedForCustomField(object sender, EventArgs e)
        {
            var hyperlinkEdit = (HyperLinkEdit)sender;

            var selectorType = EntityInfo.Registry.GetTypeInfo(typeof(CustomFieldDefinition));
            // The picker is limited to custom field definitions that have a FieldType and whose
            // type is one of the six listed kinds.
            var matchingFields = new FindEntityForm.EntityCategory(TS.Translate("Matching Fields"), selectorType.IconForDisplay, typeof(CustomFieldDefinition),
                Filter.And(Filter.IsNotNull("FieldType"),
                    Filter.Or(Filter.Equal("FieldType", CustomFieldDescriptors.CustomFieldEditorType.String),
                    Filter.Equal("FieldType", CustomFieldDescriptors.CustomFieldEditorType.File),
                    Filter.Equal("FieldType", CustomFieldDescriptors.CustomFieldEditorType.URI),
                    Filter.Equal("FieldType", CustomFieldDescriptors.CustomFieldEditorType.Email),
                    Filter.Equal("FieldType", CustomFieldDescriptors.CustomFieldEditorType.Integer),
                    Filter.Equal("FieldType", CustomFieldDescriptors.CustomFieldEditorType.PhoneNumber))
                    ),
                null);

            var collection = new List<FindEntityForm.EntityCategory> { matchingFields };

            var selectedCustomField = FindEntityForm.SelectObject(typeof(CustomFieldDefinition), collection, FindEntityForm.CategoryLoadMode.Exclusive, null, 0) as CustomFieldDefinition;

            // A cancelled or empty pick returns null and leaves the current value in place.
            if (selectedCustomField != null)
            {
                hyperlinkEdit.EditValue = selectedCustomField;
            }
        }

        void repositoryItemIrHyperlinkEdit_ButtonPressedForCommService(object sender, EventArgs e)
        {
            var hyperlinkEdit = (HyperLinkEdit)sender;

            var selectorType = EntityInfo.Registry.GetTypeInfo(typeof(CommunicationService));
            // Only communication services whose HandlerType is one of the three listed kinds are
            // offered.
            var matchingFields = new FindEntityForm.EntityCategory(TS.Translate("Communication Service"), selectorType.IconForDisplay, typeof(CommunicationService),
                        Filter.Or(Filter.Equal("HandlerType", CommunicationHandlerType.Integriti),
                        Filter.Equal("HandlerType", CommunicationHandlerType.SMTP),
                        Filter.Equal("HandlerType", CommunicationHandlerType.ScheduleNotification)),
                null);

            var collection = new List<FindEntityForm.EntityCategory> { matchingFields };

            var selectedCommService = FindEntityForm.SelectObject(typeof(CommunicationService), collection, FindEntityForm.CategoryLoadMode.Exclusive, null, 0) as CommunicationService;

            // As with custom fields, a null result keeps the existing EditValue.
            if (selectedCommService != null)
            {
                hyperlinkEdit.EditValue = selectedCommService;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The components container owns both binding sources, since each was created with
                // it in InitializeComponent, so they are disposed here.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer setup. Besides building the layout, it wires the property grid's Load to
        /// ctlEditEventGenerator_Load, the grid control's Load to gridViewVisitProperties_Load, and
        /// the Add and Remove button clicks.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_layout = new IRDataLayoutControl();
            this.ctlEditScheduleActionsCheckOut = new ScheduleActionsEditor();
            this.ctlEditScheduleActionsCheckIn = new ScheduleActionsEditor();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlVisitProperties = new DevExpress.XtraGrid.GridControl();
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewVisitProperties = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colPropertyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDefaultType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNewValueUI = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSetOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editActor = new IRHyperlinkEdit();
            this.m_editDateModified = new DevExpress.XtraEditors.DateEdit();
            this.m_editDateCreated = new DevExpress.XtraEditors.DateEdit();
            this.m_editName = new DevExpress.XtraEditors.TextEdit();
            this.propertyGrid = new SearchablePropertyGrid();
            this.m_editNotes = new DevExpress.XtraEditors.MemoEdit();
            this.SiteIRHyperlinkEdit = new IRHyperlinkEdit();
            this.layoutControlGroupMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateCreated = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutDateModified = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutActor = new DevExpress.XtraLayout.LayoutControlItem();
            this.ItemForSite = new DevExpress.XtraLayout.LayoutControlItem();
            this.tabbedControlGroupCheckOutActions = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroupProperties = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutProperties = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupVisitProperties = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupCheckInActions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupCheckOutActions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVisitProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewVisitProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroupCheckOutActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupVisitProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupCheckInActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupCheckOutActions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IntegritiObject);
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.ctlEditScheduleActionsCheckOut);
            this.m_layout.Controls.Add(this.ctlEditScheduleActionsCheckIn);
            this.m_layout.Controls.Add(this.btnAdd);
            this.m_layout.Controls.Add(this.btnRemove);
            this.m_layout.Controls.Add(this.gridControlVisitProperties);
            this.m_layout.Controls.Add(this.m_editActor);
            this.m_layout.Controls.Add(this.m_editDateModified);
            this.m_layout.Controls.Add(this.m_editDateCreated);
            this.m_layout.Controls.Add(this.m_editName);
            this.m_layout.Controls.Add(this.propertyGrid);
            this.m_layout.Controls.Add(this.m_editNotes);
            this.m_layout.Controls.Add(this.SiteIRHyperlinkEdit);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(602, 331, 499, 479);
            this.m_layout.Root = this.layoutControlGroupMain;
            this.m_layout.Size = new System.Drawing.Size(810, 542);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = TS.Translate("layoutControl1");
            // 
            // ctlEditScheduleActionsCheckOut
            // 
            this.ctlEditScheduleActionsCheckOut.ContextType = typeof(VisitorManagementContext);
            this.ctlEditScheduleActionsCheckOut.Location = new System.Drawing.Point(371, 47);
            this.ctlEditScheduleActionsCheckOut.Name = "ctlEditScheduleActionsCheckOut";
            this.ctlEditScheduleActionsCheckOut.Size = new System.Drawing.Size(415, 471);
            this.ctlEditScheduleActionsCheckOut.TabIndex = 21;
            // 
            // ctlEditScheduleActionsCheckIn
            // 
            this.ctlEditScheduleActionsCheckIn.ContextType = typeof(VisitorManagementContext);
            this.ctlEditScheduleActionsCheckIn.Location = new System.Drawing.Point(371, 47);
            this.ctlEditScheduleActionsCheckIn.Name = "ctlEditScheduleActionsCheckIn";
            this.ctlEditScheduleActionsCheckIn.Size = new System.Drawing.Size(415, 471);
            this.ctlEditScheduleActionsCheckIn.TabIndex = 20;
            // 
            // btnAdd
            // 
            this.btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAdd.Location = new System.Drawing.Point(371, 47);
            this.btnAdd.MaximumSize = new System.Drawing.Size(30, 30);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(30, 28);
            this.btnAdd.StyleController = this.m_layout;
            this.btnAdd.TabIndex = 19;
            this.btnAdd.ToolTip = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnRemove.Location = new System.Drawing.Point(405, 47);
            this.btnRemove.MaximumSize = new System.Drawing.Size(30, 30);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(30, 28);
            this.btnRemove.StyleController = this.m_layout;
            this.btnRemove.TabIndex = 18;
            this.btnRemove.ToolTip = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // gridControlVisitProperties
            // 
            this.gridControlVisitProperties.DataSource = this.bindingSource2;
            this.gridControlVisitProperties.Location = new System.Drawing.Point(371, 79);
            this.gridControlVisitProperties.MainView = this.gridViewVisitProperties;
            this.gridControlVisitProperties.Name = "gridControlVisitProperties";
            this.gridControlVisitProperties.Size = new System.Drawing.Size(415, 439);
            this.gridControlVisitProperties.TabIndex = 17;
            this.gridControlVisitProperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewVisitProperties});
            this.gridControlVisitProperties.Load += new System.EventHandler(this.gridViewVisitProperties_Load);
            // 
            // bindingSource2
            // 
            this.bindingSource2.DataSource = typeof(VisitorManagementDefaultProperties);
            // 
            // gridViewVisitProperties
            // 
            this.gridViewVisitProperties.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colPropertyName,
            this.colDefaultType,
            this.colNewValueUI,
            this.colSetOn});
            this.gridViewVisitProperties.GridControl = this.gridControlVisitProperties;
            this.gridViewVisitProperties.Name = "gridViewVisitProperties";
            this.gridViewVisitProperties.OptionsView.ShowGroupPanel = false;
            // 
            // colPropertyName
            // 
            this.colPropertyName.FieldName = "PropertyName";
            this.colPropertyName.Name = "colPropertyName";
            this.colPropertyName.Visible = true;
            this.colPropertyName.VisibleIndex = 0;
            // 
            // colDefaultType
            // 
            this.colDefaultType.FieldName = "DefaultType";
            this.colDefaultType.Name = "colDefaultType";
            this.colDefaultType.Visible = true;
            this.colDefaultType.VisibleIndex = 1;
            // 
            // colNewValueUI
            // 
            this.colNewValueUI.FieldName = "NewValueUI";
            this.colNewValueUI.Name = "colNewValueUI";
            this.colNewValueUI.Visible = true;
            this.colNewValueUI.VisibleIndex = 2;
            // 
            // colSetOn
            // 
            this.colSetOn.FieldName = "SetOn";
            this.colSetOn.Name = "colSetOn";
            this.colSetOn.Visible = true;
            this.colSetOn.VisibleIndex = 3;
            // 
            // m_editActor
            // 
            this.m_editActor.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedBy", true));
            this.m_editActor.Location = new System.Drawing.Point(12, 118);
            this.m_editActor.Name = "m_editActor";
            this.m_editActor.Properties.ReadOnly = true;
            this.m_editActor.Size = new System.Drawing.Size(333, 20);
            this.m_editActor.StyleController = this.m_layout;
            this.m_editActor.TabIndex = 14;
            // 
            // m_editDateModified
            // 
            this.m_editDateModified.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "ModifiedDate", true));
            this.m_editDateModified.EditValue = null;
            this.m_editDateModified.Location = new System.Drawing.Point(172, 158);
            this.m_editDateModified.Name = "m_editDateModified";
            this.m_editDateModified.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateModified.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateModified.Properties.ReadOnly = true;
            this.m_editDateModified.Size = new System.Drawing.Size(173, 20);
            this.m_editDateModified.StyleController = this.m_layout;
            this.m_editDateModified.TabIndex = 13;
            // 
            // m_editDateCreated
            // 
            this.m_editDateCreated.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "CreationDate", true));
            this.m_editDateCreated.EditValue = null;
            this.m_editDateCreated.Location = new System.Drawing.Point(12, 158);
            this.m_editDateCreated.Name = "m_editDateCreated";
            this.m_editDateCreated.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDateCreated.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editDateCreated.Properties.ReadOnly = true;
            this.m_editDateCreated.Size = new System.Drawing.Size(156, 20);
            this.m_editDateCreated.StyleController = this.m_layout;
            this.m_editDateCreated.TabIndex = 12;
            // 
            // m_editName
            // 
            this.m_editName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Name", true));
            this.m_editName.Location = new System.Drawing.Point(12, 68);
            this.m_editName.Name = "m_editName";
            this.m_editName.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editName.Properties.Appearance.Options.UseFont = true;
            this.m_editName.Size = new System.Drawing.Size(333, 30);
            this.m_editName.StyleController = this.m_layout;
            this.m_editName.TabIndex = 11;
            // 
            // propertyGrid
            // 
            this.propertyGrid.DisplayMode = ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Categorized;
            this.propertyGrid.EnableContextMenu = false;
            this.propertyGrid.Location = new System.Drawing.Point(371, 63);
            this.propertyGrid.MultiSelectEditMode = false;
            this.propertyGrid.Name = "m_propertyGrid";
            this.propertyGrid.ShowRootCategories = true;
            this.propertyGrid.Size = new System.Drawing.Size(415, 455);
            this.propertyGrid.TabIndex = 9;
            this.propertyGrid.CustomRepositoryEditor += new System.EventHandler<CustomRepositoryEditorEventArgs>(this.propertyGrid_CustomRepositoryEditor);
            this.propertyGrid.Load += new System.EventHandler(this.ctlEditEventGenerator_Load);
            // 
            // m_editNotes
            // 
            this.m_editNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Notes", true));
            this.m_editNotes.Location = new System.Drawing.Point(12, 198);
            this.m_editNotes.Name = "m_editNotes";
            this.m_editNotes.Size = new System.Drawing.Size(333, 332);
            this.m_editNotes.StyleController = this.m_layout;
            this.m_editNotes.TabIndex = 8;
            // 
            // SiteIRHyperlinkEdit
            // 
            this.SiteIRHyperlinkEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource, "Site", true));
            this.SiteIRHyperlinkEdit.Location = new System.Drawing.Point(12, 28);
            this.SiteIRHyperlinkEdit.Name = "SiteIRHyperlinkEdit";
            this.SiteIRHyperlinkEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.SiteIRHyperlinkEdit.Properties.ReadOnly = false;
            this.SiteIRHyperlinkEdit.Size = new System.Drawing.Size(333, 20);
            this.SiteIRHyperlinkEdit.StyleController = this.m_layout;
            this.SiteIRHyperlinkEdit.TabIndex = 16;
            // 
            // layoutControlGroupMain
            // 
            this.layoutControlGroupMain.CustomizationFormText = TS.Translate("Main Layout Group");
            this.layoutControlGroupMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroupMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.layoutName,
            this.layoutNotes,
            this.layoutDateCreated,
            this.layoutDateModified,
            this.layoutActor,
            this.ItemForSite,
            this.tabbedControlGroupCheckOutActions});
            this.layoutControlGroupMain.Name = "Root";
            this.layoutControlGroupMain.Size = new System.Drawing.Size(810, 542);
            this.layoutControlGroupMain.Text = TS.Translate("Main Layout Group");
            this.layoutControlGroupMain.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(337, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 522);
            // 
            // layoutName
            // 
            this.layoutName.Control = this.m_editName;
            this.layoutName.CustomizationFormText = TS.Translate("Name");
            this.layoutName.Location = new System.Drawing.Point(0, 40);
            this.layoutName.Name = "layoutName";
            this.layoutName.Size = new System.Drawing.Size(337, 50);
            this.layoutName.Text = TS.Translate("Name");
            this.layoutName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutName.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutNotes
            // 
            this.layoutNotes.Control = this.m_editNotes;
            this.layoutNotes.CustomizationFormText = TS.Translate("Notes");
            this.layoutNotes.Location = new System.Drawing.Point(0, 170);
            this.layoutNotes.Name = "layoutNotes";
            this.layoutNotes.Size = new System.Drawing.Size(337, 352);
            this.layoutNotes.Text = TS.Translate("Notes");
            this.layoutNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutNotes.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateCreated
            // 
            this.layoutDateCreated.Control = this.m_editDateCreated;
            this.layoutDateCreated.CustomizationFormText = TS.Translate("Created");
            this.layoutDateCreated.Location = new System.Drawing.Point(0, 130);
            this.layoutDateCreated.Name = "layoutDateCreated";
            this.layoutDateCreated.Size = new System.Drawing.Size(160, 40);
            this.layoutDateCreated.Text = TS.Translate("Created");
            this.layoutDateCreated.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateCreated.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutDateModified
            // 
            this.layoutDateModified.Control = this.m_editDateModified;
            this.layoutDateModified.CustomizationFormText = TS.Translate("Modified");
            this.layoutDateModified.Location = new System.Drawing.Point(160, 130);
            this.layoutDateModified.Name = "layoutDateModified";
            this.layoutDateModified.Size = new System.Drawing.Size(177, 40);
            this.layoutDateModified.Text = TS.Translate("Modified");
            this.layoutDateModified.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutDateModified.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutActor
            // 
            this.layoutActor.Control = this.m_editActor;
            this.layoutActor.CustomizationFormText = TS.Translate("Last Changed By");
            this.layoutActor.Location = new System.Drawing.Point(0, 90);
            this.layoutActor.Name = "layoutActor";
            this.layoutActor.Size = new System.Drawing.Size(337, 40);
            this.layoutActor.Text = TS.Translate("Last Changed By");
            this.layoutActor.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutActor.TextSize = new System.Drawing.Size(81, 13);
            // 
            // ItemForSite
            // 
            this.ItemForSite.Control = this.SiteIRHyperlinkEdit;
            this.ItemForSite.CustomizationFormText = TS.Translate("Site");
            this.ItemForSite.Location = new System.Drawing.Point(0, 0);
            this.ItemForSite.Name = "ItemForSite";
            this.ItemForSite.Size = new System.Drawing.Size(337, 40);
            this.ItemForSite.Text = TS.Translate("Site");
            this.ItemForSite.TextLocation = DevExpress.Utils.Locations.Top;
            this.ItemForSite.TextSize = new System.Drawing.Size(81, 13);
            // 
            // tabbedControlGroupCheckOutActions
            // 
            this.tabbedControlGroupCheckOutActions.Location = new System.Drawing.Point(347, 0);
            this.tabbedControlGroupCheckOutActions.Name = "tabbedControlGroupCheckOutActions";
            this.tabbedControlGroupCheckOutActions.SelectedTabPage = this.layoutControlGroupProperties;
            this.tabbedControlGroupCheckOutActions.Size = new System.Drawing.Size(443, 522);
            this.tabbedControlGroupCheckOutActions.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupProperties,
            this.layoutControlGroupVisitProperties,
            this.layoutControlGroupCheckInActions,
            this.layoutControlGroupCheckOutActions});
            // 
            // layoutControlGroupProperties
            // 
            this.layoutControlGroupProperties.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutProperties});
            this.layoutControlGroupProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupProperties.Name = "layoutControlGroupProperties";
            this.layoutControlGroupProperties.Size = new System.Drawing.Size(419, 475);
            this.layoutControlGroupProperties.Text = TS.Translate("Properties");
            // 
            // layoutProperties
            // 
            this.layoutProperties.Control = this.propertyGrid;
            this.layoutProperties.CustomizationFormText = TS.Translate("Properties");
            this.layoutProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutProperties.Name = "layoutProperties";
            this.layoutProperties.Size = new System.Drawing.Size(419, 475);
            this.layoutProperties.Text = TS.Translate("Properties");
            this.layoutProperties.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutProperties.TextSize = new System.Drawing.Size(81, 13);
            // 
            // layoutControlGroupVisitProperties
            // 
            this.layoutControlGroupVisitProperties.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1});
            this.layoutControlGroupVisitProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupVisitProperties.Name = "layoutControlGroupVisitProperties";
            this.layoutControlGroupVisitProperties.Size = new System.Drawing.Size(419, 475);
            this.layoutControlGroupVisitProperties.Text = TS.Translate("Default Visitor Properties");
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControlVisitProperties;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 32);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(419, 443);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnRemove;
            this.layoutControlItem2.Location = new System.Drawing.Point(34, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(34, 32);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnAdd;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(34, 32);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(68, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(351, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupCheckInActions
            // 
            this.layoutControlGroupCheckInActions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4});
            this.layoutControlGroupCheckInActions.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupCheckInActions.Name = "layoutControlGroupCheckInActions";
            this.layoutControlGroupCheckInActions.Size = new System.Drawing.Size(419, 475);
            this.layoutControlGroupCheckInActions.Text = TS.Translate("Check In Actions");
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.ctlEditScheduleActionsCheckIn;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(419, 475);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlGroupCheckOutActions
            // 
            this.layoutControlGroupCheckOutActions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5});
            this.layoutControlGroupCheckOutActions.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupCheckOutActions.Name = "layoutControlGroupCheckOutActions";
            this.layoutControlGroupCheckOutActions.Size = new System.Drawing.Size(419, 475);
            this.layoutControlGroupCheckOutActions.Text = TS.Translate("Check Out Actions");
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.ctlEditScheduleActionsCheckOut;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(419, 475);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // EditVisitorManagementConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Name = "EditVisitorManagementConfiguration";
            this.Size = new System.Drawing.Size(810, 542);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlVisitProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewVisitProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editActor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDateCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SiteIRHyperlinkEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateCreated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutDateModified)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutActor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForSite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroupCheckOutActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupVisitProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupCheckInActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupCheckOutActions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource bindingSource;
        /// <summary>
        /// Hosts every editor and is the target of layout save, restore and customization.
        /// </summary>
        private IRDataLayoutControl m_layout;
        private DevExpress.XtraEditors.MemoEdit m_editNotes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupMain;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.TextEdit m_editName;
        private IRHyperlinkEdit m_editActor;
        private DevExpress.XtraEditors.DateEdit m_editDateModified;
        private DevExpress.XtraEditors.DateEdit m_editDateCreated;
        private IRHyperlinkEdit SiteIRHyperlinkEdit;
        /// <summary>
        /// Protected so that a derived editor can reach the grid; LoadConfiguration assigns it the
        /// configuration and the highlighter.
        /// </summary>
        protected SearchablePropertyGrid propertyGrid;
        private DevExpress.XtraLayout.LayoutControlItem layoutName;
        private DevExpress.XtraLayout.LayoutControlItem layoutNotes;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateCreated;
        private DevExpress.XtraLayout.LayoutControlItem layoutDateModified;
        private DevExpress.XtraLayout.LayoutControlItem layoutActor;
        private DevExpress.XtraLayout.LayoutControlItem ItemForSite;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroupCheckOutActions;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupVisitProperties;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupProperties;
        private DevExpress.XtraLayout.LayoutControlItem layoutProperties;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraGrid.GridControl gridControlVisitProperties;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewVisitProperties;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Holds the default visitor properties list for the grid; it is replaced in
        /// LoadConfiguration and after an entry is added.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupCheckInActions;
        private ScheduleActionsEditor ctlEditScheduleActionsCheckIn;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupCheckOutActions;
        private ScheduleActionsEditor ctlEditScheduleActionsCheckOut;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraGrid.Columns.GridColumn colPropertyName;
        private DevExpress.XtraGrid.Columns.GridColumn colDefaultType;
        private DevExpress.XtraGrid.Columns.GridColumn colNewValueUI;
        private DevExpress.XtraGrid.Columns.GridColumn colSetOn;
    }
}
