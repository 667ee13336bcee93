/*
 * Visitor with one overload for each expression kind: value, unary operator and binary operator.
 * Each returns an object.
 */
namespace IXLAVO.Util.ExpressionParser
{
    public interface IExpressionVisitor
    {
        object Visit(ValueExpression exprValue);
        object Visit(UnaryOperatorExpression exprOperator);
        object Visit(BinaryOperatorExpression exprOperator);
    }
}
