// Stand-in for the rest of the application: HardwareTabStatusIcon, marks the hardware tab while the project has unsaved changes (data context: MainPresenter).
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    public class HardwareTabStatusIcon : TextBlock
    {
        public HardwareTabStatusIcon()
        {
            ViewBuilder.MakeStatusIcon(this, "CurrentProject.IsDirty", false);
        }
    }
}
