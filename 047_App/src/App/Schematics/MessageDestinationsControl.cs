/*
 * Edits a list of message destinations in a grid. Each row is a user, a user filter or a typed
 * constant, with a contact custom field, an optional qualifier ("When") and a flag for whether
 * that qualifier is inverted. Setting DataSource first resolves the stored IDs to objects through
 * two batched queries, then binds the list to the binding source behind the grid. SetMessageType
 * narrows which User custom field types are offered, rebuilds both field lists and resets the
 * contact field of every row already loaded, so calling it after DataSource is what updates
 * existing rows. Toolbar and in-cell buttons open pickers and write the chosen value back, and a
 * cell edit is copied to all selected rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Util;
using DevExpress.XtraBars;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using DevExpress.XtraEditors.Controls;
using IXLAVO.ORM.LinqProvider;
using System.Linq.Expressions;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using DevExpress.XtraGrid.Columns;

namespace App.Schematics
{
    public class MessageDestinationsControl : XtraUserControl
    {
        /// <summary>
        /// Picker category listing only DBObjectFilter objects whose TargetTypeName equals the User
        /// type's full name. It is built in the constructor and shared by the add-filter and
        /// edit-filter pickers.
        /// </summary>
        FindEntityForm.EntityCategory m_filterSelector;
        List<MessageDestination> m_data = null;
        /// <summary>
        /// Re-entrancy guard for gridView1_CellValueChanged. SetRowCellValue raises
        /// CellValueChanged again, and this flag stops that from recursing.
        /// </summary>
        bool m_updating = false;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<MessageDestination> DataSource
        {
            get
            {
                return m_data;
            }
            set
            {
                m_data = value;
                Render();
            }
        }
        public bool UseContext
        {
            get
            {
                return chkUseContext.Checked;
            }
            set
            {
                chkUseContext.Checked = value;
            }
        }
        public int ContextCustomFieldId
        {
            get
            {
                // Unboxing with (int) requires EditValue to hold an int, such as a field ID taken
                // from the combo items filled by UpdateCustomFields.
                return (int)cmbContextCustomField.EditValue;
            }
            set
            {
                cmbContextCustomField.EditValue = value;
            }
        }

        /// <summary>
        /// Custom field editor types offered as contact fields. SetMessageType replaces this list
        /// and rebuilds the lists built from it.
        /// </summary>
        List<CustomFieldEditorType> m_allowedFieldTypes = new List<CustomFieldEditorType>()
        {
            CustomFieldEditorType.Text,
            CustomFieldEditorType.EmailAddress,
            CustomFieldEditorType.TelephoneNumber
        };
        /// <summary>
        /// Email offers only email fields, SMS only telephone fields and Pager telephone or text
        /// fields. PushNotification offers none, which leaves both field lists empty; any other
        /// type offers all three kinds.
        /// </summary>
        public void SetMessageType(CommunicationMessageType messageType)
        {
            switch (messageType)
            {
                case CommunicationMessageType.Email:
                    m_allowedFieldTypes = new List<CustomFieldEditorType>() { CustomFieldEditorType.EmailAddress };
                    break;
                case CommunicationMessageType.SMS:
                    m_allowedFieldTypes = new List<CustomFieldEditorType>() { CustomFieldEditorType.TelephoneNumber };
                    break;
                case CommunicationMessageType.Pager:
                    m_allowedFieldTypes = new List<CustomFieldEditorType>() { CustomFieldEditorType.TelephoneNumber, CustomFieldEditorType.Text };
                    break;
                case CommunicationMessageType.PushNotification:
                    m_allowedFieldTypes = new List<CustomFieldEditorType>();
                    break;
                default:
                    m_allowedFieldTypes = new List<CustomFieldEditorType>()
                    {
                        CustomFieldEditorType.EmailAddress,
                        CustomFieldEditorType.TelephoneNumber,
                        CustomFieldEditorType.Text
                    };
                    break;
            }

            UpdateCustomFields();
        }
        
        /// <summary>
        /// Refills the row editor and the context combo from the custom field cache with the same
        /// entries. It keeps fields whose entity type is assignable from User and whose editor type
        /// is currently allowed.
        /// </summary>
        void UpdateCustomFields()
        {
            cmbContextCustomField.Properties.Items.Clear();
            m_editContactField.Items.Clear();
            foreach (var field in EntityInfo.Registry.CustomFieldCache.Where(x => x.EntityType.IsAssignableFrom(typeof(User)) && m_allowedFieldTypes.Contains(x.FieldType)))
            {
                m_editContactField.Items.Add(new ImageComboBoxItem(field.Name, field.ID));
                cmbContextCustomField.Properties.Items.Add(new ImageComboBoxItem(field.Name, field.ID));
            }
            // When no data has been set yet, this returns before the visibility and refresh steps
            // below run.
            if (m_data == null)
                return;

            // Overwrites the contact field of every row with the first offered field, even where a
            // row had already chosen one. If no field is offered, each row keeps its value.
            foreach (var messageDestination in m_data)
            {
                if (m_editContactField.Items.Any())
                    messageDestination.CustomFieldID = (int)m_editContactField.Items[0].Value;
            }

            // With no allowed field types (the pager case) both lists stay empty, so the contact
            // column and the context field selector are hidden. They are shown again when a later
            // message type offers fields.
            colContact.Visible = m_editContactField.Items.Count != 0;

            lblContextCustomField.Visible = cmbContextCustomField.Visible = cmbContextCustomField.Properties.Items.Count != 0;

            // RefreshData makes the grid show the CustomFieldID values changed above.
            gridView1.RefreshData();
        }
        void Render()
        {
            UploadNames();
            // Names are resolved before binding, so the grid reads filled-in objects on first
            // display.
            selectionBindingSource.DataSource = m_data;
        }
        /// <summary>
        /// Replaces stored IDs with loaded objects using one Entity query and one DBObjectFilter
        /// query, whatever the number of rows. An empty or null list skips both queries.
        /// </summary>
        void UploadNames()
        {
            if (m_data == null || !m_data.Any())
                return;

            // Qualifier IDs and user IDs are merged, so one Entity lookup serves both. For
            // example, qualifiers {5} and users {5, 9} give the ID set {5, 9}.
            List<long> qualifierIDs = m_data.Select(x => x.QualifierID).Union(m_data.OfType<UserMessageDestination>().Select(x => x.UserID)).ToList();
            var dict = ClientContext.ClientSession.DataServices.Query<Entity>().Where(e => qualifierIDs.Contains(e.ID)).ToList().ToDictionary(x => x.ID);

            // This ID set also contains every QualifierID, not only the filter IDs.
            List<long> filterIDs = m_data.Select(x => x.QualifierID).Union(m_data.OfType<FilterMessageDestination>().Select(x => x.FilterID)).ToList();
            var filterdict = ClientContext.ClientSession.DataServices.Query<DBObjectFilter>().Where(f => filterIDs.Contains(f.ID)).ToList().ToDictionary(x => x.ID);

            foreach (var messageDestination in m_data)
            {
                var userDes = messageDestination as UserMessageDestination;
                // A user ID with no matching entity leaves that row unchanged. The same holds for
                // filters and qualifiers below.
                if ((userDes != null) && dict.TryGetValue(userDes.UserID, out var data))
                    userDes.SetUser((User)data);
                if (messageDestination is FilterMessageDestination f)
                {
                    if(filterdict.TryGetValue(f.FilterID, out var filterDBObject))
                    {
                        f.SetFilter(filterDBObject);
                    }
                }
                    
                if (dict.TryGetValue(messageDestination.QualifierID, out var _data))
                    messageDestination.SetQualifier(_data);
            }
        }
        /// <summary>
        /// A null result from the picker means the user cancelled, and nothing is added. Each
        /// selected user becomes its own row.
        /// </summary>
        private void btnAddUser_ItemClick(object sender, ItemClickEventArgs e)
        {
            var users = FindEntityForm.SelectObjects<User>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            if (users == null)
                return;

            foreach (var user in users)
            {
                InternalAdd(new UserMessageDestination(user));
            }
            Focus();
        }
        private void btnAddFilter_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Exclusive mode with m_filterSelector limits the picker to filters that target users.
            var filters = FindEntityForm.SelectObjects<DBObjectFilter>(new List<FindEntityForm.EntityCategory>() { m_filterSelector }, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
            if (filters == null)
                return;

            foreach (var filter in filters)
                InternalAdd(new FilterMessageDestination(filter));
            
            Focus();
        }
        /// <summary>
        /// Gives a new row the first offered contact field, if there is one, before adding it to
        /// the binding source and so to the grid.
        /// </summary>
        void InternalAdd(MessageDestination destination)
        {
            if (m_editContactField.Items.Any())
                destination.CustomFieldID = (int)m_editContactField.Items[0].Value;
            selectionBindingSource.Add(destination);
        }
        private void btnAddCustom_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A cancelled, empty or whitespace-only entry adds nothing.
            string nameResult = TextEntryDialog.Prompt("Custom Destination", "Insert desired destination: ", null);
            if (string.IsNullOrWhiteSpace(nameResult))
                return;

            // This path adds the row directly rather than through InternalAdd, so the new row gets
            // no default contact field.
            selectionBindingSource.Add(new ConstantMessageDestination(nameResult));
            Focus();
        }

        /// <summary>
        /// Handles the "When" cell. Ellipsis opens a picker based on the focused column's property
        /// descriptor, and Delete sets the value to null, which displays the editor's "Always" null
        /// text.
        /// </summary>
        private void m_editQualifierLink_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit button = (ButtonEdit)sender;
            if(e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                Object o;
                if (FindEntityForm.SelectObject(gridView1.DataController.Columns[gridView1.FocusedColumn.FieldName].PropertyDescriptor, out o, null, null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
                    button.EditValue = o;
            }
            else if(e.Button.Kind == ButtonPredefines.Delete)
            {
                button.EditValue = null;
            }

            // CloseEditor commits the new EditValue to the row, and BestFitColumns then resizes
            // the columns for the new text.
            gridView1.CloseEditor();
            this.gridView1.BestFitColumns();
        }
        private void m_editEntityLink_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            ButtonEdit button = (ButtonEdit)sender;
            // The row's runtime type decides which picker opens.
            MessageDestination destination = gridView1.GetFocusedRow() as MessageDestination;
            if (destination == null)
                return;
        
            //We use this opportunity to find out what type the row currently is
            if(destination is ConstantMessageDestination dest)
            {
                string nameResult = TextEntryDialog.Prompt(TS.Translate("Custom Destination"), TS.Translate("Insert desired destination: "), dest.Destination);
                // Only null, which means cancel, is ignored here. Unlike btnAddCustom, an empty
                // string is accepted as the destination.
                if (nameResult != null)
                    button.EditValue = nameResult;
            }
            else if (destination is UserMessageDestination)
            {
                var newValue = FindEntityForm.SelectObject<User>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
                if (newValue != null)
                    button.EditValue = newValue;
            }
            else if (destination is FilterMessageDestination)
            {
                var newValue = FindEntityForm.SelectObject<DBObjectFilter>(new List<FindEntityForm.EntityCategory>() { m_filterSelector }, FindEntityForm.CategoryLoadMode.Exclusive, null, 0);
                if (newValue != null)
                    button.EditValue = newValue;
            }

            
            gridView1.CloseEditor();
            this.gridView1.BestFitColumns();
        }
        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Opens the editor on the focused cell as soon as the selection moves, so the link
            // buttons respond to a single click.
            if(!this.gridView1.IsEditing)
                this.gridView1.ShowEditor();
        }
        private void gridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (m_updating == true)
                return;
            int[] selectedRows = gridView1.GetSelectedRows();
            // A single selected row needs no copying. With three rows selected, changing the
            // contact in one writes the same value into all three, including the row just edited.
            if (selectedRows.Length < 2)
                return;
            m_updating = true;

            foreach (var index in selectedRows)
                this.gridView1.SetRowCellValue(index, e.Column, e.Value);
            m_updating = false;
        }
        private void btnRemove_ItemClick(object sender, ItemClickEventArgs e)
        {
            // CloseEditor afterwards ends any editor left open on a removed row.
            gridView1.DeleteSelectedRows();
            this.gridView1.CloseEditor();

        }
        /// <summary>
        /// Click handler for the trash-can link. Setting Handled to true stops the link editor's
        /// default open behaviour after the focused row is deleted.
        /// </summary>
        private void cbDelete_OpenLink(object sender, OpenLinkEventArgs e)
        {
            gridView1.DeleteRow(gridView1.FocusedRowHandle);
            e.Handled = true;
        }
        private void chkUseContext_CheckedChanged(object sender, EventArgs e)
        {
            // The context field combo is only editable while the context user option is checked,
            // and it starts disabled.
            cmbContextCustomField.Enabled = chkUseContext.Checked;
        }

        public MessageDestinationsControl()
        {
            InitializeComponent();
            
            m_filterSelector = new FindEntityForm.EntityCategory(TS.Translate("User Filters"), 
                ImageResources.DBEdit_User,
                typeof(DBObjectFilter), 
            Filter.Equal("TargetTypeName", typeof(User).FullName), null);

            // The Is column binds InvertQualifier, so "Valid" stores false and "Invalid" stores
            // true. The last argument picks the OK (3) or Disconnected (2) image from m_images.
            cmbValidity.Items.Add(new ImageComboBoxItem(TS.Translate("Valid"), false, 3));
            cmbValidity.Items.Add(new ImageComboBoxItem(TS.Translate("Invalid"), true, 2));

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, the grid with its columns and editors, and the bottom panel. The
        /// grid binds to selectionBindingSource, which is typed as MessageDestination until Render
        /// assigns the list. Multi-select is on, which the selected-row copy in CellValueChanged
        /// depends on, and colTrash is an unbound Boolean column hosting the delete link.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageDestinationsControl));
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barTools = new DevExpress.XtraBars.Bar();
            this.btnAddUser = new DevExpress.XtraBars.BarButtonItem();
            this.btnAddCustom = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemove = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnExtractPermissionGroup = new DevExpress.XtraBars.BarButtonItem();
            this.m_grid = new DevExpress.XtraGrid.GridControl();
            this.selectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colWho = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editEntityLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.colContact = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editContactField = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colWhen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editQualifierLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.colInvert = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmbValidity = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_images = new DevExpress.Utils.ImageCollection(this.components);
            this.colTrash = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editRemoveItem = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lblContextCustomField = new DevExpress.XtraEditors.LabelControl();
            this.cmbContextCustomField = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.chkUseContext = new DevExpress.XtraEditors.CheckEdit();
            this.btnAddFilter = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editContactField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editQualifierLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValidity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_images)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRemoveItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbContextCustomField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseContext.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barTools});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAddUser,
            this.btnRemove,
            this.btnExtractPermissionGroup,
            this.btnAddCustom,
            this.btnAddFilter});
            this.barManager.MaxItemId = 7;
            // 
            // barTools
            // 
            this.barTools.BarName = "Tools";
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 0;
            this.barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddUser),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddFilter),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnAddCustom, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemove, true)});
            this.barTools.OptionsBar.AllowQuickCustomization = false;
            this.barTools.OptionsBar.DrawDragBorder = false;
            this.barTools.OptionsBar.UseWholeRow = true;
            this.barTools.Text = TS.Translate("Tools");
            // 
            // btnAddUser
            // 
            this.btnAddUser.Caption = TS.Translate("Add User");
            this.btnAddUser.Id = 0;
            this.btnAddUser.ImageOptions.SvgImage = ImageResources.DBEdit_User;
            this.btnAddUser.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAddUser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddUser_ItemClick);
            // 
            // btnAddCustom
            // 
            this.btnAddCustom.Caption = TS.Translate("Add Custom");
            this.btnAddCustom.Id = 3;
            this.btnAddCustom.ImageOptions.SvgImage = ImageResources.DBEdit_CustomField;
            this.btnAddCustom.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAddCustom.Name = "btnAddCustom";
            this.btnAddCustom.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddCustom_ItemClick);
            // 
            // btnRemove
            // 
            this.btnRemove.Caption = TS.Translate("Remove");
            this.btnRemove.Id = 1;
            this.btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnRemove.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemove_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlTop.Size = new System.Drawing.Size(824, 46);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 455);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlBottom.Size = new System.Drawing.Size(824, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 46);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 409);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(824, 46);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 409);
            // 
            // btnExtractPermissionGroup
            // 
            this.btnExtractPermissionGroup.Caption = TS.Translate("Move To New Permission Group");
            this.btnExtractPermissionGroup.Id = 2;
            this.btnExtractPermissionGroup.ImageOptions.SvgImage = ImageResources.DBEdit_PermissionGroup;
            this.btnExtractPermissionGroup.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnExtractPermissionGroup.Name = "btnExtractPermissionGroup";
            this.btnExtractPermissionGroup.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // m_grid
            // 
            this.m_grid.AllowDrop = true;
            this.m_grid.DataSource = this.selectionBindingSource;
            this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_grid.Location = new System.Drawing.Point(0, 46);
            this.m_grid.MainView = this.gridView1;
            this.m_grid.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editEntityLink,
            this.cmbValidity,
            this.m_editRemoveItem,
            this.m_editQualifierLink,
            this.m_editContactField});
            this.m_grid.Size = new System.Drawing.Size(824, 330);
            this.m_grid.TabIndex = 4;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // selectionBindingSource
            // 
            this.selectionBindingSource.DataSource = typeof(MessageDestination);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colWho,
            this.colContact,
            this.colWhen,
            this.colInvert,
            this.colTrash});
            this.gridView1.GridControl = this.m_grid;
            this.gridView1.Name = "m_gridView";
            this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseUp;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            // 
            // colWho
            // 
            this.colWho.Caption = TS.Translate("Who");
            this.colWho.ColumnEdit = this.m_editEntityLink;
            this.colWho.FieldName = "Who";
            this.colWho.Name = "colWho";
            this.colWho.Visible = true;
            this.colWho.VisibleIndex = 0;
            this.colWho.Width = 139;
            // 
            // m_editEntityLink
            // 
            this.m_editEntityLink.AutoHeight = false;
            this.m_editEntityLink.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editEntityLink.Name = "m_editEntityLink";
            this.m_editEntityLink.ReadOnly = false;
            this.m_editEntityLink.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_editEntityLink_ButtonPressed);
            // 
            // colContact
            // 
            this.colContact.Caption = TS.Translate("Contact");
            this.colContact.ColumnEdit = this.m_editContactField;
            this.colContact.FieldName = "CustomFieldID";
            this.colContact.Name = "colContact";
            this.colContact.Visible = true;
            this.colContact.VisibleIndex = 1;
            this.colContact.Width = 99;
            // 
            // m_editContactField
            // 
            this.m_editContactField.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.m_editContactField.AutoHeight = false;
            this.m_editContactField.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editContactField.Name = "m_editContactField";
            // 
            // colWhen
            // 
            this.colWhen.Caption = TS.Translate("When");
            this.colWhen.ColumnEdit = this.m_editQualifierLink;
            this.colWhen.FieldName = "When";
            this.colWhen.Name = "colWhen";
            this.colWhen.Visible = true;
            this.colWhen.VisibleIndex = 2;
            this.colWhen.Width = 153;
            // 
            // m_editQualifierLink
            // 
            this.m_editQualifierLink.AutoHeight = false;
            this.m_editQualifierLink.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editQualifierLink.Name = "m_editQualifierLink";
            this.m_editQualifierLink.NullText = "Always";
            this.m_editQualifierLink.ReadOnly = false;
            this.m_editQualifierLink.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_editQualifierLink_ButtonPressed);
            // 
            // colInvert
            // 
            this.colInvert.Caption = TS.Translate("Is");
            this.colInvert.ColumnEdit = this.cmbValidity;
            this.colInvert.FieldName = "InvertQualifier";
            this.colInvert.Name = "colInvert";
            this.colInvert.OptionsColumn.FixedWidth = true;
            this.colInvert.Visible = true;
            this.colInvert.VisibleIndex = 3;
            this.colInvert.Width = 120;
            // 
            // cmbValidity
            // 
            this.cmbValidity.AutoHeight = false;
            this.cmbValidity.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbValidity.Name = "m_editEntityState";
            this.cmbValidity.SmallImages = this.m_images;
            // 
            // m_images
            // 
            this.m_images.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_images.ImageStream")));
            this.m_images.Images.SetKeyName(0, "DBEdit_QPair_Deny_16x16.png");
            this.m_images.Images.SetKeyName(1, "DBEdit_QPair_Allow_16x16.png");
            this.m_images.Images.SetKeyName(2, "DBEdit_Connection_Disconnected_16x16.png");
            this.m_images.Images.SetKeyName(3, "DBEdit_Connection_OK_16x16.png");
            // 
            // colTrash
            // 
            this.colTrash.Caption = TS.Translate(" ");
            this.colTrash.ColumnEdit = this.m_editRemoveItem;
            this.colTrash.FieldName = "colTrash";
            this.colTrash.Name = "colTrash";
            this.colTrash.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colTrash.OptionsColumn.AllowIncrementalSearch = false;
            this.colTrash.OptionsColumn.AllowMove = false;
            this.colTrash.OptionsColumn.AllowShowHide = false;
            this.colTrash.OptionsColumn.AllowSize = false;
            this.colTrash.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colTrash.OptionsColumn.FixedWidth = true;
            this.colTrash.OptionsFilter.AllowAutoFilter = false;
            this.colTrash.OptionsFilter.AllowFilter = false;
            this.colTrash.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.colTrash.Visible = true;
            this.colTrash.VisibleIndex = 4;
            this.colTrash.Width = 20;
            // 
            // m_editRemoveItem
            // 
            this.m_editRemoveItem.AutoHeight = false;
            this.m_editRemoveItem.Image = ImageResources.DBEdit_Trashcan_16x16;
            this.m_editRemoveItem.ImageAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_editRemoveItem.Name = "m_editRemoveItem";
            this.m_editRemoveItem.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.cbDelete_OpenLink);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lblContextCustomField);
            this.panelControl1.Controls.Add(this.cmbContextCustomField);
            this.panelControl1.Controls.Add(this.chkUseContext);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 376);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(824, 79);
            this.panelControl1.TabIndex = 9;
            // 
            // lblContextCustomField
            // 
            this.lblContextCustomField.Location = new System.Drawing.Point(12, 45);
            this.lblContextCustomField.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.lblContextCustomField.Name = "lblContextCustomField";
            this.lblContextCustomField.Size = new System.Drawing.Size(218, 19);
            this.lblContextCustomField.TabIndex = 2;
            this.lblContextCustomField.Text = TS.Translate("Custom Field of Context User: ");
            // 
            // cmbContextCustomField
            // 
            this.cmbContextCustomField.Enabled = false;
            this.cmbContextCustomField.Location = new System.Drawing.Point(243, 41);
            this.cmbContextCustomField.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cmbContextCustomField.MenuManager = this.barManager;
            this.cmbContextCustomField.Name = "cmbContextCustomField";
            this.cmbContextCustomField.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbContextCustomField.Size = new System.Drawing.Size(240, 26);
            this.cmbContextCustomField.TabIndex = 1;
            // 
            // chkUseContext
            // 
            this.chkUseContext.Location = new System.Drawing.Point(9, 9);
            this.chkUseContext.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chkUseContext.MenuManager = this.barManager;
            this.chkUseContext.Name = "chkUseContext";
            this.chkUseContext.Properties.Caption = TS.Translate("Use User from Context");
            this.chkUseContext.Size = new System.Drawing.Size(207, 23);
            this.chkUseContext.TabIndex = 0;
            this.chkUseContext.CheckedChanged += new System.EventHandler(this.chkUseContext_CheckedChanged);
            // 
            // btnAddFilter
            // 
            this.btnAddFilter.Caption = TS.Translate("Add Filter");
            this.btnAddFilter.Id = 6;
            this.btnAddFilter.ImageOptions.SvgImage = ImageResources.DBEdit_Filter;
            this.btnAddFilter.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAddFilter.Name = "btnAddFilter";
            this.btnAddFilter.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAddFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAddFilter_ItemClick);
            // 
            // MessageDestinationsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ctlMessageDestinations";
            this.Size = new System.Drawing.Size(824, 455);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectionBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editContactField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editQualifierLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValidity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_images)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRemoveItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbContextCustomField.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseContext.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar barTools;
        private DevExpress.XtraBars.BarButtonItem btnAddUser;
        private DevExpress.XtraBars.BarButtonItem btnAddCustom;
        private DevExpress.XtraBars.BarButtonItem btnRemove;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnExtractPermissionGroup;
        private DevExpress.XtraGrid.GridControl m_grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colWho;
        /// <summary>
        /// Editor for the Who column. Its button is handled by m_editEntityLink_ButtonPressed,
        /// which picks a value according to the row's type.
        /// </summary>
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editEntityLink;
        private DevExpress.XtraGrid.Columns.GridColumn colWhen;
        /// <summary>
        /// Editor for the When column, with a Delete button and a picker button.
        /// </summary>
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editQualifierLink;
        private DevExpress.XtraGrid.Columns.GridColumn colInvert;
        /// <summary>
        /// Combo bound to InvertQualifier. Its two items are added in the constructor, not here.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox cmbValidity;
        private DevExpress.XtraGrid.Columns.GridColumn colTrash;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit m_editRemoveItem;
        private DevExpress.XtraGrid.Columns.GridColumn colContact;
        /// <summary>
        /// Contact field combo for each row. It does not accept null input, and its items come from
        /// UpdateCustomFields.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_editContactField;
        private DevExpress.Utils.ImageCollection m_images;
        /// <summary>
        /// Holds the bound destination list. Rows are added through it so the grid sees them at
        /// once.
        /// </summary>
        private System.Windows.Forms.BindingSource selectionBindingSource;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl lblContextCustomField;
        /// <summary>
        /// Chooses the context user's custom field. It is filled with the same items as
        /// m_editContactField and hidden when no field is offered.
        /// </summary>
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbContextCustomField;
        private DevExpress.XtraEditors.CheckEdit chkUseContext;
        private DevExpress.XtraBars.BarButtonItem btnAddFilter;
    }
}
