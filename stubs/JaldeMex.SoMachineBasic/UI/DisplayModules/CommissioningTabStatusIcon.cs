// Stand-in for the rest of the application: CommissioningTabStatusIcon, marks the commissioning tab while connected (data context: MainPresenter).
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    public class CommissioningTabStatusIcon : TextBlock
    {
        public CommissioningTabStatusIcon()
        {
            ViewBuilder.MakeStatusIcon(this, "ApplicationContext.IsConnected", false);
        }
    }
}
