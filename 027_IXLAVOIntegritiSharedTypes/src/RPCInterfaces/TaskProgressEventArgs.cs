/*
 * Progress snapshot for an asynchronous task, keyed by a Guid and an untyped subtask ID, with item
 * counts and a cancel flag. Every property starts at its default and is filled in through setters.
 */
using System;
using IXLAVO.Integriti.DbObjects.Messages;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class TaskProgressEventArgs : EventArgs
    {
        public TaskProgressEventArgs()
        {
        }

        public Guid TaskID { get; set; }
        public object SubtaskID { get; set; }

        public string TaskDescription { get; set; }

        public AsyncOperationState State { get; set; }
        public string ProgressDescription { get; set; }

        /// <summary>
        /// Nothing keeps CompletedItems at or below TotalItems, and TotalItems may be zero, so
        /// check it before working out a percentage.
        /// </summary>
        public int TotalItems { get; set; }
        public int CompletedItems { get; set; }

        public bool IsCancelable { get; set; }
    }
}
