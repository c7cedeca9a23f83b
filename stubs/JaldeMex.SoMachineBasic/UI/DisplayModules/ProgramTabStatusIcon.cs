// Stand-in for the rest of the application: ProgramTabStatusIcon, marks the program tab while it runs in sync on the controller (data context: MainPresenter).
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    public class ProgramTabStatusIcon : TextBlock
    {
        public ProgramTabStatusIcon()
        {
            ViewBuilder.MakeStatusIcon(this, "ApplicationContext.ConnectedAndSync", false);
        }
    }
}
