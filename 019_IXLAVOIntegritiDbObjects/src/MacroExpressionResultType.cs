using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the type of data resulting from a <see cref="MacroExpression" /> evaluation.
    /// </summary>
    public enum MacroExpressionResultType
    {
        /// <summary>
        /// Boolean result type.
        /// </summary>
        Boolean,

        /// <summary>
        /// Numeric result type.
        /// </summary>
        Numeric
    }
}
