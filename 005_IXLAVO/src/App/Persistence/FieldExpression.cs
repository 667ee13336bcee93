using System;
using System.Linq.Expressions;

namespace App.Persistence
{
    /// <summary>
    /// Expression node that refers to a field by its identifier and type.
    /// </summary>
    internal sealed class FieldExpression : Expression
    {
        /// <summary>
        /// gets or sets fieldIdentifier
        /// </summary>
        public string FieldIdentifier { get; set; }
        /// <summary>
        /// gets or sets fieldType
        /// </summary>
        public Type FieldType { get; set; }

        /// <summary>
        /// Both values are stored as given, without checks.
        /// </summary>
        public FieldExpression(string fieldIdentifier, Type fieldType)
        {
            this.FieldIdentifier = fieldIdentifier;
            this.FieldType = fieldType;
        }
    }
}
