/*
 * Abstract base for import options. XMLImportSettings and CSVImportSettings are registered through
 * XmlInclude, so XmlSerializer can write and read either subtype through this base type.
 */
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.ImportExport
{
    [XmlInclude(typeof (XMLImportSettings))]
    [XmlInclude(typeof (CSVImportSettings))]
    public abstract class ImportSettings
    {
        public enum ImportTypes
        {
            XMLTemplate,
            CSVData
        }

        /// <summary>
        /// Each subclass reports which ImportTypes value it handles.
        /// </summary>
        public abstract ImportTypes ImportType { get; }

        protected ImportSettings() { }

        public string FilePath { get; set; }

        /// <summary>
        /// The IR attributes supply the category, description and display name for this option.
        /// </summary>
        [IRCategory("Import Settings")]
        [IRDescription("Select the desired behaviour when attempting to import a Credential that is already associated with an existing User.")]
        [IRDisplayName("On Credential Clash")]
        public CredentialClashBehaviour CredentialClashBehaviour { get; set; }
    }
}
