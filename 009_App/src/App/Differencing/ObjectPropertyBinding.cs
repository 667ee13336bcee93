/*
 * Wraps one object held by a property and reports it as a single missing-on-right difference.
 */
using System.Collections.Generic;
using IXLAVO.ORM;
using System.Reflection;

namespace App.Differencing
{
    public sealed class ObjectPropertyBinding : PropertyMapping
    {
        /// <summary>
        /// Captured at construction and described only when the child mappings are requested.
        /// </summary>
        private DBObject sourceObject;

        public ObjectPropertyBinding(DBObject sourceObject, PropertyInfo property, string name) : base(property, name, ExportLoader.MatchMode.ByAddress)
        {
            this.sourceObject = sourceObject;
        }

        public override List<DiffResult> GetChildMappings()
        {
            // The difference's text comes from the inherited `DescribeObject` applied to the
            // stored object.
            return new List<DiffResult> { new MissingOnRightDifference(displayName, DescribeObject(sourceObject)) };
        }
    }
}
