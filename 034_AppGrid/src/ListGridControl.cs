using System;
using System.Reflection;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace App.Grid
{
    /// <summary>
    /// Grid of a list with one grid view, whose columns are made anew from each list it is given.
    /// </summary>
    public class ListGridControl : GridControl
    {
        public ListGridControl()
        {
            View = new GridView(this);
            MainView = View;
            View.DataSourceChanged += (sender, e) => RebuildColumns();
        }

        public GridView View { get; }

        private bool rebuilding;
        private object shownList;

        private void RebuildColumns()
        {
            if (rebuilding || ReferenceEquals(DataSource, shownList)) return;
            shownList = DataSource;
            rebuilding = true;
            try
            {
                View.BeginUpdate();
                View.Columns.Clear();
                View.PopulateColumns();
                View.EndUpdate();
                OnColumnsRebuilding();
            }
            finally
            {
                rebuilding = false;
            }
        }

        /// <summary>
        /// Called after the columns were made from a new list, so derived grids can add their own.
        /// </summary>
        protected virtual void OnColumnsRebuilding()
        {
        }

        /// <summary>
        /// One item per mapped entity type, its value the type and its text the type's display name.
        /// </summary>
        protected void FillEntityImages(RepositoryItemImageComboBox item)
        {
            foreach (EntityType entityType in Enum.GetValues(typeof(EntityType)))
            {
                var type = EntityManager.GetEntityInfo(entityType).Type;
                if (type == null) continue;
                var name = type.GetCustomAttribute<EntityDisplayNameAttribute>()?.DisplayName ?? type.Name;
                item.Items.Add(new ImageComboBoxItem(name, type, -1));
            }
        }
    }
}
