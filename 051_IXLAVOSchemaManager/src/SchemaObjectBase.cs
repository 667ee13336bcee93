namespace IXLAVO.SchemaManager
{
    /// <summary>
    /// A database object kept as script (a view or trigger) that a repair drops and re-creates.
    /// </summary>
    public abstract class SchemaObjectBase
    {
        public abstract string Name { get; }
        public abstract string CreateScript { get; }
        public abstract string DropScript { get; }
    }
}

namespace IXLAVO.SchemaManager.Common.DbObjects
{
    public class ScriptedObject : IXLAVO.SchemaManager.SchemaObjectBase
    {
        private readonly string m_name;
        private readonly string m_create;
        private readonly string m_drop;

        public ScriptedObject(string name, string createScript, string dropScript)
        {
            m_name = name;
            m_create = createScript;
            m_drop = dropScript;
        }

        public override string Name => m_name;
        public override string CreateScript => m_create;
        public override string DropScript => m_drop;
    }
}
