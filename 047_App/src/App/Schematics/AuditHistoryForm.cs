using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// The audit records of one entity, newest first.
    /// </summary>
    public class AuditHistoryForm : XtraForm
    {
        private readonly GridControl m_grid = new GridControl { Dock = DockStyle.Fill };
        private readonly GridView m_gridView;

        public AuditHistoryForm(DBObject entity)
        {
            Text = TS.TranslateFS("Audit History - {0}", entity);
            Size = new System.Drawing.Size(900, 500);
            m_gridView = new GridView(m_grid);
            m_grid.MainView = m_gridView;
            m_gridView.OptionsBehavior.Editable = false;
            Controls.Add(m_grid);

            // Audit records name the entity by its ORM type name and its identity.
            var records = ClientContext.ClientSession.DataServices.CreateQuery<AuditRecord>()
                .Where(Filter.And(Filter.Equal("ObjectType", entity.GetType().Name), Filter.Equal("ObjectID", new TypedIdentifier(entity).ID)))
                .OrderBy("DateTime", IXLAVO.ORM.SortOrder.Descending).List();
            m_grid.DataSource = new BindingList<AuditRecord>(records);
        }
    }
}
