/*
 * Evaluates a parsed expression tree to a long using the visitor pattern. Eval tokenizes the
 * string with the default lexer, has the parser build the tree, then calls Accept. Each binary
 * node evaluates both children recursively and combines them by operator text. Leaves must hold
 * StringValueTokens whose text Convert.ToInt64 can parse.
 */
using System;

namespace IXLAVO.Util.ExpressionParser
{
    /// <summary>
    /// Converts an expression tree to a long value.
    /// </summary>
    public class IntegerArithmaticEvaluator : IExpressionVisitor
    {
        public IntegerArithmaticEvaluator( )
        {
        }

        public object Visit( ValueExpression exprValue )
        {
            // The cast expects the default lexer's StringValueToken. Text such as "12" becomes 12,
            // while non-numeric text makes Convert.ToInt64 throw.
            return Convert.ToInt64( ( (StringValueToken)exprValue.Token ).Value );
        }

        public object Visit( UnaryOperatorExpression exprOperator )
        {
            return null;
        }

        public object Visit( BinaryOperatorExpression exprOperator )
        {
            // The operator is chosen by its text, and any text outside the four cases reaches the
            // null return below.
            switch ( ( (OperatorToken)exprOperator.Token ).Operator.Text )
            {
                case "+":
                    return Convert.ToInt64( exprOperator.Arg1.Accept( this ) ) + Convert.ToInt64( exprOperator.Arg2.Accept( this ) );
                case "-":
                    return Convert.ToInt64( exprOperator.Arg1.Accept( this ) ) - Convert.ToInt64( exprOperator.Arg2.Accept( this ) );
                case "/":
                    // Integer division truncates toward zero, so operands 7 and 2 give 3, and a
                    // zero divisor throws DivideByZeroException.
                    return Convert.ToInt64( exprOperator.Arg1.Accept( this ) ) / Convert.ToInt64( exprOperator.Arg2.Accept( this ) );
                case "*":
                    return Convert.ToInt64( exprOperator.Arg1.Accept( this ) ) * Convert.ToInt64( exprOperator.Arg2.Accept( this ) );
            }
            return null;
        }        

        /// <summary>
        /// Evaluate a math expression
        /// </summary>
        /// <param name="strExpression">Expression to evaluate</param>
        /// <returns>Numerical result of the evaluated expression</returns>
        public static long Eval(string strExpression)
        {
            var expr = Parser.TokensToExpression(Lexer.TokenizeDefault(strExpression));
            var eval = new IntegerArithmaticEvaluator();
            return (long)expr.Accept(eval);
        }
    }
}
