using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using IXLAVO.Util.ExpressionParser;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Holders
{
    /// <summary>
    /// Holds a list of objects.
    /// </summary>
    public sealed class ObjectListHolder
    {
        public List<Object> Items = new List<Object>();
    }

    /// <summary>
    /// A class representing an operator between two macro expressions
    /// </summary>
    internal sealed class MacroOperatorToken : OperatorToken
    {

        public MacroOperatorToken(MacroExpressionOperator op, AbstractExpression lhs, AbstractExpression rhs)
            : base(null)
        {
            OperatorValue = op;

            // Only entity and operator children carry inversion flags; a numeric child leaves both
            // InvertLHS and InvertRHS false.
            var ls = lhs.Token as MacroOperatorToken;
            var lf = lhs.Token as EntityValueToken;

            var rs = rhs.Token as MacroOperatorToken;
            var rf = rhs.Token as EntityValueToken;

            // A child's pending inversion is recorded on this operator, so an inverted entity or
            // an inverted sub-result flips that side before the operator combines them.
            if (lf != null && lf.Invert) InvertLHS = true;
            if (rf != null && rf.Invert) InvertRHS = true;
            if (ls != null && ls.InvertResult) InvertLHS = true;
            if (rs != null && rs.InvertResult) InvertRHS = true;

            // NAND is stored as And with InvertResult set, so later stages only ever see And here
            // and must honour InvertResult to get NAND behaviour.
            if (OperatorValue == MacroExpressionOperator.NAND)
            {
                OperatorValue = MacroExpressionOperator.And;
                InvertResult = true;
            }
        }

        /// <summary>
        /// When true invert the whole result of this operator after processing is complete.
        /// </summary>
        public Boolean InvertResult { get; set; }

        /// <summary>
        /// When true invert the left hand result
        /// </summary>
        public Boolean InvertLHS { get; set; }

        /// <summary>
        /// When true invert the right hand result
        /// </summary>
        public Boolean InvertRHS { get; set; }

        /// <summary>
        /// The operator this token represents.
        /// </summary>
        public MacroExpressionOperator OperatorValue
        {
            get;
            private set;
        }

        // The negation flags as the macro writer packs them into OPERATOR_T
        // (m_flags bit 0 negate the left operand, bit 1 the right, as the reader takes them).
        public byte Start { get { return (byte)(InvertLHS ? 0x01 : 0); } }
        public byte End { get { return (byte)(InvertRHS ? 0x02 : 0); } }
    }

    /// <summary>
    /// A class representing an entity constant
    /// </summary>
    internal sealed class EntityValueToken : ValueToken
    {

        public EntityValueToken(MacroEntityToken e) : base("")
        {
            EntityKey entInfo = EntityStructMap.ResolveEntityLink(e.EntityID);
            ENTITY_T entity = entInfo.EntityData;

            // A boolean-state entity read by state is retyped to its state-object interface, and
            // read by flag to the flag interface. Entities of any other interface type keep the
            // interface they resolved with.
            if (e.ValueAccessType == EntityValueAccessType.State && entInfo.EntityType == ENTITY_ENUM_T.ENT_ENUM_INTERFACE_BOOLEAN_STATE)
            {
                entity.m_generic.m_etf = ENTITY_ENUM_T.ENT_ENUM_INTERFACE_BOOLEAN_STATE_STATEOBJECT;
            }

            if (e.ValueAccessType == EntityValueAccessType.Flag && entInfo.EntityType == ENTITY_ENUM_T.ENT_ENUM_INTERFACE_BOOLEAN_STATE)
            {
                entity.m_generic.m_etf = ENTITY_ENUM_T.ENT_ENUM_INTERFACE_FLAG;
            }
            
            Entity = entity;
        }

        public EntityValueToken(ENTITY_T e)
            : base("")
        {
            Entity = e;
        }

        /// <summary>
        /// If true, treat as the inverse of the original boolean state.
        /// </summary>
        public Boolean Invert
        {
            get;
            set;
        }

        /// <summary>
        /// This is the non-abstract entity.
        /// </summary>
        public ENTITY_T Entity
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// A class representing a numeric constant
    /// </summary>
    internal sealed class NumericValueToken : ValueToken
    {

        /// <summary>
        /// The parsed value is cast to Int64, and the text passed to the base is empty, unlike the
        /// Int64 constructor, which passes the number's text.
        /// </summary>
        public NumericValueToken(MacroNumericToken e)
            : base("")
        {
            Value = e.Value;
        }

        public NumericValueToken(Int64 e)
            : base(e.ToString())
        {
            Value = e;
        }

        public Int64 Value
        {
            get;
            private set;
        }

        // Used by the unary minus operator.
        public void Negate()
        {
            Value = -Value;
        }
    }

    /// <summary>
    /// Visits a parsed macro expression tree, folding numeric constants and building operator tokens.
    /// </summary>
    public sealed class MacroExpressionVisitor : IExpressionVisitor
    {
        public Object Visit(ValueExpression exprValue)
        {
            if (exprValue.Token is MacroNumericToken)
            {
                return ExpressionFactory.CreateExpression(new NumericValueToken((MacroNumericToken)exprValue.Token));
            }
            if (exprValue.Token is MacroEntityToken)
            {
                return ExpressionFactory.CreateExpression(new EntityValueToken((MacroEntityToken)exprValue.Token));
            }
            else
            {
                // Only numeric and entity tokens are valid leaves; anything else stops macro
                // generation.
                throw new IXLAVO.Integriti.Common.Exceptions.IntegritiException("Macro generation encountered an unknown value.");
            }
        }

        public Object Visit(UnaryOperatorExpression exprOperator)
        {
            // Perform the operator upon the child.
            AbstractExpression operand = (AbstractExpression)exprOperator.Operands.First().Accept(this);

            MacroOperatorToken rb = operand.Token as MacroOperatorToken;
            EntityValueToken rl = operand.Token as EntityValueToken;
            NumericValueToken rn = operand.Token as NumericValueToken;
            
            MacroExpressionOperator op = ((MacroOperator)exprOperator.Operator.Operator).Value;

            // Invert the target
            if (op == MacroExpressionOperator.Not)
            {
                if (rl != null)
                {
                    rl.Invert = !rl.Invert;
                }
                if (rb != null)
                {
                    rb.InvertResult = !rb.InvertResult;
                }
            }
            else
            {
                // Unary minus only negates numeric constants in place; on an entity or operator
                // operand it has no effect and the operand is returned unchanged.
                if (op == MacroExpressionOperator.Minus)
                {
                    if (rn != null)
                    {
                        rn.Negate();
                    }
                }
                
            }

            return operand;
        }

        public Object Visit(BinaryOperatorExpression exprOperator)
        {
            // Perform the operator upon the child.
            AbstractExpression lhs = (AbstractExpression)exprOperator.LeftOperands.First().Accept(this);
            AbstractExpression rhs = (AbstractExpression)exprOperator.RightOperands.First().Accept(this);

            NumericValueToken lhsVal = lhs.Token as NumericValueToken;

            NumericValueToken rhsVal = rhs.Token as NumericValueToken;

            MacroExpressionOperator op = ((MacroOperator)exprOperator.Operator.Operator).Value;

            // Compress the operator tree if possible... otherwise return an operator node

            if (lhsVal != null && rhsVal != null)
            {
                Int64 lnum = lhsVal.Value;
                Int64 rnum = rhsVal.Value;
                Int64? val = null;
                switch (op)
                {
                    case MacroExpressionOperator.Plus:
                        val = lnum + rnum;
                        break;
                    case MacroExpressionOperator.Minus:
                        val = lnum - rnum;
                        break;
                    case MacroExpressionOperator.Multiply:
                        // Arithmetic is unchecked Int64, so a product past the range wraps
                        // silently. DIVIDE by a zero right side throws DivideByZeroException.
                        val = lnum * rnum;
                        break;
                    case MacroExpressionOperator.Divide:
                        val = lnum / rnum;
                        break;
                    case MacroExpressionOperator.ShiftLeft:
                        // The shift count is cast to Int32 and C# masks it to the low 6 bits, so a
                        // count of 65 shifts by 1.
                        val = lnum << (Int32)rnum;
                        break;
                    case MacroExpressionOperator.ShiftRight:
                        val = lnum >> (Int32)rnum;
                        break;
                    case MacroExpressionOperator.BitwiseAnd:
                        val = lnum & rnum;
                        break;
                    case MacroExpressionOperator.BitwiseOr:
                        val = lnum | rnum;
                        break;
                    case MacroExpressionOperator.BitwiseXOr:
                        val = lnum ^ rnum;
                        break;
                }

                // Operators with no case here leave val null, so two numeric constants with a
                // logical or comparison operator still produce an operator node.
                if (val != null)
                {
                    return ExpressionFactory.CreateExpression(new NumericValueToken(val.Value));
                }
            }

            // Operands are passed to the expression factory as rhs then lhs, the reverse of the
            // token constructor's order; keep this order when changing either call.
            return ExpressionFactory.CreateExpression(new MacroOperatorToken(op, lhs, rhs), rhs, lhs);
        }
    }
}
