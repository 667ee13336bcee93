/*
 * Holds a permission decision as an OR of AND-chains plus a flag, so a rule set known to be always
 * true or always false can skip storing chains. Chains are added one at a time or merged from
 * another instance, and each merge also folds in the source's paths. DoReduction simplifies the
 * set by dropping false chains, collapsing to Always when any chain is true and removing chains
 * implied by shorter ones. Evaluate reads the flag first and walks chains only when the type is
 * Variable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
 
namespace IXLAVO.Integriti.ServerCommon
{
    // This class is an OR of ANDs
    // PermissionRules consists of a list of "ConditionStatementChains" in OR
    // Each chain can consist of a list of "PermissionConditions" in AND
    // eg: (condition1 AND condition2) OR (condition3 AND condition4) OR (condition1)
    public class PermissionRules
    {
        public ConditionType ConditionType { get; set; } = ConditionType.Variable;  // 0 = Evaluate true, 1 = Evaluate false, 2 = evaluate chain
        // We allow the overall list to be conditionless to reduce serialisation sizes
        private List<ConditionStatementChain> m_conditionChains;
        /// <summary>
        /// Paths of every chain added or merged in, with duplicates collapsed; ClearConditions and
        /// DoReduction leave it untouched.
        /// </summary>
        private HashSet<string> m_paths = new HashSet<string>();
        public PermissionRules() { }
        /// <summary>
        /// Returns a copy, so callers cannot change the internal list; a null list shows as empty,
        /// hiding whether chains exist or only the flag decides.
        /// </summary>
        public List<ConditionStatementChain> ConditionChains { get { return m_conditionChains?.ToList() ?? new List<ConditionStatementChain>(); } }

        public string Paths { get { return string.Join("&", m_paths); } }

        public void AddRule(ConditionStatementChain rule)
        {
            this.m_paths.Add(rule.Path);
            // The constant state becomes a real chain before the type turns Variable: an Always
            // set gains an Always chain, so adding rule keeps the OR true rather than narrowing it
            // to rule alone.
            EnsureConditionChainsNotNull();
            ConditionType = ConditionType.Variable;
            m_conditionChains.Add(rule);
        }
        internal void AddConditionChains(PermissionRules other)
        {
            // A source with no chains contributes nothing, not even its paths or its flag.
            if (other.m_conditionChains == null)
            {
                return;
            }
            this.EnsureConditionChainsNotNull();
            // Differing flags cannot be summarised by one constant, so the result falls back to
            // walking chains; matching flags are kept.
            if (other.ConditionType != ConditionType)
            {
                ConditionType = ConditionType.Variable;
            }
            this.m_conditionChains.AddRange(other.m_conditionChains);
            foreach (var path in other.m_paths)
            {
                m_paths.Add(path);
            }
        }
        /// <summary>
        /// With null chains and a Variable flag the list becomes empty and the condition is
        /// dropped, while an Always or Never flag first yields its constant chain to AND into; the
        /// flag itself is not changed here.
        /// </summary>
        internal void AddConditionToAllChains(PermissionCondition permissionCondition)
        {
            EnsureConditionChainsNotNull();              // New rule means the conditions are merged together with every existing rule
            foreach (var chain in m_conditionChains)
            {
                chain.AddStatement(permissionCondition);
            }
        }

        internal void ClearConditions()
        {
            // Paths are kept; only the chains go and the set becomes a constant false.
            m_conditionChains = null;
            ConditionType = ConditionType.Never;
        }

        internal void EnsureConditionChainsNotNull()
        {
            if (m_conditionChains != null)
            {
                return;
            }
            // Runs only when no chains exist, turning the flag into an equivalent one-condition
            // chain so later ANDs and ORs keep its meaning; Variable starts from an empty OR,
            // which evaluates to false.
            switch (ConditionType)
            {
                case ConditionType.Always:
                    m_conditionChains = new List<ConditionStatementChain> { new ConditionStatementChain(new List<PermissionCondition> { PermissionCondition.Always }, "", null) };
                    break;
                case ConditionType.Never:
                    m_conditionChains = new List<ConditionStatementChain> { new ConditionStatementChain(new List<PermissionCondition> { PermissionCondition.Never }, "", null) };
                    break;
                case ConditionType.Variable:
                default:
                    m_conditionChains = new List<ConditionStatementChain>();
                    break;
            }
        }
        public bool Evaluate(IStateOracle stateOracle)
        {
            if (ConditionType == ConditionType.Always)
            {
                return true;
            }
            else if (ConditionType == ConditionType.Never || m_conditionChains == null)
            {
                return false;
            }
            // Short-circuit OR: the first true chain wins, and an empty list gives false.
            foreach (var chain in m_conditionChains)
            {
                if (chain.Evaluate(stateOracle))
                {
                    return true;
                }
            }
            return false;
        }
        public void DoReduction()
        {
            // With nothing to OR, a Variable set is definitely false; Always and Never flags
            // already describe themselves and stay as they are.
            if (m_conditionChains == null || !(m_conditionChains.Any()))
            {
                if (ConditionType == ConditionType.Variable)
                {
                    ConditionType = ConditionType.Never;
                }
                return;
            }

            // First eliminate trues and falses in rules
            var finalChains = new List<ConditionStatementChain>();
            foreach (var chainRule in m_conditionChains.ToList())
            {
                var ct = chainRule.DoReduction();
                if (ct == ConditionType.Always)
                {
                    // One true chain makes the whole OR true. If it carries more than one group
                    // entry, an empty-statement chain keeps its path and group chain; otherwise
                    // the chains are dropped and the flag alone answers.
                    if (chainRule.GroupChain.Count > 1)
                    {
                        m_conditionChains = new List<ConditionStatementChain>
                        {
                            new ConditionStatementChain(new List<PermissionCondition>(), chainRule.Path, chainRule.GroupChain)
                        };
                    }
                    else
                    {
                        m_conditionChains = null;
                    }
                    ConditionType = ConditionType.Always;
                    return;
                }
                else if (ct == ConditionType.Never)
                {
                    // False chains add nothing to an OR, so they are removed after the loop;
                    // chains reducing to Variable stay.
                    finalChains.Add(chainRule);
                }
            }
            foreach (var c in finalChains)
            {
                bool @in = m_conditionChains.Remove(c);
            }
            // Now sort in order of number of parts, the one with the lowest number of parts is most likely the most generic one
            foreach (var chain in m_conditionChains.OrderBy(c => c.Count).ToList())
            {
                // Example: with (c1 AND c2) and (c1), the one-part chain removes the two-part one,
                // since c1 OR (c1 AND c2) equals c1. The strict count test keeps a chain from
                // removing itself or an equal-length duplicate, and the loop runs over a sorted
                // snapshot so removals do not disturb it.
                m_conditionChains.RemoveAll(c => c.ContainsAllOf(chain) && c.Count > chain.Count);           // remove any longer conditions that are guranteed satisfied by this simple one
            }
            if (!m_conditionChains.Any())
            {
                m_conditionChains = null;
                ConditionType = ConditionType.Never;
            }
            else
            {
                ConditionType = ConditionType.Variable;
            }
        }
        public PermissionRules CopyRules()
        {
            var test = new PermissionRules()
            {
                m_paths = m_paths.ToHashSet()
            };
            if (m_conditionChains != null)
            {
                foreach (var rule in m_conditionChains)
                {
                    // Each chain is rebuilt from new lists holding the same elements; AddRule
                    // re-adds each path, which the copied set already holds.
                    test.AddRule(new ConditionStatementChain(rule.StatementChain.ToList(), rule.Path, rule.GroupChain.ToList()));
                }
            }
            // Set after the chains, as AddRule would otherwise add a constant chain and reset it.
            test.ConditionType = ConditionType;
            return test;
        }
        public override bool Equals(object obj)
        {
            // Needs the same flag and the same chains in the same order; paths are ignored, and
            // null chains only match null chains.
            if (obj is PermissionRules rule && rule.ConditionType == ConditionType)
            {
                if (m_conditionChains == null)
                {
                    return rule.m_conditionChains == null;
                }
                if (rule.m_conditionChains?.Count == m_conditionChains.Count)
                {
                    for (int i = 0; i < m_conditionChains.Count; i++)
                    {
                        if (!m_conditionChains[i].Equals(rule.m_conditionChains[i]))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        }
        public override int GetHashCode()
        {
            var val = ConditionType.GetHashCode();
            if (m_conditionChains == null)
            {
                return val;
            }
            foreach (var chain in m_conditionChains)
            {
                // XOR ignores chain order, so instances equal under the order-sensitive Equals
                // still hash alike; paths are left out, as in Equals.
                val = val ^ chain.GetHashCode();
            }

            return val;
        }
        public List<long> RetrieveWhenIDs()
        {
            // Flattens every statement of every chain into its WhenEntityId, keeping duplicates;
            // gives null, not an empty list, when no chains are stored.
            return m_conditionChains?.SelectMany(c => c.StatementChain)?.Select(c => c.WhenEntityId)?.ToList();
        }
        internal static PermissionRules CreateSerialisationBase()
        {
            // Stores the Always chain explicitly alongside the flag, so it is not Equal to an
            // Always set whose chains are null.
            PermissionRules test = new PermissionRules { m_conditionChains = new List<ConditionStatementChain>{new ConditionStatementChain(new List<PermissionCondition>{PermissionCondition.Always}, "", null)}, ConditionType = ConditionType.Always };
            test.m_paths.Add("");
            return test;
        }

    }

}
