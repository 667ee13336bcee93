using IXLAVO.ORM;

namespace App.Schematics
{
    /// <summary>
    /// Base of the object types that a TypeFilterAttribute may offer for one property;
    /// ActionHelpers.GetFilteredAllowedTypes keeps only allowed types derived from it.
    /// </summary>
    public abstract class PropertySpecificDBObject : DBObject
    {
    }
}
