// Stand-in for the rest of the application: DragAndDropIconManager, the icon shown while dragging.
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    public class DragAndDropIconManager
    {
        public static DragAndDropIconManager Instance { get; } = new DragAndDropIconManager();

        // The dragged item is shown as the override cursor; stopping the drag gives the cursor back.
        public void StopDrag()
        {
            Mouse.OverrideCursor = null;
        }
    }
}
