/*
 * Edits the per-entity-type import mappings of an integrated system and stores them on it as a
 * serialized list. Initialize wraps the plugin description, deserializes the saved settings or
 * takes the plugin's defaults, and builds EntityTypeSettings, keyed by type name, which the combo
 * box, property grid and mapping control all edit in place. Initialize has to run before any other
 * public method, because they all read IntegrationSystem and Plugin. SaveSettings and
 * TestImportChanges convert the dictionary back into the serialized form. The test path sends the
 * current unsaved mappings to the integration service and shows the rows it returns as one data
 * table per type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.UI;
using IXLAVO.Util;
using System.Xml.XPath;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics {
    public partial class EntityImportSettingsEditor : XtraUserControl {
        public EntityImportSettingsEditor()
        {
            InitializeComponent();
            // Keeps the test import row hidden, so the test import button can't be reached from
            // the layout.
            m_layoutTestImport.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// Raised with null event args just before a test import is sent to the service.
        /// </summary>
        public event EventHandler TestImportStarting;

        #region Properties
        private IntegratedSystem IntegrationSystem;
        private PluginImportAdapter Plugin;
        #endregion

        #region Initialize
        private bool IsTestImportSetting;

        /// <summary>
        /// Stores the system and plugin before SetupEntityTypeSelection reads them. When the plugin
        /// is not an ICanImportEntities, the Properties tab and the property-name and key columns
        /// are hidden.
        /// </summary>
        public void Initialize(IntegratedSystem dDevice, IPluginDescription ipDescription)
        {
            IntegrationSystem = dDevice;
            Plugin = new PluginImportAdapter(ipDescription);
            if (!Plugin.SupportsImport())
            {
                xtraTabPage2.PageVisible = false;
                ctlFieldMappings.PropertyNameColumnVisible = false;
                ctlFieldMappings.KeyColumnVisible = false;
            }

            SetupEntityTypeSelection();
        }

        private List<IntegrationMappingImportSettings> CreateIntegrationMappingImportSettings()
        {
            // The list follows the enumeration order of EntityTypeSettings, with one entry per
            // type currently held by the editor.
            List<IntegrationMappingImportSettings> foo = new List<IntegrationMappingImportSettings>();
            foreach (IntegritiMappingSettings mappings in EntityTypeSettings.Values)
            {
                foo.Add(IntegrationEntityImportHelper.ConvertToIntegrationMappingSettings(mappings));
            }
            return foo;
        }

        public void SaveSettings(bool reset = false)
        {
            var toSave = CreateIntegrationMappingImportSettings();
            // Validation runs only when reset is true. A failed check throws before serialization,
            // so the stored settings stay as they were.
            if (reset)
            {
                ValidateImportMappings(toSave);
            }
            IntegrationSystem.SerialisedEntityImportSettings = SerializeHelper.SerializeItem(toSave);
        }

        /// <summary>
        /// For each type there must be at least one mapping marked as key, though only for plugins
        /// that support full import. Every key mapping, for any plugin, must name a column. For
        /// example, a type whose mappings all have KeyLookupSet false throws the first message.
        /// </summary>
        private void ValidateImportMappings(List<IntegrationMappingImportSettings> import)
        {
            foreach (IntegrationMappingImportSettings settings in import)
            {
                var keyMappings = settings.ColumnMappings.Where(c => c.KeyLookupSet);
                if (!keyMappings.Any() && Plugin.SupportsImport())
                {
                    throw new Exception("No Key Mappings for type '" + settings.TypeName + "'. Please ensure there is at least one mapping that is set as the Key for this type.");
                }
                foreach (var mapping in keyMappings)
                {
                    if (String.IsNullOrEmpty(mapping.ColumnName))
                    {
                        throw new Exception("Key Mapping for type '" + settings.TypeName + "' with Property Name '" + mapping.PropertyName + "' has no associated 'Attribute Name'. Please ensure Key Mappings have an 'Attribute Name' to map to correctly.");
                    }
                }
            }
        }

        public void MergeColumnMappings()
        {
            // Fills gaps in the edited mappings from the plugin defaults. Default types missing
            // from EntityTypeSettings are ignored.
            foreach (IntegritiMappingSettings settings in Plugin.GetDefaultImportSettings2().Select(e => IntegrationEntityImportHelper.ConvertToIntegritiMappingSettings(e)).ToList())
            {
                IntegritiMappingSettings mappings;
                if (EntityTypeSettings.TryGetValue(settings.TypeName, out mappings))
                {
                    foreach (ImportColumnMapping column in settings.ColumnMappings)
                    {
                        var importMapping = mappings.ColumnMappings.Where(c => c.ColumnName.Equals(column.ColumnName)).FirstOrDefault();
                        // Only the first existing mapping with the same column name is considered.
                        // A property name that was already set is kept, so user choices win over
                        // defaults, and KeyLookupSet is copied only together with the name.
                        if (importMapping != null && String.IsNullOrEmpty(importMapping.PropertyName))
                        {
                            importMapping.PropertyName = column.PropertyName;
                            importMapping.KeyLookupSet = column.KeyLookupSet;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called from Initialize to populate all entity types, combo box to select those types, and
        /// populate the grid with selected entity type selected.
        /// </summary>
        private void SetupEntityTypeSelection()
        {
            // Saved settings come from the system's serialized text.
            var integrationImportSettings = SerializeHelper.DeserializeItem<List<IntegrationMappingImportSettings>>(IntegrationSystem.SerialisedEntityImportSettings);

            //load Integriti objects for the selected IntegrationPlugin that can be imported into Integriti, and select all the ones that are configured and valid
            //to be imported. If there are no configured settings for the plugin or the Reset ("Reset Import Mappings To Default" button) button has been used,
            // then select all the loaded Integriti objects instead.
            if (IsTestImportSetting || integrationImportSettings == null)
            {
                // Select everything in the UI since there's no settings to tell us other wise.
                integrationImportSettings = SelectAllInMappingPanel(integrationImportSettings);
            }

            //Dictionary of Integriti object meta data that can be selected to import into Integriti
            List<IntegritiMappingSettings> allSettings = integrationImportSettings.Select(e => IntegrationEntityImportHelper.ConvertToIntegritiMappingSettings(e)).ToList();

            // Supplies the type names shown in the combo box and each type's selectable column
            // names.
            TypeColumnMappings = Plugin.GetColumnNamesByType();
            // Duplicate type names in the settings make ToDictionary throw.
            EntityTypeSettings = allSettings.ToDictionary(c => c.TypeName, c => c);

            m_cmbEntityType.Properties.Items.Clear();
            m_cmbEntityType.Properties.Items.AddRange(TypeColumnMappings.Keys);
            // Changing the index raises EditValueChanged, which runs SetupSelectedMappings. When
            // index 0 is already selected no event fires, so the method is called directly to fill
            // the grid.
            if (m_cmbEntityType.SelectedIndex != 0) m_cmbEntityType.SelectedIndex = 0;
            else SetupSelectedMappings(null, null); //Force selection of the 0 index
            // The type selector is shown only when the plugin reports more than one type.
            m_layoutEntityType.Visibility = TypeColumnMappings.Keys.Count > 1 ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        private List<IntegrationMappingImportSettings> SelectAllInMappingPanel(List<IntegrationMappingImportSettings> integrationImportSettings)
        {
            // Clears the reset flag, so the defaults are applied only on the refresh that follows
            // a reset.
            if (IsTestImportSetting) IsTestImportSetting = false;
            var defaultSettings = Plugin.GetDefaultImportSettings2();
            // With no saved settings, the plugin defaults are used as they are.
            if (integrationImportSettings == null) return defaultSettings;
            foreach (var settings in integrationImportSettings)
            {
                var setting = defaultSettings.Where(e => e.TypeName.Equals(settings.TypeName)).FirstOrDefault();
                if (setting != null)
                {
                    // Saved types that have a default get the default column mappings, while their
                    // other settings stay. Saved types without a default keep their mappings, and
                    // default types with no saved entry are not added.
                    settings.ColumnMappings = setting.ColumnMappings;
                }
            }
            return integrationImportSettings;
        }

        Dictionary<String, List<String>> TypeColumnMappings = new Dictionary<string, List<string>>();

        /// <summary>
        /// The shared editing state. Property grid and mapping control hold references to these
        /// same objects, so their edits land here and are read back by save and test.
        /// </summary>
        Dictionary<String, IntegritiMappingSettings> EntityTypeSettings = new Dictionary<string, IntegritiMappingSettings>();

        /// <summary>
        /// Invoked from the ComboBox EditValueChanged event to populate the grid with the imports corresponding to the 
        /// currently selected type.
        /// </summary>
        private void SetupSelectedMappings(object sender, EventArgs e)
        {
            // The selected type name must exist in both dictionaries.
            var o = m_cmbEntityType.EditValue as string;
            IntegritiMappingSettings entityTypeSetting;
            EntityTypeSettings.TryGetValue(o, out entityTypeSetting);
            List<String> columnNames;
            TypeColumnMappings.TryGetValue(o, out columnNames);
            // The navigation group is reloaded by ID when it is missing or differs from the
            // serialized one. When there is no serialized group, ID 1 is requested.
            if (entityTypeSetting.NavigationGroup == null || !Equals(entityTypeSetting.NavigationGroup.ID, entityTypeSetting.NavigationGroupSerialized.ID)) entityTypeSetting.NavigationGroup = ClientContext.ClientSession.DataServices.GetObjectById<IXLAVO.Integriti.DbObjects.NavigationGroup>(entityTypeSetting.NavigationGroupSerialized?.ID ?? 1);
            m_ctlPropertyGrid.SelectedObject = entityTypeSetting;
            ctlFieldMappings.Mappings = entityTypeSetting;
            // Column choices are shown in ascending alphabetical order.
            ctlFieldMappings.ColumnNames = columnNames.OrderBy(c => c);
        }

        private void ResetImportMappings(object sender, EventArgs e)
        {
            // Declining the prompt leaves both the editor and the stored settings unchanged.
            if (MessageBox.Show(TS.Translate("Proceeding will revert this device's Import Mappings to the Integration's default. Continue?"), TS.Translate("Reset Import Mappings"), MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            // Writes the current edits without validation, so that the refresh below rebuilds from
            // them. With the flag set, each type that has a default then gets its default column
            // mappings back, while its other edited properties stay.
            SaveSettings(reset: false);
            IsTestImportSetting = true;
            // Refresh the form to pull back the mapping values from the integration's settings.
            SetupEntityTypeSelection();
        }

        private void TestImportChanges(object sender, EventArgs e)
        {
            TestImportStarting?.Invoke(this, null);
            // The current in-memory mappings are sent, whether saved or not and without
            // validation.
            var toTest = CreateIntegrationMappingImportSettings();
            var importSettings = ClientContext.ClientSession.Services.IntegrationServices.PerformEntityImportTest(SerializeHelper.SerializeItem(toTest), IntegrationSystem.Attributes, IntegrationSystem.ID);
            // The service returns serialized IntegrationEntityImport results, one table per type,
            // shown in a form titled with the system name.
            EntityDataTablesForm.ShowForEntityTypes(DataTablePerType(SerializeHelper.DeserializeItem<List<IntegrationEntityImport>>(importSettings)), TS.Translate(IntegrationSystem.Name + " Test Import"));
        }

        private Dictionary<String, EntityDataTablesForm.EntityTableSource> DataTablePerType(List<IntegrationEntityImport> entityImports)
        {
            Dictionary<String, EntityDataTablesForm.EntityTableSource> result = new Dictionary<string, EntityDataTablesForm.EntityTableSource>();
            foreach (IntegrationEntityImport entity in entityImports)
            {
                DataTable dataTable = new DataTable();
                StringBuilder setNullToNullable = new StringBuilder();
                // Starts from every column the settings map, nested ones included, and then
                // removes each column that ended up in the table.
                HashSet<String> columnNames = GetMappingColumnNames(entity.ImportSettings);
                foreach (IntegrationEntityPropertyMappings mapping in entity.ToImport)
                {
                    DataRow dataRow = dataTable.NewRow();
                    CreateColumnsAndRows(dataTable, mapping, dataRow);
                    dataTable.Rows.Add(dataRow);
                }
                foreach (DataColumn columns in dataTable.Columns)
                {
                    columnNames.Remove(columns.ColumnName);

                }
                // Whatever remains got no value in any row. For example, with Name, Email and
                // Phone mapped and only Name and Email ever filled, the note lists Phone.
                if (columnNames.Any())
                {
                    setNullToNullable.Append("The following columns did not contain any data:\r\n" + string.Join(", ", columnNames));
                }
                EntityDataTablesForm.EntityTableSource dataSource = new EntityDataTablesForm.EntityTableSource(dataTable, setNullToNullable.ToString());
                // A second result for the same type name replaces the first.
                result[entity.ImportSettings.TypeName] = dataSource;
            }
            return result;
        }

        private HashSet<String> GetMappingColumnNames(IntegrationMappingImportSettings settings) {
            HashSet<String> hashSet = new HashSet<string>();
            foreach (IntegrationImportColumnMapping mapping in settings.ColumnMappings) {
                GetNestedMappingColumnNames(mapping, hashSet);
            }
            return hashSet;
        }

        /// <summary>
        /// Walks nested mappings depth first. The HashSet keeps a name that occurs at several
        /// levels only once.
        /// </summary>
        private void GetNestedMappingColumnNames(IntegrationImportColumnMapping mapping, HashSet<String> columnNames)
        {
            columnNames.Add(mapping.ColumnName);
            foreach (IntegrationImportColumnMapping nested in mapping.NestedColumns) {
                GetNestedMappingColumnNames(nested, columnNames);
            }
        }

        /// <summary>
        /// Creates columns and fills the given row of the data table based on the given mapping.
        /// The new mapping must have the CombinedValues set (meaning the mappings have already been applied to the id/values).
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        /// <param name="mapping">The mapping that has just had Values -> CombinedValues performed.</param>
        /// <param name="dataRow">The row to fill.</param>
        private static void CreateColumnsAndRows(DataTable dataTable, IntegrationEntityPropertyMappings mapping, DataRow dataRow)
        {
            foreach (IntegrationColumnToValueMapping columnMapping in mapping.Mappings)
            {
                // Blank or whitespace-only values are skipped together with their nested mappings,
                // so columns only ever appear once some row has data for them. Rows added before a
                // column existed hold DBNull in it.
                if (!string.IsNullOrWhiteSpace(columnMapping.CombinedValues))
                {
                    if (!dataTable.Columns.Contains(columnMapping.ColumnMapping.ColumnName))
                    {
                        dataTable.Columns.Add(columnMapping.ColumnMapping.ColumnName);
                    }
                    dataRow[columnMapping.ColumnMapping.ColumnName] = columnMapping.CombinedValues;
                    if (columnMapping.NestedMappings!=null && columnMapping.NestedMappings.Mappings.Count > 0)
                    {
                        // Nested values go into the same row, which flattens the hierarchy into
                        // one record. A nested mapping with the same column name overwrites the
                        // parent's value.
                        CreateColumnsAndRows(dataTable, columnMapping.NestedMappings, dataRow);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Lets callers use a plugin description the same way whether it implements
        /// ICanImportEntities or ISimplyImportEntities, preferring the former. The description must
        /// implement one of the two.
        /// </summary>
        private class PluginImportAdapter
        {
            private IPluginDescription pluginDescription;

            public PluginImportAdapter(IPluginDescription description)
            {
                pluginDescription = description;
            }

            public bool SupportsImport()
            {
                // Only plugins of the full import interface count as supporting import, which
                // decides the hidden UI parts and the key-mapping requirement.
                return pluginDescription is ICanImportEntities;
            }

            public List<IntegrationMappingImportSettings> GetDefaultImportSettings2()
            {
                ICanImportEntities importer = pluginDescription as ICanImportEntities;
                if (importer != null)
                {
                    return importer.GetDefaultImportSettings();
                }
                return (pluginDescription as ISimplyImportEntities).GetDefaultImportSettings();
            }

            public Dictionary<string, List<string>> GetColumnNamesByType()
            {
                ICanImportEntities importer = pluginDescription as ICanImportEntities;
                if (importer != null)
                {
                    return importer.RetrieveColumnNamesByType();
                }
                return (pluginDescription as ISimplyImportEntities).RetrieveColumnNamesByType();
            }
        }
    }
}
