/*
 * Converts between QPair objects and QPAIR_T records in both directions, and merges incoming
 * records into stored pair lists. ToQPairT and BuildQPair mirror each other. The first writes a
 * PermissionQPair's access, override and action flags into the qualifiee's entity data by entity
 * type. The second resolves both keys through a Controller and reads those flags back.
 * UpdateQPairs and the public MergeQPairs build pairs with BuildQPair, and the merge hands them,
 * together with eligible stored pairs, to the private MergeQPairs, which decides equality with the
 * one shared static content comparer.
 */
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public static class QPairConverter
    {
        /// <summary>
        /// Shared comparer that decides when a stored and an incoming pair count as the same, used
        /// by the HashSet in the private merge.
        /// </summary>
        static QPairContentComparer QC = new QPairContentComparer();

        public static QPAIR_T ToQPairT(QPair e)
        {
            // What becomes the qualifiee and When the qualifier, and the pair's stored IDs are
            // written over each address's m_id so the record carries those IDs.
            var qee = EntityAddressing.CreateAddress(e.What);
            qee.EntityData.m_id = e.qualifiee_entity_id;
            var qer = EntityAddressing.CreateAddress(e.When);
            qer.EntityData.m_id = e.qualifier_entity_id;
            // Only permission pairs carry flags; any other QPair, or an entity type outside these
            // four cases, yields a record with just the two addresses.
            if (e is PermissionQPair pp)
            {
                switch (qee.EntityData.m_type)
                {
                    case ENTITY_ENUM_T.AREA:
                        qee.EntityData.m_area.m_flags.m_bits.m_access = pp._access;
                        qee.EntityData.m_area.m_flags.m_bits.m_override = pp._override;
                        qee.EntityData.m_area.m_flags.m_bits.m_actions = pp._actions;
                        break;
                    case ENTITY_ENUM_T.ALIST:
                        qee.EntityData.m_alist.m_flags.m_bits.m_access = pp._access;
                        qee.EntityData.m_alist.m_flags.m_bits.m_override = pp._override;
                        qee.EntityData.m_alist.m_flags.m_bits.m_actions = pp._actions;
                        break;
                    case ENTITY_ENUM_T.DOOR:
                        // Doors and door lists also get the enabled bit set and take the
                        // door-specific flags, but BuildQPair does not read the enabled bit back.
                        qee.EntityData.m_door.m_flags.m_bits.m_enabled = true;
                        qee.EntityData.m_door.m_flags.m_bits.m_access = pp._doorAccess;
                        qee.EntityData.m_door.m_flags.m_bits.m_override = pp._doorOverride;
                        qee.EntityData.m_door.m_flags.m_bits.m_actions = pp._doorActions;
                        break;
                    case ENTITY_ENUM_T.DLIST:
                        qee.EntityData.m_dlist.m_flags.m_bits.m_enabled = true;
                        qee.EntityData.m_dlist.m_flags.m_bits.m_access = pp._doorAccess;
                        qee.EntityData.m_dlist.m_flags.m_bits.m_override = pp._doorOverride;
                        qee.EntityData.m_dlist.m_flags.m_bits.m_actions = pp._doorActions;
                        break;
                }
            }

            QPAIR_T res = new QPAIR_T
            {
                m_qualifiee = qee.EntityData,
                m_qualifier = qer.EntityData
            };
            return res;
        }

        /// <summary>
        /// Builds one fresh pair per record with a typed qualifiee and rebuilds existing entries in
        /// place by position. Example: 3 records, the second of type ANY_VALUE, and 2 existing
        /// entries. Records one and three update existing[0] and existing[1], res holds 2 pairs,
        /// and since the counts match, existing is returned.
        /// </summary>
        public static List<T> UpdateQPairs<T>(
            List<T> existing
            , IEnumerable<QPAIR_T> qpTs
            , Controller controller
            , EntityWriteSession session
        ) where T : QPair, new()
        {
            var res = new List<T>();
            var count = 0;
            foreach (var qpT in qpTs)
            {
                var enumVal = qpT.m_qualifiee.m_type;
                // Skipped records do not advance count, so they don't shift the positional match
                // with existing.
                if (enumVal == ENTITY_ENUM_T.ANY_VALUE)
                {
                    continue;
                }

                var newQpair = BuildQPair<T>(controller, qpT, session, default(T));
                res.Add(newQpair);
                if (existing != null)
                {
                    if (existing.Count > count)
                    {
                        // Passing existing[count] makes BuildQPair fill that same object rather
                        // than allocate; a null entry is replaced by a new T.
                        existing[count] = BuildQPair<T>(
                            controller,
                            qpT, session, existing[count]
                        );
                    }
                }
                count += 1;
            }

            if (existing != null)
            {
                // When the sizes differ, the freshly built list is returned instead, so in-place
                // updates made on existing are not part of the result.
                if (existing.Count == res.Count)
                {
                    return existing;
                }
            }
            return res;
        }

        /// <summary>
        /// Fills a, or a new T when a is null, with both resolved entities and their IDs, then
        /// copies permission flags out of the qualifiee's entity data, the reverse of ToQPairT.
        /// </summary>
        public static T BuildQPair<T>(
            Controller controller
            , QPAIR_T q
            , EntityWriteSession session
            , T a
        ) where T : QPair, new()
        {
            var qualifiee = new EntityKey(q.m_qualifiee);
            var qualifier = new EntityKey(q.m_qualifier);

            // Only a set qualifier with no qualifiee triggers the warning, and processing
            // continues either way.
            if (qualifier.EntityType != ENTITY_ENUM_T.ANY_VALUE)
            {
                if (qualifiee.EntityType == ENTITY_ENUM_T.ANY_VALUE)
                {
                    session.AddWarning(
                        ErrorType.Qualifier_wrong_entity,
                        $@"Got no qualifiee for {qualifier.EntityType}",
                        null
                    );
                }
            }

            var res = a ?? new T();
            // Callers such as the public MergeQPairs check What for null after this call.
            res.What = EntityAddressing.ResolveEntity(qualifiee, controller);
            res.qualifiee_entity_id = q.m_qualifiee.m_id;
            res.When = EntityAddressing.ResolveEntity(qualifier, controller);
            res.qualifier_entity_id = q.m_qualifier.m_id;

            if (res is PermissionQPair pp)
            {
                switch (qualifiee.EntityData.m_type)
                {
                    case ENTITY_ENUM_T.AREA:
                        pp._access = qualifiee.EntityData.m_area.m_flags.m_bits.m_access;
                        pp._override = qualifiee.EntityData.m_area.m_flags.m_bits.m_override;
                        pp._actions = qualifiee.EntityData.m_area.m_flags.m_bits.m_actions;
                        break;
                    case ENTITY_ENUM_T.ALIST:
                        pp._access = qualifiee.EntityData.m_alist.m_flags.m_bits.m_access;
                        pp._override = qualifiee.EntityData.m_alist.m_flags.m_bits.m_override;
                        pp._actions = qualifiee.EntityData.m_alist.m_flags.m_bits.m_actions;
                        break;
                    case ENTITY_ENUM_T.DOOR:
                        pp._doorAccess = qualifiee.EntityData.m_door.m_flags.m_bits.m_access;
                        pp._doorOverride = qualifiee.EntityData.m_door.m_flags.m_bits.m_override;
                        pp._doorActions = qualifiee.EntityData.m_door.m_flags.m_bits.m_actions;
                        break;
                    case ENTITY_ENUM_T.DLIST:
                        pp._doorAccess = qualifiee.EntityData.m_dlist.m_flags.m_bits.m_access;
                        pp._doorOverride = qualifiee.EntityData.m_dlist.m_flags.m_bits.m_override;
                        pp._doorActions = qualifiee.EntityData.m_dlist.m_flags.m_bits.m_actions;
                        break;
                }
            }

            return res;
        }

        public static List<T> ToQPairList<T>(
            IEnumerable<T> existings
            , IEnumerable<QPAIR_T> nueList
        ) where T : QPair, new()
        {
            // Copies existings into a new list, keeping their order.
            return new List<T>(existings);
        }

        /// <summary>
        /// Splits existings into pairs eligible for merging and pairs kept untouched. It merges the
        /// eligible ones with pairs built from nueList and appends the untouched ones after the
        /// merge result.
        /// </summary>
        public static List<T> MergeQPairs<T>(
            IEnumerable<T> existings
            , Controller parentController
            , IEnumerable<QPAIR_T> nueList
            , EntityWriteSession session
        ) where T : QPair, new()
        {
            var mainQpairs = new List<T>();
            var unmatchedList = new List<T>();
            foreach (var qp in existings)
            {
                var isValid = false;
                // A pair is eligible when it is enabled and its qualifiee is global or belongs to
                // parentController; disabled pairs and pairs on other controllers pass through
                // unchanged.
                if (qp.What is IControllerEntity qee)
                {
                    if (qee.Controller.ID == parentController.ID)
                    {
                        isValid = true;
                    }
                }

                if (qp.What is GlobalEntity)
                {
                    isValid = true;
                }

                if (!qp.isEnabled)
                {
                    isValid = false;
                }

                if (isValid)
                {
                    unmatchedList.Add(qp);
                }
                else
                {
                    mainQpairs.Add(qp);
                }
            }

            var sublist = new List<T>();
            foreach (var qp in nueList)
            {
                // Records whose qualifiee doesn't resolve are dropped here, which the private
                // merge relies on when it reads What.ID.
                var newQpair = BuildQPair<T>(parentController, qp, session, default(T));
                if (newQpair.What != null)
                {
                    sublist.Add(newQpair);
                }
            }

            var list = MergeQPairs(unmatchedList, sublist);
            // Untouched pairs go last, so the merged pairs always come first in the result.
            list.AddRange(mainQpairs);
            return list;
        }

        /// <summary>
        /// Keeps each stored pair that has a content match, reuses unmatched stored pairs for
        /// incoming ones on the same qualifiee, and adds the rest as new, dropping stored pairs
        /// left unused. Example: stored A and B on qualifiee 5, incoming A' equal to A and C on 5.
        /// A is kept, B takes C's qualifier and IDs, and the output is A then B.
        /// </summary>
        static List<T> MergeQPairs<T>(
            IEnumerable<T> existings
            , IEnumerable<T> nues
        ) where T : QPair
        {
            // The set also collapses incoming pairs with equal content into one.
            var nue = new HashSet<T>(nues, QC);
            var output = new List<T>();
            // Existing pairs with no content match are grouped by their qualifiee's ID.
            // They can then be recycled for incoming pairs on the same qualifiee, so the stored
            // record is reused instead of a new one being added.
            var unused = new Dictionary<long, List<T>>();
            foreach (var e in existings)
            {
                if (nue.Contains(e))
                {
                    output.Add(e);
                    // Removing the match means a second stored pair with the same content won't
                    // match again and falls through to the unused groups.
                    nue.Remove(e);
                }
                else if (e.What != null)
                {
                    if (!unused.TryGetValue(e.What.ID, out var ex))
                    {
                        ex = new List<T>();
                        unused.Add(e.What.ID, ex);
                    }
                    ex.Add(e);
                }
            }

            // Incoming pairs are visited in HashSet order, which is not guaranteed to follow the
            // order of nues.
            foreach (var n in nue)
            {
                // Throws if What is null. The public MergeQPairs only passes pairs
                // whose qualifiee resolved to an entity.
                if (!unused.TryGetValue(n.What.ID, out var un))
                {
                    output.Add(n);
                    continue;
                }
                // A group emptied by earlier recycling stays in the dictionary, so this branch
                // adds the pair as new.
                if (un.Count == 0)
                {
                    output.Add(n);
                }
                else
                {
                    // Taking the last entry lets RemoveAt avoid shifting; the recycled pair keeps
                    // its own flags and other fields, and only When and the two IDs are
                    // overwritten.
                    var useThis = un[un.Count - 1];
                    un.RemoveAt(un.Count - 1);
                    useThis.qualifier_entity_id = n.qualifier_entity_id;
                    useThis.When = n.When;
                    useThis.qualifiee_entity_id = n.qualifiee_entity_id;
                    output.Add(useThis);
                }
            }

            return output;
        }
    }
}
