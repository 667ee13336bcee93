/*
 * Keeps undo and redo stacks of IElementOrder commands against one DesignCanvas. Do runs a
 * command's Ungroup on the canvas and then records it. Undo pops a command, calls its Restore and
 * moves it to the redo stack. Redo pops it back, calls Ungroup again and returns it to the undo
 * stack. Changed fires after each of these state changes.
 */
using System;
using System.Collections.Generic;

namespace DesignTools
{
    public partial class SelectionHistory
    {
        private Stack<IElementOrder> undoStack;
        private Stack<IElementOrder> redoStack;
        private DesignCanvas canvas;
        public SelectionHistory(DesignCanvas canvas)
        {
            undoStack = new Stack<IElementOrder>();
            redoStack = new Stack<IElementOrder>();
            this.canvas = canvas;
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
        public void Do(IElementOrder command)
        {
            command.Ungroup(canvas);
            RecordCommand(command);
        }
        public void RecordCommand(IElementOrder command)
        {
            undoStack.Push(command);
            // Recording any new command discards the redo stack, so Redo can only replay commands
            // undone since the last record.
            redoStack.Clear();
            OnChanged();
        }
        public void Undo()
        {
            if (CanUndo)
            {
                IElementOrder command = undoStack.Pop();
                command.Restore(canvas);
                redoStack.Push(command);
                OnChanged();
            }
        }
        public void Redo()
        {
            if (CanRedo)
            {
                IElementOrder command = redoStack.Pop();
                command.Ungroup(canvas);
                undoStack.Push(command);
                OnChanged();
            }
        }
    }
}
