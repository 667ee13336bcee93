using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Interface;

namespace CommendPlugin
{
    /// <summary>
    /// Edits an intercom's connection and monitoring settings in a property grid.
    /// </summary>
    public class ctlEditIntercomData : UserControl, IAttributeEditor
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };

        private IntercomConnectionDetails details = new IntercomConnectionDetails();

        public ctlEditIntercomData()
        {
            Controls.Add(propertyGrid);
            propertyGrid.SelectedObject = details;
        }

        public string DataSource
        {
            get { return IntegrationSerializeHelper.SerializeItem(details); }
            set
            {
                details = IntegrationSerializeHelper.DeserializeItem<IntercomConnectionDetails>(value) ?? new IntercomConnectionDetails();
                propertyGrid.SelectedObject = details;
            }
        }

        public void InitializeControl(IPluginDescription description)
        {
        }
    }
}
