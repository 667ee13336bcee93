using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Edits one visitor default property (which property, how its value is set, and when) in a
    /// property grid; the visitor management settings editor adds it when the dialog closes with OK.
    /// ContextType names the context whose fields a custom format string may use.
    /// </summary>
    public class VisitorDefaultPropertiesForm : XtraForm
    {
        private readonly SearchablePropertyGrid m_grid = new SearchablePropertyGrid { Dock = DockStyle.Fill };
        private readonly SimpleButton okButton = new SimpleButton { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        private readonly SimpleButton cancelButton = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
        private VisitorManagementDefaultProperties m_dataSource;

        public VisitorDefaultPropertiesForm()
        {
            Text = TS.Translate("Visitor Default Property");
            Width = 480;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(m_grid);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public Type ContextType { get; set; }

        public VisitorManagementDefaultProperties DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                m_grid.SelectedObject = value;
            }
        }
    }
}
