/*
 * Defines the tokens the macro lexer produces (entity references, integer literals and operators),
 * each reporting a result type that the parser's type check reads. An entity token resolves its
 * address to a natural key when constructed, after stripping an optional '@' or '#' prefix that
 * makes its value analog or a count. Operator tokens order a unary minus relative to other
 * operators when compared.
 */
using System;
using IXLAVO.Util.ExpressionParser;
using IXLAVO.Util;
using IXLAVO.ORM;
using Integriti.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Entity reference token
    /// </summary>
    public class MacroEntityToken : ValueToken, IMacroResultProvider
    {
        public MacroEntityToken(Controller controller, string address)
            : base(address)
        {
            // A null controller yields controller ID 0 and partition 0.
            ushort ctrlId = (ushort)(controller?.ID ?? 0);
            ushort partitionId = controller?.PartitionID ?? 0;
            // "@Z1" becomes Analog and "#Z1" becomes Count, each keyed on "Z1"; "Z1" has no prefix
            // and stays Default.
            if (address[0] == '@')
                ValueAccessType = EntityValueAccessType.Analog;
            if (address[0] == '#')
                ValueAccessType = EntityValueAccessType.Count;

            if (ValueAccessType != EntityValueAccessType.Default)
                address = address.Substring(1);

            EntityID = EntityManager.GetNaturalKey(partitionId, ctrlId, address);
        }

        /// <summary>
        /// The type of values that will be returned when this entity is evaulated
        /// </summary>
        public EntityValueAccessType ValueAccessType { get; private set; }

        /// <summary>
        /// The entity's ID
        /// </summary>
        public long EntityID { get; private set; }

        /// <summary>
        /// The result type of this token
        /// </summary>
        public MacroExpressionResultType ResultType
        {
            get
            {
                // A plain entity reference is Boolean; a prefixed one such as "@Z1" is Numeric.
                return ValueAccessType == EntityValueAccessType.Default ? MacroExpressionResultType.Boolean : MacroExpressionResultType.Numeric;
            }
        }
    }

    /// <summary>
    /// Numeric value token
    /// </summary>
    public class MacroNumericToken : ValueToken, IMacroResultProvider
    {
        public MacroNumericToken(string text)
            : base(text)
        {
            // The lexer only sends all-digit text here; Convert.ToInt64 throws OverflowException
            // for digits beyond long's range.
            Value = Convert.ToInt64(text);
        }

        /// <summary>
        /// The numeric value this token represents
        /// </summary>
        public long Value { get; set; }

        /// <summary>
        /// The result type of this token
        /// </summary>
        public MacroExpressionResultType ResultType
        {
            get { return MacroExpressionResultType.Numeric; }
        }
    }

    /// <summary>
    /// Macro operator token
    /// </summary>
    public class MacroOperatorToken : OperatorToken, IMacroResultProvider
    {
        public MacroOperatorToken(MacroOperator opDef)
            : base(opDef)
        {
            MacroOperator = opDef;
        }

        public MacroOperator MacroOperator { get; private set; }

        public MacroExpressionResultType ResultType
        {
            // An operation node is typed by its operator, which is how nested operations get a
            // type in the parser's check.
            get { return MacroOperator.ResultType; }
        }

        public override int CompareTo(OperatorToken other)
        {
            // The cast requires the other token to be a MacroOperatorToken too.
            MacroOperatorToken typedOther = (MacroOperatorToken)other;
            // If either side is a unary minus, two unary tokens compare as 0, and a unary this
            // compares as -1 and otherwise 1; e.g. a unary minus against "*" gives -1. All other
            // pairs use the base ordering.
            if (this.MacroOperator.Value == MacroExpressionOperator.Minus && this.IsUnary || typedOther.MacroOperator.Value == MacroExpressionOperator.Minus && other.IsUnary)
            {
                if (IsUnary && other.IsUnary)
                    return 0;
                else if (IsUnary)
                    return -1;
                else
                    return 1;
            }
            return base.CompareTo(other);
        }
    }

    public class MacroParserWarning
    {
        public MacroParserWarning(string msg)
        {
            Message = msg;
        }
        public string Message { get; set; }
    }
}
