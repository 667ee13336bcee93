/*
 * Base for the per-type alert source views: DataSource just stores and returns the assigned
 * object, and subclasses may override it.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects.Alert;

namespace App.Schematics
{
    public class AlertSourceView:XtraUserControl,IDataSourceEditor
    {
        private object m_boundObject;
        public virtual object DataSource
        {
            set
            {
                m_boundObject = value;
            }
            get
            {
                return m_boundObject;
            }
        }
    }
}
