/*
 * Works out, from a filter expression tree, which review transitions the filter can match, by
 * walking the tree as an IExpressionVisitor. Each visit returns an IEnumerable<Transitions> or
 * null: null means the node puts no usable limit on transitions, and an empty sequence means no
 * transition can match. Property nodes on three recognised property names yield sets directly,
 * either from transition values or by mapping review types or categories through
 * TransitionMetadataOracle. Aggregate and not nodes then intersect, union or complement those sets
 * against the cached list of all transitions. Other node kinds return null, and late-bound nodes
 * are resolved before they are visited.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.DbObjects;
using Transitions = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions;

namespace App.Mqtt
{
    public class ReviewTransitionVisitor : IExpressionVisitor
    {
        private List<PropertyExpression> propertyExpressions;
        /// <summary>
        /// Every value of each enum, filled once by the static constructor and shared by all
        /// instances. Comparison, complement and NoneOf results are taken from these lists, so a
        /// result can only hold declared enum values.
        /// </summary>
        private readonly static List<Transitions> allTransitions;
        private readonly static List<ReviewBase.ReviewTypes> allReviewTypes;
        private readonly static List<ReviewBase.Categories> allCategories;

        /// <summary>
        /// Enum.GetValues returns the values sorted by their underlying number, so the cached lists
        /// run in ascending order, and the Where filters below keep that order.
        /// </summary>
        static ReviewTransitionVisitor()
        {
            allTransitions = Enum.GetValues(typeof(Transitions)).Cast<Transitions>().ToList();
            allReviewTypes = Enum.GetValues(typeof(ReviewBase.ReviewTypes)).Cast<ReviewBase.ReviewTypes>().ToList();
            allCategories = Enum.GetValues(typeof(ReviewBase.Categories)).Cast<ReviewBase.Categories>().ToList();
        }

        public List<PropertyExpression> PropertyExpressions
        {
            get
            {
                return propertyExpressions;
            }
            private set
            {
                propertyExpressions = value;
            }
        }

        /// <summary>
        /// Combines the sets of the children from left to right. And and NotAnd intersect them, and
        /// Or and NotOr union them. The negated operators then complement the combined set. With no
        /// children, result stays null, which becomes an empty list for NotAnd and NotOr.
        /// </summary>
        public object VisitAggregateExpression(AggregateExpression expr)
        {
            IEnumerable<Transitions> result = null;
            bool isFirst = true;
            foreach (FilterExpression subExpression in expr.SubExpressions)
            {
                // A child that returns anything other than a transition sequence, including null,
                // counts as unconstrained.
                IEnumerable<Transitions> subResult = subExpression.Accept(this) as IEnumerable<Transitions>;
                // The first child's set is taken as it is, even when it is null, because there is
                // nothing yet to combine it with.
                if (isFirst)
                {
                    result = subResult;
                    isFirst = false;
                }
                else
                {
                    switch (expr.OperatorType)
                    {
                        case GroupOperator.And:
                        case GroupOperator.NotAnd:
                            {
                                // In an intersection an unconstrained side adds no limit, so the
                                // other side is kept. For example, {A} And null gives {A}, and
                                // null And {B} gives {B}.
                                if (result == null)
                                {
                                    result = subResult;
                                    break;
                                }
                                else if (subResult == null)
                                {
                                    break;
                                }
                                // ToList materialises the intersection here, so later steps don't
                                // re-run the chain of deferred queries.
                                result = result.Intersect(subResult).ToList();
                                break;
                            }
                        case GroupOperator.Or:
                        case GroupOperator.NotOr:
                            {
                                // In a union an unconstrained side makes the whole union
                                // unconstrained. Once result is null it stays null for every later
                                // child: {A} Or null Or {B} gives null.
                                if (result == null || subResult == null)
                                {
                                    result = null;
                                }
                                else
                                {
                                    result = result.Union(subResult).ToList();
                                }
                                break;
                            }
                    }
                }
            }
            switch (expr.OperatorType)
            {
                case GroupOperator.NotAnd:
                case GroupOperator.NotOr:
                    {
                        // Complementing an unconstrained set gives an empty list. Otherwise Except
                        // returns a deferred query over allTransitions, minus whatever the
                        // combined set holds.
                        result = result == null ? new List<Transitions>() : allTransitions.Except(result);
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Casts, date parts, dynamic times, type tests, property-to-property comparisons and raw
        /// SQL all return null, so they place no limit on transitions.
        /// </summary>
        public object VisitCastExpression(CastExpression expr)
        {
            return null;
        }

        public object VisitDatePartPropertyExpression(DatePartPropertyExpression expr)
        {
            return null;
        }

        public object VisitDynamicTimePropertyExpression(DynamicTimePropertyExpression expr)
        {
            return null;
        }

        /// <summary>
        /// Negation follows the same rule as NotAnd and NotOr: a null inner set becomes empty, and
        /// any other set becomes allTransitions without the inner values.
        /// </summary>
        public object VisitNotExpression(NotExpression expr)
        {
            IEnumerable<Transitions> inner = expr.Expression.Accept(this) as IEnumerable<Transitions>;
            if (inner == null)
            {
                return new List<Transitions>();
            }
            return allTransitions.Except(inner);
        }

        public object VisitOfTypeExpression(OfTypeExpression ofTypeExpression)
        {
            return null;
        }

        public object VisitPropertyComparisonExpression(PropertyComparisonExpression expr)
        {
            return null;
        }

        public object VisitPropertyExpression(PropertyExpression expr)
        {
            // Only three property names are recognised, each looked up through ResourceStrings.
            // Any other property returns null and so counts as unconstrained.
            if (expr.PropertyName.Equals(ResourceStrings.GetString(6487)))
            {
                return ResolveTransitions(expr);
            }
            else if (expr.PropertyName.Equals(ResourceStrings.GetString(11687)))
            {
                return GetTransitionsForReviewTypes(expr);
            }
            else if (expr.PropertyName.Equals(ResourceStrings.GetString(16104)))
            {
                return GetTransitionsForCategories(expr);
            }
            return null;
        }

        /// <summary>
        /// Turns a comparison on a transition property into the matching transitions. The
        /// comparison uses the enum's underlying order, and only defined values among the arguments
        /// are used. If no argument is a defined transition, or the operator is not handled, the
        /// result is null.
        /// </summary>
        public IEnumerable<Transitions> ResolveTransitions(PropertyExpression expr)
        {
            // Args are copied to an array at once. The Where and Select stay deferred, so
            // candidates is re-filtered each time First, Count or Contains runs on it, including
            // inside the lambdas below.
            IEnumerable<Transitions> candidates = expr.Args.ToArray().Where(a => Enum.IsDefined(typeof(Transitions), a)).Select(a => (Transitions)a);
            if (!candidates.Any())
            {
                return null;
            }
            // For example, if the defined arguments have underlying values 2 and 5, Less keeps the
            // transitions numbered below 2 and GreaterOrEqual keeps those from 2 upwards. Only the
            // first argument counts for these single-value operators.
            switch (expr.OperatorType)
            {
                case OperatorType.Less:
                    return allTransitions.Where(a => a < candidates.First());
                case OperatorType.LessOrEqual:
                    return allTransitions.Where(a => a <= candidates.First());
                case OperatorType.Greater:
                    return allTransitions.Where(a => a > candidates.First());
                case OperatorType.GreaterOrEqual:
                    return allTransitions.Where(a => a >= candidates.First());
                // Equals yields just the first defined argument, even when several were given.
                case OperatorType.Equals:
                    return new List<Transitions> { candidates.First() };
                case OperatorType.DoesNotEqual:
                    return allTransitions.Where(a => a != candidates.First());
                // Between needs at least two defined arguments and takes the first two as
                // inclusive lower and upper bounds. With arguments 5 then 2, no value is both at
                // least 5 and at most 2, so the result is empty.
                case OperatorType.Between:
                    {
                        if (candidates.Count() < 2)
                        {
                            return null;
                        }
                        return allTransitions.Where(a => a >= candidates.First() && a <= candidates.ElementAt(1));
                    }
                // NotBetween keeps values outside the first two bounds. With the reversed
                // arguments 5 then 2, every value is below 5 or above 2, so all transitions are
                // kept.
                case OperatorType.NotBetween:
                    {
                        if (candidates.Count() < 2)
                        {
                            return null;
                        }
                        return allTransitions.Where(a => a < candidates.First() || a > candidates.ElementAt(1));
                    }
                // AnyOf returns the deferred candidate query itself, in argument order. Any
                // repeated arguments stay repeated.
                case OperatorType.AnyOf:
                    return candidates;
                // NoneOf keeps every transition that does not appear among the defined arguments.
                case OperatorType.NoneOf:
                    return allTransitions.Where(a => !candidates.Contains(a));
            }
            return null;
        }

        /// <summary>
        /// Has the same argument handling and operator rules as ResolveTransitions, but applies
        /// them to review types. The selected types are then mapped to transitions by
        /// TransitionMetadataOracle, so a result holds whatever transitions the oracle gives for
        /// those types.
        /// </summary>
        private IEnumerable<Transitions> GetTransitionsForReviewTypes(PropertyExpression expr)
        {
            IEnumerable<ReviewBase.ReviewTypes> candidates = expr.Args.ToArray().Where(a => Enum.IsDefined(typeof(ReviewBase.ReviewTypes), a)).Select(a => (ReviewBase.ReviewTypes)a);
            if (!candidates.Any())
            {
                return null;
            }
            switch (expr.OperatorType)
            {
                case OperatorType.Less:
                    return TransitionMetadataOracle.GetTransitionsFromTypes(allReviewTypes.Where(a => a < candidates.First()));
                case OperatorType.LessOrEqual:
                    return TransitionMetadataOracle.GetTransitionsFromTypes(allReviewTypes.Where(a => a <= candidates.First()));
                case OperatorType.Greater:
                    return TransitionMetadataOracle.GetTransitionsFromTypes(allReviewTypes.Where(a => a > candidates.First()));
                case OperatorType.GreaterOrEqual:
                    return TransitionMetadataOracle.GetTransitionsFromTypes(allReviewTypes.Where(a => a >= candidates.First()));
                // Equals maps only the first defined type, using the single-type oracle call
                // instead of the collection one.
                case OperatorType.Equals:
                    return TransitionMetadataOracle.GetTransitionsFromType(candidates.First());
                case OperatorType.DoesNotEqual:
                    return TransitionMetadataOracle.GetTransitionsFromTypes(allReviewTypes.Where(a => a != candidates.First()));
                case OperatorType.Between:
                    {
                        if (candidates.Count() < 2)
                        {
                            return null;
                        }
                        // Between and NotBetween take the first two defined types as bounds, and
                        // return null when fewer than two are given.
                        return TransitionMetadataOracle.GetTransitionsFromTypes(allReviewTypes.Where(a => a >= candidates.ElementAt(0) && a <= candidates.ElementAt(1)));
                    }
                case OperatorType.NotBetween:
                    {
                        if (candidates.Count() < 2)
                        {
                            return null;
                        }
                        return TransitionMetadataOracle.GetTransitionsFromTypes(allReviewTypes.Where(a => a < candidates.ElementAt(0) || a > candidates.ElementAt(1)));
                    }
                case OperatorType.AnyOf:
                    return TransitionMetadataOracle.GetTransitionsFromTypes(candidates);
                case OperatorType.NoneOf:
                    return TransitionMetadataOracle.GetTransitionsFromTypes(allReviewTypes.Where(a => !candidates.Contains(a)));
            }
            return null;
        }

        /// <summary>
        /// Has the same argument handling and operator rules again, this time over categories. The
        /// chosen categories are turned into transitions by
        /// TransitionMetadataOracle.GetTransitionsFromCategories, or GetTransitionsFromCategory
        /// when the operator is Equals.
        /// </summary>
        private IEnumerable<Transitions> GetTransitionsForCategories(PropertyExpression expr)
        {
            IEnumerable<ReviewBase.Categories> candidates = expr.Args.ToArray().Where(a => Enum.IsDefined(typeof(ReviewBase.Categories), a)).Select(a => (ReviewBase.Categories)a);
            if (!candidates.Any())
            {
                return null;
            }
            switch (expr.OperatorType)
            {
                case OperatorType.Less:
                    return TransitionMetadataOracle.GetTransitionsFromCategories(allCategories.Where(a => a < candidates.First()));
                case OperatorType.LessOrEqual:
                    return TransitionMetadataOracle.GetTransitionsFromCategories(allCategories.Where(a => a <= candidates.First()));
                case OperatorType.Greater:
                    return TransitionMetadataOracle.GetTransitionsFromCategories(allCategories.Where(a => a > candidates.First()));
                case OperatorType.GreaterOrEqual:
                    return TransitionMetadataOracle.GetTransitionsFromCategories(allCategories.Where(a => a >= candidates.First()));
                case OperatorType.Equals:
                    return TransitionMetadataOracle.GetTransitionsFromCategory(candidates.First());
                case OperatorType.DoesNotEqual:
                    return TransitionMetadataOracle.GetTransitionsFromCategories(allCategories.Where(a => a != candidates.First()));
                case OperatorType.Between:
                    {
                        if (candidates.Count() < 2)
                        {
                            return null;
                        }

                        // Between keeps the categories that lie from the first bound up to the
                        // second, inclusive, before they are mapped to transitions.
                        return TransitionMetadataOracle.GetTransitionsFromCategories(allCategories.Where(a => a >= candidates.ElementAt(0) && a <= candidates.ElementAt(1)));
                    }
                case OperatorType.NotBetween:
                    {
                        if (candidates.Count() < 2)
                        {
                            return null;
                        }

                        return TransitionMetadataOracle.GetTransitionsFromCategories(allCategories.Where(a => a < candidates.ElementAt(0) || a > candidates.ElementAt(1)));
                    }
                case OperatorType.AnyOf:
                    return TransitionMetadataOracle.GetTransitionsFromCategories(candidates);
                case OperatorType.NoneOf:
                    return TransitionMetadataOracle.GetTransitionsFromCategories(allCategories.Where(a => !candidates.Contains(a)));
            }
            return null;
        }

        /// <summary>
        /// Raw SQL cannot be read here, so it counts as unconstrained.
        /// </summary>
        public object VisitRawSQLExpression(RawSQLExpression expr)
        {
            return null;
        }

        /// <summary>
        /// GetEffectiveExpression resolves the late-bound node to its effective expression. That
        /// expression is then visited with this same visitor, so it is handled exactly like any
        /// other node.
        /// </summary>
        public object VisitLateBoundExpression(LateBoundExpression lateBoundExpression)
        {
            return lateBoundExpression.GetEffectiveExpression().Accept(this);
        }
    }
}
