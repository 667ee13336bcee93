/*
 * Records (transition, note) pairs in insertion order and turns them into one builder per distinct
 * transition. Each builder's description names the transition, lists up to three of its notes and
 * gives the group's total count. Clear empties the log for reuse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    internal class TransitionLog
    {
        private List<TransitionEntry> Transitions = new List<TransitionEntry>();

        internal void AddEntry(ReviewBase.Transitions transition, string data)
        {
            Transitions.Add(new TransitionEntry { Transition = transition, Note = data });
        }
        internal void Append(ReviewBase.Transitions transition, string data)
        {
            Transitions.Add(new TransitionEntry { Transition = transition, Note = data });
        }

        internal IEnumerable<ReviewBuilder> GroupByTransition(Func<ReviewBuilder> runnable)
        {
            // Because of yield, grouping happens only when the result is enumerated. Entries added
            // or cleared before that point change the output. GroupBy keeps groups in the order
            // each transition first appears.
            foreach (var grp in Transitions.GroupBy(x => x.Transition))
            {
                // For notes a, b, c and d under one transition, this gives "a,b,c", extras becomes
                // "...", and the text is "a,b,c... (4)".
                var firstTransitions = string.Join(",", grp.Take(3).Select(x => x.Note));
                var extras = grp.Count() > 3 ? "..." : "";

                yield return runnable().ThenApply(item =>
                {
                    item.Transition = grp.Key;
                    // Braces in the notes are doubled before the text reaches AppendFormat, which
                    // is the escape for literal braces in .NET composite format strings.
                    item.AppendDescription(grp.Key.ToString() + ", ").AppendFormat(string.Format("{0}{1} ({2})", firstTransitions, extras, grp.Count()).Replace("{", "{{").Replace("}", "}}"));
                });
            }
        }

        internal void Clear()
        {
            Transitions.Clear();
        }

        private class TransitionEntry
        {
            public ReviewBase.Transitions Transition;
            public string Note;
        }
    }
}
