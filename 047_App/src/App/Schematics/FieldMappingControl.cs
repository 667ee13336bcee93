using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Grid of the column mappings of an integration's import/export settings (EntityImportSettingsEditor,
    /// EditActiveDirectorySettingsControl): each row maps a source column onto a property of the settings'
    /// TypeName, optionally as the key used to find existing records. Written from its callers, after
    /// CsvFieldMappingView.
    /// </summary>
    public class FieldMappingControl : XtraUserControl
    {
        private readonly GridControl m_grid = new GridControl();
        private readonly GridView m_view = new GridView();
        private readonly BindingSource m_bsMappings = new BindingSource();
        private readonly GridColumn colPropertyName = new GridColumn();
        private readonly GridColumn colColumnName = new GridColumn();
        private readonly GridColumn colKey = new GridColumn();
        private readonly RepositoryItemImageComboBox m_editPropertyName = new RepositoryItemImageComboBox();
        private readonly RepositoryItemImageComboBox m_editColumnName = new RepositoryItemImageComboBox();
        private readonly RepositoryItemCheckEdit m_chkKey = new RepositoryItemCheckEdit();
        private ColumnMappingBase m_mappings;
        private List<string> m_columnNames = new List<string>();

        public FieldMappingControl()
        {
            colPropertyName.Caption = TS.Translate("Property");
            colPropertyName.FieldName = nameof(ImportColumnMapping.PropertyName);
            colPropertyName.ColumnEdit = m_editPropertyName;
            colPropertyName.Visible = true;
            colColumnName.Caption = TS.Translate("Column");
            colColumnName.FieldName = nameof(ImportColumnMapping.ColumnName);
            colColumnName.ColumnEdit = m_editColumnName;
            colColumnName.Visible = true;
            colKey.Caption = TS.Translate("Key");
            colKey.FieldName = nameof(ImportColumnMapping.KeyLookupSet);
            colKey.ColumnEdit = m_chkKey;
            colKey.Visible = true;
            m_view.Columns.AddRange(new[] { colPropertyName, colColumnName, colKey });
            m_view.GridControl = m_grid;
            m_view.InitNewRow += OnInitNewRow;
            m_editPropertyName.EditValueChanged += OnPropertyNameChanged;
            m_grid.MainView = m_view;
            m_grid.DataSource = m_bsMappings;
            m_grid.Dock = DockStyle.Fill;
            Controls.Add(m_grid);
        }

        /// <summary>Composite properties (e.g. a user's card) get child mappings for their own fields.</summary>
        public bool ShowNestedProperties { get; set; }

        public bool PropertyNameColumnVisible
        {
            get => colPropertyName.Visible;
            set => colPropertyName.Visible = value;
        }

        public bool KeyColumnVisible
        {
            get => colKey.Visible;
            set => colKey.Visible = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColumnMappingBase Mappings
        {
            get => m_mappings;
            set
            {
                m_mappings = value;
                m_editPropertyName.Items.Clear();
                var typeInfo = value?.TypeName == null ? null : DBObjectTypeInfo.Get(value.TypeName);
                if (typeInfo != null)
                {
                    foreach (var prop in typeInfo.Properties.Where(p => p.Visibility.HasFlag(VisLevel.Visible)).OrderBy(p => p.DisplayName))
                        m_editPropertyName.Items.Add(new ImageComboBoxItem(prop.DisplayName, prop.Name));
                }
                m_bsMappings.DataSource = value?.ColumnMappings;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<string> ColumnNames
        {
            get => m_columnNames;
            set
            {
                m_columnNames = value?.ToList() ?? new List<string>();
                m_editColumnName.Items.Clear();
                // An empty first item lets a mapping be left without a source column.
                m_editColumnName.Items.Add(new ImageComboBoxItem(string.Empty));
                foreach (string s in m_columnNames)
                    m_editColumnName.Items.Add(new ImageComboBoxItem(s));
            }
        }

        private void OnInitNewRow(object sender, InitNewRowEventArgs e)
        {
            if (m_view.GetRow(e.RowHandle) is ImportColumnMapping row)
                row.ParentTypeName = m_mappings?.TypeName;
        }

        private void OnPropertyNameChanged(object sender, EventArgs e)
        {
            var row = m_view.GetRow(m_view.FocusedRowHandle) as ImportColumnMapping;
            var typeInfo = m_mappings?.TypeName == null ? null : DBObjectTypeInfo.Get(m_mappings.TypeName);
            var propertyName = (sender as BaseEdit)?.EditValue as string;
            if (row == null || typeInfo == null || propertyName == null)
                return;
            row.NestedColumns.Clear();
            var property = typeInfo.GetPropertyDescriptor(propertyName);
            if (!ShowNestedProperties || property?.ORMPropertyInfo == null || !property.ORMPropertyInfo.IsComposition)
                return;
            var propertyType = DBObjectTypeInfo.Get(property.TargetType);
            if (propertyType == null)
                return;
            row.PropertyTypeName = propertyType.Type.Name;
            foreach (var prop in propertyType.Properties.Where(a => a.Visibility.HasFlag(VisLevel.Visible)))
                row.NestedColumns.Add(new ImportColumnMapping { PropertyName = prop.Name, ParentTypeName = propertyType.Type.Name });
        }
    }
}
