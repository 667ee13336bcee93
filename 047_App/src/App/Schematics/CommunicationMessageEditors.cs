using System;
using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    /// <summary>
    /// Edits one communication message (MessageContentEditor shows the one for the message's type):
    /// the message's fields in a property grid. ContextType is the type of the item the message is
    /// sent about.
    /// </summary>
    public class CommunicationMessageEditor : DevExpress.XtraEditors.XtraUserControl
    {
        private CommunicationMessage m_dataSource;
        private readonly SearchablePropertyGrid m_propertyGrid = new SearchablePropertyGrid { Dock = DockStyle.Fill };

        public CommunicationMessageEditor()
        {
            Controls.Add(m_propertyGrid);
        }

        public Type ContextType { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CommunicationMessage DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                m_propertyGrid.SelectedObject = value;
            }
        }
    }

    /// <summary>The editor of an e-mail message (subject, body, attachments).</summary>
    public class EmailMessageEditor : CommunicationMessageEditor
    {
    }

    /// <summary>The editor of a text message (SMS, pager, push notification).</summary>
    public class SmsMessageEditor : CommunicationMessageEditor
    {
    }
}
