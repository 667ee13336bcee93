/*
 * Shows CSV import settings in the categorized searchable property grid and normalizes them each
 * time they are assigned. Setting ImportSettings stores the object and runs SetImportSettings.
 * That method resolves the navigation group through the client data services, makes the update
 * mode agree with whether any column mapping is a key lookup, and sets AllSites when an Address or
 * ID column is mapped. When the grid asks for the UpdateMode editor, the handler builds a combo
 * list filtered by the same key-lookup rule, so the list matches the stored mode.
 * SetImportSettings dereferences the settings, so assigning null throws.
 */
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class CsvSynchronizationOptionsControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// The nav group used by this class.
        /// </summary>
        private NavigationGroup navGroup;

        /// <summary>
        /// Holds the import settings to use. This is the currently selected object.
        /// </summary>
        private CSVImportSettings m_importSettings;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public CsvSynchronizationOptionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets and sets the import settings to use.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CSVImportSettings ImportSettings
        {
            get { return m_importSettings; }
            set { m_importSettings = value; SetImportSettings(); }
        }

        /// <summary>
        /// Sets the import settings.
        /// </summary>
        private void SetImportSettings()
        {
            // The lookup is skipped only when the settings already hold a group whose ID matches
            // the cached navGroup.
            if (!(m_importSettings.NavigationGroup != null && navGroup != null &&
                  m_importSettings.NavigationGroup.ID == navGroup.ID))
            {
                // ID 1 is requested when the settings carry no serialized group.
                GetObjectResult Result = global::ClientContext.ClientSession.Services.DataServices.SafeGetObject(typeof(NavigationGroup), (m_importSettings.NavigationGroupSerialized != null) ? m_importSettings.NavigationGroupSerialized.ID : 1);
                navGroup = Result.Object as NavigationGroup;
                // If the object is not found, a dummy site with the requested ID is stored
                // instead, and its Name is set to the description of the result value. navGroup
                // keeps the cast of Result.Object, which is not stored on the settings in this
                // branch.
                if (Result.Result == GetObjectResult.ResultTypes.ObjectNotFound)
                {
                    m_importSettings.NavigationGroup = NavigationGroup.DummySite<SiteKeyword>((m_importSettings.NavigationGroupSerialized != null) ? (int)m_importSettings.NavigationGroupSerialized.ID : 1);
                    m_importSettings.NavigationGroup.Name = IXLAVO.Util.Misc.Description(Result.Result);
                }
                else
                {
                    m_importSettings.NavigationGroup = navGroup;
                }
            }

            // This keeps UpdateMode consistent with ImportBehaviourIsOptionVisible. TrueForAll is
            // true on an empty list, so having no mappings also forces CreateNew. For example, one
            // key-lookup column with mode CreateNew becomes UpdateOrNew, and any other mode is
            // kept.
            if (m_importSettings.ColumnMappings.TrueForAll(c => c.KeyLookupSet == false))
            {
                m_importSettings.UpdateMode = TypeImportBehaviour.CreateNew;
            }
            else if (m_importSettings.UpdateMode == TypeImportBehaviour.CreateNew)
            {
                m_importSettings.UpdateMode = TypeImportBehaviour.UpdateOrNew;
            }

            // AllSites is only ever turned on here, never off.
            if (m_importSettings.ColumnMappings.Any(c => c.PropertyName == "Address" || c.PropertyName == "ID"))
            {
                m_importSettings.AllSites = true;
            }

            // SelectedObject is cleared first so the grid reloads even when the same instance is
            // assigned again.
            ctlIntegritiSearchablePropertyGrid1.SelectedObject = null;
            ctlIntegritiSearchablePropertyGrid1.SelectedObject = m_importSettings;
        }

        /// <summary>
        /// Called when a custom repository editor is requested.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Custom repository editor event arguments.</param>
        private void ctlIntegritiSearchablePropertyGrid1_CustomRepositoryEditor(object sender, IXLAVO.UI.CustomRepositoryEditorEventArgs e)
        {
            // Only the UpdateMode row gets a custom editor. Other rows stay unhandled and use the
            // grid's default editor.
            if (e.RowProperties.FieldName == "UpdateMode")
            {
                IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemImageComboBoxEx Repository = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemImageComboBoxEx();

                // Adds one item for each visible TypeImportBehaviour value, shown with its
                // Description text.
                foreach (TypeImportBehaviour Behaviour in Enum.GetValues(typeof(TypeImportBehaviour)))
                {
                    if (ImportBehaviourIsOptionVisible(Behaviour))
                    {
                        Repository.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Behaviour.Description(), Behaviour));
                    }
                }

                e.RepositoryItem = Repository;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Returns true if the import behaviour option should be visible.
        /// </summary>
        /// <param name="behaviour">The behaviour.</param>
        /// <returns>True if the import behaviour option should be visible.</returns>
        private bool ImportBehaviourIsOptionVisible(TypeImportBehaviour behaviour)
        {
            // CreateNew is offered only when no mapping is a key lookup. The three update or
            // ignore modes are offered only when one is. DontImport and any other value are always
            // offered. For example, a single key-lookup mapping gives UpdateOrNew, UpdateOrIgnore,
            // NewOrIgnore and DontImport.
            switch (behaviour)
            {
                case TypeImportBehaviour.CreateNew:
                    return !m_importSettings.ColumnMappings.Any(cf => cf.KeyLookupSet == true);
                case TypeImportBehaviour.UpdateOrNew:
                case TypeImportBehaviour.UpdateOrIgnore:
                case TypeImportBehaviour.NewOrIgnore:
                    return m_importSettings.ColumnMappings.Any(cf => cf.KeyLookupSet == true);
                case TypeImportBehaviour.DontImport:
                default:
                    return true;
            }
        }
    }
}
