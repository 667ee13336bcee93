using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Used to determine the algorithmic operator to apply to the <see cref="MacroExpression"/> values under test.
    /// </summary>
    public enum MacroExpressionOperator
    {
        /// <summary>
        /// No Algorithmic operator
        /// </summary>
        None = 0,
        /// <summary>
        /// NOT - Bitwise Complement
        /// </summary>
        Not = 1,
        /// <summary>
        /// Multiply
        /// </summary>
        Multiply = 2,
        /// <summary>
        /// Divide
        /// </summary>
        Divide = 3,
        /// <summary>
        /// Add
        /// </summary>
        Plus = 4,
        /// <summary>
        /// Subtract
        /// </summary>
        Minus = 5,
        /// <summary>
        /// Shift Left
        /// </summary>
        ShiftLeft = 6,
        /// <summary>
        /// Shift Right
        /// </summary>
        ShiftRight = 7,
        /// <summary>
        /// Bitwise AND
        /// </summary>
        BitwiseAnd = 8,
        /// <summary>
        /// Bitwise XOR
        /// </summary>
        BitwiseXOr = 9,
        /// <summary>
        /// Bitwise OR
        /// </summary>
        BitwiseOr = 10,
        /// <summary>
        /// Less than
        /// </summary>
        LessThan = 11,
        /// <summary>
        /// Less than or equal to
        /// </summary>
        LessOrEqual = 12,
        /// <summary>
        /// Greater than
        /// </summary>
        GreaterThan = 13,
        /// <summary>
        /// Greater than or equal to
        /// </summary>
        GreaterOrEqual = 14,
        /// <summary>
        /// Not equal
        /// </summary>
        NotEqual = 15,
        /// <summary>
        /// Equal
        /// </summary>
        Equal = 16,
        /// <summary>
        /// Logical AND
        /// </summary>
        And = 17,
        /// <summary>
        /// Logical OR
        /// </summary>
        Or = 18,
        /// <summary>
        /// Logical XOR
        /// </summary>
        XOr = 19,

        // And with the result inverted; the translator turns it into And with InvertResult set
        NAND = 20
    }
}
