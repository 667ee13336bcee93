/*
 * Rewrites a LINQ expression tree so that each subtree the predicate accepts in full is replaced
 * by the constant it computes. By default, subtrees that hold a lambda parameter, a lambda, or one
 * of the query-source calls the predicate rejects are left in place. A SubtreeNominator walks the
 * tree bottom-up and collects the nodes whose whole subtree passes the predicate. A
 * ConstantFoldingVisitor then walks top-down, compiling and running each collected node it
 * reaches, and cuts AndAlso and OrElse short once their left side folds to a deciding constant.
 * Both passes must see the same tree instance, because candidates are looked up by reference.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Logging;

namespace App.Persistence
{
    internal static class PartialEvaluator
    {
        public static Expression Evaluate(Expression expression, Func<Expression, bool> canBePruned)
        {
            var nominator = new SubtreeNominator(canBePruned).Nominate(expression);
            return new ConstantFoldingVisitor(nominator).Apply(expression);
        }

        public static Expression Evaluate(Expression expression)
        {
            // Uses the default rule below, which keeps parameters, lambdas and query-source calls
            // in the tree for the provider.
            return Evaluate(expression, CanBeEvaluatedLocally);
        }

        /// <summary>
        /// Returns false only for nodes that must stay in the tree; every other node type,
        /// constants and member accesses included, counts as locally evaluable.
        /// </summary>
        private static bool CanBeEvaluatedLocally(Expression expression)
        {
            // A parameter has no value until the query runs, so a subtree containing one is never
            // folded.
            if (expression.NodeType == ExpressionType.Parameter)
                return false;

            // Lambdas stay as expressions, so operators such as Where still receive a predicate
            // rather than a delegate constant.
            if (expression.NodeType == ExpressionType.Lambda)
                return false;

            if (expression.NodeType == ExpressionType.Call)
            {
                var call = (MethodCallExpression)expression;
                // Calls whose first argument's type Misc.IsAssignableToGenericType matches against
                // QueryableORMData<> stay in the tree, so the provider translates them instead of
                // them being invoked during folding.
                if (call.Arguments.Any() && Misc.IsAssignableToGenericType(call.Arguments[0].Type, typeof(QueryableORMData<>)))
                    return false;

                // Calls declared on LinqHelper are likewise left for the provider.
                if (call.Method.DeclaringType == typeof(LinqHelper))
                    return false;
            }
            return true;
        }

        #region Nested type: SubtreeNominator

        /// <summary>
        /// Marks, in one post-order pass, every node whose own test and all its descendants' tests
        /// pass; _cannotBePruned carries a "some descendant failed" flag from the children up to
        /// their parent.
        /// </summary>
        private sealed class SubtreeNominator : System.Linq.Expressions.ExpressionVisitor
        {
            readonly Func<Expression, bool> _canBePruned;
            HashSet<Expression> _candidates;
            bool _cannotBePruned;

            internal SubtreeNominator(Func<Expression, bool> pruneChecker)
            {
                _canBePruned = pruneChecker;
            }

            internal HashSet<Expression> Nominate(Expression expression)
            {
                // A fresh set on each call lets the same nominator be reused; nested candidates
                // are included too, e.g. for 10 + 5 the set holds the sum and both constants.
                _candidates = new HashSet<Expression>();
                Visit(expression);
                return _candidates;
            }

            public override Expression Visit(Expression expression)
            {
                if (expression != null)
                {
                    // The flag is saved and cleared so this node sees only its own children's
                    // result, not that of a sibling visited earlier.
                    bool saveCannotBePruned = _cannotBePruned;
                    _cannotBePruned = false;
                    // base.Visit dispatches to the child visits, which come back through this
                    // override, so the children are settled before the parent is tested.
                    base.Visit(expression);
                    if (!_cannotBePruned)
                    {
                        // Trace for x => x.Age > 10 + 5: x fails, so x.Age, the comparison and the
                        // lambda are not nominated, while 10, 5 and 10 + 5 are.
                        if (_canBePruned(expression))
                            _candidates.Add(expression);
                        else
                            _cannotBePruned = true;
                    }
                    // Merging the saved flag back lets an earlier sibling's failure still reach
                    // the shared parent.
                    _cannotBePruned |= saveCannotBePruned;
                }
                return expression;
            }
        }

        #endregion

        #region Nested type: ConstantFoldingVisitor

        /// <summary>
        /// Replaces the outermost nominated nodes with constants; nominated nodes below them are
        /// never reached, because the walk stops at the first match.
        /// </summary>
        private sealed class ConstantFoldingVisitor : System.Linq.Expressions.ExpressionVisitor
        {
            
            readonly HashSet<Expression> _candidates;

            internal ConstantFoldingVisitor(HashSet<Expression> candidates)
            {
                _candidates = candidates;
            }

            internal Expression Apply(Expression expression)
            {
                return Visit(expression);
            }

            public override Expression Visit(Expression expression)
            {
                Expression retVal = NoBehaviourChagingManipulations(expression);

                return retVal;
            }

            private Expression NoBehaviourChagingManipulations(Expression expression)
            {
                if (expression == null)
                {
                    return null;
                }
                // save lot of extra ifs:
                if (this._candidates.Contains(expression))
                    return Evaluate(expression);

                var expressionType = expression.NodeType;

                switch (expressionType)
                {
                    // For AndAlso, only a left side that folds to the constant false collapses the
                    // node to false; any other left side is kept, and the right side is visited
                    // and rebuilt with it.
                    case ExpressionType.AndAlso:
                        {
                            var b = (BinaryExpression) expression;
                            var left = Visit(b.Left);
                            if (left.NodeType == ExpressionType.Constant)
                            {
                                var constantExp = left as ConstantExpression;
                                if (constantExp != null)
                                {
                                    var val = constantExp.Value;
                                    if (val is bool)
                                    {
                                        // true && expr -> expr
                                        // false && expr -> false
                                        var boolVal = (bool)val;
                                        if (boolVal == false)
                                        {
                                            return Expression.Constant(false);  // false && expr
                                        }
                                    }
                                }
                            }
                            // Update returns the same node when neither side changed, and
                            // b.Conversion passes through unchanged.
                            return b.Update(left, b.Conversion, Visit(b.Right));
                        }

                    // OrElse mirrors AndAlso: only a constant true on the left collapses the whole
                    // node to true.
                    case ExpressionType.OrElse:
                        {
                            var b = (BinaryExpression) expression;
                            var left = Visit(b.Left);
                            if (left.NodeType == ExpressionType.Constant)
                            {
                                var constantExp = left as ConstantExpression;
                                if (constantExp != null)
                                {
                                    var val = constantExp.Value;
                                    if (val is bool)
                                    {
                                        var boolVal = (bool) val;
                                        if (boolVal == true)
                                        {
                                            return Expression.Constant(true);  // true || expr
                                        }
                                    }
                                }
                            }
                            return b.Update(left, b.Conversion, Visit(b.Right));
                        }
                    default:
                        // Other node types go to the base visitor, which calls this Visit on each
                        // child, so folding still reaches nested subtrees.
                        return base.Visit(expression);
                }

            }

            Expression Evaluate(Expression e)
            {
                // Constants are returned as they are, which skips compiling a lambda for them.
                if (e.NodeType == ExpressionType.Constant)
                    return e;

                var lblambda = Expression.Lambda(e);
                // Compile sits outside the try, so only failures while running the delegate are
                // logged here.
                Delegate fn = lblambda.Compile();

                try
                {
                    // The constant keeps e.Type, so a null result or a value of a derived type
                    // keeps the node's static type, e.g. a string-typed member that yields null.
                    return Expression.Constant(fn.DynamicInvoke(null), e.Type);
                }
                catch (Exception exception)
                {
                    Log.WriteException(LogLevel.ERROR, exception, "Error evaluating constant linq expression");
                    // throw; rethrows the same exception object, which DynamicInvoke wraps in a
                    // TargetInvocationException when the expression itself throws.
                    throw;
                }

            }


        }
        #endregion
    }
}
