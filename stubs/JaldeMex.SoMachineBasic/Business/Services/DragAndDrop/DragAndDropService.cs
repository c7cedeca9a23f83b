// Stand-in for the rest of the application: ends a drag by stopping the dragged icon.
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop
{
    public class DragAndDropService : IDragAndDropService
    {
        public void DragEnd()
        {
            DragAndDropIconManager.Instance.StopDrag();
        }
    }
}
