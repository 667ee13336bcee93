/*
 * Decides whether entities pass status tests and defines the rules and lists that permission
 * checks combine. An entity fails only when its state's summary display hint has Warning or Alarm
 * intensity, and the invert flag reverses that outcome. EntityActionKey identifies a target and
 * action by action and entity ID. PermissionRule pairs a deny summary with a grant summary, and
 * Apply rebuilds both. QualEntityList.Resolve collapses a mixed list into a single Never or Always
 * entry, or a de-duplicated Variable list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using PermissionAction = IXLAVO.Integriti.DbObjects.Reports.PermissionAction;
using QualEntity = IXLAVO.Integriti.Common.Permissions.QualEntity;

namespace Singletons
{
    public class EntityStatusChecker
    {
        // <summary>
        // Does entity pass specified permission test?
        // </summary>
        public bool IsAllowed(QualEntity who)
        {
            // Forwards the wrapped test entity and its invert flag.
            return this.IsAllowed(who.m_testEntity, who.m_bInvert);
        }

        internal bool IsAllowed(Entity who, bool invert = false)
        {
            // A missing entity, state or hint counts as a pass. With invert set, it counts as a
            // fail.
            if (who is null)
                return !invert;

            StatusDisplayHint hint = who.State?.SummaryDisplayHint(who);
            if (hint is null)
                return !invert;

            StatusIntensity hintIntensity = hint.Intensity;
            // For example, Alarm with invert false returns false, and with invert true it returns
            // true.
            if (hintIntensity == StatusIntensity.Warning || hintIntensity == StatusIntensity.Alarm)
            {
                return invert;
            }

            return !invert;
        }
    }

    public class EntityActionKey
    {
        public Entity Target;
        public PermissionAction Action;

        public EntityActionKey(Entity whoToTest, PermissionAction action)
        {
            Target = whoToTest;
            Action = action;
        }

        /// <summary>
        /// A null target compares as ID 0, so it equals a target whose ID is 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is EntityActionKey))
                return false;

            if (Action != ((EntityActionKey)obj).Action)
                return false;

            if ((Target?.ID ?? 0L) != (((EntityActionKey)obj).Target?.ID ?? 0L))
                return false;

            return true;
        }

        /// <summary>
        /// Only the ID is hashed. This agrees with Equals, but keys that differ only by action land
        /// in the same bucket.
        /// </summary>
        public override int GetHashCode()
        {
            long id = Target?.ID ?? 0L;
            return id.GetHashCode();
        }
    }

    public class PermissionRule
    {
        IPermissionContainer m_who;
        PermissionSummary2 m_deny;
        PermissionSummary2 m_grant;
        EntityActionKey m_what;

        /// <summary>
        /// Both summaries exist from the start, so Apply and BuildDescription work unless a setter
        /// replaces them with null.
        /// </summary>
        public PermissionRule()
        {
            this.DenyWhen = new PermissionSummary2();
            this.IfNotDeniedGrantWhen = new PermissionSummary2();
        }

        public IPermissionContainer Who
        {
            get => m_who;
            set => m_who = value;
        }
        public PermissionSummary2 DenyWhen
        {
            get => m_deny;
            set => m_deny = value;
        }
        public PermissionSummary2 IfNotDeniedGrantWhen
        {
            get => m_grant;
            set => m_grant = value;
        }
        public EntityActionKey What
        {
            get => m_what;
            set => m_what = value;
        }

        internal void Apply()
        {
            this.DenyWhen.Rebuild();
            this.IfNotDeniedGrantWhen.Rebuild();
        }

        public string BuildDescription()
        {

            StringBuilder aggregator = new StringBuilder();

            // The deny clause is added only when it has content. The grant clause is always added,
            // even when it is empty.
            if (!(this.DenyWhen.IsEmpty))
            {
                aggregator.Append(string.Format(ResourceStrings.FromMilliseconds(278025), this.DenyWhen.BuildDescription()));
            }
            aggregator.Append(string.Format(ResourceStrings.FromMilliseconds(278080), this.IfNotDeniedGrantWhen.BuildDescription()));
            return aggregator.ToString();
        }
    }

    public class QualEntityList
    {
        List<QualEntity> m_entity;

        /// <summary>
        /// The entries are copied into a new list, so later changes to the caller's list don't
        /// affect this one. A null argument makes AddRange throw.
        /// </summary>
        public QualEntityList(List<QualEntity> entities)
        {
            Entities = new List<QualEntity>();

            this.Entities.AddRange(entities);
        }

        /// <summary>
        /// One static instance shared by every list, with no test entity. Resolve stores it as the
        /// only member of an Always result.
        /// </summary>
        public static QualEntity EmptyEntity = new QualEntity(null, false);

        public List<QualEntity> Entities
        {
            get => m_entity;
            set => m_entity = value;
        }

        /// <summary>
        /// Replaces Entities with the resolved form. Entries are sorted by ID, with null as 0, and
        /// then non-inverted before inverted. The first Never entry wins at once. For example,
        /// [Always, A, A], with A Variable, yields Variable [A], because Always entries are dropped
        /// whenever a Variable remains. An empty list yields Variable with no entries.
        /// </summary>
        internal QualEntity.QualTypes Resolve()
        {
            var expandedEntities = new List<QualEntity>();

            bool included = false; // Is anything being included at the moment?

            var entitiesOrdered = this.Entities.OrderBy(e => e.m_testEntity?.ID ?? 0L).ThenBy(x => x.m_bInvert);
            foreach (var entity in entitiesOrdered)
            {
                switch (entity.QualType)
                {
                    case QualEntity.QualTypes.Variable:
                        // Duplicates are detected with ==.
                        if (!expandedEntities.Exists(e => e == entity))
                            expandedEntities.Add(entity);
                        break;
                    case QualEntity.QualTypes.Always:
                        included = true;
                        break;
                    case QualEntity.QualTypes.Never:
                        this.Entities = new List<QualEntity>()
                        {
                            entity
                        };
                        return QualEntity.QualTypes.Never;
                }
            }

            if (included)
            {
                if (expandedEntities.Count == 0)
                {
                    this.Entities = new List<QualEntity>()
                    {
                       EmptyEntity
                    };
                    return QualEntity.QualTypes.Always;
                }
            }

            this.Entities = expandedEntities;
            return QualEntity.QualTypes.Variable;
        }

        /// <summary>
        /// Returns true when every member of other is found here by ==. An empty other list always
        /// gives true.
        /// </summary>
        internal bool ContainsAll(QualEntityList other)
        {
            var otherMember = other.Entities.GetEnumerator();
            while (otherMember.MoveNext())
            {
                var otherMan = otherMember.Current;
                if (this.Entities.Find(man => man == otherMan) == null)
                    return false;
            }

            return true;
        }
    }
}
