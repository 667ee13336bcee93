/*
 * Settings for a handler that watches a folder for import files: the file pattern (defaulting to
 * *.csv), where failed files go, and which CSV import settings to apply. The import settings
 * object is left out of the XML; its setter keeps a typed identifier of it in
 * CSVImportSettingsSerialized, and that identifier is what gets serialized.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Common.Communication
{
    public class DUIMServiceSettings : CommunicationServiceSettings
    {
        public DUIMServiceSettings()
        {
            FilePatternFilter = "*.csv";
        }

        [IRDescription("Select a folder to watch for CSV files to import.")]
        [IRCategory("Basic Configuration")]
        [IRDisplayName("Source Folder to Watch")]
        [FilePath(ShowFolderEditor = true)]
        public string WatchFolder { get; set; }

        [IRDescription("Select a file pattern in order to filter the files imported.\r\nIf the file being imported is a Contoso Encrypted CSV file, ensure to set this to '*.ircsv'")]
        [IRCategory("Basic Configuration")]
        [IRDisplayName("File pattern")]
        public string FilePatternFilter { get; set; }

        [FilePath(ShowFolderEditor = true)]
        [IRDescription("Specify a target folder. Leave empty in order to delete failed files.")]
        [IRCategory("Basic Configuration")]
        [IRDisplayName("Folder to move import-failed CSV files into")]
        public string FailedImportTargetFolder { get; set; }

        private ImportSettingsCSV _csvImportSettings;
        [IRCategory("Basic Configuration")]
        [XmlIgnore]
        [IRDescription("Select the settings to be used to import files.")]
        [IRDisplayName("CSV Import Settings")]
        public ImportSettingsCSV CSVImportSettings
        {
            get
            {
                return _csvImportSettings;
            }
            set
            {
                // Each assignment rebuilds the identifier from the object's type and identity, and
                // null clears it. Loading from XML sets only the identifier, so the getter returns
                // null until this setter is called.
                _csvImportSettings = value;
                CSVImportSettingsSerialized = _csvImportSettings == null ? null : new IXLAVO.ORM.TypedIdentifier(_csvImportSettings.GetType(), _csvImportSettings.GetIdentity());
            }
        }
        /// <summary>
        /// This is for serialization of CSVImportSettings
        /// </summary>
        public IXLAVO.ORM.TypedIdentifier CSVImportSettingsSerialized { get; set; }

        /// <summary>
        /// Plain strings with no display attributes; nothing in this class reads them.
        /// </summary>
        public string PreDuimTaskAction { get; set; }
        public string PostDuimTaskAction { get; set; }
    }
}
