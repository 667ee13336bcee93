using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects.Qualifications;

namespace App.Schematics
{
    /// <summary>
    /// Edits the configuration of a user qualification (whichever kind it is) through a property
    /// grid; RefreshNested writes any value still being typed back to the configuration.
    /// </summary>
    public class QualificationConfigurationEditor : XtraUserControl
    {
        private QualificationConfiguration m_dataSource;
        private IXLAVO.UI.ctlIRSearchablePropertyGrid m_propertyGrid;

        public QualificationConfigurationEditor()
        {
            m_propertyGrid = new IXLAVO.UI.ctlIRSearchablePropertyGrid { Dock = DockStyle.Fill, Name = "m_propertyGrid" };
            Controls.Add(m_propertyGrid);
        }

        [Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public QualificationConfiguration DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                m_propertyGrid.SelectedObject = value;
            }
        }

        public void RefreshNested()
        {
            m_propertyGrid.CloseEditor();
        }
    }
}
