namespace IXLAVO.Util.CompactSerializer
{
    /// <summary>
    /// Assembly and type names met in one serialization run: the name and secondary tables of
    /// Utilities.StringTable, under the names the serializer calls. -1 means a name seen first.
    /// </summary>
    public class TypeNameCache : Utilities.StringTable
    {
        public int CacheAssemblyName(string assemblyName) => GetNameIndex(assemblyName);
        public string GetCachedAssemblyName(int id) => GetNameById(id);
        public int CacheTypeName(string typeName) => GetSecondaryIndex(typeName);
        public string GetCachedTypeName(int id) => GetSecondaryById(id);
    }
}
