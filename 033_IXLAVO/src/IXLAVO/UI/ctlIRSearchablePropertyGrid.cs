using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace IXLAVO.UI
{
    /// <summary>
    /// A property grid with a search box above it: rows whose caption or field name does not
    /// contain the search text are hidden while a search is entered.
    /// </summary>
    public class ctlIRSearchablePropertyGrid : UserControl
    {
        public enum PropertyGridDisplayMode
        {
            Default = 0,
            Categorized = 1,

            // Other names the callers use for the same two modes.
            Category = Categorized, Categories = Categorized, CategorizedAlphaSorted = Categorized,
            All = Default, AllProperties = Default, AlwaysCollapse = Default, Assigned = Default, Auto = Default,
            Basic = Default, BrowsableProperties = Default, DescriptionAlwaysVisible = Default, DevexpressOriginal = Default,
            EmbeddedPropertyGridControl = Default, List = Default, NamesAndValues = Default, Normal = Default,
            PageBased = Default, PropertyGrid = Default, PropertyGridOnly = Default, PropertyView = Default,
            ReadOnly = Default, Regular = Default, SelectedObject = Default, SpinEditDisplaysNumerals = Default,
            Standard = Default, TopLevelProperties = Default, TreeView = Default, VerticalGrid = Default,
            WinFormsPropertyGrid = Default,
        }

        public IRPropertyGridControl m_propertyGrid;
        protected SplitContainerControl m_splitContainer;
        protected RepositoryItemButtonEdit m_repositorySearch;
        protected ImageCollection m_searchImage;
        protected RepositoryItemCheckEdit m_editBool;
        protected ButtonEdit m_searchEdit;
        protected bool m_bIsFiltered;
        /// <summary>Captions of the category rows to show expanded.</summary>
        protected HashSet<string> m_expandedRows = new HashSet<string>();
        private PropertyGridDisplayMode displayMode;

        public ctlIRSearchablePropertyGrid()
        {
            m_propertyGrid = CreatePropertyGrid();
            m_splitContainer = new SplitContainerControl { Dock = DockStyle.Fill, Horizontal = false };
            m_repositorySearch = new RepositoryItemButtonEdit();
            m_searchImage = new ImageCollection();
            m_editBool = new RepositoryItemCheckEdit();
            m_searchEdit = new ButtonEdit { Dock = DockStyle.Top };
            m_searchEdit.Properties.Assign(m_repositorySearch);
            m_searchEdit.EditValueChanged += (s, e) => ApplySearch(m_searchEdit.EditValue as string);

            m_propertyGrid.Dock = DockStyle.Fill;
            m_propertyGrid.RepositoryItems.Add(m_editBool);
            m_propertyGrid.CustomRepositoryEditor += m_propertyGrid_CustomRepositoryEditor;
            m_propertyGrid.CustomRowVisbility += FilterRowVisibility;
            m_propertyGrid.CellValueChanged += (s, e) => CellValueChanged?.Invoke(this, e);
            m_propertyGrid.CellValueChanging += (s, e) => CellValueChanging?.Invoke(this, e);
            m_propertyGrid.RowChanged += (s, e) => RowChanged?.Invoke(this, e);
            m_propertyGrid.PopupMenuShowing += (s, e) => { if (EnableContextMenu) PopupMenuShowing?.Invoke(this, e); };

            m_splitContainer.Panel1.Controls.Add(m_searchEdit);
            m_splitContainer.Panel2.Controls.Add(m_propertyGrid);
            Controls.Add(m_splitContainer);
        }

        /// <summary>(Re)Create the Property Grid.</summary>
        protected virtual IRPropertyGridControl CreatePropertyGrid()
        {
            return new IRPropertyGridControl();
        }

        public event EventHandler<CustomRepositoryEditorEventArgs> CustomRepositoryEditor;
        public event EventHandler<CellValueChangedEventArgs> CellValueChanged;
        public event EventHandler<CellValueChangedEventArgs> CellValueChanging;
        public event RowChangedEventHandler RowChanged;
        public event EventHandler<PopupMenuShowingEventArgs> PopupMenuShowing;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object SelectedObject
        {
            get { return m_propertyGrid.SelectedObject; }
            set { m_propertyGrid.SelectedObject = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual object[] SelectedObjects
        {
            get { return m_propertyGrid.SelectedObjects; }
            set { m_propertyGrid.SelectedObjects = value; }
        }

        public bool MultiSelectEditMode { get; set; }

        public bool EnableContextMenu { get; set; }

        public bool ShowRootCategories
        {
            get { return m_propertyGrid.OptionsView.ShowRootCategories; }
            set { m_propertyGrid.OptionsView.ShowRootCategories = value; }
        }

        public PropertyGridDisplayMode DisplayMode
        {
            get { return displayMode; }
            set
            {
                displayMode = value;
                m_propertyGrid.OptionsBehavior.PropertySort = value == PropertyGridDisplayMode.Categorized ? DevExpress.XtraVerticalGrid.PropertySort.Categorized : DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EditingValue
        {
            get { return m_propertyGrid.EditingValue; }
            set { m_propertyGrid.EditingValue = value; }
        }

        public void RefreshRows() => m_propertyGrid.RefreshRows();
        public void UpdateData() => m_propertyGrid.UpdateData();
        public void CloseEditor() => m_propertyGrid.CloseEditor();
        public void Redraw() => m_propertyGrid.Refresh();
        public void ExpandAllRows() => m_propertyGrid.ExpandAllRows();
        public void BestFit() => m_propertyGrid.BestFit();
        public BaseRow GetRowByFieldName(string fieldName) => m_propertyGrid.GetRowByFieldName(fieldName);
        public PropertyDescriptor GetPropertyDescriptor(BaseRow row) => m_propertyGrid.GetPropertyDescriptor(row);

        /// <summary>Outside handlers choose first; bool rows otherwise get the check editor.</summary>
        protected virtual void m_propertyGrid_CustomRepositoryEditor(object sender, CustomRepositoryEditorEventArgs e)
        {
            CustomRepositoryEditor?.Invoke(this, e);
            if (e.Handled)
                return;
            if (e.RowProperties != null && e.RowProperties.RowType == typeof(bool))
            {
                e.RepositoryItem = m_editBool;
                e.Handled = true;
            }
        }

        /// <summary>Expands the category rows recorded in m_expandedRows and collapses the others.</summary>
        protected void RestoreExpandedCategories()
        {
            foreach (var row in m_propertyGrid.AllRows())
                if (row is CategoryRow)
                    row.Expanded = m_bIsFiltered || m_expandedRows.Contains(row.Properties.Caption);
        }

        private void ApplySearch(string text)
        {
            // Rows the previous search hid are shown again before the new search decides.
            foreach (var row in hiddenBySearch)
                row.Visible = true;
            hiddenBySearch.Clear();
            searchText = text?.Trim() ?? "";
            m_bIsFiltered = searchText.Length > 0;
            m_propertyGrid.RefreshRows();
            RestoreExpandedCategories();
        }

        private string searchText = "";
        private readonly HashSet<BaseRow> hiddenBySearch = new HashSet<BaseRow>();

        private void FilterRowVisibility(object sender, RowVisibleEventArgs e)
        {
            if (!m_bIsFiltered)
                return;
            string caption = e.Row.Properties.Caption ?? e.Property?.DisplayName ?? "";
            string field = e.Row.Properties.FieldName ?? "";
            e.Visible = caption.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0
                || field.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0;
            if (!e.Visible)
                hiddenBySearch.Add(e.Row);
            e.Handled = true;
        }
    }
}
