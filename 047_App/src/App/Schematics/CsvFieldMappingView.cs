/*
 * Edits how the columns of an import file map onto the properties of one entity type, with
 * settings that outside code supplies through ImportSettings and ColumnNames. Picking an entity
 * type fills the property list and clears the mappings. Picking a property can create nested child
 * mappings, which the grid shows as expandable detail rows. The Key checkbox is shown only for
 * some properties, and SetKeyCheckbox keeps a key or address property as the single key.
 * SettingsChanged is raised through RetrieveChanges whenever the grid asks for a cell editor,
 * unless m_bSuppressValueChanged is set.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Engine;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class CsvFieldMappingView : XtraUserControl
    {
        public CsvFieldMappingView()
        {
            InitializeComponent();
            // The Key column shows a blank editor by default;
            // m_gridViewFieldMapping_CustomRowCellEdit swaps in m_chkEditKey only for rows that
            // qualify.
            colKey.ColumnEdit = new RepositoryItem() { Name = "Blank" };
            if (!EntityInfo.HasRegistry)
                return;

            // Only entity types that allow Add or Import, or are created dynamically, are offered
            // for import.
            List<Type> entityTypes = EntityInfo.Registry.Entities
                .Where(a => a.CanModifyItem.HasFlag(ModifyItemEnum.Add)
                    || a.CanModifyItem.HasFlag(ModifyItemEnum.Import)
                    || a.IsDynamicallyCreated)
                .Select(a => a.EntityType)
                .ToList();
            ActionHelpers.PopulateEntityItems(m_cboEntityType.Properties, ModifyItemEnum.All, entityTypes, false);
            // This runs before ImportSettings is assigned, so m_cboEntityType_SelectedValueChanged
            // checks m_settings for null.
            m_cboEntityType.EditValue = typeof(User);
            m_bSuppressValueChanged = false;
        }

        /// <summary>
        /// Event that signals a change in the settings has occured
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// While true, RetrieveChanges does not raise SettingsChanged; OnColumnNamesChanged sets it
        /// while rebuilding the column list.
        /// </summary>
        private bool m_bSuppressValueChanged;
        private CSVImportSettings m_settings;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CSVImportSettings ImportSettings
        {
            get { return m_settings; }
            // The value is expected to be non-null, because OnCsvImportSettingsChanged reads its
            // members directly.
            set
            {
                m_settings = value;
                OnCsvImportSettingsChanged();
            }
        }

        private List<string> m_columnNames;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> ColumnNames
        {
            get { return m_columnNames; }
            // OnColumnNamesChanged reads m_settings and iterates the list, so ImportSettings must
            // be assigned first and the value must be non-null.
            set
            {
                m_columnNames = value;
                OnColumnNamesChanged();
            }
        }

        #region Change ticketing 
        void RetrieveChanges()
        {
            if (!m_bSuppressValueChanged)
            {
                var handler = SettingsChanged;
                if (handler != null) handler(this, new EventArgs());
            }
        }
        #endregion

        void OnCsvImportSettingsChanged()
        {
            // First throws if no registered entity type has this name. The type is selected before
            // the binding sources are rebound, so any clearing in
            // m_cboEntityType_SelectedValueChanged hits the old mapping list and not the new one.
            if (m_settings.TypeName != null)
                m_cboEntityType.EditValue = EntityInfo.Registry.Entities.First(a => a.EntityType.Name.Equals(m_settings.TypeName)).EntityType;
            m_bsSettings.DataSource = m_settings;
            m_bsFieldMapping.DataSource = m_settings.ColumnMappings;
            if (!string.IsNullOrEmpty(m_settings.TypeName))
                SetKeyCheckbox();
        }

        /// <summary>
        /// Keeps a key or address mapping as the only key. For example, with Address and Name both
        /// flagged as key, Name is reset and the checkboxes become read-only. If no such mapping is
        /// flagged, the checkboxes stay editable. Only top-level mappings are checked.
        /// </summary>
        void SetKeyCheckbox()
        {
            // A null type info makes IsPropertyKeyOrAddress return false, so no mapping counts as
            // the key.
            var typeInfo = DBObjectTypeInfo.Get(m_settings.TypeName)?.ORMTypeInfo;

            CSVColumnMapping keyProperty = m_settings.ColumnMappings
                .FirstOrDefault(cf => cf.KeyLookupSet == true && IsPropertyKeyOrAddress(typeInfo, cf.PropertyName));
            m_chkEditKey.ReadOnly = keyProperty != null;

            if (keyProperty == null)
                return;

            foreach (var col in m_settings.ColumnMappings)
                col.KeyLookupSet = false;
            keyProperty.KeyLookupSet = true;
        }

        void OnColumnNamesChanged()
        {
            m_bSuppressValueChanged = true;
            m_editColumnName.Items.Clear();
            // The leading empty item lets a user clear a column assignment.
            m_editColumnName.Items.Add(new ImageComboBoxItem(string.Empty));
            foreach (string s in m_columnNames)
                m_editColumnName.Items.Add(new ImageComboBoxItem(s));
            // Requires the combo box to hold a Type; the cast throws otherwise.
            m_settings.TypeName = ((Type)m_cboEntityType.EditValue).Name;
            m_bSuppressValueChanged = false;
        }

        private void m_gridFieldMapping_RowUpdated(object sender, RowObjectEventArgs e)
        {
            SetKeyCheckbox();
        }

        private void m_gridFieldMapping_RowDeleted(object sender, DevExpress.Data.RowDeletedEventArgs e)
        {
            SetKeyCheckbox();
        }

        private void colRow_EditValueChanged(object sender, EventArgs e)
        {
            // Closing the editor at once posts the new value to the row, in whichever view has
            // focus (master or nested detail). This makes RowUpdated and SetKeyCheckbox run
            // without the user leaving the cell.
            m_gridFieldMapping.FocusedView.CloseEditor();
        }

        /// <summary>
        /// Changing the entity type discards every mapping, because their property names belong to
        /// the previous type.
        /// </summary>
        private void m_cboEntityType_SelectedValueChanged(object sender, EventArgs e)
        {
            var selectedType = m_cboEntityType.EditValue as Type;
            if (null == selectedType)
                return;

            if (m_settings != null)
                m_settings.TypeName = selectedType.Name;
            m_bsFieldMapping.Clear();
            m_editPropertyName.Items.Clear();

            var typeInfo = DBObjectTypeInfo.Get(selectedType);
            m_editPropertyName.BeginUpdate();
            // Items are sorted by display name and store the property Name as their value.
            foreach (var prop in typeInfo.Properties.OrderBy(a => a.DisplayName))
            {
                if (prop.Visibility.HasFlag(VisLevel.Visible))
                {
                    m_editPropertyName.Items.Add(new ImageComboBoxItem(prop.DisplayName, prop.Name));
                }
                else
                {
                    // Of the hidden properties, only these two PIN properties are offered, with
                    // translated captions.
                    if (prop.Name == "SecurityPin")
                    {
                        m_editPropertyName.Items.Add(new ImageComboBoxItem(TS.Translate("Security PIN"), prop.Name));
                    }
                    else if (prop.Name == "QualifyPin")
                    {
                        m_editPropertyName.Items.Add(new ImageComboBoxItem(TS.Translate("Qualify PIN"), prop.Name));
                    }
                }
            }
            m_editPropertyName.EndUpdate();
        }



        /// <summary>
        /// The Delete button clears the transform. The other button opens TransformEditForm, and on
        /// OK it writes the result back to the editor; colRow_EditValueChanged then posts that
        /// value to the row.
        /// </summary>
        private void m_editTransformation_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Delete)
            {
                ButtonEdit editButtonEdit = (ButtonEdit)sender;
                editButtonEdit.EditValue = null;
                return;
            }

            using (TransformEditForm dialog = new TransformEditForm())
            {
                // The focused view may be the nested detail view, so the row can be a child
                // mapping. Its ParentTypeName selects the type used to look up the property.
                var selectedRow = ((ColumnView)m_gridFieldMapping.FocusedView).GetFocusedRow() as CSVColumnMapping;
                if (null != selectedRow)
                {
                    var typeInfo = DBObjectTypeInfo.Get(selectedRow.ParentTypeName);
                    if (typeInfo != null && selectedRow.PropertyName != null)
                        dialog.PropertyInfoDescriptor = typeInfo.GetPropertyDescriptor(selectedRow.PropertyName);
                    dialog.SelectedRowEntityName = selectedRow.ColumnName;
                }

                dialog.Settings = m_settings;
                dialog.DataSource = ((ButtonEdit)sender).EditValue as CSVImportTransform;

                if (DialogResult.OK == dialog.ShowDialog())
                {
                    ((ButtonEdit)sender).EditValue = dialog.DataSource;
                }
            }

        }

        /// <summary>
        /// Choosing a property rebuilds that row's child mappings. Composite ORM properties and
        /// Door, Card or RfRemote references get one child for each visible property of the target
        /// type. Any other property leaves the row with no children.
        /// </summary>
        private void m_editPropertyName_EditValueChanged(object sender, EventArgs e)
        {
            if (((ImageComboBoxEdit)sender).EditValue == null)
                return;
            var selectedType = DBObjectTypeInfo.Get(m_settings.TypeName);
            if (selectedType == null)
                return;
            var selectedRow = m_gridViewFieldMapping.GetRow(m_gridViewFieldMapping.FocusedRowHandle) as CSVColumnMapping;
            if (selectedRow == null)
                return;
            // Cleared before the type test, so switching from a composite property to a plain one
            // drops the old children.
            selectedRow.NestedColumns.Clear();

            //Automatically add child field mappings for composite fields.
            var typeInfo = selectedType.GetPropertyDescriptor(((ImageComboBoxEdit)sender).EditValue.ToString());
            if ((typeInfo.ORMPropertyInfo != null && typeInfo.ORMPropertyInfo.IsComposition)
                || (typeInfo.TargetType.Equals(typeof(Door))
                || typeInfo.TargetType.Equals(typeof(Card))
                || typeInfo.TargetType.Equals(typeof(RfRemote))))
            {
                var propertyType = DBObjectTypeInfo.Get(typeInfo.TargetType);
                if (propertyType == null)
                    return;

                selectedRow.PropertyTypeName = propertyType.Type.Name;

                foreach (var prop in propertyType.Properties.Where(a => a.Visibility.HasFlag(VisLevel.Visible)))
                {
                    selectedRow.NestedColumns.Add(new CSVColumnMapping
                    {
                        PropertyName = prop.Name,
                        ParentTypeName = propertyType.Type.Name
                    });
                }
            }

            // The row is posted and the grid refreshed so the detail view sees the new
            // NestedColumns before it is expanded or collapsed.
            m_gridViewFieldMapping.CloseEditor();
            m_gridViewFieldMapping.UpdateCurrentRow();
            m_gridViewFieldMapping.RefreshData();

            if(selectedRow.NestedColumns.Count > 0)
                m_gridViewFieldMapping.ExpandMasterRow(m_gridViewFieldMapping.FocusedRowHandle);                
            else
                m_gridViewFieldMapping.CollapseMasterRow(m_gridViewFieldMapping.FocusedRowHandle);
        }

        /// <summary>
        /// For rows without children, the expand button in the first column (the detail
        /// placeholder) is removed while the column keeps its width.
        /// </summary>
        private void m_gridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            var view = sender as GridView;
            if (e.Column.VisibleIndex == 0 && view.IsMasterRowEmpty(e.RowHandle))
            {
                // Hide the button element, but reserve space to display the element
                ((GridCellInfo)e.Cell).CellButtonRect = Rectangle.Empty;
            }
        }

        /// <summary>
        /// New rows take the current entity type name as their parent type, which the transform
        /// dialog uses to resolve the property.
        /// </summary>
        private void m_gridFieldMapping_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
        {
            var view = sender as GridView;
            if (view == null)
                return;
            (view.GetRow(e.RowHandle) as CSVColumnMapping).ParentTypeName = m_settings.TypeName;
        }

        /// <summary>
        /// The grid raises this for each cell it needs an editor for, so SettingsChanged can fire
        /// many times per refresh.
        /// </summary>
        private void m_gridViewFieldMapping_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            RetrieveChanges();
            
            // Negative handles, such as the new-item row, keep the blank editor.
            if (e.Column != colKey || e.RowHandle < 0 || m_settings == null)
                return;

            var typeInfo = DBObjectTypeInfo.Get(m_settings.TypeName);
            var columnMap = m_gridViewFieldMapping.GetRow(e.RowHandle) as CSVColumnMapping;
            if (null == columnMap || typeInfo == null || columnMap.PropertyName == null)
                return;
            var propertyInfo = typeInfo.GetPropertyDescriptor(columnMap.PropertyName);
            // The checkbox is offered for properties flagged Unused, for the primary key and for
            // Address.
            if ((propertyInfo != null && propertyInfo.Visibility.HasFlag(VisLevel.Unused))
                || IsPropertyKeyOrAddress(typeInfo.ORMTypeInfo, columnMap.PropertyName))
                e.RepositoryItem = m_chkEditKey;
        }

        /// <summary>
        /// With a primary key named ID, both "ID" and "Address" return true and "Name" returns
        /// false; a null type info or a blank name returns false.
        /// </summary>
        private bool IsPropertyKeyOrAddress(ORMTypeInfo typeInfo, string propertyName)
        {
            return (typeInfo != null
                    && !string.IsNullOrWhiteSpace(propertyName)
                    && (propertyName.Equals(typeInfo.PrimaryKey.PropertyName) || propertyName.Equals("Address")));
        }
    }
}
