using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects.Alert;

namespace App.Schematics
{
    /// <summary>
    /// Editor of a hardware-offline alert source (sites, LAN modules, grouping), through a
    /// property grid on the source.
    /// </summary>
    public class HardwareOfflineAlertSourceEditor : AlertSourceView
    {
        private HardwareOfflineAlertSource m_AlertSource;
        private IXLAVO.UI.ctlIRSearchablePropertyGrid m_propertyGrid;

        public HardwareOfflineAlertSourceEditor()
        {
            m_propertyGrid = new IXLAVO.UI.ctlIRSearchablePropertyGrid { Dock = DockStyle.Fill, Name = "m_propertyGrid" };
            Controls.Add(m_propertyGrid);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object DataSource
        {
            get { return m_AlertSource; }
            set
            {
                m_AlertSource = value as HardwareOfflineAlertSource;
                m_propertyGrid.SelectedObject = m_AlertSource;
            }
        }
    }

    /// <summary>
    /// Editor of a custom-item-changed alert source (filter, group-by field), through a property
    /// grid on the source.
    /// </summary>
    public class CustomItemChangedAlertSourceEditor : AlertSourceView
    {
        private CustomItemChangedAlertSourceConfig m_AlertSource;
        private IXLAVO.UI.ctlIRSearchablePropertyGrid m_propertyGrid;

        public CustomItemChangedAlertSourceEditor()
        {
            m_propertyGrid = new IXLAVO.UI.ctlIRSearchablePropertyGrid { Dock = DockStyle.Fill, Name = "m_propertyGrid" };
            Controls.Add(m_propertyGrid);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object DataSource
        {
            get { return m_AlertSource; }
            set
            {
                m_AlertSource = value as CustomItemChangedAlertSourceConfig;
                m_propertyGrid.SelectedObject = m_AlertSource;
            }
        }
    }
}
