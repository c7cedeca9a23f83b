// Stand-in for the rest of the application: the drag and drop of catalogue and program items.
namespace JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop
{
    public interface IDragAndDropService
    {
        void DragEnd();
    }
}
