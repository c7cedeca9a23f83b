// Stand-in for the maker's frameworks: the application's undo/redo stack.
using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Undo
{
    public interface IUndoManager
    {
        bool CanUndo { get; }

        bool CanRedo { get; }

        // Records an edit already done: undo takes it back, redo does it again.
        void Add(Action undo, Action redo);

        void Undo();

        void Redo();

        void ClearStack();
    }
}
