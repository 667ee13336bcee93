/*
 * Provides undo and redo for one VectorDocumentViewBase using two stacks of IGroupingCommand. Do,
 * DoAlternate and DoMerge each run one command method (Ungroup, Group or Apply) on the view and
 * then record the command. Undo pops, calls Restore and moves the command to the redo stack; Redo
 * moves it back. Changed fires after every change to the stacks.
 */
using System;
using System.Collections.Generic;

namespace DesignTools
{
    /// <summary>Provides centralised undo/redo for a vector document view.</summary>
    public class UndoHistory
    {
        private Stack<IGroupingCommand> undoStack;
        private Stack<IGroupingCommand> redoStack;
        private VectorDocumentViewBase view;
        public UndoHistory(VectorDocumentViewBase view)
        {
            undoStack = new Stack<IGroupingCommand>();
            redoStack = new Stack<IGroupingCommand>();
            this.view = view;
        }
        public bool CanUndo { get { return undoStack.Count > 0; } }
        public bool CanRedo { get { return redoStack.Count > 0; } }
        public event EventHandler Changed;
        protected void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
        public void Clear()
        {
            undoStack.Clear();
            redoStack.Clear();
            // Changed fires even when both stacks were already empty.
            OnChanged();
        }
        public void Do(IGroupingCommand command)
        {
            command.Ungroup(view);
            RecordCommand(command);
        }
        public void DoAlternate(IGroupingCommand command)
        {
            command.Group(view);
            RecordCommand(command);
        }
        public void DoMerge(IGroupingCommand command)
        {
            command.Apply(view);
            RecordCommand(command);
        }
        /// <summary>
        /// Records a command without running it, for changes already made to the view, and drops
        /// any redo entries.
        /// </summary>
        public void RecordCommand(IGroupingCommand command)
        {
            undoStack.Push(command);
            redoStack.Clear();
            OnChanged();
        }
        public void Undo()
        {
            if (CanUndo)
            {
                IGroupingCommand command = undoStack.Pop();
                command.Restore(view);
                redoStack.Push(command);
                OnChanged();
            }
        }
        public void Redo()
        {
            if (CanRedo)
            {
                IGroupingCommand command = redoStack.Pop();
                // Redo calls Ungroup, the same call Do makes, before returning the command to the
                // undo stack.
                command.Ungroup(view);
                undoStack.Push(command);
                OnChanged();
            }
        }
    }
}
