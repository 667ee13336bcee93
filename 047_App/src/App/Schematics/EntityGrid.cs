using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    /// <summary>The entity type an EntityGrid lists.</summary>
    public class EntityFilter
    {
        public EntityFilter(Type entityType)
        {
            EntityType = entityType;
        }

        public Type EntityType { get; }
    }

    /// <summary>
    /// A list of the entities of one type (SetFilter) that match a fixed filter (BaseFilter),
    /// with a column for each of the type's properties. The rows are fetched when the control
    /// loads (AutoLoad) and anew whenever the type or the filter changes.
    /// </summary>
    public class EntityGrid : ActionListControl
    {
        private FilterExpression m_baseFilter;
        private FilterExpression m_entityFilter;
        private bool m_loaded;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GridView MainView => xColumnView1;

        protected GridView m_gridView => xColumnView1;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EntityFilter EntityTypeFilter { get; set; }

        public bool AutoLoad { get; set; }

        public EntityRefreshTypes RefreshType { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FilterExpression BaseFilter
        {
            get { return m_baseFilter; }
            set
            {
                m_baseFilter = value;
                if (m_loaded) Reload();
            }
        }

        /// <summary>A filter a subclass adds to BaseFilter (e.g. the module type picked).</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FilterExpression EntityFilter
        {
            get { return m_entityFilter; }
            set
            {
                m_entityFilter = value;
                if (m_loaded) Reload();
            }
        }

        public void SetFilter(EntityFilter filter)
        {
            EntityTypeFilter = filter;
            xColumnView1.Columns.Clear();
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(filter.EntityType))
            {
                if (p.IsBrowsable) xColumnView1.Columns.AddVisible(p.Name, p.DisplayName);
            }
            if (m_loaded) Reload();
        }

        /// <summary>Makes the column of this property the focused one.</summary>
        public void SetDefaultColumn(string fieldName)
        {
            var column = xColumnView1.Columns[fieldName];
            if (column != null) xColumnView1.FocusedColumn = column;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (AutoLoad && !DesignMode && ClientContext.ClientSession != null) Reload();
        }

        private void Reload()
        {
            if (EntityTypeFilter == null) return;
            m_loaded = true;
            var filter = m_baseFilter == null ? m_entityFilter : m_entityFilter == null ? m_baseFilter : IXLAVO.ORM.Filter.And(m_baseFilter, m_entityFilter);
            SetDataSource(new App.Grid.ListQuery(EntityTypeFilter.EntityType, filter));
        }
    }
}
