// Stand-in for the rest of the application: ConnectionModeUserControl, the connection panel of the commissioning tab.
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    public class ConnectionModeUserControl : UserControl
    {
        public ConnectionPresenter ConnectionPresenter
        {
            get { return ConnectionPresenter.Instance; }
        }
    }
}
