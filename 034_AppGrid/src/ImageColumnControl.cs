/*
 * Adds a fixed, read-only first column to a ListGridControl grid that shows each row's runtime
 * type through an image combo editor whose items come from FillEntityImages. The constructor does
 * nothing when EntityCatalog.IsLoaded is false. Otherwise it builds the editor and an unbound
 * "NameType" column and subscribes to CustomUnboundColumnData, which supplies each row object's
 * Type as the cell value. OnColumnsRebuilding puts the column back at index 0 after the base
 * rebuild.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;

namespace App.Grid
{
    public class ImageColumnControl : ListGridControl
    {
        RepositoryItemImageComboBox repositoryItemComboBox;
        GridColumn gridColumnTypeName;

        public ImageColumnControl()
        {
            // Returning here leaves gridColumnTypeName null, which OnColumnsRebuilding checks for.
            if (!EntityCatalog.IsLoaded) return;
            View.CustomUnboundColumnData += this.ImageColumnControl_CustomUnboundColumnData;
            repositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            FillEntityImages(repositoryItemComboBox);
            repositoryItemComboBox.AutoHeight = false;
            repositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            repositoryItemComboBox.Name = "repositoryItemImageComboBox1";
            gridColumnTypeName = new GridColumn();
            gridColumnTypeName.Caption = IXLAVO.Util.TS.Translate("TYPE");
            gridColumnTypeName.ColumnEdit = repositoryItemComboBox;
            gridColumnTypeName.FieldName = "NameType";
            gridColumnTypeName.Name = "TypeName";
            gridColumnTypeName.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            gridColumnTypeName.Visible = true;
            gridColumnTypeName.VisibleIndex = 0;
            gridColumnTypeName.Width = 25;
            gridColumnTypeName.OptionsColumn.AllowEdit = false;
            gridColumnTypeName.OptionsColumn.AllowFocus = false;
            gridColumnTypeName.OptionsColumn.FixedWidth = true;
            // The try/finally ensures EndUpdate still runs if Add throws, so the view is not left
            // in update mode.
            View.BeginUpdate();
            try
            {
                View.Columns.Add(gridColumnTypeName);
            }
            finally
            {
                View.EndUpdate();
            }
        }
        protected override void OnColumnsRebuilding()
        {
            base.OnColumnsRebuilding();
            // Null when the constructor returned early because the catalog was not loaded.
            if (gridColumnTypeName == null) return;
            View.BeginUpdate();
            try
            {
                // Resetting the index keeps the type column first among the rebuilt columns.
                gridColumnTypeName.VisibleIndex = 0;
                View.Columns.Add(gridColumnTypeName);
            }
            finally
            {
                View.EndUpdate();
            }
        }
        void ImageColumnControl_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // Only value reads are handled; set-data requests are ignored, and the column does not
            // allow editing anyway.
            if (!e.IsGetData) return;
            if (e.Column == gridColumnTypeName)
            {
                var obj = e.Row;
                // Null rows and NotLoadedObject placeholders get no value, so their cells stay
                // empty.
                if (obj == null || obj is NotLoadedObject) return;
                e.Value = obj.GetType();
            }
        }
    }
}
