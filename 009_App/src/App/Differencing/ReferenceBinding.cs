/*
 * Reuses the base reference comparison unchanged, with reference resolution reduced to identity.
 */
using IXLAVO.ORM;
using System.Reflection;

namespace App.Differencing
{
    public sealed class ReferenceBinding : ReferenceDiff
    {
        public ReferenceBinding(DBObject left, DBObject right, ExportLoader.MatchMode matchMode, PropertyInfo property, string name) : base(left, right, matchMode, property, name)
        {
        }

        protected override DBObject ResolveReference(DBObject reference)
        {
            // The object is returned as given, so the base comparison works on it without lookup
            // or substitution.
            return reference;
        }
    }
}
