/*
 * Turns two fixed strings into a diff entry instead of reading values from a reflected property,
 * so `GetChildMappings` reports them as a single data difference under the inherited
 * `displayName`.
 */
using System.Collections.Generic;
using IXLAVO.ORM;

namespace App.Differencing
{
    public sealed class LiteralBinding : PropertyMapping
    {
        private string leftValue;

        private string rightValue;

        /// <summary>
        /// A null property is passed because both compared values are supplied directly.
        /// </summary>
        public LiteralBinding(string leftValue, string rightValue, string name) : base(null, name, ExportLoader.MatchMode.ByAddress)
        {
            this.leftValue = leftValue;
            this.rightValue = rightValue;
        }

        public override List<DiffResult> GetChildMappings()
        {
            // Always yields exactly one entry, even when both strings are equal or null.
            return new List<DiffResult> { new DataDifference(displayName, leftValue, rightValue) };
        }
    }
}
