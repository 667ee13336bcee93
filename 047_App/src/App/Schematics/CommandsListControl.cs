using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Client.UI.Modules.Schematics.Elements;
using IXLAVO.Integriti.Design.Elements;

namespace App.Schematics
{
    /// <summary>
    /// The additional commands of the map element shown in the editor's actions panel: one line per
    /// command of the element's details, by name.
    /// </summary>
    public class CommandsListControl : XtraUserControl
    {
        private readonly ListBox m_list = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(CustomAction.Name) };

        public CommandsListControl()
        {
            Controls.Add(m_list);
        }

        /// <summary>The map editor whose selected element is shown.</summary>
        public SchematicContextMenuTool ParentView { get; set; }

        public void SetElement(Element element)
        {
            m_list.Items.Clear();
            if (element?.ElementDetails is SchematicElementDetails details)
            {
                foreach (CustomAction command in details.CommandList)
                    m_list.Items.Add(command);
            }
        }
    }
}
