using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using Singletons;

namespace IXLAVO.Integriti.ServerCommon
{
    /// <summary>
    /// Class for providing a chain of condition statements for activating a logic block.
    /// </summary>
    public class ConditionStatementChain
    {
        /// <summary>
        /// The list of condition statement chains that must be set to true to reach a given bolt.
        /// e.g. if any of the chains are all true, the bolt should fire.
        /// </summary>
        public List<PermissionCondition> StatementChain { get; private set; }

        /// <summary>
        /// The number of condition statements within the <see cref="StatementChain"/>
        /// </summary>
        public int Count => this.StatementChain.Count;
        /// <summary>
        /// Treats the chains entities as a single unit. This may not hold true in OR mode implementations.
        /// </summary>
        public Options ChainEntities { get; private set; }

        /// <summary>
        /// Gets the group chain.
        /// </summary>
        /// <value>
        /// The group chain.
        /// </value>
        public List<long> GroupChain { get; private set; }
        public string Path { get; set; }

        /// <summary>
        /// Creates a new <see cref="ConditionStatementChain"/>.
        /// </summary>
        /// <param name="statements">The condition statements.</param>
        /// <param name="path">The path to the bolt.</param>
        /// <param name="groupChain">The Groups Statement is contained in.</param>
        public ConditionStatementChain(List<PermissionCondition> statements, string path, List<long> groupChain = null)
        {
            this.StatementChain = statements;
            this.Path = path;
            GroupChain = groupChain ?? new List<long>();

            if (this.GroupChain.Any())
            {
                this.CalculateEntityTypes();
            }
        }

        /// <summary>
        /// Goes through each group and determines the entity types.
        /// </summary>
        public void CalculateEntityTypes()
        {
            // Only the first PermissionGroup in the chain sets Options.First. A later group falls
            // through and sets Options.Second only if its type also implements IListEntity.
            foreach (var item in GroupChain)
            {
                var type = EntityManager.GetType(item);

                if (type == typeof(PermissionGroup))
                {
                    if (!this.ChainEntities.HasFlag(Options.First))
                    {
                        this.ChainEntities |= Options.First;
                        continue;
                    }
                }

                if (typeof(IListEntity).IsAssignableFrom(type))
                {
                    this.ChainEntities |= Options.Second;
                }
            }
        }

        /// <summary>
        /// Adds a condition statement to the chain condition.
        /// </summary>
        /// <param name="statement">The statement.</param>
        public void AddStatement(PermissionCondition statement)
        {
            StatementChain.Add(statement);
        }

        /// <summary>
        /// Evaluates the statement chain and comes up with an answer about whether the chain is true or false.
        /// </summary>
        public bool Evaluate(IStateOracle stateOracle)
        {
            foreach (var item in StatementChain)
            {
                if (!stateOracle.IsValid(item))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reduces the chain as much as possible.
        /// </summary>
        /// <returns></returns>
        public IXLAVO.Integriti.DbObjects.ConditionType DoReduction()
        {
            // A set is used so duplicate dynamic conditions collapse, as decided by
            // PermissionCondition.Equals. The set does not keep the original order.
            var newChain = new HashSet<PermissionCondition>();
            bool hasTrueStatement = false;

            foreach (var item in StatementChain)
            {
                var itemType = item.GetConditionStatementType();

                switch (itemType)
                {
                    case ConditionType.Variable:
                        newChain.Add(item);
                        break;
                    case ConditionType.Always:
                        hasTrueStatement = true;
                        break;
                    case ConditionType.Never:
                        // A single false statement makes the whole chain false, so there is nothing left to check.
                        this.StatementChain = new List<PermissionCondition>();
                        this.StatementChain.Add(PermissionCondition.Never);
                        return ConditionType.Never;
                }
            }

            // If we only had static true items and no dynamic items, the chain is statically true.
            if (hasTrueStatement)
            {
                // A chain made only of true statics reduces to TrueStatic. The statics themselves
                // are dropped from the stored chain. An empty chain falls through and returns
                // Dynamic with an empty list, which Evaluate treats as true.
                if (!newChain.Any())
                {
                    return ConditionType.Always;
                }
            }

            // If we have items remaining throw them back into the chain and return.
            this.StatementChain = newChain.ToList();
            return ConditionType.Variable;
        }


        /// <summary>
        /// This is subset containment: every statement of the argument must appear in this chain.
        /// Order and duplicates are ignored, and an empty argument always passes.
        /// </summary>
        public bool ContainsAllOf(ConditionStatementChain chain)
        {
            foreach (var item in chain.StatementChain)
            {
                // Is this in our List?
                if (!this.StatementChain.Contains(item))
                {
                    return false;
                }
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ConditionStatementChain chain))
                return false;

            // Equality depends on order, while GetHashCode does not. That stays consistent,
            // because equal chains always hash the same.
            var statementsEqual = this.StatementChain.SequenceEqual(chain.StatementChain);
            var groupsEqual = this.GroupChain.SequenceEqual(chain.GroupChain);

            return statementsEqual && groupsEqual;
        }

        public override int GetHashCode()
        {
            var value = 0;

            // With XOR, a value that appears twice cancels itself. For example, [A, A] hashes the
            // same as [], which only affects how evenly hashes spread.
            foreach (var condition in this.StatementChain)
            {
                value ^= condition.GetHashCode();
            }

            foreach (var groupId in this.GroupChain)
            {
                value ^= groupId.GetHashCode();
            }

            return value;
        }
    }
}
