// Stand-in for the maker's frameworks: the application's undo/redo stack.
namespace JaldeMex.CustomerSoftware.IdqsFoundations.Undo
{
    public interface IUndoManager
    {
        void ClearStack();
    }
}
