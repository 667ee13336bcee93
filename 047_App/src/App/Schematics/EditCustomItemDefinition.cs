/*
 * Edits a CustomItemDefinition. Setting DataSource rebinds m_bindingSource, which feeds the
 * designer's editors, and makes the key editor read-only unless the object is new. After the name
 * is validated on a new object, or on one with an empty key, the key is rebuilt from the name.
 */
using System;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace App.Schematics
{
    public partial class EditCustomItemDefinition : XtraUserControl, IDataBoundEditor
    {
        private object m_dataSource;
        private IControlHighlighter m_highlighting;

        public EditCustomItemDefinition()
        {
            InitializeComponent();
        }

        public IControlHighlighter HighLighting
        {
            get { return m_highlighting; }
            set { m_highlighting = value; }
        }

        public void RefreshBindings()
        {
            m_bindingSource.ResetBindings(false);
        }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                OnDataSourceChanged();
            }
        }

        protected virtual void OnDataSourceChanged()
        {
            m_bindingSource.DataSource = m_dataSource;
            // Only an object that ORMUtilities reports as new can have its key typed.
            m_editKeyName.Properties.ReadOnly = !ORMUtilities.IsNew(m_dataSource);
        }

        private void MEditName_Validated(object sender, EventArgs e)
        {
            // While the object is new, each name edit replaces any key typed earlier.
            if (ORMUtilities.IsNew(m_dataSource) || string.IsNullOrEmpty(((CustomItemDefinition)m_dataSource).KeyIdentifier))
            {
                ((CustomItemDefinition)m_dataSource).KeyIdentifier = IXLAVO.Util.Misc.StripNonAlphaNumericCharacters(m_editName.Text);
                // Resetting makes m_editKeyName show the key, which was set on the object rather
                // than through the binding.
                m_bindingSource.ResetBindings(false);
            }
        }
    }
}
