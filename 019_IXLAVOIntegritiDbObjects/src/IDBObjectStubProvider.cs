using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines an object that is, at times or in some contexts, a stub representation of a database object.
    /// </summary>
    public interface IDBObjectStubProvider
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        DBObject StubValue { get; set; }
    }
}
