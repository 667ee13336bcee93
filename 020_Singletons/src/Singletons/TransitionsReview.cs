/*
 * Records transition entries with notes and turns them into one review builder per distinct
 * transition, each described by up to three of its notes and its entry count. Entries build up
 * through AddTransition or QueueTransition until ClearEntries empties the list. The task
 * extensions block until a task finishes, report an AggregateException's inner exception through a
 * message and return the default value instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.ReviewBase;

namespace Singletons
{
    internal class TransitionRecorder
    {
        private class TransitionEntry
        {
            public Transitions Transition;
            public string Note;
        }

        #region Private Properties
        /// <summary>
        /// Holds entries in insertion order until ClearEntries. Duplicate transitions are allowed
        /// and are merged only when grouped.
        /// </summary>
        List<TransitionEntry> _Changes = new List<TransitionEntry>();
        #endregion

        #region Public Methods

        internal void AddTransition(Transitions transition, string Note)
        {
            _Changes.Add(new TransitionEntry() { Transition = transition, Note = Note });
        }

        /// <summary>
        /// Adds the entry exactly as AddTransition does.
        /// </summary>
        internal void QueueTransition(Transitions transition, string Note)
        {
            _Changes.Add(new TransitionEntry() { Transition = transition, Note = Note });
        }

        /// <summary>
        /// Runs lazily, so the list is read only when the result is enumerated, and clearing it
        /// first yields nothing. For example, five entries of one transition give one builder whose
        /// summary joins the first three notes, adds the suffix because 5 &gt; 3, and reports the
        /// count 5.
        /// </summary>
        internal IEnumerable<ReviewBuilder> GroupTransitions(Func<ReviewBuilder> TransitionFactory)
        {
            var TransitionGroups = _Changes.GroupBy((x) => x.Transition);
            foreach (var TransitionGroup in TransitionGroups)
            {
                var Summary = String.Join(ResourceStrings.FromMilliseconds(2954), TransitionGroup.Take(3).Select(x => x.Note));
                var Suffix = TransitionGroup.Count() > 3 ? ResourceStrings.FromMilliseconds(132745) : "";
                yield return TransitionFactory().ThenApply((builder) =>
                {
                    builder.Transition = TransitionGroup.Key;
                    builder.AppendDescription(TransitionGroup.Key.ToString() + ResourceStrings.FromMilliseconds(168901))
                        .Append(String.Format(ResourceStrings.FromMilliseconds(283269), Summary, Suffix, TransitionGroup.Count()));
                });
            }
        }

        internal void ClearEntries()
        {
            _Changes.Clear();
        }

        #endregion
    }

    public static class TaskExtensions
    {
        /// <summary>
        /// Blocks on Result. If the task faults, a message shows the inner exception and default(T)
        /// is returned.
        /// </summary>
        public static T GetResult<T>(this Task<T> task)
        {
            try
            {
                return task.Result;
            }
            catch (AggregateException ex)
            {
                HandyFormMessaging.ShowOkMessageInTaskThread(Convert.ToString(ex.InnerException));
                return default(T);
            }
            catch (Exception x)
            {
                throw x;
            }
        }

        public static void GetResult(this Task task)
        {
            try
            {
                task.Wait();
                return;
            }
            catch (AggregateException ex)
            {
                HandyFormMessaging.ShowOkMessageInTaskThread(Convert.ToString(ex.InnerException));
                return;
            }
        }


        /// <summary>
        /// GetResult already handles AggregateException from the task, so onError only receives
        /// exceptions that escape GetResult.
        /// </summary>
        public static T GetResultOrHandle<T>(this Task<T> task, Action<Exception> onError)
        {
            try
            {
                return TaskExtensions.GetResult(task);
            }
            catch (Exception e)
            {
                if (onError != null)
                    onError(e);
                return default(T);
            }

        }


        public static void GetResultOrHandle(this Task task, Action<Exception> onError)
        {
            // The continuation returns true whatever the original task's outcome, so this waits
            // for the task to finish and discards the result.
            TaskExtensions.GetResultOrHandle(task.ContinueWith((x) => true), onError);
        }
    }


}
