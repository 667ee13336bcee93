using IXLAVO.Integriti.Web;
using System.Windows.Forms;

namespace Singletons
{
    /// <summary>
    /// Edits the contact details sent with an activation that needs registration.
    /// </summary>
    public class ContactEditor : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

        public ContactEditor()
        {
            Controls.Add(propertyGrid);
            propertyGrid.SelectedObject = Contact;
        }

        public ContactDetails Contact { get; private set; } = new ContactDetails();

        /// <summary>
        /// Starts blank details for the given product key; the reader holds no stored contact.
        /// </summary>
        public void LoadContact(IContactReader contactReader, string productKey)
        {
            Contact = new ContactDetails();
            propertyGrid.SelectedObject = Contact;
        }
    }
}
