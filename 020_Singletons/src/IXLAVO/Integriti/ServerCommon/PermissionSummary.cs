/*
 * Maps each WhatAction (an entity id plus an ability) to a WhenCondition holding allow and deny
 * rules, and also records which controller ids have any permission. Callers fill it through
 * GetOrAdd and add rules to the returned condition. They can then call DoReduction to reduce every
 * condition before reading results with TryGetWhenForWhat or GetSummarisedPermissions.
 */
using IXLAVO.Integriti.DbObjects;

using System;
using System.Collections.Generic;
using System.Linq;
namespace IXLAVO.Integriti.ServerCommon
{
    public class PermissionSummary
    {
        /// <summary>
        /// for a given object type and action, what is the summary of how its can be performed?
        /// </summary>
        private Dictionary<WhatAction, WhenCondition> m_permissionSummary = new Dictionary<WhatAction, WhenCondition>();
        /// <summary>
        /// Filled only by GetOrAdd; being a HashSet, it stores a controller id once however many
        /// actions name it.
        /// </summary>
        private HashSet<int> m_permissedControllerIds = new HashSet<int>();

        public PermissionSummary()
        {
        }

        public bool TryGetWhenForWhat(WhatAction action, out WhenCondition condition)
        {
            return m_permissionSummary.TryGetValue(action, out condition);
        }


        /// <summary>
        /// A single permission for a WhatAction() and potentially a single controller Id) 
        /// and single condition can be mapped here
        /// </summary>
        public WhenCondition GetOrAdd(WhatAction action)
        {
            // The lookup uses WhatAction's value equality, so a new WhatAction with the same
            // entity id and ability returns the existing condition instead of adding another.
            if (!TryGetWhenForWhat(action, out var condition))
            {
                m_permissionSummary[action] = condition = new WhenCondition();
            }
            // Runs on every call, not only when the entry is new; repeated ids are ignored by the
            // set.
            if (action.EntityId.IsController())
            {
                m_permissedControllerIds.Add((int)action.EntityId);
            }
            return condition;
        }

        public bool HasPermissionToController(int controllerId)
        {
            return m_permissedControllerIds.Contains(controllerId);
        }

        public void DoReduction()
        {
            using (var enumerator = m_permissionSummary.Select(p => p.Value).GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.DoReduction();
                }
            }
        }


        public Dictionary<WhatAction, WhenCondition> GetSummarisedPermissions()
        {
            // The dictionary is new, but its values are the same WhenCondition objects, so editing
            // them changes this summary.
            return m_permissionSummary.ToDictionary(d => d.Key, d => d.Value);
        }

        internal static PermissionSummary CreateSerialisationBase()
        {
            // Sets both fields directly instead of using GetOrAdd: one entry for entity 0 with the
            // default ability and an empty condition, and controller id 0.
            return new PermissionSummary()
            {
                m_permissionSummary = new Dictionary<WhatAction, WhenCondition>()
                {
                    { new WhatAction(0, default(PermissionAbilities)), new WhenCondition() }
                },
                m_permissedControllerIds = new HashSet<int>() { 0 },
            };
        }
    }
}
