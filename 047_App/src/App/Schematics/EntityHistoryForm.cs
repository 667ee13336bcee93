/*
 * Dialog showing the cross references of one entity. The constructor keeps the object, and the
 * Load handler passes it to the embedded control, which shows an empty tree when the object is not
 * a DBObject.
 */
using System;
using System.Windows.Forms;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.ORM;
using IXLAVO.Util;

namespace App.Schematics
{
	public partial class EntityHistoryForm : DevExpress.XtraEditors.XtraForm
	{
        private DBObject m_dbObject;

		public EntityHistoryForm()
		{
            InitializeComponent();
		}

        public EntityHistoryForm(object dbObject)
            : this()
        {
            m_dbObject = dbObject as DBObject;
        }

      
        void FrmCrossReferenceLoad(object sender, EventArgs e)
        {
            m_crossReferences.LoadReferences(m_dbObject);

        }

        void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }



      
    }
}
