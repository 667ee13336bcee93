/*
 * Groups filter expressions under one GroupOperator, forming an inner node of the filter tree.
 * Visitors reach it through Accept, which calls VisitAggregateExpression. HasValue and Enumerate
 * both recurse into SubExpressions. ToString summarises at most the first two members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Util;
using System.Xml.Serialization;

namespace IXLAVO.ORM.Criteria
{
    public class AggregateExpression : FilterExpression
    {
        public AggregateExpression()
        {
            // A new empty group defaults to Or with an empty list, so HasValue returns false and
            // Enumerate yields nothing until members are added.
            this.OperatorType = GroupOperator.Or;
            SubExpressions = new List<FilterExpression>();
        }

        /// <summary>
        /// The cast selects the IEnumerable overload; without it the call would bind back to this
        /// same params constructor.
        /// </summary>
        public AggregateExpression(GroupOperator groupType, params FilterExpression[] args)
            : this(groupType, (IEnumerable<FilterExpression>)args)
        {
        }

        public AggregateExpression(GroupOperator groupType, IEnumerable<FilterExpression> args)
        {
            this.OperatorType = groupType;
            // Copies the members into a new list, so later changes to the caller's sequence do not
            // reach this group.
            SubExpressions = new List<FilterExpression>(args);
        }

        // Operator applied to the sub Expressions
        public GroupOperator OperatorType { get; set; }

        // Sub Expressions contained in this Expression Tree
        public List<FilterExpression> SubExpressions { get; set; }

        public override Object Accept(IExpressionVisitor visitor)
        {
            return visitor.VisitAggregateExpression(this);
        }

        public override string ToString()
        {
            if (SubExpressions == null || SubExpressions.Count <= 0 || SubExpressions[0] == null)
            {
                return String.Format("Empty Group");
            }
            else if (SubExpressions.Count == 1)
            {
                // A single member prints alone, with NOT in front only for NotAnd and NotOr.
                return String.Format("{0}{1}", (this.OperatorType == GroupOperator.NotAnd || this.OperatorType == GroupOperator.NotOr) ? "NOT " : "", SubExpressions[0].ToString());
            }
            else
            {
                // From three members on, only the first two are shown, followed by an ellipsis.
                return String.Format("{0} {1} {2} {3}", SubExpressions[0].ToString(), IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(this.OperatorType), SubExpressions[1] == null ? "" : SubExpressions[1].ToString(), SubExpressions.Count > 2 ? " ..." : "");
            }
        }

        public override bool HasValue()
        {
            if (SubExpressions != null && SubExpressions.Count > 0 && SubExpressions[0] != null)
            {
                return SubExpressions.Any(c => c.HasValue());
            }

            return false;
        }


        public override IEnumerable<FilterExpression> Enumerate()
        {
            // Flattens the tree depth first and never yields this group itself; an empty group
            // yields nothing.
            foreach (FilterExpression expression in SubExpressions)
            {
                foreach (FilterExpression exp in expression.Enumerate())
                {
                    yield return exp;
                }
            }
        }
    }
}
