using System.Collections.Generic;

namespace IXLAVO.Util.ExpressionParser
{
    /// <summary>
    /// Base class for expression nodes
    /// </summary>
    public abstract class AbstractExpression
    {
        /// <summary>
        /// Accepts an IExpressionVisitor
        /// </summary>
        /// <param name="visitor">Expression visitor</param>
        public abstract object Accept(IExpressionVisitor visitor);

        /// <summary>
        /// Return the corresponding token for this expression
        /// </summary>
        public abstract Token Token { get; }

        /// <summary>
        /// Return the RPN for this expression
        /// </summary>
        /// <param name="expression">Expression to convert to RPN</param>
        /// <returns>List of tokens</returns>
        public static List<Token> ToRPN(AbstractExpression expression)
        {
            List<Token> retList = new List<Token>();

            AddToRPN(expression, retList);

            return retList;
        }

        /// <summary>
        /// Post-order walk: all arguments are emitted before their operator, so a + b becomes "a b
        /// +".
        /// </summary>
        static void AddToRPN(AbstractExpression expression, List<Token> outList)
        {
            if (expression is OperatorExpression exprOperator)
            {
                foreach (var arg in exprOperator.Arguments)
                    AddToRPN(arg, outList);
            }

            outList.Add(expression.Token);
        }
    }

    /// <summary>
    /// Value expression
    /// </summary>
    public class ValueExpression : AbstractExpression
    {
        private readonly ValueToken nodeValue;

        public ValueExpression(ValueToken value)
        {
            nodeValue = value;
        }

        /// <summary>
        /// See <see cref="AbstractExpression.Token"/>
        /// </summary>
        public override Token Token
        {
            get { return ValueToken; }
        }

        public ValueToken ValueToken
        {
            get { return nodeValue; }
        }

        /// <summary>The value token under the name the model translator (031) reads it by.</summary>
        public ValueToken Value
        {
            get { return nodeValue; }
        }

        /// <summary>
        /// See <see cref="AbstractExpression.Accept(IExpressionVisitor)"/>
        /// </summary>
        public override object Accept(IExpressionVisitor visitor)
        {
            return visitor.Visit(this);
        }
    }

    /// <summary>
    /// Operator expression (unary and binary operators)
    /// </summary>
    public abstract class OperatorExpression : AbstractExpression
    {
        private readonly OperatorToken nodeOperator;

        public OperatorExpression(OperatorToken oper)
        {
            nodeOperator = oper;
        }

        /// <summary>
        /// See <see cref="AbstractExpression.Token"/>
        /// </summary>
        public override Token Token
        {
            get { return OperatorToken; }
        }

        public OperatorToken OperatorToken
        {
            get { return nodeOperator; }
        }

        /// <summary>The operator token under the name the model translator (031) reads it by.</summary>
        public OperatorToken Operator
        {
            get { return nodeOperator; }
        }

        public abstract IEnumerable<AbstractExpression> Arguments { get; }
    }

    /// <summary>
    /// Binary operator expression
    /// </summary>
    public class BinaryOperatorExpression : OperatorExpression
    {
        private AbstractExpression nodeArg1;
        private AbstractExpression nodeArg2;

        /// <summary>
        /// Note the order: the second operand comes first, as when the two are popped from a stack,
        /// and the constructor swaps them into Arg1 and Arg2.
        /// </summary>
        public BinaryOperatorExpression(OperatorToken oper, AbstractExpression arg2, AbstractExpression arg1)
            : base(oper)
        {
            Arg1 = arg1;
            Arg2 = arg2;
        }

        public AbstractExpression Arg1
        {
            get { return nodeArg1; }
            set { nodeArg1 = value; }
        }

        public AbstractExpression Arg2
        {
            get { return nodeArg2; }
            set { nodeArg2 = value; }
        }

        // The operands under the names the model translator (031) reads them by: Arg1 is the left one.
        public AbstractExpression LHS { get { return Arg1; } }
        public AbstractExpression RHS { get { return Arg2; } }
        public IEnumerable<AbstractExpression> LeftOperands { get { return new AbstractExpression[] { Arg1 }; } }
        public IEnumerable<AbstractExpression> RightOperands { get { return new AbstractExpression[] { Arg2 }; } }

        /// <summary>
        /// See <see cref="AbstractExpression.Accept(IExpressionVisitor)"/>
        /// </summary>
        public override object Accept(IExpressionVisitor visitor)
        {
            return visitor.Visit(this);
        }

        /// <summary>
        /// See <see cref="OperatorExpression.Arguments"/>
        /// </summary>
        public override IEnumerable<AbstractExpression> Arguments
        {
            get
            {
                // Arg1 comes before Arg2, which keeps the left operand first in the RPN output.
                return new AbstractExpression[] { Arg1, Arg2 };
            }
        }
    }

    /// <summary>
    /// Unary operator expression
    /// </summary>
    public class UnaryOperatorExpression : OperatorExpression
    {
        private AbstractExpression nodeArg;

        public UnaryOperatorExpression(OperatorToken oper, AbstractExpression arg)
            : base(oper)
        {
            Arg = arg;
        }

        public AbstractExpression Arg
        {
            get { return nodeArg; }
            set { nodeArg = value; }
        }

        // The operand under the names the model translator (031) reads it by.
        public AbstractExpression Operand { get { return Arg; } }
        public IEnumerable<AbstractExpression> Operands { get { return new AbstractExpression[] { Arg }; } }

        /// <summary>
        /// See <see cref="AbstractExpression.Accept(IExpressionVisitor)"/>
        /// </summary>
        public override object Accept(IExpressionVisitor visitor)
        {
            return visitor.Visit(this);
        }

        /// <summary>
        /// See <see cref="OperatorExpression.Arguments"/>
        /// </summary>
        public override IEnumerable<AbstractExpression> Arguments
        {
            get
            {
                // A single argument, so in RPN a unary operator follows its operand.
                return new AbstractExpression[] { Arg };
            }
        }
    }
}
