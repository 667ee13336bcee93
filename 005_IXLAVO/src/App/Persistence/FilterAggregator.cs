/*
 * Builds a nested filter from a flat series of calls by keeping a stack of filter lists.
 * BeginGroup opens a new innermost list with its conjunction, AddToCurrentGroup appends to that
 * list, and EndGroup folds it into a single Or, And or Not filter added to the enclosing list.
 * Every BeginGroup needs a matching EndGroup, and CurrentFilter then reads the first filter of the
 * root list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace App.Persistence
{
    /// <summary>
    /// Expression Tree building machinery
    /// </summary>
    internal sealed class FilterAggregator
    {
        internal enum AggregationType
        {
            Not = 0, Or = 1, And = 2
        }

        /// <summary>
        /// Seeded with one root list, so filters can be added before any group is opened, and
        /// balanced calls never pop the root.
        /// </summary>
        Stack<List<FilterExpression>> _depexContainers = new Stack<List<FilterExpression>>(new[] { new List<FilterExpression>() });
        Stack<AggregationType> _addOns = new Stack<AggregationType>();
        private List<FilterExpression> _filterExpressions { get { return _depexContainers.Peek(); } }

        internal FilterExpression CurrentFilter()
        {
            // Returns null while the current list is empty.
            return _filterExpressions.FirstOrDefault();
        }

        internal void AddToCurrentGroup(FilterExpression f)
        {
            _filterExpressions.Add(f);
        }

        internal void BeginGroup(AggregationType addon)
        {
            _depexContainers.Push(new List<FilterExpression>());
            _addOns.Push(addon);
        }

        internal void EndGroup()
        {
            var filters = _depexContainers.Pop();
            // The two stacks are pushed and popped together, so this conjunction belongs to the
            // list just closed.
            var whichConjunction = _addOns.Pop();
            switch (whichConjunction)
            {
                case AggregationType.Or:
                    this._filterExpressions.Add(Filter.Or(filters));
                    break;
                case AggregationType.And:
                    this._filterExpressions.Add(Filter.And(filters));
                    break;
                case AggregationType.Not:
                    // Not uses only the first filter of the group, and an empty group makes First
                    // throw.
                    this._filterExpressions.Add(Filter.Not(filters.First()));
                    break;
                default:
                    throw new NotImplementedException("Unhandled aggregation type");
            }
        }
    }

}
