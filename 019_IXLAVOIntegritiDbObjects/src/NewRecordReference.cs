/*
 * Holds a visitor that walks a parsed macro tree and collects the entities it references, and the
 * operator definition type used in the parser's operator table.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util.ExpressionParser;
using IXLAVO.Util;
using IXLAVO.ORM;
// ReSharper disable ComplexConditionExpression

namespace IXLAVO.Integriti.DbObjects
{
    public class MacroRefFinder : IExpressionVisitor
    {
        /// <summary>
        /// Never cleared, so visiting a second tree with the same finder appends to the same list.
        /// </summary>
        public List<DBObject> m_items = new List<DBObject>();
        public object Visit(ValueExpression exprValue)
        {
            if (exprValue.Token is MacroEntityToken)
            {
                // Rebuilds the entity from the token's natural key as an Integriti controller
                // entity; a null result is skipped.
                Entity entity = EntityManager.CreateInstance(((MacroEntityToken)exprValue.Token).EntityID, ControllerType.IntegritiController);
                if (entity != null)
                    m_items.Add(entity);
            }
            return null;
        }

        public object Visit(UnaryOperatorExpression exprOperator)
        {
            // Unary and binary nodes only recurse, so references are found at any depth.
            exprOperator.Arg.Accept(this);
            return null;
        }

        public object Visit(BinaryOperatorExpression exprOperator)
        {
            exprOperator.Arg1.Accept(this);
            exprOperator.Arg2.Accept(this);
            return null;
        }
    }


    public class MacroOperator : OperatorDefinition
    {
        public MacroOperator()
        {
            // Set for every MacroOperator, including each one in the parser's table.
            OperandTerminator = true;
        }

        public MacroExpressionOperator Value { get; set; }

        /// <summary>
        /// The expected result type from the operator. Only values of these types can be used as operands according to their definition
        /// </summary>
        public MacroExpressionResultType ResultType { get; set; }
    }    
}
