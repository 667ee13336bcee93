namespace IXLAVO.SchemaManager
{
    /// <summary>
    /// Base of the schema manager's database object types. Its users only name it, so it has no
    /// members yet.
    /// </summary>
    public abstract class SchemaObjectBase
    {
    }
}

namespace IXLAVO.SchemaManager.Common.DbObjects
{
    /// <summary>
    /// The schema manager's shared database objects. Hosts import the namespace but use no type
    /// from it, so only this namespace note is here.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}

namespace IXLAVO.SchemaManager.UI
{
    /// <summary>
    /// The schema manager's additional dialogs. Hosts import the namespace, but the dialogs they
    /// use are in IXLAVO.SchemaManager, so only this namespace note is here.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
