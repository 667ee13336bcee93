/*
 * Collects permission entries, each a list of entities, then prunes, describes and tests them.
 * Entries come in through AddEntry; calling Rebuild first lets BuildDescription and HasAnyMatch
 * see the reduced set. Names is separate from the entries and feeds only DisplayText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Permissions;

namespace Singletons
{
    public class PermissionSummary2 //RoleList
    {
        private List<QualEntityList> entries = new List<QualEntityList>();
        public HashSet<string> Names = new HashSet<string>();

        public string DisplayText { get { return string.Join("{", Names); } }

        /// <summary>
        /// Concatenates each entry's entity descriptions and skips entries whose text is empty. A
        /// single result is returned as is, several are comma-joined ("A" and "B" give "A,B"), and
        /// no entries give an empty string.
        /// </summary>
        public string BuildDescription()
        {
            List<string> roles = new List<string>();

            foreach (QualEntityList role in entries)
            {
                string strRoleName = "";
                string roleString = string.Join(strRoleName, role.Entities.Select(x => DescribeEntity(x)));
                if (!string.IsNullOrEmpty(roleString))
                    roles.Add(roleString);
            }

            if (roles.Count() == 1)
                return roles[0];

            return string.Join(",", roles.Select(item => "" + item + ""));
        }

        /// <summary>
        /// With a test entity, returns its text, wrapped by a format resource when inverted;
        /// without one, the invert flag picks between two fixed resource strings.
        /// </summary>
        private static string DescribeEntity(QualEntity entity)
        {
            if (entity.m_testEntity != null)
            {
                if (!entity.m_bInvert)
                    return entity.m_testEntity.ToString();
                return string.Format(ResourceStrings.FromMilliseconds(297836), entity.m_testEntity.ToString());
            }
            if (!entity.m_bInvert)
                return ResourceStrings.FromMilliseconds(297865);
            return ResourceStrings.FromMilliseconds(297886);
        }

        internal void AddEntry(QualEntityList entry)
        {
            entries.Add(entry);
        }

        /// <summary>
        /// True as soon as any entity in any entry is refused by the checker; false when there are
        /// no entries.
        /// </summary>
        public bool HasAnyMatch(EntityStatusChecker checker)
        {
            foreach (QualEntityList role in entries)
            {
                if (role.Entities.Find(c => !checker.IsAllowed(c)) != null)
                {
                    return true;
                }
            }
            return false;
        }

        internal void Rebuild()
        {
            List<QualEntityList> super_role = new List<QualEntityList>();
            foreach (QualEntityList role in entries)
            {
                // The first entry that resolves to Always replaces the whole list and ends the
                // rebuild, so earlier Never entries are discarded with the rest.
                if (role.Resolve() == QualEntity.QualTypes.Always)
                {
                    entries = new List<QualEntityList>();
                    entries.Add(role);
                    return;
                }
                if (role.Resolve() == QualEntity.QualTypes.Never)
                {
                    super_role.Add(role);
                }
            }
            // Never entries are removed after the loop because changing entries during its foreach
            // would throw.
            foreach (QualEntityList role in super_role)
            {
                bool removed = entries.Remove(role);
            }
            super_role.Clear();

            // A copy sorted by ascending entity count is walked, and each other entry that
            // contains all of an entry's entities is marked and then removed below; with {a} and
            // {a,b}, {a,b} is dropped.
            foreach (QualEntityList role in entries.OrderBy(x => x.Entities.Count).ToList<QualEntityList>())
            {
                List<QualEntityList> inheritor = entries.Where(w => !super_role.Contains(role) && w != role && w.ContainsAll(role)).ToList<QualEntityList>();
                super_role.AddRange(inheritor);
            }
            foreach (QualEntityList role in super_role)
            {
                bool dead = entries.Remove(role);
            }
        }

        public bool IsEmpty { get { return entries.Count == 0; } }
    }
}
