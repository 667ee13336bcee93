/*
 * Extends DDLTable with a partition parent and a partition prefix, two string settings that are
 * only stored here, while all table behaviour comes from the base class.
 */
namespace IXLAVO.ORM.DDL
{
    public class DLLPartitionTable :DDLTable
    {
        private string _partitionParent;
        private string _partitionPrefix;
        
        public DLLPartitionTable(string tableName, DDLSchema schema) :
            base(tableName, schema)
        {
            
        }

        public string PartitionParent { get => _partitionParent; set => _partitionParent = value; }
        public string PartitionPrefix { get => _partitionPrefix; set => _partitionPrefix = value; }
    }
}
