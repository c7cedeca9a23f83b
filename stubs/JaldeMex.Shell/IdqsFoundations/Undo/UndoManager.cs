// Stand-in for the maker's frameworks: the application's undo and redo stacks.
using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Undo
{
    public class UndoManager : IUndoManager
    {
        private readonly Stack<Tuple<Action, Action>> _undoStack = new Stack<Tuple<Action, Action>>();
        private readonly Stack<Tuple<Action, Action>> _redoStack = new Stack<Tuple<Action, Action>>();

        public bool CanUndo
        {
            get { return _undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return _redoStack.Count > 0; }
        }

        // A new edit ends the steps that were undone.
        public void Add(Action undo, Action redo)
        {
            _undoStack.Push(Tuple.Create(undo, redo));
            _redoStack.Clear();
        }

        public void Undo()
        {
            var step = _undoStack.Pop();
            step.Item1();
            _redoStack.Push(step);
        }

        public void Redo()
        {
            var step = _redoStack.Pop();
            step.Item2();
            _undoStack.Push(step);
        }

        public void ClearStack()
        {
            _undoStack.Clear();
            _redoStack.Clear();
        }
    }
}
