/*
 * A WinForms control for editing a list of database objects in a grid, which it reads from and
 * writes back into a report filter argument. Load finds the AnyOf property expression inside a
 * filter tree, queries the objects whose primary keys match its arguments, and fills the grid
 * through the ItemList setter. ApplyOverride later copies the late-bound filter's default
 * expression, swaps in the grid's distinct items as its arguments, and stores it as the overridden
 * expression. Rows are ListMember wrappers in m_entities, which m_binding exposes to the grid.
 * m_isSuppressed is raised during Load so that ticking the "ask at runtime" box there opens no
 * prompt dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Engine;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    public class DbObjectCollectionControl : DevExpress.XtraEditors.XtraUserControl, IDbObjectCollection
    {
        /// <summary>
        /// Filter given to the last Load. ApplyOverride writes into it only when it is a
        /// LateBoundExpression.
        /// </summary>
        private FilterExpression m_argFilter;
        /// <summary>
        /// True only while Load runs. It stops m_chkDeferToRuntime_CheckedChanged from showing the
        /// input box when FindFilter ticks the box.
        /// </summary>
        private bool m_isSuppressed;
        /// <summary>
        /// Picker options that the Add button passes to FindEntityForm.SelectObjects. Only the
        /// five-argument Load overload sets them.
        /// </summary>
        private IEnumerable<FindEntityForm.EntityCategory> m_pickerModules;
        private FindEntityForm.CategoryLoadMode m_resultType;
        /// <summary>
        /// Its property type decides ItemType, which columns are visible, and which list type
        /// ItemList builds.
        /// </summary>
        private PropertyDescriptor m_entityProperty;

        private System.ComponentModel.IContainer components;
        private BindingSource m_binding;
        private RepositoryItemIRHyperlinkEdit m_editEntityLink;
        private GridView m_gridView;
        private GridColumn colEntity;
        private GridControl m_grid;
        private BarManager m_barManager;
        private Bar m_barTools;
        private BarButtonItem btnAdd;
        private BarButtonItem btnRemove;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private RepositoryItemHyperLinkEdit m_editRemoveItem;
        private GridColumn colController;
        private GridColumn colAddress;
        private GridColumn colNotes;
        private BarCheckItem m_chkDeferToRuntime;
        private GridColumn colType;
        private BarButtonItem btnMoveUp;
        private BarButtonItem btnMoveDown;

        public DbObjectCollectionControl()
        {
            InitializeComponent();
            // Adds and removes made through m_binding therefore change the same list that ItemList
            // reads. Reorderable false hides Move Up/Down and leaves sorting allowed.
            m_binding.DataSource = m_entities;
            Reorderable = false;
        }

        #region Properties

        [RefreshProperties(RefreshProperties.All)]
        [IRCategory("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public object DataSource
        {
            get { return m_binding.DataSource; }
            set
            {
                m_binding.DataSource = value;
            }
        }

        public object ParentObject { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public PropertyDescriptor BoundProperty
        {
            get { return m_entityProperty; }
            set
            {
                m_entityProperty = value;
                // Column visibility depends on ItemType, so it is re-synced every time the bound
                // property changes.
                SyncTypeColumnVisibility();
            }
        }

        public string PromptText { get; set; }

        #region Sneaky Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public bool AskAtRuntime
        {
            get { return m_chkDeferToRuntime.Checked; }
            set { m_chkDeferToRuntime.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Bindable(true)]
        public bool AskAtRuntimeVisible
        {
            get { return m_chkDeferToRuntime.Visibility != BarItemVisibility.Never; }
            set { m_chkDeferToRuntime.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        /// <summary>
        /// Write-only. Move Up/Down work on data source indices, so showing them turns column
        /// sorting off.
        /// </summary>
        public bool Reorderable
        {
            set
            {
                btnMoveUp.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
                btnMoveDown.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
                m_gridView.OptionsCustomization.AllowSort = !value;
            }
        }

        #endregion

        /// <summary>
        /// The element type of the bound property, or the property type itself when it is not generic
        /// </summary>
        public Type ItemType
        {
            // Example: List<T> gives T, and a non-generic type is returned as is. A generic type
            // with two arguments, such as a dictionary, gives null, as does a missing bound
            // property.
            get
            {
                if (BoundProperty == null)
                {
                    return null;
                }
                if (!BoundProperty.PropertyType.IsGenericType)
                {
                    return BoundProperty.PropertyType;
                }
                if (BoundProperty.PropertyType.GetGenericArguments().Length != 1)
                {
                    return null;
                }
                return BoundProperty.PropertyType.GetGenericArguments()[0];
            }
        }

        /// <summary>
        /// The distinct items of the grid as a list of the bound property's type
        /// </summary>
        public IList ItemList
        {
            // Creates the property's type through its parameterless constructor and fills it by
            // calling its Add method through reflection. Rows whose object is not of ItemType are
            // skipped, and rows with the same identity keep only the first. Example: rows A, B,
            // A2, where A2 has A's identity, give [A, B]. Returns null if the item type is not a
            // DBObject, if there is no Add method, or if the created list is not an IList.
            get
            {
                var itemType = ItemType;
                if (itemType == null || !typeof(DBObject).IsAssignableFrom(itemType))
                {
                    return null;
                }

                MethodInfo addMethod = BoundProperty.PropertyType.GetMethod("Add");
                if (addMethod == null)
                {
                    return null;
                }

                object list = Activator.CreateInstance(BoundProperty.PropertyType);
                var distinctMembers = m_entities
                    .Where(member => itemType.IsInstanceOfType(member.DbObject))
                    .GroupBy(member => member.DbObject.GetIdentity())
                    .Select(group => group.FirstOrDefault());

                foreach (var member in distinctMembers)
                {
                    addMethod.Invoke(list, new object[] { member.DbObject });
                }
                return list as IList;
            }
            // Binding is suspended while the rows are rebuilt and resumed in finally, even when
            // value is null, which leaves the grid empty. An item that is not a DBObject throws
            // InvalidCastException and leaves the rows partly filled.
            set
            {
                m_binding.SuspendBinding();
                try
                {
                    m_entities.Clear();
                    if (value == null)
                    {
                        return;
                    }

                    foreach (object item in value)
                    {
                        m_entities.Add(new ListMember((DBObject)item));
                    }
                }
                finally
                {
                    m_binding.ResumeBinding();
                    m_binding.ResetBindings(false);
                }
            }
        }

        #endregion

        /// <summary>
        /// Row wrapper whose computed properties feed the read-only columns. Equality is by record
        /// identity, so the Add button's Contains check spots the same record even when it is a
        /// different instance.
        /// </summary>
        private class ListMember
        {
            public ListMember(DBObject dbObject)
            {
                DbObject = dbObject;
            }

            public DBObject DbObject { get; set; }

            /// <summary>
            /// Empty when the object is not an IControllerEntity or has no controller.
            /// </summary>
            public string ControllerName =>
                (DbObject as IControllerEntity)?.Controller?.Name ?? "";

            public string Address => PropertyUtil.TryGetDynamic<string>(DbObject, "Address", "");

            public string Notes => PropertyUtil.TryGetDynamic<string>(DbObject, "Notes", "");

            /// <summary>
            /// Shows the name of the TargetType value, so typeof(Foo) displays "Foo".
            /// </summary>
            public string Type => PropertyUtil.TryGetDynamic<Type>(DbObject, "TargetType", null)?.Name ?? "";

            public override bool Equals(object obj)
            {
                return (obj is ListMember member)
                    ? Misc.NullSafeEquals(this.DbObject?.GetIdentity(), member.DbObject?.GetIdentity())
                    : false;
            }

            public override int GetHashCode()
            {
                // The hash comes from the same identity Equals uses, so equal members hash alike.
                return DbObject?.GetIdentity()?.GetHashCode() ?? 0;
            }
        }
        private readonly BindingList<ListMember> m_entities = new BindingList<ListMember>();

        #region Active Filter

        /// <summary>
        /// Stores the picker options, then does the same work as the three-argument Load.
        /// </summary>
        public void Load(Type type, FilterExpression argFilter, string[] filterableProperties, IEnumerable<FindEntityForm.EntityCategory> pickerModules = null, FindEntityForm.CategoryLoadMode resultType = FindEntityForm.CategoryLoadMode.Combined)
        {
            m_pickerModules = pickerModules;
            m_resultType = resultType;
            Load(type, argFilter, filterableProperties);
        }

        public void Load(Type type, FilterExpression argFilter, string[] filterableProperties)
        {
            // Set before anything else, because FindFilter may tick the defer box.
            m_isSuppressed = true;
            try
            {
                m_argFilter = argFilter;

                // Example: type Foo binds List<Foo>, so ItemType becomes Foo and the columns
                // re-sync.
                BoundProperty = new TypePropertyDescriptor(typeof(List<>).MakeGenericType(type));

                // A new PropertyExpression takes the place of a missing match, so pe.Args can
                // still be read.
                var pe = FindFilter(argFilter, filterableProperties) ?? new PropertyExpression();

                // Get the primary key property so we can filter from it
                var ormTypeInfo = ORMTypeInfo.Get(type);

                // Fetches every object whose primary key is one of the expression's argument
                // values. The ItemList setter then replaces all current rows with the result.
                ItemList = ClientContext.ClientSession.DataServices
                    .CreateQuery(type)
                    // Construct a *string* type filter that checks for each of the arg values
                    .Where(Filter.AnyOf(ormTypeInfo.PrimaryKey.PropertyName, pe.Args))
                    .List();
            }
            finally
            {
                // Cleared in finally, so later user clicks on the checkbox prompt again even if
                // the query throws.
                m_isSuppressed = false;
            }
        }

        public bool PanelIsValid { get; set; }

        void IDbObjectCollection.SetupUI(Type type, FilterExpression filter, string[] filterableProperties) => Load(type, filter, filterableProperties);

        void IDbObjectCollection.ApplyPanel() => ApplyOverride();

        #endregion

        /// <summary>
        /// Sync visibility of certain columns with the property being bound to
        /// </summary>
        private void SyncTypeColumnVisibility()
        {
            // Controller and Address columns show only for Entity items, and Type only for
            // DBObjectFilter items. IsAssignableFrom(null) is false, so with no bound property all
            // three are hidden.
            colController.Visible = typeof(Entity).IsAssignableFrom(ItemType);
            colAddress.Visible = typeof(Entity).IsAssignableFrom(ItemType);
            colType.Visible = typeof(DBObjectFilter).IsAssignableFrom(ItemType);
        }

        /// <summary>
        ///     <para>
        ///       Writes the items of the grid into the late-bound filter argument as its overridden expression,
        ///       together with the prompt text.
        ///     </para>
        /// </summary>
        public void ApplyOverride()
        {
            // Does nothing unless the loaded filter is late-bound.
            var argFilter = m_argFilter as LateBoundExpression;
            if (argFilter == null)
            {
                return;
            }

            // Works on a deep copy so the default expression keeps its own arguments. The cast
            // throws if the default is not a PropertyExpression.
            var pe = (PropertyExpression)DeepCopy.Copy(argFilter.DefaultExpression);

            // Takes the deduplicated ItemList, not the raw rows.
            pe.Args = new ParameterCollection(ItemList);

            argFilter.OverriddenExpression = pe;

            argFilter.PromptText = PromptText;
        }

        /// <summary>
        /// Recursively search for the property expression that contains the filterableProperty
        /// </summary>
        private PropertyExpression FindFilter(FilterExpression fe, string[] filterableProperties)
        {
            // A direct PropertyExpression is returned whatever its operator. It is also mutated:
            // an empty name takes the first filterable property, so with {"ID", "Name"} it becomes
            // "ID".
            if (fe is PropertyExpression pe)
            {
                // if haven't been given a prop name, but we have to choices...
                if (string.IsNullOrEmpty(pe.PropertyName)
                    && filterableProperties.Any())
                {
                    // ...then just choose the first one
                    pe.PropertyName = filterableProperties.First();
                }
                return pe;
            }

            if (fe is AggregateExpression aggExpr)
            {
                // Searches only the direct children. The first AnyOf expression on a filterable
                // property wins.
                PropertyExpression foundExpression = aggExpr.SubExpressions
                    .OfType<PropertyExpression>()
                    .Where(subExpr => subExpr.OperatorType == OperatorType.AnyOf
                        && filterableProperties.Contains(subExpr.PropertyName))
                    .FirstOrDefault();

                if (foundExpression != null)
                {
                    return foundExpression;
                }

                // Otherwise it looks for a late-bound child whose default is such an expression.
                // If none is found, the recursive call gets null and falls through to return null.
                LateBoundExpression subLateBoundExpr = aggExpr.SubExpressions
                    .OfType<LateBoundExpression>()
                    .Where(subExpr => subExpr.DefaultExpression is PropertyExpression subPropExpr
                        && subPropExpr.OperatorType == OperatorType.AnyOf
                        && filterableProperties.Contains(subPropExpr.PropertyName))
                    .FirstOrDefault();

                foundExpression = FindFilter(subLateBoundExpr, filterableProperties);

                return foundExpression;
            }

            if (fe is LateBoundExpression lateBoundExpr)
            {
                // Carries the prompt text over and ticks the defer box. m_isSuppressed keeps the
                // input box from opening while Load runs.
                PromptText = lateBoundExpr.PromptText;
                m_chkDeferToRuntime.Checked = true;
                return FindFilter(lateBoundExpr.DefaultExpression, filterableProperties);
            }

            // nodda
            return null;
        }

        #region EventHandlers

        private void btnAdd_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Objects that are not DBObjects are dropped. Contains uses ListMember identity
            // equality, so records already listed are not added twice.
            if (FindEntityForm.SelectObjects(BoundProperty, out object[] objects, ParentObject as DBObject, m_pickerModules, m_resultType))
            {
                foreach (var dbobject in objects.OfType<DBObject>().Select(x => new ListMember(x)))
                {
                    if(m_binding.Contains(dbobject) == false)
                        m_binding.Add(dbobject);
                }
            }
        }

        private void m_editRemoveItem_OpenLink(object sender, OpenLinkEventArgs e)
        {
            // Deletes the focused row. Handled stops the link's default open action.
            m_gridView.DeleteRow(m_gridView.FocusedRowHandle);
            e.Handled = true;
        }

        private void btnRemove_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The handle is saved before deleting and selected again afterwards, so the selection
            // stays at the same grid position.
            int row = m_gridView.FocusedRowHandle;
            m_gridView.DeleteSelectedRows();
            m_gridView.CloseEditor();
            m_gridView.SelectRow(row);
        }

        private void hyperlink_Click(object sender, ButtonPressedEventArgs e)
        {
            // Picks a single object, puts it into the open cell editor, and posts it to the row by
            // closing the editor.
            var linkEdit = (HyperLinkEdit)sender;

            if (FindEntityForm.SelectObject(BoundProperty, out object dbobj, ParentObject as DBObject, null, 0, null, FindEntityForm.CategoryLoadMode.Combined))
            {
                linkEdit.EditValue = dbobj;
                m_gridView.CloseEditor();
            }
        }

        /// <summary>
        /// Guard against re-entry. SetRowCellValue raises CellValueChanged again for each row, and
        /// this flag makes those nested calls return at once.
        /// </summary>
        private bool isTieredSelect = false;
        private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Example: with three rows selected, editing one cell copies the new value into that
            // column on all three rows.
            if (isTieredSelect) return;

            //get all rows currently selected
            var selected = m_gridView.GetSelectedRows();
            //check if more than one row is selected
            if (selected.Length < 2) return;

            //set that we're /inside/ a tiered thing
            isTieredSelect = true;

            //set each selected row to the same new value
            foreach (var rowhandle in selected)
            {
                m_gridView.SetRowCellValue(rowhandle, e.Column, e.Value);
            }

            //we're no longer tiered so can save
            isTieredSelect = false;
        }

        private void m_gridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Opens the cell editor whenever the selection changes and no editor is open.
            if (m_gridView.IsEditing == false)
            {
                m_gridView.ShowEditor();
            }
        }

        #endregion

        private void m_chkDeferToRuntime_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Prompts only when the box is checked, the box is shown, and Load is not running. The
            // current PromptText pre-fills the input box.
            if (m_chkDeferToRuntime.Checked
                && AskAtRuntimeVisible
                && m_isSuppressed == false)
            {
                PromptText = XtraInputBox.Show(
                    TS.Translate("This text will be shown when asking the user to input data whilst running this report"),
                    TS.Translate("Enter Prompt Text"),
                    PromptText);
            }
        }

        private void m_btnMoveUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Uses the data source index because MoveRowToPosition works on the binding list. With
            // nothing focused the index is -1, which fails row > 0.
            var row = m_gridView.GetFocusedDataSourceRowIndex();
            if (row > 0)
            {
                MoveRowToPosition(row, row - 1);
            }
        }

        private void m_btnMoveDown_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Example: with no focused row, -1 is below Count - 1, so the move is attempted but
            // MoveRowToPosition rejects the negative source.
            var row = m_gridView.GetFocusedDataSourceRowIndex();
            if (row < m_binding.Count - 1)
            {
                MoveRowToPosition(row, row + 1);
            }
        }

        private void MoveRowToPosition(int source, int target)
        {
            if (source < 0 || target < 0)
            {
                return;
            }

            // Removes the item and re-inserts it at the target. Example: [A, B, C] moving 2 to 1
            // gives [A, C, B]. Setting Position keeps focus on the moved item, so repeated clicks
            // keep moving it.
            var item = m_binding[source];
            m_binding.RemoveAt(source);
            m_binding.Insert(target, item);
            m_binding.Position = target;
        }

        private void CtlDBObjectCollection_ShortcutItemClick(object sender, ShortcutItemClickEventArgs e)
        {
            // Cancels the bar shortcuts (Ctrl+N, Delete, Ctrl+Up/Down) unless focus is inside this
            // control, so those keys still work in other controls on the form.
            if (ContainsFocus == false) e.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The binding source and bar manager were created with components, so disposing the
            // container releases them.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the grid, columns, editors and toolbar and wires their handlers. The binding
        /// source starts with typeof(ListMember) to give the column schema, and the constructor
        /// then swaps in m_entities.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            m_binding = new BindingSource(components);
            m_editEntityLink = new RepositoryItemIRHyperlinkEdit();
            m_gridView = new GridView();
            colEntity = new GridColumn();
            colController = new GridColumn();
            colAddress = new GridColumn();
            colType = new GridColumn();
            colNotes = new GridColumn();
            m_grid = new GridControl();
            m_editRemoveItem = new RepositoryItemHyperLinkEdit();
            m_barManager = new BarManager(components);
            m_barTools = new Bar();
            btnAdd = new BarButtonItem();
            btnRemove = new BarButtonItem();
            m_chkDeferToRuntime = new BarCheckItem();
            btnMoveUp = new BarButtonItem();
            btnMoveDown = new BarButtonItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            ((ISupportInitialize)m_binding).BeginInit();
            ((ISupportInitialize)m_editEntityLink).BeginInit();
            ((ISupportInitialize)m_gridView).BeginInit();
            ((ISupportInitialize)m_grid).BeginInit();
            ((ISupportInitialize)m_editRemoveItem).BeginInit();
            ((ISupportInitialize)m_barManager).BeginInit();
            SuspendLayout();
            //
            // m_binding
            //
            m_binding.DataSource = typeof(ListMember);
            //
            // m_editEntityLink
            //
            m_editEntityLink.AutoHeight = false;
            m_editEntityLink.Name = "m_editEntityLink";
            m_editEntityLink.ReadOnly = false;
            m_editEntityLink.ButtonPressed += new ButtonPressedEventHandler(hyperlink_Click);
            //
            // m_gridView
            //
            m_gridView.Columns.AddRange(new GridColumn[] {
                colEntity,
                colController,
                colAddress,
                colType,
                colNotes});
            m_gridView.GridControl = m_grid;
            m_gridView.Name = "m_gridView";
            m_gridView.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
            m_gridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.True;
            m_gridView.OptionsCustomization.AllowColumnMoving = false;
            m_gridView.OptionsCustomization.AllowGroup = false;
            m_gridView.OptionsSelection.MultiSelect = true;
            m_gridView.OptionsView.ShowAutoFilterRow = true;
            m_gridView.OptionsView.ShowGroupPanel = false;
            m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(m_gridView_SelectionChanged);
            m_gridView.CellValueChanged += new CellValueChangedEventHandler(gridView1_CellValueChanged);
            //
            // colEntity
            //
            colEntity.Caption = TS.Translate("Item");
            colEntity.ColumnEdit = m_editEntityLink;
            colEntity.FieldName = "DbObject";
            colEntity.FilterMode = ColumnFilterMode.DisplayText;
            colEntity.Name = "colEntity";
            colEntity.OptionsColumn.AllowSort = DefaultBoolean.True;
            colEntity.SortMode = ColumnSortMode.DisplayText;
            colEntity.Visible = true;
            colEntity.VisibleIndex = 0;
            colEntity.Width = 254;
            //
            // colController
            //
            colController.Caption = TS.Translate("Controller");
            colController.FieldName = "ControllerName";
            colController.Name = "colController";
            colController.OptionsColumn.AllowEdit = false;
            colController.Visible = true;
            colController.VisibleIndex = 1;
            //
            // colAddress
            //
            colAddress.Caption = TS.Translate("Address");
            colAddress.FieldName = "Address";
            colAddress.Name = "colAddress";
            colAddress.OptionsColumn.AllowEdit = false;
            colAddress.Visible = true;
            colAddress.VisibleIndex = 2;
            //
            // colType
            //
            colType.Caption = TS.Translate("Type");
            colType.FieldName = "Type";
            colType.Name = "colType";
            colType.OptionsColumn.AllowEdit = false;
            colType.Visible = true;
            colType.VisibleIndex = 3;
            //
            // colNotes
            //
            colNotes.Caption = TS.Translate("Notes");
            colNotes.FieldName = "Notes";
            colNotes.Name = "colNotes";
            colNotes.OptionsColumn.AllowEdit = false;
            colNotes.Visible = true;
            colNotes.VisibleIndex = 4;
            //
            // m_grid
            //
            m_grid.DataSource = m_binding;
            m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            m_grid.EmbeddedNavigator.Margin = new Padding(4);
            m_grid.Location = new Point(0, 34);
            m_grid.MainView = m_gridView;
            m_grid.Margin = new Padding(4);
            m_grid.Name = "m_grid";
            m_grid.RepositoryItems.AddRange(new RepositoryItem[] {
                m_editEntityLink,
                m_editRemoveItem});
            m_grid.Size = new Size(938, 425);
            m_grid.TabIndex = 1;
            m_grid.ViewCollection.AddRange(new BaseView[] {
                m_gridView});
            //
            // m_editRemoveItem
            //
            m_editRemoveItem.AutoHeight = false;
            m_editRemoveItem.Image = ImageResources.DBEdit_Trashcan_16x16;
            m_editRemoveItem.ImageAlignment = HorzAlignment.Center;
            m_editRemoveItem.Name = "m_editRemoveItem";
            m_editRemoveItem.OpenLink += new OpenLinkEventHandler(m_editRemoveItem_OpenLink);
            //
            // m_barManager
            //
            m_barManager.Bars.AddRange(new Bar[] {
                m_barTools});
            m_barManager.DockControls.Add(barDockControlTop);
            m_barManager.DockControls.Add(barDockControlBottom);
            m_barManager.DockControls.Add(barDockControlLeft);
            m_barManager.DockControls.Add(barDockControlRight);
            m_barManager.Form = this;
            m_barManager.Items.AddRange(new BarItem[] {
                btnAdd,
                btnRemove,
                m_chkDeferToRuntime,
                btnMoveUp,
                btnMoveDown});
            m_barManager.MaxItemId = 9;
            m_barManager.ShortcutItemClick += new ShortcutItemClickEventHandler(CtlDBObjectCollection_ShortcutItemClick);
            //
            // m_barTools
            //
            m_barTools.BarName = "Tools";
            m_barTools.DockCol = 0;
            m_barTools.DockRow = 0;
            m_barTools.DockStyle = BarDockStyle.Top;
            m_barTools.FloatLocation = new Point(78, 135);
            m_barTools.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(btnAdd),
                new LinkPersistInfo(btnRemove),
                new LinkPersistInfo(m_chkDeferToRuntime),
                new LinkPersistInfo(btnMoveUp),
                new LinkPersistInfo(btnMoveDown)});
            m_barTools.OptionsBar.AllowQuickCustomization = false;
            m_barTools.OptionsBar.DrawDragBorder = false;
            m_barTools.OptionsBar.UseWholeRow = true;
            m_barTools.Text = TS.Translate("Tools");
            //
            // btnAdd
            //
            btnAdd.Caption = TS.Translate("Add");
            btnAdd.Id = 0;
            btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            btnAdd.ImageOptions.SvgImageSize = new Size(16, 16);
            btnAdd.ItemShortcut = new BarShortcut(Keys.N | Keys.Control);
            btnAdd.Name = "btnAdd";
            btnAdd.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnAdd.ItemClick += new ItemClickEventHandler(btnAdd_ItemClick);
            //
            // btnRemove
            //
            btnRemove.Caption = TS.Translate("Remove");
            btnRemove.Id = 1;
            btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            btnRemove.ImageOptions.SvgImageSize = new Size(16, 16);
            btnRemove.ItemShortcut = new BarShortcut(Keys.Delete);
            btnRemove.Name = "btnRemove";
            btnRemove.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnRemove.ItemClick += new ItemClickEventHandler(btnRemove_ItemClick);
            //
            // m_chkDeferToRuntime
            //
            m_chkDeferToRuntime.Alignment = BarItemLinkAlignment.Right;
            m_chkDeferToRuntime.Caption = TS.Translate("Ask user when report is run");
            m_chkDeferToRuntime.CheckBoxVisibility = CheckBoxVisibility.BeforeText;
            m_chkDeferToRuntime.Id = 6;
            m_chkDeferToRuntime.Name = "m_chkDeferToRuntime";
            m_chkDeferToRuntime.CheckedChanged += new ItemClickEventHandler(m_chkDeferToRuntime_CheckedChanged);
            //
            // btnMoveUp
            //
            btnMoveUp.Alignment = BarItemLinkAlignment.Right;
            btnMoveUp.Caption = TS.Translate("Move Up");
            btnMoveUp.Id = 7;
            btnMoveUp.ImageOptions.SvgImage = ImageResources.Icon_MoveUp;
            btnMoveUp.ItemShortcut = new BarShortcut(Keys.Up | Keys.Control);
            btnMoveUp.Name = "btnMoveUp";
            btnMoveUp.ItemClick += new ItemClickEventHandler(m_btnMoveUp_ItemClick);
            //
            // btnMoveDown
            //
            btnMoveDown.Alignment = BarItemLinkAlignment.Right;
            btnMoveDown.Caption = TS.Translate("Move Down");
            btnMoveDown.Id = 8;
            btnMoveDown.ImageOptions.SvgImage = ImageResources.Icon_MoveDown;
            btnMoveDown.ItemShortcut = new BarShortcut(Keys.Down | Keys.Control);
            btnMoveDown.Name = "btnMoveDown";
            btnMoveDown.ItemClick += new ItemClickEventHandler(m_btnMoveDown_ItemClick);
            //
            // barDockControlTop
            //
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = m_barManager;
            barDockControlTop.Margin = new Padding(4);
            barDockControlTop.Size = new Size(938, 34);
            //
            // barDockControlBottom
            //
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 459);
            barDockControlBottom.Manager = m_barManager;
            barDockControlBottom.Margin = new Padding(4);
            barDockControlBottom.Size = new Size(938, 0);
            //
            // barDockControlLeft
            //
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 34);
            barDockControlLeft.Manager = m_barManager;
            barDockControlLeft.Margin = new Padding(4);
            barDockControlLeft.Size = new Size(0, 425);
            //
            // barDockControlRight
            //
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new Point(938, 34);
            barDockControlRight.Manager = m_barManager;
            barDockControlRight.Margin = new Padding(4);
            barDockControlRight.Size = new Size(0, 425);
            //
            // DbObjectCollectionControl
            //
            AutoScaleDimensions = new SizeF(9F, 19F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(m_grid);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Margin = new Padding(4);
            Name = "ctlDBObjectCollection";
            Size = new Size(938, 459);
            ((ISupportInitialize)m_binding).EndInit();
            ((ISupportInitialize)m_editEntityLink).EndInit();
            ((ISupportInitialize)m_gridView).EndInit();
            ((ISupportInitialize)m_grid).EndInit();
            ((ISupportInitialize)m_editRemoveItem).EndInit();
            ((ISupportInitialize)m_barManager).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
