using System.Linq;
using System.Xml.Serialization;

namespace TorreNo
{
    /// <summary>
    /// Base abstract class used for command available in the
    /// user interface driven from this plugin
    /// </summary>
    [XmlInclude(typeof(ImportAllEntitiesCommandData))]
    [XmlInclude(typeof(ExecuteParameterWhitelistDownload))]
    public abstract class BaseCommand
    {
        /// <summary>
        /// Protected so that only the command types below can be created. The XmlInclude attributes
        /// above let the serializer handle them through a BaseCommand reference, so a new command
        /// type needs its own XmlInclude entry.
        /// </summary>
        protected BaseCommand() { }
    }

    /// <summary>
    /// Command that triggers the import of users, areas and permission groups
    /// </summary>
    public class ImportAllEntitiesCommandData : BaseCommand
    {
        /// <summary>
        /// Parameterless constructor for serialization purposes
        /// </summary>
        public ImportAllEntitiesCommandData() { }
    }

    /// <summary>
    /// Command that triggers the export of whitelist data for use by Dormakaba gateway
    /// </summary>
    public class ExecuteParameterWhitelistDownload : BaseCommand
    {
        /// <summary>
        /// Parameterless constructor for serialization purposes
        /// </summary>
        public ExecuteParameterWhitelistDownload() { }
    }
}
