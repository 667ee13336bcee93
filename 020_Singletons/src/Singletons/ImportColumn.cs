using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.ImportExport;

namespace Singletons
{
    /// <summary>
    /// One record to import: the table (entity type) it fills and a node per mapped column.
    /// </summary>
    public class ImportColumn
    {
        public string TableName { get; set; }

        public List<MappingNode> Nodes { get; } = new List<MappingNode>();
    }

    /// <summary>
    /// A column mapping with the values read for it and, for a mapping into a child table, the
    /// child record's own group.
    /// </summary>
    public class MappingNode
    {
        public MappingNode()
        {
        }

        public MappingNode(ImportColumnMapping mapping, List<string> values, ImportColumn childGroup)
        {
            Mapping = mapping;
            Values = values;
            ChildGroup = childGroup;
        }

        public ImportColumnMapping Mapping { get; set; }

        public List<string> Values { get; set; }

        /// <summary>The first value read, or null when there is none.</summary>
        public string Value => Values?.FirstOrDefault();

        public ImportColumn ChildGroup { get; set; }
    }
}
