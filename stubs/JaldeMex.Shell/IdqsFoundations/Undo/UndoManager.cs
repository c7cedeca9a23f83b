// Stand-in for the maker's frameworks: the application's undo and redo stacks.
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Undo
{
    public class UndoManager : IUndoManager
    {
        private readonly Stack<object> _undoStack = new Stack<object>();
        private readonly Stack<object> _redoStack = new Stack<object>();

        public void ClearStack()
        {
            _undoStack.Clear();
            _redoStack.Clear();
        }
    }
}
