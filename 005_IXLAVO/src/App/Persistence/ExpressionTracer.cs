/*
 * Produces a multi-line text dump of an expression tree. It writes the whole expression first,
 * then lets the base visitor walk the tree, adding one padded line per non-null node with its
 * class, node type and text.
 */
using System.Linq.Expressions;
using System.Text;

namespace App.Persistence
{
    internal sealed class ExpressionTracer : ExpressionVisitor
    {
        StringBuilder _sb = new StringBuilder();

        public ExpressionTracer()
        {

        }

        public static string Trace(Expression e)
        {
            // A new instance per call keeps the buffer from collecting output across traces.
            ExpressionTracer etdv = new ExpressionTracer();
            return etdv.GetExprAsString(e);
        }

        string GetExprAsString(Expression e)
        {
            _sb.AppendLine(string.Format("Expression: {0}", e.ToString()));
            Visit(e);
            return _sb.ToString();
        }

        public override Expression Visit(Expression node)
        {
            if (node != null)
            {
                _sb.AppendLine(string.Format("    Visit: {0,-30} {1,-20}  {2}", node.GetType().Name, node.NodeType.ToString(), node.ToString()));
            }
            return base.Visit(node);
        }

    }
}
