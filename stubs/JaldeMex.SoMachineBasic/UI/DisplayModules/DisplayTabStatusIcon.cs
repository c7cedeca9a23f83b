// Stand-in for the rest of the application: DisplayTabStatusIcon, marks the display tab while the simulator runs (data context: MainPresenter).
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    public class DisplayTabStatusIcon : TextBlock
    {
        public DisplayTabStatusIcon()
        {
            ViewBuilder.MakeStatusIcon(this, "ApplicationContext.IsSimuLaunched", false);
        }
    }
}
